/*
 * Shows the running application's product name and version in a fixed-size dialog centred on its
 * parent, inside a panel whose sunken border comes from the border extender. The OK button closes
 * it with DialogResult.OK. The constructor must call InitializeComponent before it sets any text,
 * because the labels exist only after that call.
 */
using System;
using System.Windows.Forms;

namespace About
{
    /// <summary>
    /// The about box: the product's name and version, and an OK button.
    /// </summary>
    public class TFormAbout : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private Visibles.TBorderExtender BorderExtender;
        private System.Windows.Forms.Panel PanelAbout;
        private System.Windows.Forms.Label LabelProduct;
        private Visibles.TButtonEx BtnOk;

        public TFormAbout()
        {
            this.InitializeComponent();
            // For a program named PrefixIt the title reads "About PrefixIt", as the dialog tests
            // expect.
            this.Text = "About " + System.Windows.Forms.Application.ProductName;
            this.LabelProduct.Text = System.Windows.Forms.Application.ProductName + " V" + System.Windows.Forms.Application.ProductVersion;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.BorderExtender = new Visibles.TBorderExtender();
            this.PanelAbout = new System.Windows.Forms.Panel();
            this.LabelProduct = new System.Windows.Forms.Label();
            this.BtnOk = new Visibles.TButtonEx(this.components);
            this.PanelAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelAbout
            // 
            this.BorderExtender.SetBorder3DStyle(this.PanelAbout, System.Windows.Forms.Border3DStyle.SunkenOuter);
            this.PanelAbout.Controls.Add(this.LabelProduct);
            this.PanelAbout.Location = new System.Drawing.Point(8, 8);
            this.PanelAbout.Name = "PanelAbout";
            this.PanelAbout.Size = new System.Drawing.Size(258, 60);
            // 
            // LabelProduct
            // 
            this.LabelProduct.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelProduct.Name = "LabelProduct";
            this.LabelProduct.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnOk
            // 
            this.BtnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.BtnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.BtnOk.Location = new System.Drawing.Point(100, 78);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Text = "OK";
            // 
            // TFormAbout
            // 
            this.ClientSize = new System.Drawing.Size(274, 110);
            this.Controls.Add(this.BtnOk);
            this.Controls.Add(this.PanelAbout);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TFormAbout";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.PanelAbout.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool Disposing)
        {
            if (Disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(Disposing);
        }
    }
}
