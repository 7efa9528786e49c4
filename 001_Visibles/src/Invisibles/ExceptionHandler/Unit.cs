/*
 * Forces the system unit's static constructor to run, then calls aw, whose body is empty.
 */
namespace Invisibles.ExceptionHandler
{
    using System.Runtime.CompilerServices;

    public class Unit
    {
        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
            Unit.aw();
        }

        public static void aw()
        {
        }
    }
}
