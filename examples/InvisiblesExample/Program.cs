/*
 * Builds a borderless splash form and has TSplash show it before the main window exists. It then
 * creates an error handler and a version reader and shows the version details in a label and on
 * the console. The main form's Shown event starts a 1.5-second timer, and the timer's first tick
 * closes the splash. That keeps the splash up until the main window has appeared.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Invisibles.ExceptionHandler;
using Invisibles.Splash;
using Invisibles.VersionInfo;

/// <summary>
/// A fading splash while the window opens, this program's version info, and a button whose
/// error reaches the default error dialog.
/// </summary>
static class Program
{
	[STAThread]
	static void Main()
	{
		Form splashForm = new Form { Text = "Splash", ClientSize = new Size(200, 80), StartPosition = FormStartPosition.CenterScreen, FormBorderStyle = FormBorderStyle.None, BackColor = Color.SteelBlue };
		splashForm.Controls.Add(new Label { Text = "Invisibles example", Dock = DockStyle.Fill, ForeColor = Color.White, TextAlign = ContentAlignment.MiddleCenter });
		// TSplash takes the form it will show; Open returns at once while the form runs on the
		// splash's own thread.
		TSplash splash = new TSplash(splashForm);
		splash.FadingInterval = 50;
		splash.Open();

		TExceptionHandler handler = new TExceptionHandler();
		// With SimpleMessageBox off and no OnError listener, the tests show the error going to
		// TDefaultErrorDialog.
		handler.SimpleMessageBox = false;
		TVersionInfo info = new TVersionInfo();

		Form form = new Form { Text = "Invisibles", ClientSize = new Size(320, 120) };
		form.Controls.Add(new Label { Dock = DockStyle.Top, Height = 60, Text = string.Format("{0}\nProduct {1}, file version {2}", info.FileName, info.ProductName, info.FileVersion) });
		Button raise = new Button { Text = "Raise an error", Width = 120, Top = 70, Left = 10 };
		raise.Click += delegate { throw new InvalidOperationException("An error raised by the example"); };
		form.Controls.Add(raise);
		Timer timer = new Timer { Interval = 1500 };
		// Stopping the timer first keeps a second tick from closing the splash again.
		timer.Tick += delegate { timer.Stop(); splash.Close(); };
		form.Shown += delegate { timer.Start(); };
		Console.WriteLine("Version info of {0}: {1} {2}", info.FileName, info.ProductName, info.FileVersion);
		Application.Run(form);
	}
}
