using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Reaches the forms' private parts and answers the dialogs they open; shared by both test projects.</summary>
static partial class Driver
{
	const BindingFlags Members = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

	public static T Get<T>(object Obj, string Name)
	{
		return (T)Obj.GetType().GetField(Name, Members).GetValue(Obj);
	}

	/// <summary>Clicks the named button as the mouse does.</summary>
	public static void Press(object Obj, string Button)
	{
		typeof(Control).GetMethod("OnClick", Members).Invoke(Get<Button>(Obj, Button), new object[] { EventArgs.Empty });
	}

	/// <summary>Runs Action; each modal form it opens is handed to Answer, which must close it.</summary>
	public static void Answering(Action<Form> Answer, Action Action)
	{
		Form answered = null;
		Timer timer = new Timer();
		timer.Interval = 200;
		timer.Tick += delegate
		{
			foreach (Form form in Application.OpenForms)
				if (form.Modal && form != answered && form.Visible)
				{
					answered = form;
					Answer(form);
					break;
				}
		};
		timer.Start();
		try { Action(); }
		finally { timer.Stop(); timer.Dispose(); }
	}
}
