/*
 * Hooks Application.ThreadException when constructed and unhooks it on dispose, so exceptions that
 * reach a Windows Forms message loop come to ErrorHandler. ErrorHandler picks the report: a plain
 * message box when SimpleMessageBox is set, which is the default. Otherwise it calls the OnError
 * subscribers, or shows TDefaultErrorDialog when there are none. ExitOnError then decides whether
 * the application ends.
 */
using System.ComponentModel;
using System.Drawing;
using Borland.Delphi;

namespace Invisibles.ExceptionHandler
{
	[
		ToolboxBitmap(typeof(TExceptionHandler), "TExceptionHandler.bmp")
	]
	public partial class TExceptionHandler : System.ComponentModel.Component
	{
		internal bool FSimpleMessageBox;
		internal bool FExitOnError;
		/// <summary>
		/// Backing delegate for OnError. It is null when nobody is subscribed, which ErrorHandler
		/// uses to fall back to the default dialog.
		/// </summary>
		internal System.Threading.ThreadExceptionEventHandler FOnError;

		public TExceptionHandler(): base()
		{
			FSimpleMessageBox = true;
			FExitOnError = false;
			System.Windows.Forms.Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(this.ErrorHandler);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				System.Windows.Forms.Application.ThreadException -= new System.Threading.ThreadExceptionEventHandler(this.ErrorHandler);
			base.Dispose(disposing);
		}

		#region event OnError
		[
			Category("Behavior"),
			Description("Define a customized handler for exceptions.")
		]
		public event System.Threading.ThreadExceptionEventHandler OnError
		{
			// Synchronized locks on this instance, so a concurrent add and remove cannot lose a
			// subscriber.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { FOnError = System.Delegate.Combine(FOnError, value) as System.Threading.ThreadExceptionEventHandler; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { FOnError = System.Delegate.Remove(FOnError, value) as System.Threading.ThreadExceptionEventHandler; }
		}
		#endregion

		#region properties
		[
			Category("Behavior"), Browsable(true),
			Description("Determines if a simple message box is sufficient.")
		]
		public bool SimpleMessageBox
		{
			get { return FSimpleMessageBox; }
			set { FSimpleMessageBox = value; }
		}

		[
			Category("Behavior"), Browsable(true),
			Description("Exit application on error.")
		]
		public bool ExitOnError
		{
			get { return FExitOnError; }
			set { FExitOnError = value; }
		}

		#endregion properties

		internal void ErrorHandler(System.Object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			// While SimpleMessageBox is true, OnError subscribers are never called.
			if (FSimpleMessageBox)
				System.Windows.Forms.MessageBox.Show(e.Exception.ToString(), System.Windows.Forms.Application.ProductName);
			else
			{
				if (FOnError == null)
				{
						new TDefaultErrorDialog(e.Exception).ShowDialog();
				}
				else
					FOnError(sender, e);
			}
			// Runs after whichever report was shown, so with the modal dialog the exit waits until
			// it is closed.
			if (FExitOnError)
				System.Windows.Forms.Application.Exit();
		}
	}
}
