/*
 * On first use, runs the system unit's static constructor and then calls az, an empty method, so
 * the unit has no other setup.
 */
namespace Visibles.ButtonEx
{
    using System.Drawing.Design;
    using System.Runtime.CompilerServices;
    using System.Runtime.Versioning;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    public class Unit
    {
        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
            Unit.az();
        }

        public static void az()
        {
        }
    }
}
