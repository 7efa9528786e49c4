/*
 * Forces the system unit's static constructor to run, then calls ax, which has an empty body.
 */
namespace Commons.Settings
{
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;

    public class Unit
    {
        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
            Unit.ax();
        }

        public static void ax()
        {
        }
    }
}
