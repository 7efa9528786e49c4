/*
 * Program entry: the static constructor initializes the system, main, option, settings and about
 * units, and PrefixIt then runs the message loop with a new TFormMain.
 */
namespace PrefixIt
{
    using Main;
    using Option;
    using System;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;
    using System.Windows.Forms;

    public class Unit
    {
        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Main.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Option.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Commons.Settings.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(About.Unit).TypeHandle);
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment for features such as the clipboard,
        /// drag-and-drop and common dialogs.
        /// </summary>
        [STAThread]
        public static void PrefixIt()
        {
            Application.Run(new TFormMain());
        }

    }
}
