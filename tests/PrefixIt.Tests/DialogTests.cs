/*
 * Each test starts PrefixIt's main window and loads the Sample assembly. It then opens one of the
 * program's dialogs through its menu handler and answers it with Driver.Answering. Finally it
 * checks the rows of the window's lists and the options stored on disk. The constructor runs
 * FirstRun before every test, because xUnit creates a new instance of the class for each one. The
 * last test builds its border extender without any window.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Options;
using Xunit;
using static Driver;

/// <summary>The jobs that go through the program's own dialogs: options, tweaks, about and errors.</summary>
public class DialogTests
{
	public DialogTests()
	{
		FirstRun();
	}

	[Fact]
	public void OptionsOkStoresAndRefreshesCancelChangesNothingReloadRereads()
	{
		Main.TFormMain form = Start();
		Pick(form, "ItemLoad_Click", "Sample");
		// OK both stores the prefix and renames the rows, so Widget becomes CWidget.
		Answering(dialog => { Get<TextBox>(dialog, "TextClassPrefix").Text = "C"; Press(dialog, "BtnOk"); }, () => Click(form, "ItemOptions_Click"));
		Assert.Equal("C", Stored().ClassPrefix);
		Assert.Equal("CWidget", Row(form, "ListNames", "Sample.Alpha.Widget").SubItems[1].Text);

		// Cancel leaves the stored file and the list as they were.
		Answering(dialog => { Get<TextBox>(dialog, "TextClassPrefix").Text = "X"; Press(dialog, "BtnCancel"); }, () => Click(form, "ItemOptions_Click"));
		Assert.Equal("C", Stored().ClassPrefix);
		Assert.Equal("CWidget", Row(form, "ListNames", "Sample.Alpha.Widget").SubItems[1].Text);

		// The file is rewritten behind the window's back, so only a fresh read can bring in Z.
		TOptions changed = Stored();
		changed.ClassPrefix = "Z";
		changed.StoreTo(OptionsFile);
		Answering(dialog => Press(dialog, "BtnReload"), () => Click(form, "ItemOptions_Click"));
		Assert.Equal("Z", Get<TOptions>(form, "Options").ClassPrefix);
		form.Close();
	}

	[Fact]
	public void NameTweakSetsACustomDelphiName()
	{
		Main.TFormMain form = Start();
		Pick(form, "ItemLoad_Click", "Sample");
		Row(form, "ListNames", "Sample.Alpha.Widget").Selected = true;
		// TextCustomNamePrefix holds the whole new name, and the change is kept as one known type.
		Answering(dialog => { Get<TextBox>(dialog, "TextCustomNamePrefix").Text = "TGizmo"; Press(dialog, "BtnOk"); }, () => Click(form, "ItemNamesTweak_Click"));
		ListViewItem row = Row(form, "ListNames", "Sample.Alpha.Widget");
		Assert.Equal("TGizmo", row.SubItems[1].Text);
		// The row's image becomes 1 once its name is custom.
		Assert.Equal(1, row.ImageIndex);
		Assert.Equal("TGizmo", ((TKnownType)Assert.Single(Stored().KnownTypes)).DelphiName);
		form.Close();
	}

	[Fact]
	public void NamespaceTweakSetsAPrefixPickedFromItsParts()
	{
		Main.TFormMain form = Start();
		Pick(form, "ItemLoad_Click", "Sample");
		Row(form, "ListNamespaces", "Sample.Alpha").Selected = true;
		// Checking item 1 among the namespace's parts gives Sample.Alpha the prefix Alpha.
		Answering(dialog => { Get<CheckedListBox>(dialog, "ListNamespacePrefixes").SetItemChecked(1, true); Press(dialog, "BtnOk"); }, () => Click(form, "ItemNamespacesTweak_Click"));
		Assert.Equal("Alpha", Row(form, "ListNamespaces", "Sample.Alpha").SubItems[1].Text);
		// The prefix goes after the leading letter (TAlphaWidget, RAlphaPoint2), while types of
		// other namespaces keep their plain names.
		Assert.Equal("TAlphaWidget", Row(form, "ListNames", "Sample.Alpha.Widget").SubItems[1].Text);
		Assert.Equal("RAlphaPoint2", Row(form, "ListNames", "Sample.Alpha.Point2").SubItems[1].Text);
		Assert.Equal("TGadget", Row(form, "ListNames", "Sample.Beta.Gadget").SubItems[1].Text);
		Assert.Equal("Alpha", ((TKnownNamespace)Assert.Single(Stored().KnownNamespaces)).Prefix);
		form.Close();
	}

	[Fact]
	public void AboutOpensAndCloses()
	{
		Main.TFormMain form = Start();
		string text = null;
		Answering(dialog => { text = dialog.Text; Press(dialog, "BtnOk"); }, () => Click(form, "ItemAbout_Click"));
		Assert.Equal("About PrefixIt", text);
		form.Close();
	}

	[Fact]
	public void AnUnhandledErrorOpensTheDefaultErrorDialog()
	{
		Main.TFormMain form = Start();
		string message = null;
		Answering(dialog =>
		{
			Assert.IsType<Invisibles.TDefaultErrorDialog>(dialog);
			message = Get<Label>(dialog, "lblErrorText").Text;
			Press(dialog, "ContinueBtn");
		}, () => Application.OnThreadException(new InvalidOperationException("broken")));
		Assert.Equal("broken", message);
		// Closing the window must take its error handler off the application.
		form.Close();

		// The closed window's handler is gone: a later error opens no dialog of it.
		int dialogs = 0;
		System.Threading.ThreadExceptionEventHandler quiet = (sender, e) => { };
		// With no ThreadException listener the framework would show its own dialog, which
		// Answering would count; the empty listener prevents that.
		Application.ThreadException += quiet;
		Answering(dialog => { dialogs++; Press(dialog, "ContinueBtn"); }, () => Application.OnThreadException(new InvalidOperationException("later")));
		Application.ThreadException -= quiet;
		Assert.Equal(0, dialogs);
	}

	[Fact]
	public void TheProgramsBorderExtenderHooksAControlOnceAndClampsTweakedColours()
	{
		// The program's own extender class is held to the same rules as the library's: a style set
		// twice leaves no border once disposed.
		Visibles.TBorderExtender extender = new Visibles.TBorderExtender();
		Panel panel = new Panel();
		panel.Size = new Size(40, 30);
		panel.BackColor = Color.White;
		extender.SetBorder3DStyle(panel, Border3DStyle.Sunken);
		extender.SetBorder3DStyle(panel, Border3DStyle.Raised);
		extender.Dispose();
		Bitmap image = new Bitmap(40, 30);
		panel.DrawToBitmap(image, new Rectangle(0, 0, 40, 30));
		Assert.Equal(Color.White.ToArgb(), image.GetPixel(0, 15).ToArgb());

		Color color = Color.FromArgb(200, 250, 5, 128);
		// The same clamping: 250−10 gives 240, 5−10 is floored at 0 and 128−10 gives 118.
		Assert.Equal(Color.FromArgb(200, 240, 0, 118), extender.TweakColor(color, -10));
		Assert.Equal(Color.FromArgb(200, 255, 0, 128), extender.TweakColor(color, 10, -10, 0));
	}
}
