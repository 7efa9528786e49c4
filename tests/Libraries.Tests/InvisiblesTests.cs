/*
 * Drives the Invisibles components through Windows Forms itself. Errors are raised with
 * Application.OnThreadException, modal dialogs are answered by Driver.Answering, and the splash
 * state is polled with Driver.Until while messages are pumped. Each test disposes its handler so
 * that the handler stops taking the application's errors. Tests run one at a time, because the
 * shared driver turns parallel runs off.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Invisibles.ExceptionHandler;
using Invisibles.Splash;
using Invisibles.VersionInfo;
using Xunit;
using static Driver;

public class InvisiblesTests
{
	/// <summary>Raises an unhandled UI-thread error, then disposes Handler, which takes it off the application's errors.</summary>
	static void Raise(TExceptionHandler Handler, Exception Error, bool Last = true)
	{
		// The finally block disposes the handler even if answering a dialog throws, so a failed
		// test leaves no handler hooked.
		try { Application.OnThreadException(Error); }
		finally
		{
			// Last is false when the same handler must take a further error.
			if (Last)
				Handler.Dispose();
		}
	}

	[Fact]
	public void ExceptionHandlerShowsAMessageBoxCallsOnErrorOrOpensTheDefaultDialog()
	{
		TExceptionHandler handler = new TExceptionHandler();
		string shown = null;
		// At its initial settings the handler opens the framework's MessageBoxForm.
		Answering(form => { shown = form.GetType().Name; form.Close(); }, () => Raise(handler, new Exception("simple"), false));
		Assert.Equal("MessageBoxForm", shown);

		handler.SimpleMessageBox = false;
		Exception seen = null;
		// Once OnError has a listener and SimpleMessageBox is off, the error reaches the listener
		// and no dialog opens, so no Answering is needed.
		ThreadExceptionEventHandler onError = (sender, e) => seen = e.Exception;
		handler.OnError += onError;
		Exception error = new Exception("custom");
		Raise(handler, error, false);
		Assert.Same(error, seen);

		// Once disposed, the handler no longer takes errors: the next one reaches only the other handler.
		handler.Dispose();
		seen = null;
		TExceptionHandler other = new TExceptionHandler();
		other.SimpleMessageBox = false;
		// Raise disposes other afterwards, because Last defaults to true.
		Answering(form => { shown = form.GetType().Name; Press(form, "ContinueBtn"); }, () => Raise(other, new Exception("dialog")));
		Assert.Equal("TDefaultErrorDialog", shown);
		Assert.Null(seen);
	}

	[Fact]
	public void ExitOnErrorEndsTheApplication()
	{
		TExceptionHandler handler = new TExceptionHandler();
		handler.SimpleMessageBox = false;
		// An empty OnError keeps any dialog from opening, so ExitOnError alone decides the
		// outcome.
		handler.OnError += (sender, e) => { };
		handler.ExitOnError = true;
		Form form = new Form();
		CloseReason reason = CloseReason.None;
		form.FormClosing += (sender, e) => reason = e.CloseReason;
		form.Show();
		Raise(handler, new Exception("exit"));
		// ApplicationExitCall shows that the open form was closed through Application.Exit.
		Assert.Equal(CloseReason.ApplicationExitCall, reason);
		Application.DoEvents();
	}

	[Fact]
	public void ErrorDialogShowsMoreOrLessCopiesAndContinues()
	{
		TDefaultErrorDialog dialog = new TDefaultErrorDialog(new InvalidOperationException("broken"));
		Answering(form =>
		{
			int shortHeight = form.Height;
			// MoreBtn toggles the view: the first press grows the form and relabels the button,
			// and the second press restores the exact height.
			Press(form, "MoreBtn");
			Assert.True(form.Height > shortHeight);
			Assert.Equal("&Less <<", Get<Button>(form, "MoreBtn").Text);
			Press(form, "MoreBtn");
			Assert.Equal(shortHeight, form.Height);
			Press(form, "CopyBtn");
			Assert.Contains("broken", Clipboard.GetText());
			// Copy puts the full error text on the clipboard, not only the message.
			Assert.Equal(Get<TextBox>(form, "eFullErrorText").Text, Clipboard.GetText());
			Press(form, "ContinueBtn");
		}, () => dialog.ShowDialog());
		Assert.False(dialog.Visible);
		Assert.Equal("broken", Get<Label>(dialog, "lblErrorText").Text);
	}

	[Fact]
	public void ErrorDialogCloseEndsTheApplication()
	{
		Form main = new Form();
		CloseReason reason = CloseReason.None;
		main.FormClosing += (sender, e) => reason = e.CloseReason;
		main.Show();
		// CloseBtn, unlike ContinueBtn, closes the open main form through Application.Exit.
		Answering(form => Press(form, "CloseBtn"), () => new TDefaultErrorDialog(new Exception("fatal")).ShowDialog());
		Assert.Equal(CloseReason.ApplicationExitCall, reason);
		Application.DoEvents();
	}

	[Fact]
	public void SplashOpensOnItsOwnThreadAndCloses()
	{
		Form form = new Form();
		TSplash splash = new TSplash(form);
		splash.Open();
		// Until pumps this thread's messages while waiting, though the form is shown on the
		// splash's own thread.
		Assert.True(Until(() => form.Visible));
		Assert.Equal(1.0, form.Opacity);
		// Closed a while after it shows, as a program does once its main window is up.
		Thread.Sleep(300);
		// The form belongs to the splash thread; closing it from here must not touch it.
		Control.CheckForIllegalCrossThreadCalls = true;
		// The finally block turns the check off again so later tests are not held to it.
		try { splash.Close(); }
		finally { Control.CheckForIllegalCrossThreadCalls = false; }
		// Close clears SplashForm at once, while the form itself hides later on its own thread.
		Assert.Null(splash.SplashForm);
		Assert.True(Until(() => !form.Visible));
	}

	[Fact]
	public void SplashFadesInAndOut()
	{
		Form form = new Form();
		TSplash splash = new TSplash(form);
		splash.FadingInterval = 20;
		// Steps of 0.25 reach 1.0 in four ticks, and on Close the opacity fades back to 0 before
		// SplashForm is cleared.
		splash.OpacityDelta = 0.25f;
		splash.Open();
		Assert.True(Until(() => form.Visible && form.Opacity >= 1.0));
		splash.Close();
		Assert.True(Until(() => splash.SplashForm == null));
		Assert.Equal(0.0, form.Opacity);
	}

	[Fact]
	public void VersionInfoReadsAFileOnlyWhileEnabled()
	{
		string library = typeof(TVersionInfo).Assembly.Location;
		TVersionInfo info = new TVersionInfo();
		// By default FileName is the running program's name without its folder, and setting a full
		// path likewise keeps only the file name.
		Assert.Equal(Path.GetFileName(Borland.Delphi.System.Unit.ParamStr(0)), info.FileName);
		info.FileName = library;
		Assert.Equal("Invisibles.dll", info.FileName);
		Assert.Equal("Invisibles", info.ProductName);
		Assert.Equal("1.0.0.0", info.FileVersion);
		Assert.Equal(1, info.FileVersionNum.MajVer);
		Assert.Throws<FileNotFoundException>(() => info.FileName = "missing.dll");
		// This test assembly's file version is 1.2.3.4: the third part is the release, the fourth the build.
		info.FileName = typeof(InvisiblesTests).Assembly.Location;
		Assert.Equal(new[] { "3", "4" }, new[] { info.Release, info.Build });
		Assert.Equal(new[] { 3, 4 }, new[] { info.FileVersionNum.RelVer, info.FileVersionNum.BldVer });

		// Built with a container, a TVersionInfo is disabled: it reads nothing and its FileName
		// stays empty.
		TVersionInfo disabled = new TVersionInfo(new Container());
		Assert.Equal("", disabled.ProductName);
		disabled.FileName = library;
		Assert.Equal("", disabled.FileName);
		Assert.Equal("", disabled.ProductName);
	}

	[Fact]
	public void FactoriesCreateEachComponent()
	{
		Form form = new Form();
		// Each nested __DelphiFactory creates its component, and __Create's argument reaches the
		// matching constructor.
		Assert.IsType<TExceptionHandler>(new TExceptionHandler.__DelphiFactory().__Create());
		Assert.IsType<TSplash>(new TSplash.__DelphiFactory().__Create());
		Assert.Same(form, ((TSplash)new TSplash.__DelphiFactory().__Create(form)).SplashForm);
		Assert.True(((TVersionInfo)new TVersionInfo.__DelphiFactory().__Create()).Enabled);
		Assert.False(((TVersionInfo)new TVersionInfo.__DelphiFactory().__Create(new Container())).Enabled);
		Exception error = new Exception("made");
		TDefaultErrorDialog dialog = (TDefaultErrorDialog)new TDefaultErrorDialog.__DelphiFactory().__Create(error);
		Assert.Equal("made", Get<Label>(dialog, "lblErrorText").Text);
		// ClassInfo reads the factory's FInstanceTypeHandle, so a factory names the class it
		// creates.
		Assert.Equal(typeof(TSplash), Borland.Delphi.System.TObjectHelper.ClassInfo(new TSplash.__DelphiFactory()));
	}
}
