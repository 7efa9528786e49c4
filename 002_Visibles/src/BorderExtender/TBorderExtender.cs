/*
 * Draws a 3D border around controls given a Border3DStyle through this extender, keeping each
 * control's style in FBorder3DStyle. A Panel paints its own border inside its client area through
 * PaintHandler and reserves room for it with DockPadding. Any other control has its border drawn
 * by its parent in ParentPaintHandler, just outside the child's display rectangle; Parents records
 * which parent carries those hooked handlers. SetBorder3DStyle adds or removes the event hooks and
 * sets the padding, ParentChangedHandler moves the parent hooks when a control is reparented, and
 * Dispose unhooks the controls still keyed in FBorder3DStyle.
 */
using System;
using System.Drawing;
using Borland.Delphi;
using Borland.Delphi.System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Visibles.BorderExtender
{
    // ------------------------------------------------------------------------
    // TBorderExtender
    // ------------------------------------------------------------------------
    [ToolboxBitmap(typeof(TBorderExtender), "TBorderExtender.bmp"),
    ProvideProperty("Border3DStyle", typeof(Control))]
    public partial class TBorderExtender : System.ComponentModel.Component, IExtenderProvider
    {
        /// <summary>
        /// Maps each extended control to its boxed Border3DStyle; whether a control is a key here
        /// is what SetBorder3DStyle uses to decide if its handlers are already hooked.
        /// </summary>
        internal Hashtable FBorder3DStyle;
        /// <summary>
        /// Maps each non-panel extended control to the parent whose Paint and Resize it hooked;
        /// panels are stored with null, so ParentPaintHandler skips them.
        /// </summary>
        internal Hashtable Parents;

        public TBorderExtender()
        {
            this.FBorder3DStyle = new Hashtable();
            this.Parents = new Hashtable();
        }

        internal void PaintHandler(object Sender, System.Windows.Forms.PaintEventArgs e)
        {
            Control LControl = (Control)Sender;
            Border3DStyle Style = GetBorder3DStyle(LControl);
            // A Flat border fills the client rectangle, so it lies inside the panel, over the
            // strip that DockPadding keeps clear of docked children.
            if (Style != Border3DStyle.Adjust) ControlPaint.DrawBorder3D(e.Graphics, LControl.ClientRectangle, Style);
        }

        internal void ParentPaintHandler(object Sender, System.Windows.Forms.PaintEventArgs e)
        {
            Control LControl, LParent = (Control)Sender;
            // One parent can carry borders for several children, so each child is checked, and
            // only those with a non-null entry in Parents get a border.
            for (int Idx = 0, Stop = LParent.Controls.Count - 1; Idx <= Stop; Idx += 1)
            {
                LControl = LParent.Controls[Idx];
                if (LControl != null && this.Parents[LControl] != null)
                {
                    Border3DStyle Style = GetBorder3DStyle(LControl);
                    if (Style != Border3DStyle.Adjust)
                    {
                        // The child's display rectangle goes through screen coordinates into the
                        // parent's client coordinates, so the border can be drawn on the parent's
                        // surface around the child.
                        Rectangle R = LParent.RectangleToClient(LControl.RectangleToScreen(LControl.DisplayRectangle));
                        // Single-line styles widen the rectangle by 1 pixel per side and two-line
                        // styles by 2, matching the DockPadding widths; a child mapped to
                        // (10,10,100,20) gives (9,9,102,22) for Flat and (8,8,104,24) for Sunken.
                        switch (Style)
                        {
                            case Border3DStyle.RaisedOuter:
                            case Border3DStyle.SunkenOuter:
                            case Border3DStyle.RaisedInner:
                            case Border3DStyle.SunkenInner:
                            case Border3DStyle.Flat:
                                R = Rectangle.Inflate(R, 1, 1);
                                break;
                            case Border3DStyle.Raised:
                            case Border3DStyle.Etched:
                            case Border3DStyle.Bump:
                            case Border3DStyle.Sunken:
                                R = Rectangle.Inflate(R, 2, 2);
                                break;
                        }
                        ControlPaint.DrawBorder3D(e.Graphics, R, Style);
                    }
                }
            }
        }

        /// <summary>
        /// The children's borders are painted by the parent, so a resized parent repaints in full
        /// to redraw them at their new places.
        /// </summary>
        internal void ParentResizeHandler(object Sender, System.EventArgs e)
        {
            ((Control)Sender).Invalidate();
        }

        /// <summary>
        /// The border runs along the panel's edges, which move on resize, so the whole panel is
        /// repainted.
        /// </summary>
        internal void ResizeHandler(object Sender, System.EventArgs e)
        {
            ((Control)Sender).Invalidate();
        }

        /// <summary>
        /// SetBorder3DStyle hooks this only for a control sited in design mode.
        /// </summary>
        internal void DockChangedHandler(object Sender, System.EventArgs e)
        {
            // Reapplying the current style redoes the parent's DockPadding for the new dock state;
            // a child that is no longer docked had set it, so it goes back to 0.
            Control LControl = (Control)Sender;
            if (LControl.Parent is ScrollableControl && LControl.Dock == DockStyle.None) ((ScrollableControl)LControl.Parent).DockPadding.All = 0;
            SetBorder3DStyle(Sender, GetBorder3DStyle(Sender));
        }

        /// <summary>
        /// The old parent comes from Parents, because by the time this runs the control's Parent
        /// already names the new one.
        /// </summary>
        internal void ParentChangedHandler(object Sender, System.EventArgs e)
        {
            Control LControl = (Control)Sender;
            Control LOldParent = (Control)this.Parents[LControl];
            if (LOldParent != null)
            {
                // A control left without a parent keeps this null entry, which ParentPaintHandler
                // reads as nothing to draw.
                this.Parents[LControl] = null;
                LOldParent.Paint -= new PaintEventHandler(ParentPaintHandler);
                LOldParent.Resize -= new EventHandler(ParentResizeHandler);
                // A docked child had reserved padding in the old parent, so that padding goes back
                // to 0.
                if (LOldParent is ScrollableControl && LControl.Dock != DockStyle.None)
                {
                    ScrollableControl LParent = (ScrollableControl)LOldParent;
                    LParent.DockPadding.All = 0;
                    LParent.Invalidate();
                }
            }
            if (LControl.Parent != null)
            {
                this.Parents[LControl] = LControl.Parent;
                if (LControl.Parent is ScrollableControl && LControl.Dock != DockStyle.None)
                {
                    ScrollableControl LParent = (ScrollableControl)LControl.Parent;
                    // Padding of 0, 1 or 2 pixels matches the border width that ParentPaintHandler
                    // draws around the child.
                    switch (GetBorder3DStyle(LControl))
                    {
                        case Border3DStyle.Adjust:
                            LParent.DockPadding.All = 0;
                            break;
                        case Border3DStyle.RaisedOuter:
                        case Border3DStyle.SunkenOuter:
                        case Border3DStyle.RaisedInner:
                        case Border3DStyle.SunkenInner:
                        case Border3DStyle.Flat:
                            LParent.DockPadding.All = 1;
                            break;
                        case Border3DStyle.Raised:
                        case Border3DStyle.Etched:
                        case Border3DStyle.Bump:
                        case Border3DStyle.Sunken:
                            LParent.DockPadding.All = 2;
                            break;
                    }
                    LParent.Invalidate();
                }
                // Hooking the new parent is what makes its paint draw this child's border.
                LControl.Parent.Paint += new PaintEventHandler(ParentPaintHandler);
                LControl.Parent.Resize += new EventHandler(ParentResizeHandler);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Unhooking runs only for disposing == true, the call from Dispose(), and not for the
            // finalizer path.
            if (disposing)
            {
                System.Collections.IEnumerator LEnumerator = this.FBorder3DStyle.Keys.GetEnumerator();
                while (LEnumerator.MoveNext())
                {
                    Control LControl = (Control)LEnumerator.Current;
                    LControl.Paint -= new PaintEventHandler(PaintHandler);
                    LControl.Resize -= new EventHandler(ResizeHandler);
                    LControl.ParentChanged -= new EventHandler(ParentChangedHandler);
                    LControl.DockChanged -= new EventHandler(DockChangedHandler);
                    if (LControl.Parent != null)
                    {
                        LControl.Parent.Paint -= new PaintEventHandler(ParentPaintHandler);
                        LControl.Parent.Resize -= new EventHandler(ParentResizeHandler);
                    }
                }
            }
            base.Dispose(disposing);
        }

        public Color TweakColor(Color Color, int Delta)
        {
            // Each RGB channel is shifted by Delta and clamped to 0..255, and alpha is kept;
            // (200,100,10) with Delta 80 gives (255,180,90).
            return Color.FromArgb(Color.A,
            Math.Min(Math.Max(Color.R + Delta, 0), 255),
            Math.Min(Math.Max(Color.G + Delta, 0), 255),
            Math.Min(Math.Max(Color.B + Delta, 0), 255)
            );
        }

        public Color TweakColor(Color Color, int RDelta, int GDelta, int BDelta)
        {
            // Same clamping with a separate delta per channel; (10,10,10) with -20, 0, 20 gives
            // (0,10,30).
            return Color.FromArgb(Color.A,
            Math.Min(Math.Max(Color.R + RDelta, 0), 255),
            Math.Min(Math.Max(Color.G + GDelta, 0), 255),
            Math.Min(Math.Max(Color.B + BDelta, 0), 255)
            );
        }

        public bool CanExtend(object Extendee)
        {
            // The designer offers Border3DStyle only on controls for which this returns true, so
            // forms never get it.
            return Extendee is System.Windows.Forms.Control && !(Extendee is System.Windows.Forms.Form) && !(Extendee is TBorderExtender);
        }

        /// <summary>
        /// A control with no entry has no border, which reads as Adjust.
        /// </summary>
        [Category("Appearance")]
        [Description("Controls what type of border is designed aroud the control (requires BorderStyle at None)")]
        public Border3DStyle GetBorder3DStyle(object Ctl)
        {
            // An argument that is not a Control fails this cast with InvalidCastException.
            object Style = this.FBorder3DStyle[(Control)Ctl];
            return Style != null ? (Border3DStyle)Style : Border3DStyle.Adjust;
        }

        /// <summary>
        /// Adjust drops the control from both tables and undoes its hooks and padding; any other
        /// value is stored, hooks handlers on first use and sets padding to fit the border.
        /// </summary>
        public void SetBorder3DStyle(object Ctl, Border3DStyle Value)
        {
            Control LControl = (Control)Ctl;
            if (Value == Border3DStyle.Adjust)
            {
                // A panel draws its own border, so only its own Paint and Resize hooks and its own
                // padding are undone.
                if (LControl is Panel)
                {
                    LControl.Paint -= new PaintEventHandler(PaintHandler);
                    LControl.Resize -= new EventHandler(ResizeHandler);
                    Panel LPanel = (Panel)LControl;
                    LPanel.DockPadding.All = 0;
                }
                else
                {
                    // Other controls are unhooked from their own events and from the parent that
                    // draws for them; the parent's padding is reset only when this child is
                    // docked.
                    LControl.ParentChanged -= new EventHandler(ParentChangedHandler);
                    LControl.DockChanged -= new EventHandler(DockChangedHandler);
                    if (LControl.Parent != null)
                    {
                        LControl.Parent.Paint -= new PaintEventHandler(ParentPaintHandler);
                        LControl.Parent.Resize -= new EventHandler(ParentResizeHandler);
                        if (LControl.Parent is ScrollableControl && LControl.Dock != DockStyle.None)
                        {
                            ScrollableControl LParent = (ScrollableControl)LControl.Parent;
                            LParent.DockPadding.All = 0;
                            LParent.Invalidate();
                        }
                    }
                }
                // With the keys gone, a later non-Adjust value counts as unhooked and hooks the
                // handlers again.
                this.FBorder3DStyle.Remove(LControl);
                this.Parents.Remove(LControl);
            }
            else
            {
                // Handlers are added only when the control had no style yet, so setting a style
                // again, as DockChangedHandler does, hooks nothing twice.
                bool LHooked = this.FBorder3DStyle.Contains(LControl);
                this.FBorder3DStyle[LControl] = Value;
                if (LControl is Panel)
                {
                    // Null keeps ParentPaintHandler from drawing a second border for this panel
                    // from its parent.
                    this.Parents[LControl] = null;
                    if (!LHooked)
                    {
                        LControl.Paint += new PaintEventHandler(PaintHandler);
                        LControl.Resize += new EventHandler(ResizeHandler);
                    }
                    Panel LPanel = (Panel)LControl;
                    // Adjust never reaches this branch; padding of 1 or 2 matches the border width
                    // painted inside the panel, so docked children stay clear of it.
                    switch (Value)
                    {
                        case Border3DStyle.Adjust:
                            LPanel.DockPadding.All = 0;
                            break;
                        case Border3DStyle.RaisedOuter:
                        case Border3DStyle.SunkenOuter:
                        case Border3DStyle.RaisedInner:
                        case Border3DStyle.SunkenInner:
                        case Border3DStyle.Flat:
                            LPanel.DockPadding.All = 1;
                            break;
                        case Border3DStyle.Raised:
                        case Border3DStyle.Etched:
                        case Border3DStyle.Bump:
                        case Border3DStyle.Sunken:
                            LPanel.DockPadding.All = 2;
                            break;
                    }
                }
                else
                {
                    // The parent is recorded even when null, which ParentPaintHandler treats as no
                    // border to draw.
                    this.Parents[LControl] = LControl.Parent;
                    if (!LHooked) LControl.ParentChanged += new EventHandler(ParentChangedHandler);
                    // DockChanged is hooked only when the control is sited in design mode, so at
                    // run time a change of Dock leaves the parent padding as it was.
                    if (!LHooked && LControl.Site != null && LControl.Site.DesignMode) LControl.DockChanged += new EventHandler(DockChangedHandler);
                    if (LControl.Parent != null)
                    {
                        // Only a docked child pads its parent, so the strip where the border is
                        // drawn outside the child is kept free.
                        if (LControl.Parent is ScrollableControl && LControl.Dock != DockStyle.None)
                        {
                            ScrollableControl LParent = (ScrollableControl)LControl.Parent;
                            switch (Value)
                            {
                                case Border3DStyle.Adjust:
                                    LParent.DockPadding.All = 0;
                                    break;
                                case Border3DStyle.RaisedOuter:
                                case Border3DStyle.SunkenOuter:
                                case Border3DStyle.RaisedInner:
                                case Border3DStyle.SunkenInner:
                                case Border3DStyle.Flat:
                                    LParent.DockPadding.All = 1;
                                    break;
                                case Border3DStyle.Raised:
                                case Border3DStyle.Etched:
                                case Border3DStyle.Bump:
                                case Border3DStyle.Sunken:
                                    LParent.DockPadding.All = 2;
                                    break;
                            }
                            LParent.Invalidate();
                        }
                        if (!LHooked)
                        {
                            LControl.Parent.Paint += new PaintEventHandler(ParentPaintHandler);
                            LControl.Parent.Resize += new EventHandler(ParentResizeHandler);
                        }
                    }
                }
            }
            // Repaints the control under its new or removed style.
            LControl.Invalidate();
        }
    }
}
