/*
 * Provides a modal dialog for editing a persisted TOptions set in one of three modes: general
 * naming prefixes and postfix flags, a custom prefix for one namespace, or a custom name for one
 * type. The constructor loads a working copy and falls back to defaults when loading throws. Each
 * Show method picks the visible panel and enables the custom controls, then fills the controls
 * from that copy. On Ok, the enabled state of those controls decides whether a namespace or type
 * entry is recorded, and the options are stored. The check list and the custom text box update
 * each other, with the ItemCheck handler detached during programmatic changes so they do not echo.
 */
using System;
using System.Windows.Forms;

namespace Options
{
    public class TFormOptions : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        
        public TFormOptions()
        {
          //
          // Required for Windows Form Designer support
          //
          this.InitializeComponent();
    
          this.Text = System.Windows.Forms.Application.ProductName + " " + "Options";
          try
          {
            // Any exception from loading leaves a fresh default TOptions, so a failed load does
            // not leave FOptions unset.
            FOptions = TOptions.Load();
          }
          catch (Exception)
          {
            FOptions = new TOptions();
          }
          FRefreshRequired = false;
        }
        private System.Windows.Forms.Panel PanelNormal;
        private Visibles.TBorderExtender BorderExtender;
        private Visibles.TButtonEx BtnOk;
        private Visibles.TButtonEx BtnCancel;
        private System.Windows.Forms.TextBox TextClassPrefix;
        private System.Windows.Forms.TextBox TextExceptionPrefix;
        private System.Windows.Forms.Label Label1;
        private System.Windows.Forms.Label Label2;
        private System.Windows.Forms.CheckBox CheckException;
        private System.Windows.Forms.CheckBox CheckClass;
        private System.Windows.Forms.Label Label3;
        private System.Windows.Forms.TextBox TextRecordPrefix;
        private Visibles.TButtonEx BtnReload;
        private System.Windows.Forms.Label Label4;
        private System.Windows.Forms.TextBox TextEnumeratedPrefix;
        private System.Windows.Forms.CheckedListBox ListNamespacePrefixes;
        private System.Windows.Forms.Label LabelCustomNamePrefix;
        private System.Windows.Forms.TextBox TextCustomNamePrefix;
        private System.Windows.Forms.Panel PanelCustom;
        private System.Windows.Forms.CheckBox CheckFullOptionsInUnits;
    
        /// <summary>
        /// Working copy edited by every mode; the Options property clones on the way in and out, so
        /// outside code never shares this instance.
        /// </summary>
        private TOptions FOptions;
        /// <summary>
        /// Set when something that affects generated names changes: a prefix or postfix option, or
        /// any edit of the list or custom text. Each Show method clears it first.
        /// </summary>
        private bool FRefreshRequired;
    
        /// <summary>
        /// Name given to the last namespace or type call, passed with SelectedExclude to the
        /// known-namespace or known-type entry on Ok; empty in general mode.
        /// </summary>
        private string SelectedName;
        private bool SelectedExclude;
    
        [System.ComponentModel.Browsable(false)]
        public TOptions Options
        {
            get
            {
                // Returns a clone, so callers cannot alter the working copy except through the
                // setter.
                return (TOptions) this.FOptions.Clone();
            }
    
            [param: System.Runtime.InteropServices.In]
            set
            {
                // Clones the incoming value and persists it at once, whatever any later dialog
                // result is.
                this.FOptions = (TOptions) value.Clone();
                this.FOptions.Store();
            }
        }
    
    
        [System.ComponentModel.Browsable(false)]
        public bool RefreshRequired
        {
            get
            {
                return this.FRefreshRequired;
            }
        }
    
