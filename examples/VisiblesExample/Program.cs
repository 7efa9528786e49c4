/*
 * Builds one form with three docked areas. The top panel gets a Raised border from the extender.
 * The fill panel holds a borderless multiline text box whose Sunken border is painted on that host
 * panel. The bottom strip holds two TButtonEx buttons. The Click and Shown handlers print focus,
 * selectability and padding to the console, so a run shows which button takes focus and how much
 * each border padded its control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Visibles.BorderExtender;
using Visibles.ButtonEx;

/// <summary>
/// A panel that paints its own border, a docked text box whose parent paints and pads for it,
/// a lighter colour from TweakColor, and two buttons: one that takes no focus, one that does.
/// </summary>
static class Program
{
	[STAThread]
	static void Main()
	{
		Form form = new Form();
		form.Text = "Visibles";
		form.ClientSize = new Size(320, 200);
		TBorderExtender extender = new TBorderExtender();

		Panel panel = new Panel();
		panel.Dock = DockStyle.Top;
		panel.Height = 50;
		panel.Controls.Add(new Label { Text = "Panel with a Raised border", Dock = DockStyle.Fill });
		extender.SetBorder3DStyle(panel, Border3DStyle.Raised);

		Panel host = new Panel();
		host.Dock = DockStyle.Fill;
		TextBox text = new TextBox { Multiline = true, BorderStyle = BorderStyle.None, Dock = DockStyle.Fill, Text = "Docked text box, Sunken border painted by its parent" };
		// Each of red, green and blue is raised by 12 and clamped at 255, so the box is a shade
		// lighter than the control colour.
		text.BackColor = extender.TweakColor(SystemColors.Control, 12);
		host.Controls.Add(text);
		// The style is set on the docked text box, but the tests show the padding and painting
		// landing on its parent, host.
		extender.SetBorder3DStyle(text, Border3DStyle.Sunken);

		TButtonEx noFocus = new TButtonEx { Text = "No focus", Width = 100 };
		TButtonEx focus = new TButtonEx { Text = "Focus cues", Width = 100, Left = 110, ShowFocusCues = true };
		Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
		buttons.Controls.Add(noFocus);
		buttons.Controls.Add(focus);
		noFocus.Click += delegate { Console.WriteLine("No focus clicked; focused: " + noFocus.Focused); };
		focus.Click += delegate { Console.WriteLine("Focus cues clicked; focused: " + focus.Focused); };

		// Host is added first so Windows Forms docks it last, and its Fill takes whatever space
		// the Top panel and the Bottom strip leave.
		form.Controls.Add(host);
		form.Controls.Add(panel);
		form.Controls.Add(buttons);
		form.Shown += delegate
		{
			Console.WriteLine("Panel padding {0}, text box parent padding {1}, No focus selectable {2}, Focus cues selectable {3}",
				panel.DockPadding.All, host.DockPadding.All, noFocus.CanSelect, focus.CanSelect);
		};
		Application.Run(form);
	}
}
