/*
 * The first time Main.Unit is used, forces the static constructors of the system,
 * exception-handler, option, border-extender and about units in that order, then calls Main.
 */
namespace Main
{
    using Invisibles.ExceptionHandler;
    using Option;
    using Visibles.BorderExtender;
    using About;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class Unit
    {
        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Invisibles.ExceptionHandler.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Option.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Visibles.BorderExtender.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(About.Unit).TypeHandle);
            Unit.Main();
        }

        /// <summary>
        /// Empty; the static constructor calls it, so initialization finishes with no further
        /// effect.
        /// </summary>
        public static void Main()
        {
        }

    }
}
