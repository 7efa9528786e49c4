/*
 * A Button that is not selectable unless ShowFocusCues is set, so by default it cannot receive
 * focus and draws no focus rectangle; ShowFocusCues switches ControlStyles.Selectable on demand.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Visibles
{
	[ToolboxBitmap(typeof(Button))]
	public class TButtonEx : Button
	{
		private System.ComponentModel.Container Components;
		bool FShowFocusCues;

		private void InitializeComponent() {
			Components = new System.ComponentModel.Container();
		}

		protected virtual void Initialize() {
			SetStyle(ControlStyles.Selectable, false);
			FShowFocusCues = false;
		}
		protected override void Dispose(bool Disposing) {

			if (Disposing && Components != null) {
				Components.Dispose();
			}
			base.Dispose(Disposing);

		}

		public TButtonEx() : base() {
			Initialize();
			InitializeComponent();
		}
		public TButtonEx(IContainer Container) : base() {
			Initialize();
			// The button registers itself with Container, which then disposes it along with its
			// other components.
			Container.Add(this);
			InitializeComponent();
		}

		[DefaultValue(false)]
		[Category("Appearance")]
		[Description("Determines if focus rectangle is shown")]
		[Browsable(true)]
		
		public bool ShowFocusCues {
			get {
				return FShowFocusCues;
			}
			set {
				// SetStyle runs only when the value actually changes.
				if (FShowFocusCues != value) {
					SetStyle(ControlStyles.Selectable, value);
					FShowFocusCues = value;
				}
			}
		}
	}
}
