/*
 * Shows an unhandled exception in a small form with the message, a collapsible box with full
 * details, and buttons to copy the details, continue, or exit the whole application. The
 * constructor builds the controls and records the full height. It then shrinks the form by the
 * centre panel's height so that only the top and bottom panels show, and fills the texts from the
 * exception. The More button switches between the two recorded heights.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Borland.Delphi;

namespace Invisibles
{
	[TUnitName("Invisibles.ExceptionHandler")]
	public class TDefaultErrorDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container Components;
		private System.Windows.Forms.Panel BottomPanel;
		private System.Windows.Forms.Panel TopPanel;
		private System.Windows.Forms.Panel CenterPanel;
		private System.Windows.Forms.Button CopyBtn;
		private System.Windows.Forms.Button CloseBtn;
		private System.Windows.Forms.Panel ContentPanel;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Label lblErrorText;
		private System.Windows.Forms.Button MoreBtn;
		private System.Windows.Forms.RichTextBox eFullErrorText;
		/// <summary>
		/// Full form height as designed; More restores it to show the detail box.
		/// </summary>
		internal int OriginalHeight;
		/// <summary>
		/// Collapsed height; with the designer's 134-pixel centre panel it is OriginalHeight - 134
		/// + 8.
		/// </summary>
		internal int ShortHeight;
		internal System.Windows.Forms.Button ContinueBtn;
		
		#region  Designer Generated Code 
		
		private void InitializeComponent()
		{
			BottomPanel = new System.Windows.Forms.Panel();
			ContentPanel = new System.Windows.Forms.Panel();
			CloseBtn = new System.Windows.Forms.Button();
			ContinueBtn = new System.Windows.Forms.Button();
			CopyBtn = new System.Windows.Forms.Button();
			TopPanel = new System.Windows.Forms.Panel();
			MoreBtn = new System.Windows.Forms.Button();
			lblErrorText = new System.Windows.Forms.Label();
			lblDescription = new System.Windows.Forms.Label();
			CenterPanel = new System.Windows.Forms.Panel();
			eFullErrorText = new System.Windows.Forms.RichTextBox();
			BottomPanel.SuspendLayout();
			TopPanel.SuspendLayout();
			CenterPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// BottomPanel
			// 
			BottomPanel.Controls.Add(ContentPanel);
			BottomPanel.Controls.Add(CloseBtn);
			BottomPanel.Controls.Add(ContinueBtn);
			BottomPanel.Controls.Add(CopyBtn);
			BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			BottomPanel.Location = new System.Drawing.Point(0, 242);
			BottomPanel.Name = "BottomPanel";
			BottomPanel.Size = new System.Drawing.Size(468, 46);
			BottomPanel.TabIndex = 1;
			// 
			// ContentPanel
			// 
			ContentPanel.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			ContentPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			ContentPanel.Location = new System.Drawing.Point(0, 0);
			ContentPanel.Name = "ContentPanel";
			ContentPanel.Size = new System.Drawing.Size(468, 4);
			ContentPanel.TabIndex = 3;
			// 
			// CloseBtn
			// 
			CloseBtn.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			CloseBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			CloseBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			CloseBtn.Location = new System.Drawing.Point(385, 14);
			CloseBtn.Name = "CloseBtn";
			CloseBtn.TabIndex = 1;
			CloseBtn.Text = "Close";
			CloseBtn.Click += new System.EventHandler(CloseBtn_Click);
			// 
			// ContinueBtn
			// 
			ContinueBtn.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			ContinueBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			ContinueBtn.Location = new System.Drawing.Point(304, 14);
			ContinueBtn.Name = "ContinueBtn";
			ContinueBtn.TabIndex = 0;
			ContinueBtn.Text = "Continue";
			ContinueBtn.Click += new System.EventHandler(ContinueBtn_Click);
			// 
			// CopyBtn
			// 
			CopyBtn.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			CopyBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			CopyBtn.Location = new System.Drawing.Point(8, 14);
			CopyBtn.Name = "CopyBtn";
			CopyBtn.Size = new System.Drawing.Size(108, 23);
			CopyBtn.TabIndex = 2;
			CopyBtn.Text = "&Copy to Clipboard";
			CopyBtn.Click += new System.EventHandler(CopyBtn_Click);
			// 
			// TopPanel
			// 
			TopPanel.Controls.Add(MoreBtn);
			TopPanel.Controls.Add(lblErrorText);
			TopPanel.Controls.Add(lblDescription);
			TopPanel.Dock = System.Windows.Forms.DockStyle.Top;
			TopPanel.Location = new System.Drawing.Point(0, 0);
			TopPanel.Name = "TopPanel";
			TopPanel.Size = new System.Drawing.Size(468, 108);
			TopPanel.TabIndex = 2;
			// 
			// MoreBtn
			// 
			MoreBtn.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			MoreBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			MoreBtn.Location = new System.Drawing.Point(385, 83);
			MoreBtn.Name = "MoreBtn";
			MoreBtn.TabIndex = 0;
			MoreBtn.Text = "&More >>";
			MoreBtn.Click += new System.EventHandler(MoreBtn_Click);
			// 
			// lblErrorText
			// 
			lblErrorText.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			lblErrorText.Location = new System.Drawing.Point(8, 77);
			lblErrorText.Name = "lblErrorText";
			lblErrorText.Size = new System.Drawing.Size(364, 28);
			lblErrorText.TabIndex = 1;
			// 
			// lblDescription
			// 
			lblDescription.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			lblDescription.Location = new System.Drawing.Point(8, 3);
			lblDescription.Name = "lblDescription";
			lblDescription.Size = new System.Drawing.Size(452, 65);
			lblDescription.TabIndex = 0;
			// 
			// CenterPanel
			// 
			CenterPanel.Controls.Add(eFullErrorText);
			CenterPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			CenterPanel.Location = new System.Drawing.Point(0, 108);
			CenterPanel.Name = "CenterPanel";
			CenterPanel.Size = new System.Drawing.Size(468, 134);
			CenterPanel.TabIndex = 3;
			// 
			// eFullErrorText
			// 
			eFullErrorText.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			eFullErrorText.BackColor = System.Drawing.SystemColors.Control;
			eFullErrorText.Location = new System.Drawing.Point(8, 8);
			eFullErrorText.Name = "eFullErrorText";
			eFullErrorText.ReadOnly = true;
			eFullErrorText.Size = new System.Drawing.Size(452, 116);
			eFullErrorText.TabIndex = 0;
			eFullErrorText.Text = "";
			eFullErrorText.WordWrap = false;
			// 
			// TDefaultErrorDialog
			// 
			this.AcceptButton = ContinueBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = CloseBtn;
			this.ClientSize = new System.Drawing.Size(468, 288);
			this.Controls.Add(CenterPanel);
			this.Controls.Add(TopPanel);
			this.Controls.Add(BottomPanel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TDefaultErrorDialog";
			this.ShowInTaskbar = false;
			this.TopMost = true;
			BottomPanel.ResumeLayout(false);
			TopPanel.ResumeLayout(false);
			CenterPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		
		#endregion 
		private void CopyBtn_Click(System.Object sender, System.EventArgs e)
		{
			// Passing true keeps the text on the clipboard after the process exits, which matters
			// because Close ends the application.
			System.Windows.Forms.Clipboard.SetDataObject(this.eFullErrorText.Text, true);
		}
		
		private void ContinueBtn_Click(System.Object sender, System.EventArgs e)
		{
			this.Close();
		}
		
		private void CloseBtn_Click(System.Object sender, System.EventArgs e)
		{
			// Ends the whole application, not just this dialog, unlike Continue.
			System.Windows.Forms.Application.Exit();
		}
		
		private void MoreBtn_Click(System.Object sender, System.EventArgs e)
		{
			// Index 1 is the letter after the '&' mnemonic: 'L' in "&Less <<", 'M' in "&More >>".
			// Changing either caption's prefix breaks this test.
			if (this.MoreBtn.Text[1] == 'L')
			{
				this.MoreBtn.Text = "&More >>";
				this.Size = new System.Drawing.Size(this.Size.Width, ShortHeight);
			}
			else
			{
				this.MoreBtn.Text = "&Less <<";
				this.Size = new System.Drawing.Size(this.Size.Width, OriginalHeight);
			}
		}
		
		protected override void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				if (!(Components == null))
				{
					Components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}
		
		public TDefaultErrorDialog(System.Exception E) : base()
		{
			//This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			this.OriginalHeight = this.Size.Height;
			this.ShortHeight = OriginalHeight - this.CenterPanel.Size.Height + 8;
			this.Size = new System.Drawing.Size(this.Size.Width, this.ShortHeight);
			this.Text = System.Windows.Forms.Application.ProductName + " Error";
			this.lblDescription.Text = "An error has occurred in the application that has not been handled automatically. Choose the Continue button if you wish to continue using the application. Choose the Close button if you wish to halt the application. Use the Copy to Clipboard button to place the error information in the clipboard for use in providing to the application support group.";
			this.lblErrorText.Text = E.Message;
			this.eFullErrorText.Text = string.Format("Application: [{0}/{1}]\r\n{2}\r\n{3}", new object[]{System.Windows.Forms.Application.ProductName, 
				System.Windows.Forms.Application.ProductVersion, 
				E.Message, 
				E.ToString()});
			// Lightens each colour channel by 10, capped at 255; for example 240 becomes 250 and
			// 250 becomes 255.
			this.eFullErrorText.BackColor = System.Drawing.Color.FromArgb(this.eFullErrorText.BackColor.A, Math.Min(255, this.eFullErrorText.BackColor.R + 10), Math.Min(255, this.eFullErrorText.BackColor.G + 10), Math.Min(255, this.eFullErrorText.BackColor.B + 10));
			this.ResumeLayout();
		}
		static TDefaultErrorDialog()
		{
			// Forces the static constructor of Invisibles.ExceptionHandler.Unit to run before this
			// type is used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Invisibles.ExceptionHandler.Unit).TypeHandle);
		}
	}

}
