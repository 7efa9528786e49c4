/*
 * A Button that by default cannot take focus: Initialize clears the Selectable style, and setting
 * ShowFocusCues to true turns it back on, so the button can be focused and show its focus
 * rectangle.
 */
using System.Drawing;
using Borland.Delphi;
using Borland.Delphi.System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Visibles.ButtonEx
{
    // ------------------------------------------------------------------------
    // TButtonEx
    // ------------------------------------------------------------------------
    [ToolboxBitmap(typeof(System.Windows.Forms.Button))]
    public class TButtonEx : Button
    {
        private System.ComponentModel.Container Components;
        private bool FShowFocusCues;

        private void InitializeComponent()
        {
            this.Components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Runs before InitializeComponent in both constructors; being virtual, a subclass can
        /// change the starting style.
        /// </summary>
        protected virtual void Initialize()
        {
            this.SetStyle(ControlStyles.Selectable, false);
            this.FShowFocusCues = false;
        }

        protected override void Dispose(bool Disposing)
        {
            if (Disposing && this.Components != null) this.Components.Dispose();
            base.Dispose(Disposing);
        }

        public TButtonEx() { Initialize(); InitializeComponent(); }
        /// <summary>
        /// The container overload adds the button to the given container, which then disposes it
        /// with its other components.
        /// </summary>
        public TButtonEx(System.ComponentModel.IContainer Container) { Initialize(); Container.Add(this); InitializeComponent(); }

        [Category("Appearance")]
        [Description("Determines if focus rectangle is shown")]
        [Browsable(true)]
        [DefaultValue(false)]
        public bool ShowFocusCues
        {
            [param: In] set
            {
                // The style is changed only when the value differs, so setting the same value
                // again does nothing.
                if (this.FShowFocusCues != value)
                {
                    this.SetStyle(ControlStyles.Selectable, value);
                    this.FShowFocusCues = value;
                }
            }
            get { return this.FShowFocusCues; }
        }
    }
}
