using System;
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
		Answering(dialog => { Get<TextBox>(dialog, "TextClassPrefix").Text = "C"; Press(dialog, "BtnOk"); }, () => Click(form, "ItemOptions_Click"));
		Assert.Equal("C", Stored().ClassPrefix);
		Assert.Equal("CWidget", Row(form, "ListNames", "Sample.Alpha.Widget").SubItems[1].Text);

		Answering(dialog => { Get<TextBox>(dialog, "TextClassPrefix").Text = "X"; Press(dialog, "BtnCancel"); }, () => Click(form, "ItemOptions_Click"));
		Assert.Equal("C", Stored().ClassPrefix);
		Assert.Equal("CWidget", Row(form, "ListNames", "Sample.Alpha.Widget").SubItems[1].Text);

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
		Answering(dialog => { Get<TextBox>(dialog, "TextCustomNamePrefix").Text = "TGizmo"; Press(dialog, "BtnOk"); }, () => Click(form, "ItemNamesTweak_Click"));
		ListViewItem row = Row(form, "ListNames", "Sample.Alpha.Widget");
		Assert.Equal("TGizmo", row.SubItems[1].Text);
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
		Answering(dialog => { Get<CheckedListBox>(dialog, "ListNamespacePrefixes").SetItemChecked(1, true); Press(dialog, "BtnOk"); }, () => Click(form, "ItemNamespacesTweak_Click"));
		Assert.Equal("Alpha", Row(form, "ListNamespaces", "Sample.Alpha").SubItems[1].Text);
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
		form.Close();
	}
}
