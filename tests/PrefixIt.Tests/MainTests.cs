/*
 * Runs the main window's menu jobs end to end, each test on a fresh window from Start. The
 * constructor clears the settings and layout files first, so every test begins from defaults.
 * Handlers are called by name through Click or Pick, and dialogs they open are answered with
 * Accept. The tests then read the lists, the status bar, the stored options or the generated unit
 * files, and the expected Delphi names show the default prefix rules.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Options;
using Xunit;
using static Driver;

/// <summary>The main window's jobs, run through TFormMain's own handlers.</summary>
public class MainTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test.
	/// </summary>
	public MainTests()
	{
		// Deleting both files means no stored options or layout carry over from an earlier test.
		FirstRun();
	}

	[Fact]
	public void StartOpensTheWindowAndRestoresTheStoredLayout()
	{
		Main.TFormMain form = Start();
		Assert.Equal("No assembly loaded", Status(form));
		TD.SandBar.MenuBar bar = Get<TD.SandBar.MenuBar>(form, "MenuBar");
		Assert.Equal(new[] { "&Assembly", "&Prefix Units" }, new[] { bar.Items[0].Text, bar.Items[1].Text });
		Assert.False(bar.Items[2].Available);
		// 656 x 564 and the panel height of 56 are what the window shows when no layout file
		// exists.
		Assert.Equal(new Size(656, 564), form.Size);
		Assert.Equal(56, Get<Panel>(form, "PanelAssemblies").Height);
		form.Size = new Size(700, 600);
		Get<Panel>(form, "PanelNamespaces").Height = 150;
		// Exit has to write the layout, because the second Start below finds 700 x 600 and a panel
		// height of 150 again.
		Click(form, "ItemExit_Click");
		Assert.True(form.IsDisposed);

		form = Start();
		Assert.Equal(new Size(700, 600), form.Size);
		Assert.Equal(150, Get<Panel>(form, "PanelNamespaces").Height);
		form.Close();
	}

	[Fact]
	public void LoadListsTheAssemblyNamespacesAndTypes()
	{
		Main.TFormMain form = Start();
		Pick(form, "ItemLoad_Click", "Sample");
		Assert.Single(List(form, "ListAssemblies").Items);
		Assert.StartsWith("Sample,", List(form, "ListAssemblies").Items[0].Text);
		Assert.Equal(2, List(form, "ListNamespaces").Items.Count);
		// Each kind gets its own letter: class T, struct R, enum T. An exception gets E with its
		// Exception postfix dropped, so BadThingException becomes EBadThing.
		Assert.Equal("TWidget", Row(form, "ListNames", "Sample.Alpha.Widget").SubItems[1].Text);
		Assert.Equal("RPoint2", Row(form, "ListNames", "Sample.Alpha.Point2").SubItems[1].Text);
		Assert.Equal("TColor2", Row(form, "ListNames", "Sample.Alpha.Color2").SubItems[1].Text);
		Assert.Equal("EBadThing", Row(form, "ListNames", "Sample.Alpha.BadThingException").SubItems[1].Text);
		// A type named Unit is listed but left unchecked.
		Assert.False(Row(form, "ListNames", "Sample.Alpha.Unit").Checked);
		Assert.True(Row(form, "ListNames", "Sample.Alpha.Widget").Checked);
		// Interfaces are not listed at all.
		Assert.Null(Row(form, "ListNames", "Sample.Alpha.IHidden"));
		// Six types are Widget, Point2, Color2, BadThingException, Unit and Gadget; IHidden is not
		// counted.
		Assert.Equal("Assembly: Sample, 2 Namespaces, 6 Types", Status(form));
		form.Close();
	}

	[Fact]
	public void MergeAddsAnAssemblyOnceAndClearEmptiesTheLists()
	{
		Main.TFormMain form = Start();
		Pick(form, "ItemLoad_Click", "Sample");
		TD.SandBar.MenuBarItem assembly = Get<TD.SandBar.MenuBarItem>(form, "ItemAssembly");
		// Merge's Enabled state is read while the drop-down is open, as a user would see it.
		assembly.ShowDropDown();
		Assert.True(Get<TD.SandBar.MenuButtonItem>(form, "ItemMerge").Enabled);
		assembly.HideDropDown();
		Pick(form, "ItemMerge_Click", "Extra");
		// Merging Sample a second time adds no row. That leaves 2 assemblies and 6 + 1 = 7 types.
		Pick(form, "ItemMerge_Click", "Sample");
		Assert.Equal(2, List(form, "ListAssemblies").Items.Count);
		Assert.Equal(7, List(form, "ListNames").Items.Count);
		Assert.Equal("2 Assemblies, 2 Namespaces, 7 Types", Status(form));

		Click(form, "ItemClear_Click");
		Assert.Empty(List(form, "ListAssemblies").Items);
		Assert.Empty(List(form, "ListNamespaces").Items);
		Assert.Empty(List(form, "ListNames").Items);
		Assert.Equal("No assembly loaded", Status(form));
		form.Close();
	}

	[Fact]
	public void MergeAllAddsEachAssemblyOfAFolderAndSkipsOtherFiles()
	{
		Main.TFormMain form = Start();
		string current = Directory.GetCurrentDirectory();
		// Merge All takes the assemblies from the current directory, so the folder is made current
		// and the old one is put back in finally.
		Directory.SetCurrentDirectory(Assemblies);
		try
		{
			Answering(Accept, () => Click(form, "ItemMergeAll_Click"));
		}
		finally
		{
			Directory.SetCurrentDirectory(current);
		}
		// Broken.dll is skipped, so only Sample and Extra count.
		Assert.Equal(2, List(form, "ListAssemblies").Items.Count);
		Assert.Equal(7, List(form, "ListNames").Items.Count);
		form.Close();
	}

	[Fact]
	public void ExitSavesPendingCheckChangesIntoTheOptions()
	{
		Main.TFormMain form = Start();
		Pick(form, "ItemLoad_Click", "Sample");
		Row(form, "ListNames", "Sample.Alpha.Widget").Checked = false;
		Row(form, "ListNamespaces", "Sample.Beta").Checked = false;
		Click(form, "ItemExit_Click");
		// Exit stores only the changed checks, as exclude entries: one known type and one known
		// namespace.
		TOptions options = Stored();
		TKnownType type = (TKnownType)Assert.Single(options.KnownTypes);
		Assert.Equal("Sample.Alpha.Widget", type.NETName);
		Assert.True(type.Exclude);
		Assert.True(((TKnownNamespace)Assert.Single(options.KnownNamespaces)).Exclude);
	}

	[Fact]
	public void GenerateWritesOneUnitPerCheckedNamespace()
	{
		Main.TFormMain form = Start();
		Pick(form, "ItemLoad_Click", "Sample");
		Pick(form, "ItemMerge_Click", "Extra");
		Row(form, "ListNamespaces", "Sample.Beta").Checked = false;
		string folder = NewFolder();
		Get<FolderBrowserDialog>(form, "DialogFolder").SelectedPath = folder;
		Answering(Accept, () => Click(form, "ItemGenerate_Click"));
		// Only the checked namespace gives a file, named namespace + "." + prefix + ".pas".
		Assert.Equal(new[] { "Sample.Alpha.T.pas" }, Array.ConvertAll(Directory.GetFiles(folder), Path.GetFileName));
		string unit = File.ReadAllText(Path.Combine(folder, "Sample.Alpha.T.pas"));
		Assert.StartsWith("unit Sample.Alpha.T;", unit);
		Assert.Contains(" Sample, Version=0.0.0.0", unit);
		Assert.Contains(" ClassPrefix=T", unit);
		// Line ends are normalised so the check holds whatever Environment.NewLine is.
		Assert.Contains("uses\r\n  Sample.Alpha;", unit.Replace(Environment.NewLine, "\r\n"));
		Assert.Contains("  TWidget = Sample.Alpha.Widget;", unit);
		Assert.Contains("  EBadThing = Sample.Alpha.BadThingException;", unit);
		Assert.DoesNotContain("Sample.Alpha.Unit;", unit);
		// With default options the unit has no Known Types section.
		Assert.DoesNotContain("Known Types", unit);

		Row(form, "ListNamespaces", "Sample.Beta").Checked = true;
		Answering(Accept, () => Click(form, "ItemGenerate_Click"));
		unit = File.ReadAllText(Path.Combine(folder, "Sample.Beta.T.pas"));
		// Sample.Beta draws types from two assemblies, so each line notes the assembly it came
		// from.
		Assert.Contains("  TExtra = Sample.Beta.Extra; //Assembly: Extra", unit);
		Assert.Contains("  TGadget = Sample.Beta.Gadget; //Assembly: Sample", unit);
		form.Close();
	}

	[Fact]
	public void CheckAllRestoresTheSavedSelectionAndSaveStoresIt()
	{
		Main.TFormMain form = Start();
		Pick(form, "ItemLoad_Click", "Sample");
		Click(form, "ItemNamesUncheckAll_Click");
		Assert.All(List(form, "ListNames").Items.Cast<ListViewItem>(), item => Assert.False(item.Checked));
		Click(form, "ItemNamesCheckAll_Click");
		// Check All brings back the saved selection instead of checking every row, so Unit stays
		// unchecked.
		Assert.False(Row(form, "ListNames", "Sample.Alpha.Unit").Checked);
		Assert.True(Row(form, "ListNames", "Sample.Alpha.Widget").Checked);

		Row(form, "ListNames", "Sample.Alpha.Widget").Checked = false;
		Click(form, "ItemNamesSave_Click");
		Assert.True(((TKnownType)Assert.Single(Stored().KnownTypes)).Exclude);
		Click(form, "ItemNamesCheckAll_Click");
		// Widget was saved as excluded, so Check All now leaves it unchecked as well.
		Assert.False(Row(form, "ListNames", "Sample.Alpha.Widget").Checked);
		Click(form, "ItemNamespacesUncheckAll_Click");
		Click(form, "ItemNamespacesSave_Click");
		// Unchecking both namespaces and saving stores two exclude entries, and the next Check All
		// keeps them unchecked.
		Assert.Equal(2, Stored().KnownNamespaces.Count);
		Click(form, "ItemNamespacesCheckAll_Click");
		Assert.All(List(form, "ListNamespaces").Items.Cast<ListViewItem>(), item => Assert.False(item.Checked));
		form.Close();
	}
}
