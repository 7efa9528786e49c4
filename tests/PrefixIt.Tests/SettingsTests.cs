/*
 * Exercises the settings base class and the options built on it. Options are written to a stream
 * and a file, loaded back through their metaclass, and cloned. Known types and namespaces are
 * added, replaced and removed, and option changes show up in the names the main window gives. The
 * last test calls the Delphi-style TObject members the metaclass provides: class names, parents,
 * method and field lookup, Free notification and message dispatch.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Borland.Delphi.System;
using Commons.Settings;
using Options;
using Xunit;
using static Driver;

/// <summary>The settings base class, the options' rules and the runtime unit's TObject members.</summary>
public class SettingsTests
{
	/// <summary>
	/// LoadFrom is given this metaclass and returns a TOptions.
	/// </summary>
	static readonly TSettingsObject.MetaTSettingsObject OptionsMeta = (TSettingsObject.MetaTSettingsObject)Borland.Delphi.System.Unit.GetMetaType(typeof(TOptions).TypeHandle);

	[Fact]
	public void SettingsAreStoredLoadedBackAndCloned()
	{
		TOptions options = new TOptions();
		options.ClassPrefix = "C";
		options.SetKnownType("A.B", "TAB", false);
		MemoryStream stream = new MemoryStream();
		options.StoreTo(stream);
		// The stream is rewound so LoadFrom reads from the start.
		stream.Position = 0;
		TOptions loaded = (TOptions)TSettingsObject.LoadFrom(OptionsMeta, stream);
		Assert.Equal("C", loaded.ClassPrefix);
		Assert.Equal("TAB", ((TKnownType)Assert.Single(loaded.KnownTypes)).DelphiName);
		TOptions clone = (TOptions)loaded.Clone();
		Assert.NotSame(loaded, clone);
		Assert.Equal("C", clone.ClassPrefix);
		Assert.Single(clone.KnownTypes);

		string file = Path.Combine(NewFolder(), "options.xml");
		clone.StoreTo(file);
		Assert.Equal("C", ((TOptions)TSettingsObject.LoadFrom(OptionsMeta, file)).ClassPrefix);
	}

	[Fact]
	public void AFirstRunWithNoSettingsFallsBackToDefaults()
	{
		FirstRun();
		// A missing file makes LoadFrom throw, while the options dialog still starts with the
		// default prefix T.
		Assert.Throws<FileNotFoundException>(() => TSettingsObject.LoadFrom(OptionsMeta, OptionsFile));
		Assert.Equal("T", new TFormOptions().Options.ClassPrefix);
		// A layout file that cannot be read leaves the window at its default size.
		File.WriteAllText(LayoutFile, "not a layout");
		Main.TFormMain form = Start();
		Assert.Equal(new System.Drawing.Size(656, 564), form.Size);
		form.Close();
	}

	[Fact]
	public void KnownTypesAndNamespacesAreSetReplacedAndRemoved()
	{
		TOptions options = new TOptions();
		options.SetKnownType("A.B", "TAB", false);
		// "a.b" replaces the "A.B" entry rather than adding one, and the hashed lookup by "A.B"
		// finds that same object.
		options.SetKnownType("a.b", "", true);
		TKnownType type = (TKnownType)Assert.Single(options.KnownTypes);
		Assert.True(type.Exclude);
		Assert.Same(type, options.GetHashedKnownTypes()["A.B"]);
		// An empty name with no exclude removes the entry.
		options.SetKnownType("A.B", "", false);
		Assert.Empty(options.KnownTypes);

		// Setting an unknown namespace to an empty name adds nothing, and setting it back to empty
		// removes it.
		options.SetKnownNamespace("A", "", false);
		Assert.Empty(options.KnownNamespaces);
		options.SetKnownNamespace("A", "X", false);
		options.SetKnownNamespace("A", "", false);
		Assert.Empty(options.KnownNamespaces);
	}

	[Fact]
	public void PrefixRulesFollowTheOptions()
	{
		FirstRun();
		TOptions options = new TOptions();
		options.ClassPrefix = "";
		options.RemoveExceptionPostfix = false;
		options.FullOptionsInUnits = true;
		options.SetKnownType("Sample.Alpha.Point2", "TPt", false);
		options.SetKnownNamespace("Sample.Beta", "Be.ta", false);
		// The options are stored before Start so the new window loads them.
		options.StoreTo(OptionsFile);
		Main.TFormMain form = Start();
		Pick(form, "ItemLoad_Click", "Sample");
		Pick(form, "ItemMerge_Click", "Extra");
		// The namespace's Delphi name Be.ta gives the prefix Beta, and an empty class prefix
		// leaves Widget bare.
		Assert.Equal("BetaGadget", Row(form, "ListNames", "Sample.Beta.Gadget").SubItems[1].Text);
		Assert.Equal("BetaExtra", Row(form, "ListNames", "Sample.Beta.Extra").SubItems[1].Text);
		Assert.Equal("Widget", Row(form, "ListNames", "Sample.Alpha.Widget").SubItems[1].Text);
		Assert.Equal("EBadThingException", Row(form, "ListNames", "Sample.Alpha.BadThingException").SubItems[1].Text);
		// A known type's own Delphi name is used as it stands.
		Assert.Equal("TPt", Row(form, "ListNames", "Sample.Alpha.Point2").SubItems[1].Text);
		string folder = NewFolder();
		Get<System.Windows.Forms.FolderBrowserDialog>(form, "DialogFolder").SelectedPath = folder;
		Answering(Accept, () => Click(form, "ItemGenerate_Click"));
		string unit = File.ReadAllText(Path.Combine(folder, "Sample.Alpha.P.pas"));
		// FullOptionsInUnits adds the Known Types section that the default options leave out.
		Assert.Contains(" Known Types", unit);
		Assert.Contains(" x[0]=Sample.Alpha.Point2 TPt", unit);
		form.Close();
	}

	public class TMessage
	{
		public int Msg;
		public int Result;
	}

	public class TReceiver : TOptions
	{
		/// <summary>
		/// Dispatch in the test below is expected to pick this method for a message whose Msg is 7.
		/// </summary>
		[DispId(7)]
		void Seven(ref object Message)
		{
			((TMessage)Message).Result = 7;
		}

		/// <summary>
		/// Receives messages whose Msg matches no DispId, such as 8.
		/// </summary>
		void DefaultHandler(ref object Message)
		{
			((TMessage)Message).Result = -1;
		}
	}

	[Fact]
	public void TheMetaclassGivesTObjectsMembers()
	{
		TOptions options = new TOptions();
		TSettingsObject.MetaTSettingsObject meta = (TSettingsObject.MetaTSettingsObject)options.ClassType();
		Assert.Same(meta, OptionsMeta);
		Assert.Equal(typeof(TOptions), TSettingsObject.ClassInfo(meta));
		Assert.Equal("Options.TOptions", TSettingsObject.ClassName(meta));
		// ClassNameIs ignores case.
		Assert.True(TSettingsObject.ClassNameIs(meta, "options.toptions"));
		Borland.Delphi.System.Unit.TraditionalClassNames = true;
		// TraditionalClassNames is static, so finally resets it for the other tests.
		try { Assert.Equal("TOptions", TSettingsObject.ClassName(meta)); }
		finally { Borland.Delphi.System.Unit.TraditionalClassNames = false; }

		a parent = TSettingsObject.ClassParent(meta);
		Assert.Same(TSettingsObject.MetaTSettingsObject.Instance, parent);
		// InheritsFrom holds only from child to parent.
		Assert.True(TSettingsObject.InheritsFrom(meta, parent));
		Assert.False(TSettingsObject.InheritsFrom((TSettingsObject.MetaTSettingsObject)parent, meta));
		Assert.Same(Invisibles.ExceptionHandler.TExceptionHandler.MetaTExceptionHandler.Instance, Borland.Delphi.System.Unit.GetMetaType(typeof(Invisibles.ExceptionHandler.TExceptionHandler).TypeHandle));

		// The lookup by name ignores case, and MethodName returns the declared casing.
		MemberInfo method = TSettingsObject.MethodAddress(meta, "setknowntype");
		Assert.Equal("SetKnownType", TSettingsObject.MethodName(meta, method));
		Assert.Null(TSettingsObject.MethodAddress(meta, "Missing"));
		Assert.Equal("ClassPrefix", ((FieldInfo)options.FieldAddress("ClassPrefix")).Name);

		object freed = null;
		Borland.Delphi.System.Unit.VCLFreeNotify = instance => freed = instance;
		// Free hands the instance to VCLFreeNotify, and the hook is cleared in finally because it
		// is static.
		try { options.Free(); }
		finally { Borland.Delphi.System.Unit.VCLFreeNotify = null; }
		Assert.Same(options, freed);

		object message = new TMessage { Msg = 7 };
		new TReceiver().Dispatch(ref message);
		Assert.Equal(7, ((TMessage)message).Result);
		message = new TMessage { Msg = 8 };
		new TReceiver().Dispatch(ref message);
		Assert.Equal(-1, ((TMessage)message).Result);
	}
}
