/*
 * Adds a Border3DStyle property to other controls and draws the chosen 3D border. A Panel paints
 * the border inside its own client area and gets DockPadding so that docked children leave the
 * border visible. Any other control has its border painted by its parent just outside its client
 * rectangle, and when it is docked the parent's DockPadding makes room for it. A missing style
 * means Adjust, which here stands for no border. Single-line styles use a 1-pixel margin, and
 * Raised, Etched, Bump and Sunken use 2, both for padding and for widening the drawn rectangle.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Visibles
{
	[ToolboxBitmap(typeof(TBorderExtender), "TBorderExtender.bmp")]
	[ProvideProperty("Border3DStyle", typeof(Control))]
	public class TBorderExtender : Component, IExtenderProvider
	{
		/// <summary>
		/// Maps each control to its Border3DStyle and holds only controls with a style other than
		/// Adjust; its keys are the controls that Dispose unhooks.
		/// </summary>
		internal Hashtable FBorder3DStyle;
		/// <summary>
		/// Maps each non-panel control to the parent whose Paint and Resize events it hooked;
		/// Panels are stored with null so that ParentPaintHandler skips them.
		/// </summary>
		internal Hashtable Parents;

		internal void PaintHandler(object Sender, PaintEventArgs e){
			Control LControl;
			Border3DStyle LStyle;

			LControl = (Control)Sender;
			LStyle = GetBorder3DStyle(LControl);
			// Adjust means no border, so nothing is drawn; the border sits inside the client
			// rectangle, which the panel's DockPadding keeps clear of docked children.
			if (LStyle != Border3DStyle.Adjust) {
				ControlPaint.DrawBorder3D(e.Graphics, LControl.ClientRectangle, LStyle);
			}
		}

		internal void ParentPaintHandler(object Sender, PaintEventArgs e){
			int I, Limit;
			Control LParent;
			Control LControl;
			Rectangle R;
			Border3DStyle LStyle;

			LParent = (Control)Sender;
			// Every child of the parent is checked, but only those with a non-null Parents entry,
			// that is, hooked non-panel controls, get a border drawn on the parent's surface.
			Limit = LParent.Controls.Count - 1;
			I = 0;
			if (Limit >= I) {
				Limit++;
				do {
					LControl = LParent.Controls[I];
					if (LControl != null) {
						if (Parents[LControl] != null) {
							LStyle = GetBorder3DStyle(LControl);
							if (LStyle != Border3DStyle.Adjust) {
								// The child's display rectangle is mapped to screen and then to
								// parent client coordinates, then widened by the border width so
								// the border lands just outside it; for example, a client area at
								// (10,10) of 100x20 with Sunken draws at (8,8) of 104x24.
								R = LParent.RectangleToClient(LControl.RectangleToScreen(LControl.DisplayRectangle));
								if (LStyle == Border3DStyle.RaisedOuter || LStyle == Border3DStyle.SunkenOuter || LStyle == Border3DStyle.RaisedInner || LStyle == Border3DStyle.SunkenInner || LStyle == Border3DStyle.Flat) { R = Rectangle.Inflate(R, 1, 1); }
								else if (LStyle == Border3DStyle.Raised || LStyle == Border3DStyle.Etched || LStyle == Border3DStyle.Bump || LStyle == Border3DStyle.Sunken) { R = Rectangle.Inflate(R, 2, 2); }
								ControlPaint.DrawBorder3D(e.Graphics, R, LStyle);
							}
						}
					}
					I++;
				} while (I != Limit);
			}
		}

		internal void ParentResizeHandler(object Sender, EventArgs e){
			Control LParent;

			LParent = (Control)Sender;
			// The whole parent is invalidated so that the borders drawn around its children are
			// repainted after a resize.
			LParent.Invalidate();
		}

		internal void ResizeHandler(object Sender, EventArgs e){
			Control LControl;

			LControl = (Control)Sender;
			// The whole panel is repainted so its inner border follows the new size.
			LControl.Invalidate();
		}

		internal void DockChangedHandler(object Sender, EventArgs e){
			Control LControl;

			LControl = (Control)Sender;
			// Setting the current style again recomputes the parent's dock padding for the new
			// Dock value; a child that is no longer docked had set it, so it goes back to 0.
			if (LControl.Parent is ScrollableControl && LControl.Dock == DockStyle.None) { ((ScrollableControl)LControl.Parent).DockPadding.All = 0; }
			SetBorder3DStyle(LControl, GetBorder3DStyle(LControl));
		}

		internal void ParentChangedHandler(object Sender, EventArgs e){
			Control LControl;
			Control LOldParent;

			LControl = (Control)Sender;
			// The handlers are removed from the previous parent recorded in Parents, because
			// LControl.Parent already points to the new one when this event fires.
			LOldParent = (Control)Parents[LControl];
			if (LOldParent != null) {
				Parents[LControl] = null;
				LOldParent.Paint -= new PaintEventHandler(ParentPaintHandler);
				LOldParent.Resize -= new EventHandler(ParentResizeHandler);
				// The old parent's padding is cleared only if the control is docked, since only
				// then had it been set.
				if (LOldParent is ScrollableControl && LControl.Dock != DockStyle.None) {
					((ScrollableControl)LOldParent).DockPadding.All = 0;
					LOldParent.Invalidate();
				}
			}
			if (LControl.Parent != null) {
				Parents[LControl] = LControl.Parent;
				if (LControl.Parent is ScrollableControl && LControl.Dock != DockStyle.None) {
					// Padding for the new parent follows the same 0, 1 or 2 rule as
					// SetBorder3DStyle.
					switch (GetBorder3DStyle(LControl)) {
						case Border3DStyle.Adjust: ((ScrollableControl)LControl.Parent).DockPadding.All = 0;  break;
						case Border3DStyle.RaisedOuter: case Border3DStyle.SunkenOuter: case Border3DStyle.RaisedInner: case Border3DStyle.SunkenInner: case Border3DStyle.Flat: ((ScrollableControl)LControl.Parent).DockPadding.All = 1;  break;
						case Border3DStyle.Raised: case Border3DStyle.Etched: case Border3DStyle.Bump: case Border3DStyle.Sunken: ((ScrollableControl)LControl.Parent).DockPadding.All = 2;  break;
					}
					LControl.Parent.Invalidate();
				}
				LControl.Parent.Paint += new PaintEventHandler(ParentPaintHandler);
				LControl.Parent.Resize += new EventHandler(ParentResizeHandler);
			}
		}

		protected override void Dispose(bool disposing) {
			IEnumerator LEnumerator;
			Control LControl;

			// Each styled control is unhooked; removing a handler that was never added, such as
			// ParentChanged on a Panel, has no effect. Parent hooks are removed from the current
			// Parent.
			if (disposing) {
				LEnumerator = FBorder3DStyle.Keys.GetEnumerator();
				while (LEnumerator.MoveNext()) {
					LControl = (Control)LEnumerator.Current;
					LControl.Paint -= new PaintEventHandler(PaintHandler);
					LControl.Resize -= new EventHandler(ResizeHandler);
					LControl.ParentChanged -= new EventHandler(ParentChangedHandler);
					LControl.DockChanged -= new EventHandler(DockChangedHandler);
					if (LControl.Parent != null) {
						LControl.Parent.Paint -= new PaintEventHandler(ParentPaintHandler);
						LControl.Parent.Resize -= new EventHandler(ParentResizeHandler);
					}
				}
			}
			base.Dispose(disposing);
		}

		public TBorderExtender() : base() {
			FBorder3DStyle = new Hashtable();
			Parents = new Hashtable();
		}
		public Color TweakColor(Color Color, int Delta){
			// Each channel is clamped to 0..255; for example R=250 with Delta 10 gives 255, and R=5
			// with Delta -10 gives 0.
			return Color.FromArgb(Color.A, Math.Min(Math.Max(Color.R + Delta, 0), 255), Math.Min(Math.Max(Color.G + Delta, 0), 255), Math.Min(Math.Max(Color.B + Delta, 0), 255));
		}

		public Color TweakColor(Color Color, int RDelta, int GDelta, int BDelta){
			return Color.FromArgb(Color.A, Math.Min(Math.Max(Color.R + RDelta, 0), 255), Math.Min(Math.Max(Color.G + GDelta, 0), 255), Math.Min(Math.Max(Color.B + BDelta, 0), 255));
		}

		public bool CanExtend(object Extendee){
			// Any control except a Form or this extender gets the property.
			if ((Extendee is Control) && (!(Extendee is Form)) && (!(Extendee is TBorderExtender))) {
				return true;
			}
			else {
				return false;
			}
		}

		[Category("Appearance")]
		[Description("Controls what type of border is designed aroud the control (requires BorderStyle at None)")]
		public Border3DStyle GetBorder3DStyle(object Ctl){
			object LStyle;

			// A control that was never set, or was reset to Adjust, has no entry and reads back as
			// Adjust.
			LStyle = FBorder3DStyle[(Control)Ctl];
			if (LStyle != null) {return (Border3DStyle)LStyle;} else {return Border3DStyle.Adjust;}
		}

		public void SetBorder3DStyle(object Ctl, Border3DStyle Value){
			Control LControl;
			Panel LPanel;
			ScrollableControl LParent;
			bool LHooked;

			LControl = (Control)Ctl;
			// Adjust undoes what the other branch set up: Panels lose their own handlers and
			// padding, and other controls lose their parent hooks and, if docked, the parent's
			// padding.
			if (Value == Border3DStyle.Adjust) {
				if (LControl is Panel) {
					LControl.Paint -= new PaintEventHandler(PaintHandler);
					LControl.Resize -= new EventHandler(ResizeHandler);
					LPanel = (Panel)LControl;
					LPanel.DockPadding.All = 0;
				}
				else {
					LControl.ParentChanged -= new EventHandler(ParentChangedHandler);
					LControl.DockChanged -= new EventHandler(DockChangedHandler);
					if (LControl.Parent != null) {
						LControl.Parent.Paint -= new PaintEventHandler(ParentPaintHandler);
						LControl.Parent.Resize -= new EventHandler(ParentResizeHandler);
						if (LControl.Parent is ScrollableControl && LControl.Dock != DockStyle.None) {
							LParent = (ScrollableControl)LControl.Parent;
							LParent.DockPadding.All = 0;
							LParent.Invalidate();
						}
					}
				}
				FBorder3DStyle.Remove(LControl);
				Parents.Remove(LControl);
			}
			else {
				// Handlers are hooked only when the control had no style yet, so setting a style
				// again hooks nothing twice.
				LHooked = FBorder3DStyle.Contains(LControl);
				FBorder3DStyle[LControl] = Value;
				if (LControl is Panel) {
					// Null here keeps ParentPaintHandler from also drawing the Panel's border on
					// its parent.
					Parents[LControl] = null;
					if (!LHooked) {
						LControl.Paint += new PaintEventHandler(PaintHandler);
						LControl.Resize += new EventHandler(ResizeHandler);
					}
					LPanel = (Panel)LControl;
					// Padding equals the border width, 1 for single-line styles and 2 for the
					// others, so docked children don't cover the border.
					switch (Value) {
						case Border3DStyle.Adjust: LPanel.DockPadding.All = 0;  break;
						case Border3DStyle.RaisedOuter: case Border3DStyle.SunkenOuter: case Border3DStyle.RaisedInner: case Border3DStyle.SunkenInner: case Border3DStyle.Flat: LPanel.DockPadding.All = 1;  break;
						case Border3DStyle.Raised: case Border3DStyle.Etched: case Border3DStyle.Bump: case Border3DStyle.Sunken: LPanel.DockPadding.All = 2;  break;
					}
				}
				else {
					Parents[LControl] = LControl.Parent;
					if (!LHooked) { LControl.ParentChanged += new EventHandler(ParentChangedHandler); }
					// DockChanged is followed only in design mode, so at run time a change of Dock
					// does not update the parent's padding.
					if (!LHooked && LControl.Site != null && LControl.Site.DesignMode) { LControl.DockChanged += new EventHandler(DockChangedHandler); }
					// If there is no parent yet, ParentChangedHandler sets up the parent hooks
					// later, once a parent is assigned.
					if (LControl.Parent != null) {
						if (LControl.Parent is ScrollableControl && LControl.Dock != DockStyle.None) {
							LParent = (ScrollableControl)LControl.Parent;
							switch (Value) {
								case Border3DStyle.Adjust: LParent.DockPadding.All = 0;  break;
								case Border3DStyle.RaisedOuter: case Border3DStyle.SunkenOuter: case Border3DStyle.RaisedInner: case Border3DStyle.SunkenInner: case Border3DStyle.Flat: LParent.DockPadding.All = 1;  break;
								case Border3DStyle.Raised: case Border3DStyle.Etched: case Border3DStyle.Bump: case Border3DStyle.Sunken: LParent.DockPadding.All = 2;  break;
							}
							LParent.Invalidate();
						}
						if (!LHooked) {
							LControl.Parent.Paint += new PaintEventHandler(ParentPaintHandler);
							LControl.Parent.Resize += new EventHandler(ParentResizeHandler);
						}
					}
				}
			}
			// The control is repainted so a Panel's own border appears or disappears at once.
			LControl.Invalidate();
		}
	}
}
