/*
 * Shows an unhandled exception in a modal, topmost dialog with a short message, a detail box
 * holding the full exception text, and buttons to copy that text, close the dialog or end the
 * application. The constructor builds the controls, then shrinks the form until the fill-docked
 * CenterPanel is nearly collapsed. MoreBtn switches between that short height and the designed
 * height, which the constructor keeps in originalHeight and shortHeight. InitializeComponent must
 * run first, because both heights are measured from the designed layout.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Invisibles.ExceptionHandler
{
	public partial class TDefaultErrorDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container Components;
		private System.Windows.Forms.Panel BottomPanel;
		private System.Windows.Forms.Panel TopPanel;
		private System.Windows.Forms.Panel CenterPanel;
		private System.Windows.Forms.Button CopyBtn;
		private System.Windows.Forms.Button ContinueBtn;
		private System.Windows.Forms.Button CloseBtn;
		private System.Windows.Forms.Panel ContentPanel;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Label lblErrorText;
		private System.Windows.Forms.Button MoreBtn;
		private System.Windows.Forms.TextBox eFullErrorText;
		/// <summary>
		/// Designed outer height, captured right after layout so that MoreBtn can restore the
		/// detail area.
		/// </summary>
		internal int originalHeight;
		/// <summary>
		/// Outer height with CenterPanel cut down to an 8-pixel strip; the constructor shows how it
		/// is computed.
		/// </summary>
		internal int shortHeight;

		private void InitializeComponent()
		{
			this.BottomPanel = new System.Windows.Forms.Panel();
			this.ContentPanel = new System.Windows.Forms.Panel();
			this.CloseBtn = new System.Windows.Forms.Button();
			this.ContinueBtn = new System.Windows.Forms.Button();
			this.CopyBtn = new System.Windows.Forms.Button();
			this.TopPanel = new System.Windows.Forms.Panel();
			this.MoreBtn = new System.Windows.Forms.Button();
			this.lblErrorText = new System.Windows.Forms.Label();
			this.lblDescription = new System.Windows.Forms.Label();
			this.CenterPanel = new System.Windows.Forms.Panel();
			this.eFullErrorText = new System.Windows.Forms.TextBox();
			this.BottomPanel.SuspendLayout();
			this.TopPanel.SuspendLayout();
			this.CenterPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// BottomPanel
			// 
			this.BottomPanel.Controls.Add(this.ContentPanel);
			this.BottomPanel.Controls.Add(this.CloseBtn);
			this.BottomPanel.Controls.Add(this.ContinueBtn);
			this.BottomPanel.Controls.Add(this.CopyBtn);
			this.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.BottomPanel.Location = new System.Drawing.Point(0, 242);
			this.BottomPanel.Name = "BottomPanel";
			this.BottomPanel.Size = new System.Drawing.Size(468, 46);
			this.BottomPanel.TabIndex = 1;
			// 
			// ContentPanel
			// 
			this.ContentPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.ContentPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.ContentPanel.Location = new System.Drawing.Point(0, 0);
			this.ContentPanel.Name = "ContentPanel";
			this.ContentPanel.Size = new System.Drawing.Size(468, 4);
			this.ContentPanel.TabIndex = 3;
			// 
			// CloseBtn
			// 
			this.CloseBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.CloseBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CloseBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.CloseBtn.Location = new System.Drawing.Point(385, 14);
			this.CloseBtn.Name = "CloseBtn";
			this.CloseBtn.TabIndex = 1;
			this.CloseBtn.Text = "Close";
			this.CloseBtn.Click += new System.EventHandler(this.CloseBtn_Click);
			// 
			// ContinueBtn
			// 
			this.ContinueBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.ContinueBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.ContinueBtn.Location = new System.Drawing.Point(304, 14);
			this.ContinueBtn.Name = "ContinueBtn";
			this.ContinueBtn.TabIndex = 0;
			this.ContinueBtn.Text = "Continue";
			this.ContinueBtn.Click += new System.EventHandler(this.ContinueBtn_Click);
			// 
			// CopyBtn
			// 
			this.CopyBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.CopyBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.CopyBtn.Location = new System.Drawing.Point(8, 14);
			this.CopyBtn.Name = "CopyBtn";
			this.CopyBtn.Size = new System.Drawing.Size(108, 23);
			this.CopyBtn.TabIndex = 2;
			this.CopyBtn.Text = "&Copy to Clipboard";
			this.CopyBtn.Click += new System.EventHandler(this.CopyBtn_Click);
			// 
			// TopPanel
			// 
			this.TopPanel.Controls.Add(this.MoreBtn);
			this.TopPanel.Controls.Add(this.lblErrorText);
			this.TopPanel.Controls.Add(this.lblDescription);
			this.TopPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.TopPanel.Location = new System.Drawing.Point(0, 0);
			this.TopPanel.Name = "TopPanel";
			this.TopPanel.Size = new System.Drawing.Size(468, 108);
			this.TopPanel.TabIndex = 2;
			// 
			// MoreBtn
			// 
			this.MoreBtn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.MoreBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.MoreBtn.Location = new System.Drawing.Point(385, 83);
			this.MoreBtn.Name = "MoreBtn";
			this.MoreBtn.TabIndex = 0;
			this.MoreBtn.Text = "&More >>";
			this.MoreBtn.Click += new System.EventHandler(this.MoreBtn_Click);
			// 
			// lblErrorText
			// 
			this.lblErrorText.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lblErrorText.Location = new System.Drawing.Point(8, 77);
			this.lblErrorText.Name = "lblErrorText";
			this.lblErrorText.Size = new System.Drawing.Size(364, 28);
			this.lblErrorText.TabIndex = 1;
			// 
			// lblDescription
			// 
			this.lblDescription.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lblDescription.Location = new System.Drawing.Point(8, 3);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(452, 65);
			this.lblDescription.TabIndex = 0;
			// 
			// CenterPanel
			// 
			this.CenterPanel.Controls.Add(this.eFullErrorText);
			this.CenterPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CenterPanel.Location = new System.Drawing.Point(0, 108);
			this.CenterPanel.Name = "CenterPanel";
			this.CenterPanel.Size = new System.Drawing.Size(468, 134);
			this.CenterPanel.TabIndex = 3;
			// 
			// eFullErrorText
			// 
			this.eFullErrorText.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.eFullErrorText.AutoSize = false;
			this.eFullErrorText.BackColor = System.Drawing.SystemColors.Control;
			this.eFullErrorText.Location = new System.Drawing.Point(8, 8);
			this.eFullErrorText.Multiline = true;
			this.eFullErrorText.Name = "eFullErrorText";
			this.eFullErrorText.ReadOnly = true;
			this.eFullErrorText.Size = new System.Drawing.Size(452, 116);
			this.eFullErrorText.TabIndex = 0;
			this.eFullErrorText.Text = "";
			this.eFullErrorText.WordWrap = false;
			// 
			// TDefaultErrorDialog
			// 
			this.AcceptButton = this.ContinueBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.CloseBtn;
			this.ClientSize = new System.Drawing.Size(468, 288);
			this.Controls.Add(this.CenterPanel);
			this.Controls.Add(this.TopPanel);
			this.Controls.Add(this.BottomPanel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TDefaultErrorDialog";
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.BottomPanel.ResumeLayout(false);
			this.TopPanel.ResumeLayout(false);
			this.CenterPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void CopyBtn_Click(object sender, System.EventArgs e)
		{
			// Passing true keeps the text on the clipboard after the process ends, which matters
			// because CloseBtn exits the application.
			System.Windows.Forms.Clipboard.SetDataObject(this.eFullErrorText.Text, true);
		}

		private void ContinueBtn_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void CloseBtn_Click(object sender, System.EventArgs e)
		{
			// Exit ends every message loop of the application, not just this dialog.
			System.Windows.Forms.Application.Exit();
		}

		private void MoreBtn_Click(object sender, System.EventArgs e)
		{
			// Tag starts null, so the first click expands the form. The test only matches a boxed
			// byte 1, so the Tag values must stay bytes.
			if (object.Equals(this.MoreBtn.Tag, (byte)1))
			{
				this.MoreBtn.Tag = (byte)0;
				this.MoreBtn.Text = "&More >>";
				this.Size = new System.Drawing.Size(this.Size.Width, this.shortHeight);
			}
			else
			{
				this.MoreBtn.Tag = (byte)1;
				this.MoreBtn.Text = "&Less <<";
				this.Size = new System.Drawing.Size(this.Size.Width, this.originalHeight);
			}
		}

		protected override void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				if (this.Components != null)
					this.Components.Dispose();
			}
			base.Dispose(Disposing);
		}

		public TDefaultErrorDialog(System.Exception e)
		{
			this.InitializeComponent();

			this.originalHeight = this.Size.Height;
			// CenterPanel fills the space between the docked panels, so taking away its height and
			// adding 8 back leaves an 8-pixel strip. With the designed 134-pixel panel, the form
			// shrinks by 126.
			this.shortHeight = (this.originalHeight - this.CenterPanel.Size.Height) + 8;
			this.Size = new System.Drawing.Size(this.Size.Width, this.shortHeight);

			this.Text = string.Concat(System.Windows.Forms.Application.ProductName, " Error");
			this.lblDescription.Text =
				"An error has occurred in the application that has not been handled automatically. " +
				"Choose the Continue button if you wish to continue using the application. " +
				"Choose the Close button if you wish to halt the application. " +
				"Use the Copy to Clipboard button to place the error information in the clipboard for " +
				"use in providing to the application support group.";

			this.lblErrorText.Text = e.Message;
			this.eFullErrorText.Text = string.Format("Application: [{0}/{1}]\r\n{2}\r\n{3}",
				System.Windows.Forms.Application.ProductName, System.Windows.Forms.Application.ProductVersion,
				e.Message, e.ToString());
			// The background is derived from the system control color by adding a constant to its
			// packed ARGB value.
			this.eFullErrorText.BackColor = System.Drawing.Color.FromArgb(this.eFullErrorText.BackColor.ToArgb() + 0xc0c0c);

			this.ResumeLayout();
		}
	}
}
