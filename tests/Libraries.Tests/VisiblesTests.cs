/*
 * Checks TBorderExtender and TButtonEx by their effects on real controls: DockPadding, pixels
 * drawn with DrawToBitmap, CanSelect and ActiveControl. A border shows as a non-white pixel at the
 * edge of a white control while the inside stays white. After Dispose the edge must be white
 * again, which is how these tests see that each control was hooked only once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Visibles.BorderExtender;
using Visibles.ButtonEx;
using Xunit;

public class VisiblesTests
{
	[Fact]
	public void BorderExtenderPaintsAPanelAndPadsIt()
	{
		TBorderExtender extender = new TBorderExtender();
		Panel panel = new Panel();
		panel.Size = new Size(40, 30);
		panel.BackColor = Color.White;
		extender.SetBorder3DStyle(panel, Border3DStyle.Sunken);
		// Sunken pads 2 pixels on every side; pixel (0,15) lies on the left edge and (20,15) in
		// the middle.
		Assert.Equal(2, panel.DockPadding.All);
		Bitmap image = new Bitmap(40, 30);
		panel.DrawToBitmap(image, new Rectangle(0, 0, 40, 30));
		Assert.NotEqual(Color.White.ToArgb(), image.GetPixel(0, 15).ToArgb());
		Assert.Equal(Color.White.ToArgb(), image.GetPixel(20, 15).ToArgb());

		extender.SetBorder3DStyle(panel, Border3DStyle.Adjust);
		// Adjust draws no border: the padding goes back to 0, yet the style is still reported.
		Assert.Equal(0, panel.DockPadding.All);
		Assert.Equal(Border3DStyle.Adjust, extender.GetBorder3DStyle(panel));

		// A style set twice is hooked once, so a disposed extender draws no border.
		extender.SetBorder3DStyle(panel, Border3DStyle.Sunken);
		extender.SetBorder3DStyle(panel, Border3DStyle.Raised);
		extender.Dispose();
		panel.DrawToBitmap(image, new Rectangle(0, 0, 40, 30));
		// A white left edge here shows that the disposed extender left no painting hooked.
		Assert.Equal(Color.White.ToArgb(), image.GetPixel(0, 15).ToArgb());
	}

	/// <summary>
	/// An ISite that reports DesignMode and offers no services, so the text box behaves as if it
	/// sat in the designer.
	/// </summary>
	class DesignSite : ISite
	{
		public IComponent Component { get; set; }
		public IContainer Container { get { return null; } }
		public bool DesignMode { get { return true; } }
		public string Name { get; set; }
		public object GetService(Type Service) { return null; }
	}

	[Fact]
	public void BorderExtenderFollowsDockChangesInTheDesignerWithoutHookingTwice()
	{
		TBorderExtender extender = new TBorderExtender();
		Panel panel = new Panel();
		panel.Size = new Size(40, 30);
		panel.BackColor = Color.White;
		TextBox text = new TextBox();
		text.BorderStyle = BorderStyle.None;
		text.Dock = DockStyle.Fill;
		text.Site = new DesignSite();
		panel.Controls.Add(text);
		extender.SetBorder3DStyle(text, Border3DStyle.Flat);
		// Docking away and back, as a designer does, must leave the parent's padding at 1 and must
		// not add a second hook.
		text.Dock = DockStyle.Top;
		text.Dock = DockStyle.Fill;
		Assert.Equal(1, panel.DockPadding.All);
		Bitmap image = new Bitmap(40, 30);
		panel.DrawToBitmap(image, new Rectangle(0, 0, 40, 30));
		// (20,0) is the top edge of the parent, where the text box's Flat border is painted.
		Assert.NotEqual(Color.White.ToArgb(), image.GetPixel(20, 0).ToArgb());
		extender.Dispose();
		image = new Bitmap(40, 30);
		panel.DrawToBitmap(image, new Rectangle(0, 0, 40, 30));
		Assert.Equal(Color.White.ToArgb(), image.GetPixel(20, 0).ToArgb());
	}

	[Fact]
	public void BorderExtenderPadsTheParentOfADockedControlAndFollowsItsMoves()
	{
		TBorderExtender extender = new TBorderExtender();
		Panel first = new Panel();
		Panel second = new Panel();
		TextBox text = new TextBox();
		text.Dock = DockStyle.Fill;
		first.Controls.Add(text);
		extender.SetBorder3DStyle(text, Border3DStyle.Flat);
		// A Flat border on a docked child pads its parent by 1.
		Assert.Equal(1, first.DockPadding.All);
		// Moving the control takes the padding off the old parent and puts it on the new one.
		second.Controls.Add(text);
		Assert.Equal(0, first.DockPadding.All);
		Assert.Equal(1, second.DockPadding.All);
		extender.SetBorder3DStyle(text, Border3DStyle.Adjust);
		Assert.Equal(0, second.DockPadding.All);

		// A Form is not offered the extender's property, while an ordinary control is.
		Assert.False(extender.CanExtend(new Form()));
		Assert.True(extender.CanExtend(text));
	}

	[Fact]
	public void TweakColorClampsEachChannel()
	{
		TBorderExtender extender = new TBorderExtender();
		Color color = Color.FromArgb(200, 250, 5, 128);
		// Red, green and blue each move by the amount and are clamped to 0–255 while alpha is
		// kept: 250+10 gives 255, 5−10 gives 0 and 128+10 gives 138.
		Assert.Equal(Color.FromArgb(200, 255, 15, 138), extender.TweakColor(color, 10));
		Assert.Equal(Color.FromArgb(200, 240, 0, 118), extender.TweakColor(color, -10));
		// The three-amount form changes red, green and blue separately.
		Assert.Equal(Color.FromArgb(200, 255, 0, 128), extender.TweakColor(color, 10, -10, 0));
	}

	[Fact]
	public void ButtonExTakesNoFocusUnlessShowFocusCues()
	{
		Form form = new Form();
		TButtonEx button = new TButtonEx();
		TextBox text = new TextBox();
		form.Controls.Add(text);
		form.Controls.Add(button);
		form.Show();
		text.Focus();
		// By default the button cannot be selected, so moving on from the text box wraps back to
		// the text box.
		Assert.False(button.CanSelect);
		form.SelectNextControl(text, true, true, true, true);
		Assert.Same(text, form.ActiveControl);
		// With ShowFocusCues set, the button becomes selectable and takes the focus next.
		button.ShowFocusCues = true;
		form.SelectNextControl(text, true, true, true, true);
		Assert.Same(button, form.ActiveControl);
		form.Close();
	}
}