        /// <summary>
        /// Namespace mode: both custom controls are enabled, and the list offers each dot-separated
        /// segment of Namespace as a checkable item, pre-checked from any stored prefix for that
        /// namespace.
        /// </summary>
        public System.Windows.Forms.DialogResult ShowDialogNamespace(string Namespace, string CustomPrefix, bool Exclude)
        {
          this.FRefreshRequired = false;
          this.PanelCustom.Visible = true;
          this.PanelNormal.Visible = false;
          this.ListNamespacePrefixes.Enabled = true;
          this.TextCustomNamePrefix.Enabled = true;
          this.ListNamespacePrefixes.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Window);
          this.TextCustomNamePrefix.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Window);
          this.SelectedName = Namespace;
          this.SelectedExclude = Exclude;
          this.ListNamespacePrefixes.Items.Clear();
          this.TextCustomNamePrefix.Text = CustomPrefix;
          // The handler is detached so pre-checking from the stored prefix neither overwrites
          // CustomPrefix in the text box nor sets the refresh flag.
          this.ListNamespacePrefixes.ItemCheck -=  new System.Windows.Forms.ItemCheckEventHandler(this.ListNamespacePrefixes_ItemCheck);
          string[] Splitted = Namespace.Split(new char[] {'.'});
          int Index;
          int Item;
          // An empty namespace still yields one empty item.
          int Last = Splitted.Length - 1;
          for (Index = 0 ; Index <= Last; Index++)
            this.ListNamespacePrefixes.Items.Add(Splitted[Index]);
          System.Collections.Hashtable Hashtable = this.FOptions.GetHashedKnownNamespaces();
          // The lookup key is the upper-cased namespace.
          TKnownNamespace KnownNamespace = Hashtable[Namespace.ToUpper()] as TKnownNamespace;
          if (KnownNamespace != null && !string.IsNullOrEmpty(KnownNamespace.Prefix))
          {
            Splitted = KnownNamespace.Prefix.Split(new char[] {'.'});
            int LastPrefix = Splitted.Length - 1;
            for (Index = 0 ; Index <= LastPrefix; Index++)
            {
              // IndexOf finds the first equal item, so for a repeated segment as in A.B.A only the
              // first A is checked. For namespace A.B.C with stored prefix A.C, items 0 and 2 end
              // up checked.
              Item = this.ListNamespacePrefixes.Items.IndexOf(Splitted[Index]);
              if (Item >= 0)
                this.ListNamespacePrefixes.SetItemChecked(Item, true);
            }
          }
          this.ListNamespacePrefixes.ItemCheck +=  new System.Windows.Forms.ItemCheckEventHandler(this.ListNamespacePrefixes_ItemCheck);
          this.OptionsToControls(this.FOptions);
          // Calls the base method because this class hides ShowDialog with a version that would
          // reset to general mode.
          return base.ShowDialog();
        }
    
        /// <summary>
        /// Type mode: the list is emptied, disabled and tinted, so only the custom name text is
        /// editable, and Ok records a known-type entry.
        /// </summary>
        public System.Windows.Forms.DialogResult ShowDialogName(string Name, string CustomName, bool Exclude)
        {
          this.FRefreshRequired = false;
          this.PanelCustom.Visible = true;
          this.PanelNormal.Visible = false;
          this.ListNamespacePrefixes.Enabled = false;
          this.TextCustomNamePrefix.Enabled = true;
          this.ListNamespacePrefixes.BackColor = this.BorderExtender.TweakColor(this.BackColor, 10);
          this.TextCustomNamePrefix.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Window);
          this.SelectedName = Name;
          this.SelectedExclude = Exclude;
          this.ListNamespacePrefixes.Items.Clear();
          this.TextCustomNamePrefix.Text = CustomName;
          this.OptionsToControls(this.FOptions);
          return base.ShowDialog();
        }
    
        /// <summary>
        /// General mode: only the prefix and postfix panel is shown. Because this hides rather than
        /// overrides Form.ShowDialog, a call through a Form reference skips this setup.
        /// </summary>
        public new System.Windows.Forms.DialogResult ShowDialog()
        {
          this.FRefreshRequired = false;
          this.PanelCustom.Visible = false;
          this.PanelNormal.Visible = true;
          this.ListNamespacePrefixes.Enabled = false;
          this.TextCustomNamePrefix.Enabled = false;
          this.ListNamespacePrefixes.BackColor = this.BorderExtender.TweakColor(this.BackColor, 10);
          this.TextCustomNamePrefix.BackColor = this.ListNamespacePrefixes.BackColor;
          this.SelectedName = "";
          this.SelectedExclude = false;
          this.ListNamespacePrefixes.Items.Clear();
          this.TextCustomNamePrefix.Text = "";
          this.OptionsToControls(this.FOptions);
          return base.ShowDialog();
        }
    
        private void BtnOk_Click(object sender, System.EventArgs e)
        {
          this.FRefreshRequired = this.FRefreshRequired || this.ControlsToOptions(this.FOptions);
          // The enabled state set by the Show method picks the mode: list enabled means namespace
          // mode, text alone means type mode, and neither means general mode with no entry
          // written.
          if (this.ListNamespacePrefixes.Enabled)
            this.FOptions.SetKnownNamespace(this.SelectedName, this.TextCustomNamePrefix.Text.Trim(), this.SelectedExclude);
          else if (this.TextCustomNamePrefix.Enabled)
            this.FOptions.SetKnownType(this.SelectedName, this.TextCustomNamePrefix.Text.Trim(), this.SelectedExclude);
          this.FOptions.Store();
        }
    
        private void BtnReload_Click(object sender, System.EventArgs e)
        {
          try
          {
            // On a failed load the current working copy is kept. The controls are not refilled
            // here, and since this button's DialogResult is OK the dialog closes after the click.
            this.FOptions = TOptions.Load();
          }
          catch (Exception)
          {
          }
        }
    
        /// <summary>
        /// Rebuilds the custom prefix from the checked segments joined with dots. ItemCheck is
        /// raised before the state changes, so GetItemChecked still returns the old value and the
        /// XOR flips it for the clicked item. With items A, B, C, A already checked and C being
        /// checked, the loop yields A. then C., giving A.C.
        /// </summary>
        private void ListNamespacePrefixes_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
          this.FRefreshRequired = true;
          System.Text.StringBuilder Namespace = new System.Text.StringBuilder();
          int Last = this.ListNamespacePrefixes.Items.Count - 1;
          int Index;
          for (Index = 0 ; Index <= Last; Index++)
            if (this.ListNamespacePrefixes.GetItemChecked(Index) ^ Index == e.Index)
            {
              Namespace.Append(this.ListNamespacePrefixes.Items[Index] as string);
              Namespace.Append('.');
            }
          // Drops the trailing dot; with nothing checked the length stays 0 and the text becomes
          // empty.
          Namespace.Length = System.Math.Max(Namespace.Length - 1, 0);
          this.TextCustomNamePrefix.Text = Namespace.ToString();
        }
    
        /// <summary>
        /// Typing a prefix by hand sets the refresh flag. In namespace mode it also unchecks every
        /// segment with the handler detached, so a rebuilt prefix does not replace the typed text.
        /// </summary>
        private void TextCustomNamePrefix_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
          this.FRefreshRequired = true;
          if (this.ListNamespacePrefixes.Enabled)
          {
            this.ListNamespacePrefixes.ItemCheck -=  new System.Windows.Forms.ItemCheckEventHandler(this.ListNamespacePrefixes_ItemCheck);
            int Last = this.ListNamespacePrefixes.Items.Count - 1;
            int Index;
            for (Index = 0 ; Index <= Last; Index++)
            {
              this.ListNamespacePrefixes.SetItemChecked(Index, false);
            }
            this.ListNamespacePrefixes.ItemCheck +=  new System.Windows.Forms.ItemCheckEventHandler(this.ListNamespacePrefixes_ItemCheck);
          }
        }
    
        private void OptionsToControls(TOptions Options)
        {
          this.TextClassPrefix.Text = Options.ClassPrefix;
          this.TextRecordPrefix.Text = Options.RecordPrefix;
          this.TextEnumeratedPrefix.Text = Options.EnumeratedPrefix;
          this.TextExceptionPrefix.Text = Options.ExceptionPrefix;
          this.CheckException.Checked = Options.RemoveExceptionPostfix;
          this.CheckClass.Checked = Options.RemoveClassPostfix;
          this.CheckFullOptionsInUnits.Checked = Options.FullOptionsInUnits;
        }
    
        /// <summary>
        /// Copies trimmed texts and check states into Options and reports whether any prefix or
        /// either postfix flag changed. A null prefix compares as empty, and FullOptionsInUnits is
        /// copied without counting as a change. Example: stored ClassPrefix T with box text " T "
        /// trims to T and counts as no change.
        /// </summary>
        private bool ControlsToOptions(TOptions Options)
        {
          bool Result = false;
          Result = Result | string.CompareOrdinal(Options.ClassPrefix ?? "", this.TextClassPrefix.Text.Trim()) != 0;
          Options.ClassPrefix = this.TextClassPrefix.Text.Trim();
          Result = Result | string.CompareOrdinal(Options.RecordPrefix ?? "", this.TextRecordPrefix.Text.Trim()) != 0;
          Options.RecordPrefix = this.TextRecordPrefix.Text.Trim();
          Result = Result | string.CompareOrdinal(Options.EnumeratedPrefix ?? "", this.TextEnumeratedPrefix.Text.Trim()) != 0;
          Options.EnumeratedPrefix = this.TextEnumeratedPrefix.Text.Trim();
          Result = Result | string.CompareOrdinal(Options.ExceptionPrefix ?? "", this.TextExceptionPrefix.Text.Trim()) != 0;
          Options.ExceptionPrefix = this.TextExceptionPrefix.Text.Trim();
          Result = Result | Options.RemoveExceptionPostfix != this.CheckException.Checked;
          Options.RemoveExceptionPostfix = this.CheckException.Checked;
          Result = Result | Options.RemoveClassPostfix != this.CheckClass.Checked;
          Options.RemoveClassPostfix = this.CheckClass.Checked;
          Options.FullOptionsInUnits = this.CheckFullOptionsInUnits.Checked;
          return Result;
        }
    
        /// <summary>
        /// Both panels get the same location and size, so only the one made visible by the Show
        /// method is seen, with Ok, Cancel and Reload below them. The designer defaults in the
        /// prefix boxes are overwritten by OptionsToControls before display.
        /// </summary>
        private void InitializeComponent()
        {
          this.components = new System.ComponentModel.Container();
          this.PanelNormal = new System.Windows.Forms.Panel();
          this.CheckFullOptionsInUnits = new System.Windows.Forms.CheckBox();
          this.Label4 = new System.Windows.Forms.Label();
          this.TextEnumeratedPrefix = new System.Windows.Forms.TextBox();
          this.Label3 = new System.Windows.Forms.Label();
          this.TextRecordPrefix = new System.Windows.Forms.TextBox();
          this.CheckClass = new System.Windows.Forms.CheckBox();
          this.CheckException = new System.Windows.Forms.CheckBox();
          this.Label2 = new System.Windows.Forms.Label();
          this.Label1 = new System.Windows.Forms.Label();
          this.TextExceptionPrefix = new System.Windows.Forms.TextBox();
          this.TextClassPrefix = new System.Windows.Forms.TextBox();
          this.TextCustomNamePrefix = new System.Windows.Forms.TextBox();
          this.ListNamespacePrefixes = new System.Windows.Forms.CheckedListBox();
          this.LabelCustomNamePrefix = new System.Windows.Forms.Label();
          this.BorderExtender = new Visibles.TBorderExtender();
          this.BtnOk = new Visibles.TButtonEx(this.components);
          this.BtnCancel = new Visibles.TButtonEx(this.components);
          this.BtnReload = new Visibles.TButtonEx(this.components);
          this.PanelCustom = new System.Windows.Forms.Panel();
          this.PanelNormal.SuspendLayout();
          this.PanelCustom.SuspendLayout();
          this.SuspendLayout();
          // 
          // PanelNormal
          // 
          this.PanelNormal.Anchor = ((System.Windows.Forms.AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
          this.BorderExtender.SetBorder3DStyle(this.PanelNormal, System.Windows.Forms.Border3DStyle.SunkenOuter);
          this.PanelNormal.Controls.Add(this.CheckFullOptionsInUnits);
          this.PanelNormal.Controls.Add(this.Label4);
          this.PanelNormal.Controls.Add(this.TextEnumeratedPrefix);
          this.PanelNormal.Controls.Add(this.Label3);
          this.PanelNormal.Controls.Add(this.TextRecordPrefix);
          this.PanelNormal.Controls.Add(this.CheckClass);
          this.PanelNormal.Controls.Add(this.CheckException);
          this.PanelNormal.Controls.Add(this.Label2);
          this.PanelNormal.Controls.Add(this.Label1);
          this.PanelNormal.Controls.Add(this.TextExceptionPrefix);
          this.PanelNormal.Controls.Add(this.TextClassPrefix);
          this.PanelNormal.DockPadding.All = 1;
          this.PanelNormal.Location = new System.Drawing.Point(0, 0);
          this.PanelNormal.Name = "PanelNormal";
          this.PanelNormal.Size = new System.Drawing.Size(258, 177);
          this.PanelNormal.TabIndex = 0;
          // 
          // CheckFullOptionsInUnits
          // 
          this.CheckFullOptionsInUnits.Anchor = ((System.Windows.Forms.AnchorStyles) (AnchorStyles.Top | AnchorStyles.Right));
          this.BorderExtender.SetBorder3DStyle(this.CheckFullOptionsInUnits, System.Windows.Forms.Border3DStyle.Adjust);
          this.CheckFullOptionsInUnits.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
          this.CheckFullOptionsInUnits.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
          this.CheckFullOptionsInUnits.Location = new System.Drawing.Point(52, 152);
          this.CheckFullOptionsInUnits.Name = "CheckFullOptionsInUnits";
          this.CheckFullOptionsInUnits.Size = new System.Drawing.Size(139, 16);
          this.CheckFullOptionsInUnits.TabIndex = 9;
          this.CheckFullOptionsInUnits.Text = "Full Options in Units";
          this.CheckFullOptionsInUnits.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
          // 
          // Label4
          // 
          this.Label4.Anchor = ((System.Windows.Forms.AnchorStyles) (AnchorStyles.Top | AnchorStyles.Right));
          this.BorderExtender.SetBorder3DStyle(this.Label4, System.Windows.Forms.Border3DStyle.Adjust);
          this.Label4.Location = new System.Drawing.Point(72, 62);
          this.Label4.Name = "Label4";
          this.Label4.Size = new System.Drawing.Size(104, 16);
          this.Label4.TabIndex = 8;
          this.Label4.Text = "Enumerated Prefix";
          this.Label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
          // 
          // TextEnumeratedPrefix
          // 
          this.TextEnumeratedPrefix.Anchor = ((System.Windows.Forms.AnchorStyles) (AnchorStyles.Top | AnchorStyles.Right));
          this.TextEnumeratedPrefix.AutoSize = false;
          this.TextEnumeratedPrefix.BackColor = System.Drawing.SystemColors.Window;
          this.BorderExtender.SetBorder3DStyle(this.TextEnumeratedPrefix, System.Windows.Forms.Border3DStyle.Adjust);
          this.TextEnumeratedPrefix.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
          this.TextEnumeratedPrefix.Location = new System.Drawing.Point(180, 60);
          this.TextEnumeratedPrefix.Name = "TextEnumeratedPrefix";
          this.TextEnumeratedPrefix.Size = new System.Drawing.Size(64, 18);
          this.TextEnumeratedPrefix.TabIndex = 2;
          this.TextEnumeratedPrefix.Text = "T";
          this.TextEnumeratedPrefix.WordWrap = false;
          // 
          // Label3
          // 
          this.Label3.Anchor = ((System.Windows.Forms.AnchorStyles) (AnchorStyles.Top | AnchorStyles.Right));
          this.BorderExtender.SetBorder3DStyle(this.Label3, System.Windows.Forms.Border3DStyle.Adjust);
          this.Label3.Location = new System.Drawing.Point(88, 38);
          this.Label3.Name = "Label3";
          this.Label3.Size = new System.Drawing.Size(88, 16);
          this.Label3.TabIndex = 6;
          this.Label3.Text = "Record Prefix";
          this.Label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
          // 
          // TextRecordPrefix
          // 
          this.TextRecordPrefix.Anchor = ((System.Windows.Forms.AnchorStyles) (AnchorStyles.Top | AnchorStyles.Right));
          this.TextRecordPrefix.AutoSize = false;
          this.TextRecordPrefix.BackColor = System.Drawing.SystemColors.Window;
          this.BorderExtender.SetBorder3DStyle(this.TextRecordPrefix, System.Windows.Forms.Border3DStyle.Adjust);
          this.TextRecordPrefix.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
          this.TextRecordPrefix.Location = new System.Drawing.Point(180, 36);
          this.TextRecordPrefix.Name = "TextRecordPrefix";
          this.TextRecordPrefix.Size = new System.Drawing.Size(64, 18);
          this.TextRecordPrefix.TabIndex = 1;
          this.TextRecordPrefix.Text = "R";
          this.TextRecordPrefix.WordWrap = false;
          // 
          // CheckClass
          // 
          this.CheckClass.Anchor = ((System.Windows.Forms.AnchorStyles) (AnchorStyles.Top | AnchorStyles.Right));
          this.BorderExtender.SetBorder3DStyle(this.CheckClass, System.Windows.Forms.Border3DStyle.Adjust);
          this.CheckClass.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
          this.CheckClass.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
          this.CheckClass.Location = new System.Drawing.Point(52, 128);
          this.CheckClass.Name = "CheckClass";
          this.CheckClass.Size = new System.Drawing.Size(139, 16);
          this.CheckClass.TabIndex = 5;
          this.CheckClass.Text = "No COM Class Postfix";
          this.CheckClass.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
          // 
          // CheckException
          // 
          this.CheckException.Anchor = ((System.Windows.Forms.AnchorStyles) (AnchorStyles.Top | AnchorStyles.Right));
          this.BorderExtender.SetBorder3DStyle(this.CheckException, System.Windows.Forms.Border3DStyle.Adjust);
          this.CheckException.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
          this.CheckException.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
          this.CheckException.Location = new System.Drawing.Point(52, 108);
          this.CheckException.Name = "CheckException";
          this.CheckException.Size = new System.Drawing.Size(139, 16);
          this.CheckException.TabIndex = 4;
          this.CheckException.Text = "No Exception Postfix";
          this.CheckException.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
          // 
          // Label2
          // 
          this.Label2.Anchor = ((System.Windows.Forms.AnchorStyles) (AnchorStyles.Top | AnchorStyles.Right));
          this.BorderExtender.SetBorder3DStyle(this.Label2, System.Windows.Forms.Border3DStyle.Adjust);
          this.Label2.Location = new System.Drawing.Point(86, 85);
          this.Label2.Name = "Label2";
          this.Label2.Size = new System.Drawing.Size(88, 16);
          this.Label2.TabIndex = 3;
          this.Label2.Text = "Exception Prefix";
          this.Label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
          // 
          // Label1
          // 
          this.Label1.Anchor = ((System.Windows.Forms.AnchorStyles) (AnchorStyles.Top | AnchorStyles.Right));
          this.BorderExtender.SetBorder3DStyle(this.Label1, System.Windows.Forms.Border3DStyle.Adjust);
          this.Label1.Location = new System.Drawing.Point(86, 14);
          this.Label1.Name = "Label1";
          this.Label1.Size = new System.Drawing.Size(88, 16);
          this.Label1.TabIndex = 2;
          this.Label1.Text = "Class Prefix";
          this.Label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
          // 
          // TextExceptionPrefix
          // 
          this.TextExceptionPrefix.Anchor = ((System.Windows.Forms.AnchorStyles) (AnchorStyles.Top | AnchorStyles.Right));
          this.TextExceptionPrefix.AutoSize = false;
          this.TextExceptionPrefix.BackColor = System.Drawing.SystemColors.Window;
          this.BorderExtender.SetBorder3DStyle(this.TextExceptionPrefix, System.Windows.Forms.Border3DStyle.Adjust);
          this.TextExceptionPrefix.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
          this.TextExceptionPrefix.Location = new System.Drawing.Point(180, 84);
          this.TextExceptionPrefix.Name = "TextExceptionPrefix";
          this.TextExceptionPrefix.Size = new System.Drawing.Size(64, 18);
          this.TextExceptionPrefix.TabIndex = 3;
          this.TextExceptionPrefix.Text = "E";
          this.TextExceptionPrefix.WordWrap = false;
          // 
          // TextClassPrefix
          // 
          this.TextClassPrefix.Anchor = ((System.Windows.Forms.AnchorStyles) (AnchorStyles.Top | AnchorStyles.Right));
          this.TextClassPrefix.AutoSize = false;
          this.TextClassPrefix.BackColor = System.Drawing.SystemColors.Window;
          this.BorderExtender.SetBorder3DStyle(this.TextClassPrefix, System.Windows.Forms.Border3DStyle.Adjust);
          this.TextClassPrefix.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
          this.TextClassPrefix.Location = new System.Drawing.Point(180, 12);
          this.TextClassPrefix.Name = "TextClassPrefix";
          this.TextClassPrefix.Size = new System.Drawing.Size(64, 18);
          this.TextClassPrefix.TabIndex = 0;
          this.TextClassPrefix.Text = "T";
          this.TextClassPrefix.WordWrap = false;
          // 
          // TextCustomNamePrefix
          // 
          this.TextCustomNamePrefix.Anchor = ((System.Windows.Forms.AnchorStyles) (AnchorStyles.Top | AnchorStyles.Right));
          this.TextCustomNamePrefix.AutoSize = false;
          this.TextCustomNamePrefix.BackColor = System.Drawing.SystemColors.Window;
          this.BorderExtender.SetBorder3DStyle(this.TextCustomNamePrefix, System.Windows.Forms.Border3DStyle.Adjust);
          this.TextCustomNamePrefix.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
          this.TextCustomNamePrefix.Location = new System.Drawing.Point(100, 116);
          this.TextCustomNamePrefix.Name = "TextCustomNamePrefix";
          this.TextCustomNamePrefix.Size = new System.Drawing.Size(148, 18);
          this.TextCustomNamePrefix.TabIndex = 11;
          this.TextCustomNamePrefix.Text = "";
          this.TextCustomNamePrefix.WordWrap = false;
          this.TextCustomNamePrefix.KeyDown +=  new System.Windows.Forms.KeyEventHandler(this.TextCustomNamePrefix_KeyDown);
          // 
          // ListNamespacePrefixes
          // 
          this.ListNamespacePrefixes.Anchor = ((System.Windows.Forms.AnchorStyles) (AnchorStyles.Top | AnchorStyles.Right));
          this.ListNamespacePrefixes.BackColor = System.Drawing.SystemColors.Window;
          this.BorderExtender.SetBorder3DStyle(this.ListNamespacePrefixes, System.Windows.Forms.Border3DStyle.Adjust);
          this.ListNamespacePrefixes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
          this.ListNamespacePrefixes.CheckOnClick = true;
          this.ListNamespacePrefixes.IntegralHeight = false;
          this.ListNamespacePrefixes.Location = new System.Drawing.Point(100, 28);
          this.ListNamespacePrefixes.Name = "ListNamespacePrefixes";
          this.ListNamespacePrefixes.Size = new System.Drawing.Size(148, 84);
          this.ListNamespacePrefixes.TabIndex = 9;
          this.ListNamespacePrefixes.ItemCheck +=  new System.Windows.Forms.ItemCheckEventHandler(this.ListNamespacePrefixes_ItemCheck);
          // 
          // LabelCustomNamePrefix
          // 
          this.LabelCustomNamePrefix.Anchor = ((System.Windows.Forms.AnchorStyles) (AnchorStyles.Top | AnchorStyles.Right));
          this.BorderExtender.SetBorder3DStyle(this.LabelCustomNamePrefix, System.Windows.Forms.Border3DStyle.Adjust);
          this.LabelCustomNamePrefix.Location = new System.Drawing.Point(100, 8);
          this.LabelCustomNamePrefix.Name = "LabelCustomNamePrefix";
          this.LabelCustomNamePrefix.Size = new System.Drawing.Size(124, 16);
          this.LabelCustomNamePrefix.TabIndex = 10;
          this.LabelCustomNamePrefix.Text = "Custom Name / Prefix";
          // 
          // BtnOk
          // 
          this.BtnOk.Anchor = ((System.Windows.Forms.AnchorStyles) (AnchorStyles.Bottom | AnchorStyles.Right));
          this.BtnOk.BackColor = System.Drawing.Color.LightSteelBlue;
          this.BorderExtender.SetBorder3DStyle(this.BtnOk, System.Windows.Forms.Border3DStyle.Adjust);
          this.BtnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
          this.BtnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
          this.BtnOk.Location = new System.Drawing.Point(98, 184);
          this.BtnOk.Name = "BtnOk";
          this.BtnOk.TabIndex = 1;
          this.BtnOk.Text = "&Ok";
          this.BtnOk.Click +=  new System.EventHandler(this.BtnOk_Click);
          // 
          // BtnCancel
          // 
          this.BtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles) (AnchorStyles.Bottom | AnchorStyles.Right));
          this.BtnCancel.BackColor = System.Drawing.Color.LightSteelBlue;
          this.BorderExtender.SetBorder3DStyle(this.BtnCancel, System.Windows.Forms.Border3DStyle.Adjust);
          this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
          this.BtnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
          this.BtnCancel.Location = new System.Drawing.Point(178, 184);
          this.BtnCancel.Name = "BtnCancel";
          this.BtnCancel.TabIndex = 2;
          this.BtnCancel.Text = "&Cancel";
          // 
          // BtnReload
          // 
          this.BtnReload.Anchor = ((System.Windows.Forms.AnchorStyles) (AnchorStyles.Bottom | AnchorStyles.Left));
          this.BtnReload.BackColor = System.Drawing.Color.LightSteelBlue;
          this.BorderExtender.SetBorder3DStyle(this.BtnReload, System.Windows.Forms.Border3DStyle.Adjust);
          this.BtnReload.DialogResult = System.Windows.Forms.DialogResult.OK;
          this.BtnReload.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
          this.BtnReload.Location = new System.Drawing.Point(5, 184);
          this.BtnReload.Name = "BtnReload";
          this.BtnReload.TabIndex = 3;
          this.BtnReload.Text = "&Reload";
          this.BtnReload.Click +=  new System.EventHandler(this.BtnReload_Click);
          // 
          // PanelCustom
          // 
          this.PanelCustom.Anchor = ((System.Windows.Forms.AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
          this.BorderExtender.SetBorder3DStyle(this.PanelCustom, System.Windows.Forms.Border3DStyle.SunkenOuter);
          this.PanelCustom.Controls.Add(this.LabelCustomNamePrefix);
          this.PanelCustom.Controls.Add(this.ListNamespacePrefixes);
          this.PanelCustom.Controls.Add(this.TextCustomNamePrefix);
          this.PanelCustom.DockPadding.All = 1;
          this.PanelCustom.Location = new System.Drawing.Point(0, 0);
          this.PanelCustom.Name = "PanelCustom";
          this.PanelCustom.Size = new System.Drawing.Size(258, 177);
          this.PanelCustom.TabIndex = 4;
          // 
          // TFormOptions
          // 
          this.AcceptButton = this.BtnOk;
          this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
          this.CancelButton = this.BtnCancel;
          this.ClientSize = new System.Drawing.Size(258, 213);
          this.Controls.Add(this.BtnReload);
          this.Controls.Add(this.BtnCancel);
          this.Controls.Add(this.BtnOk);
          this.Controls.Add(this.PanelNormal);
          this.Controls.Add(this.PanelCustom);
          this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
          this.MaximizeBox = false;
          this.MinimizeBox = false;
          this.Name = "TFormOptions";
          this.ShowInTaskbar = false;
          this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
          this.PanelNormal.ResumeLayout(false);
          this.PanelCustom.ResumeLayout(false);
          this.ResumeLayout(false);
        }
        /// <summary>
        /// Disposes the components container only when called with Disposing true, then lets the
        /// base form release the rest.
        /// </summary>
        protected override void Dispose(bool Disposing)
        {
          if (Disposing)
            if (this.components != null)
              this.components.Dispose();
          base.Dispose(Disposing);
        }
    }
}
