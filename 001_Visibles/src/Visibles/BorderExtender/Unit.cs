/*
 * Forces the system unit's static constructor to run, then calls ay, whose body is empty.
 */
namespace Visibles.BorderExtender
{
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class Unit
    {
        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
            Unit.ay();
        }

        public static void ay()
        {
        }
    }
}
