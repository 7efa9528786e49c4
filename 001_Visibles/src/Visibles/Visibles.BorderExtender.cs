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
		/// Maps each extended control to its Border3DStyle; a control with no entry counts as
		/// Adjust, meaning no border.
		/// </summary>
		internal Hashtable FBorder3DStyle;
		/// <summary>
		/// Maps each non-panel control to the parent whose Paint and Resize handlers were hooked
		/// for it; panels are stored with null because they paint their own border.
		/// </summary>
		internal Hashtable Parents;

		internal void PaintHandler(object Sender, PaintEventArgs e){
			Control Control1;
			Border3DStyle Border3DStyle1;

			Control1 = ((Control)(Sender));
			Border3DStyle1 = GetBorder3DStyle(Control1);
			// Adjust is used as the "no border" value throughout this class.
			if (Border3DStyle1 != Border3DStyle.Adjust) {
				ControlPaint.DrawBorder3D(e.Graphics, Control1.ClientRectangle, ((Border3DStyle)(Border3DStyle1)));
			}
		}

		internal void ParentPaintHandler(object Sender, PaintEventArgs e){
			int I, Limit8;
			Control Control1;
			Control Control2;
			Rectangle r;
			Border3DStyle Border3DStyle1;

			Control1 = ((Control)(Sender));
			Limit8 = Control1.Controls.Count - 1;
			I = 0;
			if (Limit8 >= I) {
				Limit8++;
				do {
					Control2 = Control1.Controls[I];
					if (Control2 != null) {
						// Only children recorded in Parents with a non-null value are drawn here;
						// panels and controls without a border are skipped.
						if (Parents[Control2] != null) {
							Border3DStyle1 = GetBorder3DStyle(Control2);
							if (Border3DStyle1 != Border3DStyle.Adjust) {
								// DisplayRectangle is mapped through screen coordinates into the
								// parent's client space, so the border is drawn on the parent
								// around the child's bounds.
								r = Control1.RectangleToClient(Control2.RectangleToScreen(Control2.DisplayRectangle));
								// Single-line styles take 1 pixel on each side and double-line
								// styles take 2, so a 100x20 child with Sunken gets a 104x24
								// rectangle drawn around it.
								if (Border3DStyle1 == Border3DStyle.RaisedOuter || Border3DStyle1 == Border3DStyle.SunkenOuter || Border3DStyle1 == Border3DStyle.RaisedInner || Border3DStyle1 == Border3DStyle.SunkenInner || Border3DStyle1 == Border3DStyle.Flat) { r = Rectangle.Inflate(r, 1, 1); }
								else if (Border3DStyle1 == Border3DStyle.Raised || Border3DStyle1 == Border3DStyle.Etched || Border3DStyle1 == Border3DStyle.Bump || Border3DStyle1 == Border3DStyle.Sunken) { r = Rectangle.Inflate(r, 2, 2); }
								ControlPaint.DrawBorder3D(e.Graphics, r, ((Border3DStyle)(Border3DStyle1)));
							}
						}
					}
					I++;
				} while (I != Limit8);
			}
		}

		internal void ParentResizeHandler(object Sender, EventArgs e){
			Control Control1;

			Control1 = ((Control)(Sender));
			// The parent is invalidated on resize because a border drawn outside the child's
			// bounds would otherwise leave stale pixels.
			Control1.Invalidate();
		}

		internal void ResizeHandler(object Sender, EventArgs e){
			Control Control1;

			Control1 = ((Control)(Sender));
			Control1.Invalidate();
		}

		internal void DockChangedHandler(object Sender, EventArgs e){
			Control Control1;
			TBorderExtender LSelf;

			Control1 = ((Control)(Sender));
			LSelf = this;
			// Setting the current style again recomputes the parent's dock padding for the new
			// Dock value; a child that is no longer docked had set it, so it goes back to 0.
			if (Control1.Parent is ScrollableControl && Control1.Dock == DockStyle.None) { ((ScrollableControl)(Control1.Parent)).DockPadding.All = 0; }
			LSelf.SetBorder3DStyle(((Control)(Sender)), LSelf.GetBorder3DStyle(((Control)(Sender))));
		}

		internal void ParentChangedHandler(object Sender, EventArgs e){
			Control Control1;
			Control LParent;

			Control1 = ((Control)(Sender));
			// The handlers are removed from the previous parent recorded in Parents, because
			// Control1.Parent already points to the new one when this event fires.
			LParent = ((Control)(Parents[Control1]));
			if (LParent != null) {
				Parents[Control1] = null;
				LParent.Paint -= new PaintEventHandler(ParentPaintHandler);
				LParent.Resize -= new EventHandler(ParentResizeHandler);
				// Padding on the old parent is cleared only when the child was docked, since only
				// that case had set it.
				if (LParent is ScrollableControl && Control1.Dock != DockStyle.None) {
					((ScrollableControl)(LParent)).DockPadding.All = 0;
					((ScrollableControl)(((ScrollableControl)(LParent)))).Invalidate();
				}
			}
			if (Control1.Parent != null) {
				Parents[Control1] = Control1.Parent;
				if (Control1.Parent is ScrollableControl && Control1.Dock != DockStyle.None) {
					// The padding matches the border width, so a docked child is pushed inward by
					// 0, 1 or 2 pixels and leaves room for the border painted by its parent.
					switch (GetBorder3DStyle(Control1)) {
						case Border3DStyle.Adjust: ((ScrollableControl)(Control1.Parent)).DockPadding.All = 0;  break;
						case Border3DStyle.RaisedOuter: case Border3DStyle.SunkenOuter: case Border3DStyle.RaisedInner: case Border3DStyle.SunkenInner: case Border3DStyle.Flat: ((ScrollableControl)(Control1.Parent)).DockPadding.All = 1;  break;
						case Border3DStyle.Raised: case Border3DStyle.Etched: case Border3DStyle.Bump: case Border3DStyle.Sunken: ((ScrollableControl)(Control1.Parent)).DockPadding.All = 2;  break;
					}
					((ScrollableControl)(((ScrollableControl)(Control1.Parent)))).Invalidate();
				}
				Control1.Parent.Paint += new PaintEventHandler(ParentPaintHandler);
				Control1.Parent.Resize += new EventHandler(ParentResizeHandler);
			}
		}

		protected override void Dispose(bool disposing) {
			IEnumerator LEnumerator;
			Control Control3;

			if (disposing) {
				// Every control still in FBorder3DStyle is unhooked, so that controls outliving
				// this component do not keep it alive through event handlers.
				LEnumerator = ((IEnumerable)(FBorder3DStyle.Keys)).GetEnumerator();
				while (LEnumerator.MoveNext()) {
					Control3 = ((Control)(LEnumerator.Current));
					Control3.Paint -= new PaintEventHandler(PaintHandler);
					Control3.Resize -= new EventHandler(ResizeHandler);
					Control3.ParentChanged -= new EventHandler(ParentChangedHandler);
					Control3.DockChanged -= new EventHandler(DockChangedHandler);
					if (Control3.Parent != null) {
						Control3.Parent.Paint -= new PaintEventHandler(ParentPaintHandler);
						Control3.Parent.Resize -= new EventHandler(ParentResizeHandler);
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
			Color _TweakColor;
// Each channel is clamped to 0..255; for example R=250 with Delta 10 gives 255, and R=5 with
// Delta -10 gives 0.
_TweakColor = Color.FromArgb(((int)(Color.A)), Math.Min(Math.Max(((int)(Color.R)) + Delta, 0), (int)255), Math.Min(Math.Max(((int)(Color.G)) + Delta, 0), (int)255), Math.Min(Math.Max(((int)(Color.B)) + Delta, 0), (int)255));
			return _TweakColor;
		}

		public Color TweakColor(Color Color, int RDelta, int GDelta, int BDelta){
			Color _TweakColor;
_TweakColor = Color.FromArgb(((int)(Color.A)), Math.Min(Math.Max(((int)(Color.R)) + RDelta, 0), (int)255), Math.Min(Math.Max(((int)(Color.G)) + GDelta, 0), (int)255), Math.Min(Math.Max(((int)(Color.B)) + BDelta, 0), (int)255));
			return _TweakColor;
		}

		public bool CanExtend(object Extendee){
// Forms and other extenders are excluded; every other Control can carry a border.
if (((object)(Extendee) is Control) && (!(Extendee is Form)) && (!(Extendee is TBorderExtender))) {
				return true;
			}
			else {
				return false;
			}
		}

		[Category("Appearance")]
		[Description("Controls what type of border is designed aroud the control (requires BorderStyle at None)")]
		public Border3DStyle GetBorder3DStyle(object Ctl){
			Border3DStyle _GetBorder3DStyle;
object o1;
TBorderExtender Result;

Result = this;
// Ctl must be a Control, otherwise the cast throws.
o1 = Result.FBorder3DStyle[((Control)(Ctl))];
if (o1 != null) {_GetBorder3DStyle = (Border3DStyle)o1;} else {_GetBorder3DStyle = Border3DStyle.Adjust;}
			return _GetBorder3DStyle;
		}

		public void SetBorder3DStyle(object Ctl, Border3DStyle Value){
			Control o2;
			ScrollableControl o3;
			ScrollableControl o4;
			ScrollableControl _ScrollableControl;
			bool LHooked;

			o2 = ((Control)(Ctl));
			// Adjust removes the border: handlers are unhooked and padding is reset before the
			// entries are removed.
			if (Value == Border3DStyle.Adjust) {
				if (o2 is Panel) {
					o2.Paint -= new PaintEventHandler(PaintHandler);
					o2.Resize -= new EventHandler(ResizeHandler);
					o3 = ((ScrollableControl)(((ScrollableControl)(((Panel)(o2))))));
					o3.DockPadding.All = 0;
				}
				else {
					o2.ParentChanged -= new EventHandler(ParentChangedHandler);
					o2.DockChanged -= new EventHandler(DockChangedHandler);
					if (o2.Parent != null) {
						o2.Parent.Paint -= new PaintEventHandler(ParentPaintHandler);
						o2.Parent.Resize -= new EventHandler(ParentResizeHandler);
						if (o2.Parent is ScrollableControl && o2.Dock != DockStyle.None) {
							_ScrollableControl = (ScrollableControl)(object)(o2.Parent);
							_ScrollableControl.DockPadding.All = 0;
							_ScrollableControl.Invalidate();
						}
					}
				}
				FBorder3DStyle.Remove(o2);
				Parents.Remove(o2);
			}
			else {
				// Handlers are hooked only when the control had no style yet, so setting a style
				// again hooks nothing twice.
				LHooked = FBorder3DStyle.Contains(o2);
				FBorder3DStyle[o2] = Value;
				// A Panel paints its own border and pads itself, while any other control relies on
				// its parent for both.
				if (o2 is Panel) {
					Parents[o2] = null;
					if (!LHooked) {
						o2.Paint += new PaintEventHandler(PaintHandler);
						o2.Resize += new EventHandler(ResizeHandler);
					}
					o4 = (ScrollableControl)(object)(((Panel)(o2)));
					switch (Value) {
						case Border3DStyle.Adjust: o4.DockPadding.All = 0;  break;
						case Border3DStyle.RaisedOuter: case Border3DStyle.SunkenOuter: case Border3DStyle.RaisedInner: case Border3DStyle.SunkenInner: case Border3DStyle.Flat: o4.DockPadding.All = 1;  break;
						case Border3DStyle.Raised: case Border3DStyle.Etched: case Border3DStyle.Bump: case Border3DStyle.Sunken: o4.DockPadding.All = 2;  break;
					}
				}
				else {
					Parents[o2] = o2.Parent;
					if (!LHooked) { o2.ParentChanged += new EventHandler(ParentChangedHandler); }
					// DockChanged is hooked only at design time, so Dock changes made at run time
					// do not update the parent padding.
					if (!LHooked && o2.Site != null && o2.Site.DesignMode) { o2.DockChanged += new EventHandler(DockChangedHandler); }
					if (o2.Parent != null) {
						if (o2.Parent is ScrollableControl && o2.Dock != DockStyle.None) {
							_ScrollableControl = (ScrollableControl)(object)(o2.Parent);
							switch (Value) {
								case Border3DStyle.Adjust: _ScrollableControl.DockPadding.All = 0;  break;
								case Border3DStyle.RaisedOuter: case Border3DStyle.SunkenOuter: case Border3DStyle.RaisedInner: case Border3DStyle.SunkenInner: case Border3DStyle.Flat: _ScrollableControl.DockPadding.All = 1;  break;
								case Border3DStyle.Raised: case Border3DStyle.Etched: case Border3DStyle.Bump: case Border3DStyle.Sunken: _ScrollableControl.DockPadding.All = 2;  break;
							}
							_ScrollableControl.Invalidate();
						}
						if (!LHooked) {
							o2.Parent.Paint += new PaintEventHandler(ParentPaintHandler);
							o2.Parent.Resize += new EventHandler(ParentResizeHandler);
						}
					}
				}
			}
			o2.Invalidate();
		}
	}
}
