/*
 * Component that subscribes to Application.ThreadException when constructed and unsubscribes when
 * disposed, so unhandled UI-thread exceptions reach ErrorHandler. ErrorHandler picks one report: a
 * message box with the exception text when SimpleMessageBox is set (the default), else the OnError
 * handlers if any, else a TDefaultErrorDialog. ExitOnError then ends the application, except after
 * the default dialog, which returns first.
 */
namespace Invisibles.ExceptionHandler
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;

    [ToolboxBitmap(typeof(TExceptionHandler), "TExceptionHandler.bmp")]
    public class TExceptionHandler : Component
    {
        internal bool FSimpleMessageBox;
        internal bool FExitOnError;
        internal ThreadExceptionEventHandler FOnError;

        internal void ErrorHandler(object sender, ThreadExceptionEventArgs e)
        {
            if (this.FSimpleMessageBox)
            {
                MessageBox.Show(e.Exception.ToString(), Application.ProductName);
            }
            else if (this.FOnError == null)
            {
                // ShowDialog blocks until the user closes the dialog.
                new TDefaultErrorDialog(e.Exception).ShowDialog();
                return;
            }
            else
            {
                this.FOnError(sender, e);
            }
            if (this.FExitOnError)
            {
                // Application.Exit asks the message loops to close; the handler itself still
                // returns normally.
                Application.Exit();
            }
        }

        public TExceptionHandler()
        {
            // A new handler starts with a plain message box and keeps running, so OnError is not
            // called until SimpleMessageBox is set false.
            this.FSimpleMessageBox = true;
            this.FExitOnError = false;
            // Every instance adds its own subscription to the application-wide event, until it
            // is disposed. Two instances mean each error is reported twice.
            Application.ThreadException += new ThreadExceptionEventHandler(this.ErrorHandler);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A new delegate for the same target and method compares equal, so this removes
                // the constructor's subscription; without it the static event would keep the
                // component reachable and call ErrorHandler after disposal.
                Application.ThreadException -= new ThreadExceptionEventHandler(this.ErrorHandler);
            }
            base.Dispose(disposing);
        }

        [Category("Behavior"), Description("Determines if a simple message box is sufficient."), Browsable(true)]
        public bool SimpleMessageBox
        {
            get
            {
                return this.FSimpleMessageBox;
            }
            set
            {
                this.FSimpleMessageBox = value;
            }
        }

        [Description("Exit application on error."), Category("Behavior"), Browsable(true)]
        public bool ExitOnError
        {
            get
            {
                return this.FExitOnError;
            }
            set
            {
                this.FExitOnError = value;
            }
        }

        [Description("Define a customized handler for exceptions."), Category("Behavior")]
        public event ThreadExceptionEventHandler OnError
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Synchronized locks on the instance, so concurrent add and remove calls don't
                // lose handlers.
                this.FOnError = Delegate.Combine(this.FOnError, value) as ThreadExceptionEventHandler;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.FOnError = Delegate.Remove(this.FOnError, value) as ThreadExceptionEventHandler;
            }
        }

        static TExceptionHandler()
        {
            // Unit here resolves to this namespace's unit, whose static constructor runs the
            // system unit's first.
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        [CLSCompliant(false), ComVisible(false)]
        public class MetaTExceptionHandler : Borland.Delphi.System.a
        {
            public static TExceptionHandler.MetaTExceptionHandler Instance;

            public MetaTExceptionHandler()
            {
                base.FInstanceTypeHandle = typeof(TExceptionHandler).TypeHandle;
            }
            static MetaTExceptionHandler()
            {
                // Instance is assigned before TExceptionHandler's static constructor is forced to
                // run.
                TExceptionHandler.MetaTExceptionHandler.Instance = new TExceptionHandler.MetaTExceptionHandler();
                RuntimeHelpers.RunClassConstructor(typeof(TExceptionHandler).TypeHandle);
            }
            public virtual object CreateInstance()
            {
                return new TExceptionHandler();
            }
        }

    }
}
