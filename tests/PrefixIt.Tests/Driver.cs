using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// Drives TFormMain as a user does: its handlers are called, and the dialogs they open are
/// answered by a timer that runs inside their modal loop.
/// </summary>
static partial class Driver
{
	public static readonly string OptionsFile = Path.ChangeExtension(Application.ExecutablePath, ".xml");
	public static readonly string LayoutFile = Path.ChangeExtension(Application.ExecutablePath, ".sts");

	/// <summary>A first run: no settings file and no stored layout.</summary>
	public static void FirstRun()
	{
		File.Delete(OptionsFile);
		File.Delete(LayoutFile);
	}

	public static void Click(object Obj, string Handler)
	{
		Obj.GetType().GetMethod(Handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Obj, new object[] { null, EventArgs.Empty });
	}

	/// <summary>The options as the settings file holds them.</summary>
	public static Options.TOptions Stored()
	{
		return (Options.TOptions)Options.TOptions.LoadFrom((Commons.Settings.TSettingsObject.MetaTSettingsObject)Borland.Delphi.System.Unit.GetMetaType(typeof(Options.TOptions).TypeHandle), OptionsFile);
	}

	public static void Accept(Form Form)
	{
		Form.AcceptButton.PerformClick();
	}

	/// <summary>Compiles a small assembly of the given source into Folder.</summary>
	public static string Compile(string Folder, string Name, string Source)
	{
		Directory.CreateDirectory(Folder);
		CompilerParameters parameters = new CompilerParameters();
		parameters.OutputAssembly = Path.Combine(Folder, Name + ".dll");
		CompilerResults results = CodeDomProvider.CreateProvider("CSharp").CompileAssemblyFromSource(parameters, Source);
		Assert.False(results.Errors.HasErrors, results.Errors.Count > 0 ? results.Errors[0].ToString() : "");
		return parameters.OutputAssembly;
	}

	/// <summary>A class, a struct, an enum, an exception, a type named Unit and an interface, in two namespaces.</summary>
	public const string SampleSource =
		"namespace Sample.Alpha { public class Widget {} public struct Point2 { public int X; } public enum Color2 { Red }" +
		" public class BadThingException : System.Exception {} public class Unit {} public interface IHidden {} }" +
		" namespace Sample.Beta { public class Gadget {} }";

	public const string ExtraSource = "namespace Sample.Beta { public class Extra {} }";

	static int Folders;

	public static string NewFolder()
	{
		string folder = Path.Combine(Path.GetTempPath(), "prefixit-tests-" + System.Diagnostics.Process.GetCurrentProcess().Id + "-" + (++Folders));
		Directory.CreateDirectory(folder);
		return folder;
	}

	static string FAssemblies;

	/// <summary>A folder with Sample.dll, Extra.dll and Broken.dll, which is no .NET assembly.</summary>
	public static string Assemblies
	{
		get
		{
			if (FAssemblies == null)
			{
				FAssemblies = NewFolder();
				Compile(FAssemblies, "Sample", SampleSource);
				Compile(FAssemblies, "Extra", ExtraSource);
				File.WriteAllText(Path.Combine(FAssemblies, "Broken.dll"), "no assembly");
			}
			return FAssemblies;
		}
	}

	/// <summary>The main window as the program opens it, shown.</summary>
	public static Main.TFormMain Start()
	{
		Main.TFormMain form = new Main.TFormMain();
		form.Show();
		Application.DoEvents();
		return form;
	}

	/// <summary>Clicks Load... (or Merge...) and picks the named assembly in the file dialog.</summary>
	public static void Pick(Main.TFormMain Form, string Handler, string Assembly)
	{
		Get<OpenFileDialog>(Form, "DialogLoad").FileName = Path.Combine(Assemblies, Assembly + ".dll");
		Answering(Accept, () => Click(Form, Handler));
	}

	public static ListView List(Main.TFormMain Form, string Name)
	{
		return Get<ListView>(Form, Name);
	}

	/// <summary>The row of ListNames or ListNamespaces with that text.</summary>
	public static ListViewItem Row(Main.TFormMain Form, string ListName, string Text)
	{
		foreach (ListViewItem item in List(Form, ListName).Items)
			if (item.Text == Text)
				return item;
		return null;
	}

	public static string Status(Main.TFormMain Form)
	{
		return Get<StatusBarPanel>(Form, "StatusBarAssemblies").Text;
	}
}
