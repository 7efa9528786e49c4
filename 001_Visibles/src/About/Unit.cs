/*
 * Forces the static constructors of the system, border-extender and button units, in that order,
 * the first time this Unit class is used.
 */
namespace About
{
    using Visibles.BorderExtender;
    using Visibles.ButtonEx;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class Unit
    {
        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Visibles.BorderExtender.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Visibles.ButtonEx.Unit).TypeHandle);
            // About has an empty body, so this call adds no setup of its own.
            Unit.About();
        }

        public static void About()
        {
        }

    }
}
