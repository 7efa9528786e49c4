/*
 * On first use, runs the static constructors of the system, settings, border-extender and button
 * units in that order, then calls the empty Option method.
 */
namespace Option
{
    using Commons.Settings;
    using Visibles.BorderExtender;
    using Visibles.ButtonEx;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;
    using System.Windows.Forms;

    public class Unit
    {
        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
            // The settings unit also runs the system unit, which already ran on the line above, so
            // that work is not repeated.
            RuntimeHelpers.RunClassConstructor(typeof(Commons.Settings.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Visibles.BorderExtender.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Visibles.ButtonEx.Unit).TypeHandle);
            Unit.Option();
        }

        public static void Option()
        {
        }

    }
}
