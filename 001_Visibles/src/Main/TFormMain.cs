/*
 * Loads .NET assemblies by reflection and lists their public, non-interface, non-primitive types
 * and their namespaces in two checkable lists, giving each type an alias built from option
 * prefixes. It then writes one Pascal unit per checked namespace that maps each alias to its full
 * .NET name. The Names and Namespaces hashtables, keyed by upper-cased full name, hold the list
 * items so that a later refresh can update them in place. Item tags link the lists: an assembly
 * row holds its Assembly, a type row holds its assembly's row index, and a namespace row holds an
 * ArrayList of those indices. Subitem 2 of a type or namespace row keeps "1" or "0" as the checked
 * state last saved or reflected, which the save handlers compare against. Bulk updates detach the
 * ItemCheck handlers first, so checks set by code do not enable the Save items.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using TD.SandBar;
using Options;
using System.IO;
using Visibles;
using Invisibles;

namespace Main
{
	public class TFormMain : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.OpenFileDialog DialogLoad;
		private Visibles.TBorderExtender BorderExtender;
		private TD.SandBar.MenuBarItem ItemAssembly;
		private TD.SandBar.MenuButtonItem ItemLoad;
		private TD.SandBar.MenuBarItem ItemPrefixUnit;
		private TD.SandBar.MenuButtonItem ItemGenerate;
		private TD.SandBar.MenuButtonItem ItemOptions;
		private TD.SandBar.MenuButtonItem ItemExit;
		private Invisibles.ExceptionHandler.TExceptionHandler ExceptionHandler;
		private TD.SandBar.MenuButtonItem ItemAbout;
		private TD.SandBar.MenuButtonItem ItemNamespacesUncheckAll;
		private TD.SandBar.MenuButtonItem ItemNamespacesCheckAll;
		private TD.SandBar.ContextMenuBarItem ContextMenuNames;
		private TD.SandBar.MenuButtonItem ItemNamesUncheckAll;
		private TD.SandBar.MenuButtonItem ItemNamesCheckAll;
		private System.Windows.Forms.ImageList ImageList;
		private System.Windows.Forms.Panel PanelAssemblies;
		private System.Windows.Forms.StatusBar StatusBar;
		private System.Windows.Forms.Splitter SplitterAssemblies;
		private System.Windows.Forms.Panel PanelMore;
		private System.Windows.Forms.Panel PanelNamespaces;
		private System.Windows.Forms.Splitter SplitterNamespaces;
		private System.Windows.Forms.Panel PanelNames;
		private System.Windows.Forms.ListView ListNames;
		private System.Windows.Forms.ColumnHeader ColumnFCLName;
		private System.Windows.Forms.ColumnHeader ColumnTName;
		private System.Windows.Forms.ListView ListNamespaces;
		private System.Windows.Forms.ColumnHeader ColumnNamespaceName;
		private System.Windows.Forms.ColumnHeader ColumnNamespacePrefix;
		private System.Windows.Forms.ListView ListAssemblies;
		private System.Windows.Forms.ColumnHeader ColumnAssemblyName;
		private System.Windows.Forms.ColumnHeader ColumnAssemblyLocation;
		private System.Windows.Forms.StatusBarPanel StatusBarAssemblies;
		private TD.SandBar.MenuButtonItem ItemClear;
		private TD.SandBar.MenuButtonItem ItemNamesSave;
		private TD.SandBar.MenuButtonItem ItemNamespacesSave;
		private TD.SandBar.MenuButtonItem ItemNamesTweak;
		private TD.SandBar.MenuButtonItem ItemNamespacesTweak;
		private TD.SandBar.SandBarManager SandBarManager;
		private TD.SandBar.ToolBarContainer leftSandBarDock;
		private TD.SandBar.ToolBarContainer rightSandBarDock;
		private TD.SandBar.ToolBarContainer bottomSandBarDock;
		private TD.SandBar.ToolBarContainer topSandBarDock;
		private TD.SandBar.MenuBar MenuBar;
		private TD.SandBar.MenuButtonItem ItemMerge;
		private TD.SandBar.MenuButtonItem ItemMergeAll;
		private TD.SandBar.ContextMenuBarItem ContextMenuNamespaces;
		private System.Windows.Forms.FolderBrowserDialog DialogFolder;
		/// <summary>
		/// Option state: FormOptions edits it, Options is the copy used for naming and saving, and
		/// ApplicationSts keeps the window and panel sizes between runs.
		/// </summary>
		private Options.TFormOptions FormOptions;
		private Options.TOptions Options;
		private Options.TApplicationSts ApplicationSts;
		/// <summary>
		/// Full type name in upper case mapped to its ListNames row; a name already present is not
		/// listed again by a later assembly.
		/// </summary>
		private System.Collections.Hashtable Names;
		/// <summary>
		/// Namespace in upper case mapped to its ListNamespaces row.
		/// </summary>
		private System.Collections.Hashtable Namespaces;

		#region Windows Form Designer generated code
		/// <summary>
		/// Merge and Clear start disabled here; ItemAssembly_BeforePopup enables them once any
		/// namespace is listed.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TFormMain));
			this.DialogLoad = new System.Windows.Forms.OpenFileDialog();
			this.BorderExtender = new Visibles.TBorderExtender();
			this.StatusBar = new System.Windows.Forms.StatusBar();
			this.StatusBarAssemblies = new System.Windows.Forms.StatusBarPanel();
			this.PanelAssemblies = new System.Windows.Forms.Panel();
			this.ListAssemblies = new System.Windows.Forms.ListView();
			this.ColumnAssemblyName = new System.Windows.Forms.ColumnHeader();
			this.ColumnAssemblyLocation = new System.Windows.Forms.ColumnHeader();
			this.ImageList = new System.Windows.Forms.ImageList(this.components);
			this.SplitterAssemblies = new System.Windows.Forms.Splitter();
			this.PanelMore = new System.Windows.Forms.Panel();
			this.PanelNames = new System.Windows.Forms.Panel();
			this.ListNames = new System.Windows.Forms.ListView();
			this.ColumnFCLName = new System.Windows.Forms.ColumnHeader();
			this.ColumnTName = new System.Windows.Forms.ColumnHeader();
			this.SplitterNamespaces = new System.Windows.Forms.Splitter();
			this.PanelNamespaces = new System.Windows.Forms.Panel();
			this.ListNamespaces = new System.Windows.Forms.ListView();
			this.ColumnNamespaceName = new System.Windows.Forms.ColumnHeader();
			this.ColumnNamespacePrefix = new System.Windows.Forms.ColumnHeader();
			this.leftSandBarDock = new TD.SandBar.ToolBarContainer();
			this.SandBarManager = new TD.SandBar.SandBarManager();
			this.bottomSandBarDock = new TD.SandBar.ToolBarContainer();
			this.rightSandBarDock = new TD.SandBar.ToolBarContainer();
			this.topSandBarDock = new TD.SandBar.ToolBarContainer();
			this.MenuBar = new TD.SandBar.MenuBar();
			this.ContextMenuNames = new TD.SandBar.ContextMenuBarItem();
			this.ItemNamesUncheckAll = new TD.SandBar.MenuButtonItem();
			this.ItemNamesCheckAll = new TD.SandBar.MenuButtonItem();
			this.ItemNamesTweak = new TD.SandBar.MenuButtonItem();
			this.ItemNamesSave = new TD.SandBar.MenuButtonItem();
			this.ContextMenuNamespaces = new TD.SandBar.ContextMenuBarItem();
			this.ItemNamespacesUncheckAll = new TD.SandBar.MenuButtonItem();
			this.ItemNamespacesCheckAll = new TD.SandBar.MenuButtonItem();
			this.ItemNamespacesTweak = new TD.SandBar.MenuButtonItem();
			this.ItemNamespacesSave = new TD.SandBar.MenuButtonItem();
			this.ItemAssembly = new TD.SandBar.MenuBarItem();
			this.ItemLoad = new TD.SandBar.MenuButtonItem();
			this.ItemMerge = new TD.SandBar.MenuButtonItem();
			this.ItemMergeAll = new TD.SandBar.MenuButtonItem();
			this.ItemClear = new TD.SandBar.MenuButtonItem();
			this.ItemExit = new TD.SandBar.MenuButtonItem();
			this.ItemPrefixUnit = new TD.SandBar.MenuBarItem();
			this.ItemGenerate = new TD.SandBar.MenuButtonItem();
			this.ItemOptions = new TD.SandBar.MenuButtonItem();
			this.ItemAbout = new TD.SandBar.MenuButtonItem();
			this.ExceptionHandler = new Invisibles.ExceptionHandler.TExceptionHandler();
			((System.ComponentModel.ISupportInitialize)(this.StatusBarAssemblies)).BeginInit();
			this.PanelAssemblies.SuspendLayout();
			this.PanelMore.SuspendLayout();
			this.PanelNames.SuspendLayout();
			this.PanelNamespaces.SuspendLayout();
			this.topSandBarDock.SuspendLayout();
			this.SuspendLayout();
			// 
			// DialogLoad
			// 
			this.DialogLoad.DefaultExt = "*.dll";
			this.DialogLoad.Filter = "Libraries (*.dll)|*.dll|Apps (*.exe)|*.exe";
			this.DialogLoad.InitialDirectory = ".";
			this.DialogLoad.Title = "Load Assembly";
			// 
			// StatusBar
			// 
			this.BorderExtender.SetBorder3DStyle(this.StatusBar, System.Windows.Forms.Border3DStyle.Adjust);
			this.StatusBar.Location = new System.Drawing.Point(1, 507);
			this.StatusBar.Name = "StatusBar";
			this.StatusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						  this.StatusBarAssemblies});
			this.StatusBar.ShowPanels = true;
			this.StatusBar.Size = new System.Drawing.Size(646, 22);
			this.StatusBar.TabIndex = 0;
			// 
			// StatusBarAssemblies
			// 
			this.StatusBarAssemblies.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.StatusBarAssemblies.Width = 630;
			// 
			// PanelAssemblies
			// 
			this.BorderExtender.SetBorder3DStyle(this.PanelAssemblies, System.Windows.Forms.Border3DStyle.SunkenOuter);
			this.PanelAssemblies.Controls.Add(this.ListAssemblies);
			this.PanelAssemblies.Dock = System.Windows.Forms.DockStyle.Top;
			this.PanelAssemblies.Location = new System.Drawing.Point(1, 25);
			this.PanelAssemblies.Name = "PanelAssemblies";
			this.PanelAssemblies.Size = new System.Drawing.Size(646, 56);
			this.PanelAssemblies.TabIndex = 1;
			// 
			// ListAssemblies
			// 
			this.ListAssemblies.BackColor = System.Drawing.SystemColors.Control;
			this.BorderExtender.SetBorder3DStyle(this.ListAssemblies, System.Windows.Forms.Border3DStyle.Adjust);
			this.ListAssemblies.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ListAssemblies.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.ColumnAssemblyName,
																							  this.ColumnAssemblyLocation});
			this.ListAssemblies.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ListAssemblies.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.ListAssemblies.Location = new System.Drawing.Point(0, 0);
			this.ListAssemblies.Name = "ListAssemblies";
			this.ListAssemblies.Size = new System.Drawing.Size(646, 56);
			this.ListAssemblies.SmallImageList = this.ImageList;
			this.ListAssemblies.StateImageList = this.ImageList;
			this.ListAssemblies.TabIndex = 8;
			this.ListAssemblies.View = System.Windows.Forms.View.Details;
			// 
			// ColumnAssemblyName
			// 
			this.ColumnAssemblyName.Text = "Assemblies";
			this.ColumnAssemblyName.Width = 366;
			// 
			// ColumnAssemblyLocation
			// 
			this.ColumnAssemblyLocation.Text = "Locations";
			this.ColumnAssemblyLocation.Width = 280;
			// 
			// ImageList
			// 
			this.ImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList.ImageStream")));
			this.ImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// SplitterAssemblies
			// 
			this.BorderExtender.SetBorder3DStyle(this.SplitterAssemblies, System.Windows.Forms.Border3DStyle.RaisedInner);
			this.SplitterAssemblies.Dock = System.Windows.Forms.DockStyle.Top;
			this.SplitterAssemblies.Location = new System.Drawing.Point(1, 81);
			this.SplitterAssemblies.MinExtra = 150;
			this.SplitterAssemblies.MinSize = 50;
			this.SplitterAssemblies.Name = "SplitterAssemblies";
			this.SplitterAssemblies.Size = new System.Drawing.Size(646, 3);
			this.SplitterAssemblies.TabIndex = 2;
			this.SplitterAssemblies.TabStop = false;
			// 
			// PanelMore
			// 
			this.BorderExtender.SetBorder3DStyle(this.PanelMore, System.Windows.Forms.Border3DStyle.Adjust);
			this.PanelMore.Controls.Add(this.PanelNames);
			this.PanelMore.Controls.Add(this.SplitterNamespaces);
			this.PanelMore.Controls.Add(this.PanelNamespaces);
			this.PanelMore.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PanelMore.DockPadding.All = 1;
			this.PanelMore.Location = new System.Drawing.Point(1, 84);
			this.PanelMore.Name = "PanelMore";
			this.PanelMore.Size = new System.Drawing.Size(646, 423);
			this.PanelMore.TabIndex = 3;
			// 
			// PanelNames
			// 
			this.BorderExtender.SetBorder3DStyle(this.PanelNames, System.Windows.Forms.Border3DStyle.SunkenOuter);
			this.PanelNames.Controls.Add(this.ListNames);
			this.PanelNames.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PanelNames.Location = new System.Drawing.Point(1, 128);
			this.PanelNames.Name = "PanelNames";
			this.PanelNames.Size = new System.Drawing.Size(644, 294);
			this.PanelNames.TabIndex = 2;
			// 
			// ListNames
			// 
			this.ListNames.AutoArrange = false;
			this.ListNames.BackColor = System.Drawing.SystemColors.Control;
			this.BorderExtender.SetBorder3DStyle(this.ListNames, System.Windows.Forms.Border3DStyle.Adjust);
			this.ListNames.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ListNames.CheckBoxes = true;
			this.ListNames.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.ColumnFCLName,
																						 this.ColumnTName});
			this.ListNames.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ListNames.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.ListNames.HideSelection = false;
			this.ListNames.Location = new System.Drawing.Point(0, 0);
			this.ListNames.Name = "ListNames";
			this.MenuBar.SetSandBarMenu(this.ListNames, this.ContextMenuNames);
			this.ListNames.Size = new System.Drawing.Size(644, 294);
			this.ListNames.SmallImageList = this.ImageList;
			this.ListNames.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.ListNames.TabIndex = 5;
			this.ListNames.View = System.Windows.Forms.View.Details;
			this.ListNames.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ListNames_ItemCheck);
			// 
			// ColumnFCLName
			// 
			this.ColumnFCLName.Text = ".NET Names";
			this.ColumnFCLName.Width = 366;
			// 
			// ColumnTName
			// 
			this.ColumnTName.Text = "Delphi Names";
			this.ColumnTName.Width = 280;
			// 
			// SplitterNamespaces
			// 
			this.BorderExtender.SetBorder3DStyle(this.SplitterNamespaces, System.Windows.Forms.Border3DStyle.RaisedInner);
			this.SplitterNamespaces.Dock = System.Windows.Forms.DockStyle.Top;
			this.SplitterNamespaces.Location = new System.Drawing.Point(1, 125);
			this.SplitterNamespaces.MinExtra = 150;
			this.SplitterNamespaces.MinSize = 100;
			this.SplitterNamespaces.Name = "SplitterNamespaces";
			this.SplitterNamespaces.Size = new System.Drawing.Size(644, 3);
			this.SplitterNamespaces.TabIndex = 1;
			this.SplitterNamespaces.TabStop = false;
			// 
			// PanelNamespaces
			// 
			this.BorderExtender.SetBorder3DStyle(this.PanelNamespaces, System.Windows.Forms.Border3DStyle.SunkenOuter);
			this.PanelNamespaces.Controls.Add(this.ListNamespaces);
			this.PanelNamespaces.Dock = System.Windows.Forms.DockStyle.Top;
			this.PanelNamespaces.Location = new System.Drawing.Point(1, 1);
			this.PanelNamespaces.Name = "PanelNamespaces";
			this.PanelNamespaces.Size = new System.Drawing.Size(644, 124);
			this.PanelNamespaces.TabIndex = 0;
			// 
			// ListNamespaces
			// 
			this.ListNamespaces.AutoArrange = false;
			this.ListNamespaces.BackColor = System.Drawing.SystemColors.Control;
			this.BorderExtender.SetBorder3DStyle(this.ListNamespaces, System.Windows.Forms.Border3DStyle.Adjust);
			this.ListNamespaces.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ListNamespaces.CheckBoxes = true;
			this.ListNamespaces.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.ColumnNamespaceName,
																							  this.ColumnNamespacePrefix});
			this.ListNamespaces.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ListNamespaces.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.ListNamespaces.HideSelection = false;
			this.ListNamespaces.Location = new System.Drawing.Point(0, 0);
			this.ListNamespaces.Name = "ListNamespaces";
			this.MenuBar.SetSandBarMenu(this.ListNamespaces, this.ContextMenuNamespaces);
			this.ListNamespaces.Size = new System.Drawing.Size(644, 124);
			this.ListNamespaces.SmallImageList = this.ImageList;
			this.ListNamespaces.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.ListNamespaces.TabIndex = 7;
			this.ListNamespaces.View = System.Windows.Forms.View.Details;
			this.ListNamespaces.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ListNamespaces_ItemCheck);
			// 
			// ColumnNamespaceName
			// 
			this.ColumnNamespaceName.Text = "Namespaces";
			this.ColumnNamespaceName.Width = 366;
			// 
			// ColumnNamespacePrefix
			// 
			this.ColumnNamespacePrefix.Text = "Prefixes";
			this.ColumnNamespacePrefix.Width = 280;
			// 
			// leftSandBarDock
			// 
			this.BorderExtender.SetBorder3DStyle(this.leftSandBarDock, System.Windows.Forms.Border3DStyle.Adjust);
			this.leftSandBarDock.Dock = System.Windows.Forms.DockStyle.Left;
			this.leftSandBarDock.Location = new System.Drawing.Point(1, 25);
			this.leftSandBarDock.Manager = this.SandBarManager;
			this.leftSandBarDock.Name = "leftSandBarDock";
			this.leftSandBarDock.Size = new System.Drawing.Size(0, 504);
			this.leftSandBarDock.TabIndex = 4;
			// 
			// SandBarManager
			// 
			this.SandBarManager.BottomContainer = this.bottomSandBarDock;
			this.SandBarManager.LeftContainer = this.leftSandBarDock;
			this.SandBarManager.OwnerForm = this;
			this.SandBarManager.Renderer = new TD.SandBar.Office2002Renderer();
			this.SandBarManager.RightContainer = this.rightSandBarDock;
			this.SandBarManager.TopContainer = this.topSandBarDock;
			// 
			// bottomSandBarDock
			// 
			this.BorderExtender.SetBorder3DStyle(this.bottomSandBarDock, System.Windows.Forms.Border3DStyle.Adjust);
			this.bottomSandBarDock.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bottomSandBarDock.Location = new System.Drawing.Point(1, 529);
			this.bottomSandBarDock.Manager = this.SandBarManager;
			this.bottomSandBarDock.Name = "bottomSandBarDock";
			this.bottomSandBarDock.Size = new System.Drawing.Size(646, 0);
			this.bottomSandBarDock.TabIndex = 6;
			// 
			// rightSandBarDock
			// 
			this.BorderExtender.SetBorder3DStyle(this.rightSandBarDock, System.Windows.Forms.Border3DStyle.Adjust);
			this.rightSandBarDock.Dock = System.Windows.Forms.DockStyle.Right;
			this.rightSandBarDock.Location = new System.Drawing.Point(647, 25);
			this.rightSandBarDock.Manager = this.SandBarManager;
			this.rightSandBarDock.Name = "rightSandBarDock";
			this.rightSandBarDock.Size = new System.Drawing.Size(0, 504);
			this.rightSandBarDock.TabIndex = 5;
			// 
			// topSandBarDock
			// 
			this.BorderExtender.SetBorder3DStyle(this.topSandBarDock, System.Windows.Forms.Border3DStyle.Adjust);
			this.topSandBarDock.Controls.Add(this.MenuBar);
			this.topSandBarDock.Dock = System.Windows.Forms.DockStyle.Top;
			this.topSandBarDock.Location = new System.Drawing.Point(1, 1);
			this.topSandBarDock.Manager = this.SandBarManager;
			this.topSandBarDock.Name = "topSandBarDock";
			this.topSandBarDock.Size = new System.Drawing.Size(646, 24);
			this.topSandBarDock.TabIndex = 7;
			// 
			// MenuBar
			// 
			this.MenuBar.AddRemoveButtonsVisible = false;
			this.BorderExtender.SetBorder3DStyle(this.MenuBar, System.Windows.Forms.Border3DStyle.Adjust);
			this.MenuBar.Buttons.AddRange(new TD.SandBar.ToolbarItemBase[] {
																			   this.ItemAssembly,
																			   this.ItemPrefixUnit,
																			   this.ContextMenuNames,
																			   this.ContextMenuNamespaces});
			this.MenuBar.Guid = new System.Guid("2a41f0af-5f64-4fad-98db-b71d699fdfe9");
			this.MenuBar.Location = new System.Drawing.Point(2, 0);
			this.MenuBar.Movable = false;
			this.MenuBar.Name = "MenuBar";
			this.MenuBar.Size = new System.Drawing.Size(644, 24);
			this.MenuBar.TabIndex = 0;
			this.MenuBar.Tearable = false;
			this.MenuBar.Text = "";
			// 
			// ContextMenuNames
			// 
			this.ContextMenuNames.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
																						 this.ItemNamesUncheckAll,
																						 this.ItemNamesCheckAll,
																						 this.ItemNamesTweak,
																						 this.ItemNamesSave});
			this.ContextMenuNames.Text = "(ContextMenuNames)";
			this.ContextMenuNames.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.ContextMenuNames_BeforePopup);
			// 
			// ItemNamesUncheckAll
			// 
			this.ItemNamesUncheckAll.Image = ((System.Drawing.Image)(resources.GetObject("ItemNamesUncheckAll.Image")));
			this.ItemNamesUncheckAll.Text = "&Uncheck All";
			this.ItemNamesUncheckAll.Activate += new System.EventHandler(this.ItemNamesUncheckAll_Click);
			// 
			// ItemNamesCheckAll
			// 
			this.ItemNamesCheckAll.Image = ((System.Drawing.Image)(resources.GetObject("ItemNamesCheckAll.Image")));
			this.ItemNamesCheckAll.Text = "&Check All";
			this.ItemNamesCheckAll.Activate += new System.EventHandler(this.ItemNamesCheckAll_Click);
			// 
			// ItemNamesTweak
			// 
			this.ItemNamesTweak.BeginGroup = true;
			this.ItemNamesTweak.Image = ((System.Drawing.Image)(resources.GetObject("ItemNamesTweak.Image")));
			this.ItemNamesTweak.Text = "&Tweak...";
			this.ItemNamesTweak.Activate += new System.EventHandler(this.ItemNamesTweak_Click);
			// 
			// ItemNamesSave
			// 
			this.ItemNamesSave.BeginGroup = true;
			this.ItemNamesSave.Image = ((System.Drawing.Image)(resources.GetObject("ItemNamesSave.Image")));
			this.ItemNamesSave.Text = "&Save";
			this.ItemNamesSave.Activate += new System.EventHandler(this.ItemNamesSave_Click);
			// 
			// ContextMenuNamespaces
			// 
			this.ContextMenuNamespaces.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
																							  this.ItemNamespacesUncheckAll,
																							  this.ItemNamespacesCheckAll,
																							  this.ItemNamespacesTweak,
																							  this.ItemNamespacesSave});
			this.ContextMenuNamespaces.Text = "(ContextMenuNamespaces)";
			this.ContextMenuNamespaces.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.ContextMenuNamespaces_BeforePopup);
			// 
			// ItemNamespacesUncheckAll
			// 
			this.ItemNamespacesUncheckAll.Image = ((System.Drawing.Image)(resources.GetObject("ItemNamespacesUncheckAll.Image")));
			this.ItemNamespacesUncheckAll.Text = "&Uncheck All";
			this.ItemNamespacesUncheckAll.Activate += new System.EventHandler(this.ItemNamespacesUncheckAll_Click);
			// 
			// ItemNamespacesCheckAll
			// 
			this.ItemNamespacesCheckAll.Image = ((System.Drawing.Image)(resources.GetObject("ItemNamespacesCheckAll.Image")));
			this.ItemNamespacesCheckAll.Text = "&Check All";
			this.ItemNamespacesCheckAll.Activate += new System.EventHandler(this.ItemNamespacesCheckAll_Click);
			// 
			// ItemNamespacesTweak
			// 
			this.ItemNamespacesTweak.BeginGroup = true;
			this.ItemNamespacesTweak.Image = ((System.Drawing.Image)(resources.GetObject("ItemNamespacesTweak.Image")));
			this.ItemNamespacesTweak.Text = "&Tweak...";
			this.ItemNamespacesTweak.Activate += new System.EventHandler(this.ItemNamespacesTweak_Click);
			// 
			// ItemNamespacesSave
			// 
			this.ItemNamespacesSave.BeginGroup = true;
			this.ItemNamespacesSave.Image = ((System.Drawing.Image)(resources.GetObject("ItemNamespacesSave.Image")));
			this.ItemNamespacesSave.Text = "&Save";
			this.ItemNamespacesSave.Activate += new System.EventHandler(this.ItemNamespacesSave_Click);
			// 
			// ItemAssembly
			// 
			this.ItemAssembly.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
																					 this.ItemLoad,
																					 this.ItemMerge,
																					 this.ItemMergeAll,
																					 this.ItemClear,
																					 this.ItemExit});
			this.ItemAssembly.Text = "&Assembly";
			this.ItemAssembly.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.ItemAssembly_BeforePopup);
			// 
			// ItemLoad
			// 
			this.ItemLoad.Image = ((System.Drawing.Image)(resources.GetObject("ItemLoad.Image")));
			this.ItemLoad.Text = "Load...";
			this.ItemLoad.Activate += new System.EventHandler(this.ItemLoad_Click);
			// 
			// ItemMerge
			// 
			this.ItemMerge.Enabled = false;
			this.ItemMerge.Image = ((System.Drawing.Image)(resources.GetObject("ItemMerge.Image")));
			this.ItemMerge.Text = "Merge...";
			this.ItemMerge.Activate += new System.EventHandler(this.ItemMerge_Click);
			// 
			// ItemMergeAll
			// 
			this.ItemMergeAll.Image = ((System.Drawing.Image)(resources.GetObject("ItemMergeAll.Image")));
			this.ItemMergeAll.Text = "Merge &All...";
			this.ItemMergeAll.Activate += new System.EventHandler(this.ItemMergeAll_Click);
			// 
			// ItemClear
			// 
			this.ItemClear.Enabled = false;
			this.ItemClear.Image = ((System.Drawing.Image)(resources.GetObject("ItemClear.Image")));
			this.ItemClear.Text = "&Clear";
			this.ItemClear.Activate += new System.EventHandler(this.ItemClear_Click);
			// 
			// ItemExit
			// 
			this.ItemExit.BeginGroup = true;
			this.ItemExit.Image = ((System.Drawing.Image)(resources.GetObject("ItemExit.Image")));
			this.ItemExit.Text = "&Exit";
			this.ItemExit.Activate += new System.EventHandler(this.ItemExit_Click);
			// 
			// ItemPrefixUnit
			// 
			this.ItemPrefixUnit.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
																						this.ItemGenerate,
																						this.ItemOptions,
																						this.ItemAbout});
			this.ItemPrefixUnit.Text = "&Prefix Units";
			this.ItemPrefixUnit.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.ItemPrefixUnit_BeforePopup);
			// 
			// ItemGenerate
			// 
			this.ItemGenerate.Image = ((System.Drawing.Image)(resources.GetObject("ItemGenerate.Image")));
			this.ItemGenerate.Text = "&Generate...";
			this.ItemGenerate.Activate += new System.EventHandler(this.ItemGenerate_Click);
			// 
			// ItemOptions
			// 
			this.ItemOptions.Image = ((System.Drawing.Image)(resources.GetObject("ItemOptions.Image")));
			this.ItemOptions.Text = "&Options...";
			this.ItemOptions.Activate += new System.EventHandler(this.ItemOptions_Click);
			// 
			// ItemAbout
			// 
			this.ItemAbout.BeginGroup = true;
			this.ItemAbout.Image = ((System.Drawing.Image)(resources.GetObject("ItemAbout.Image")));
			this.ItemAbout.Text = "About...";
			this.ItemAbout.Activate += new System.EventHandler(this.ItemAbout_Click);
			// 
			// ExceptionHandler
			// 
			this.ExceptionHandler.ExitOnError = false;
			this.ExceptionHandler.SimpleMessageBox = false;
			// 
			// TFormMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(648, 530);
			this.Controls.Add(this.PanelMore);
			this.Controls.Add(this.SplitterAssemblies);
			this.Controls.Add(this.PanelAssemblies);
			this.Controls.Add(this.StatusBar);
			this.Controls.Add(this.leftSandBarDock);
			this.Controls.Add(this.rightSandBarDock);
			this.Controls.Add(this.bottomSandBarDock);
			this.Controls.Add(this.topSandBarDock);
			this.DockPadding.All = 1;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(500, 300);
			this.Name = "TFormMain";
			((System.ComponentModel.ISupportInitialize)(this.StatusBarAssemblies)).EndInit();
			this.PanelAssemblies.ResumeLayout(false);
			this.PanelMore.ResumeLayout(false);
			this.PanelNames.ResumeLayout(false);
			this.PanelNamespaces.ResumeLayout(false);
			this.topSandBarDock.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Clears everything and lets the emptied lists repaint before the file dialog opens, so a
		/// load is a clear followed by a merge; cancelling the dialog leaves the lists empty.
		/// </summary>
		private void ItemLoad_Click(object sender, System.EventArgs e)
		{
			ItemClear_Click(null,null);
			Application.DoEvents();
			ItemMerge_Click(null,null);
		}
		
		private void ItemGenerate_Click(object sender, System.EventArgs e)
		{
			DialogFolder.Description="Prefix Units Store Folder";
			if(DialogFolder.ShowDialog()==DialogResult.OK)
			{
				Cursor.Current=Cursors.WaitCursor;
				try
				{
					Generate(DialogFolder.SelectedPath);
				}
				finally
				{
					Cursor.Current=Cursors.Default;
				}
			}
		}

		/// <summary>
		/// When the options change in a way that needs it, each listed assembly is reflected again
		/// in refresh mode, which updates existing rows rather than adding new ones.
		/// </summary>
		private void ItemOptions_Click(object sender, System.EventArgs e)
		{
			if(this.FormOptions.ShowDialog()==DialogResult.OK)
			{
				Options=this.FormOptions.Options;
				if((ListAssemblies.Items.Count>0)&&(FormOptions.RefreshRequired))
				{
					Cursor.Current=Cursors.WaitCursor;
					// Handlers are detached and restored in finally so that the checks
					// ReflectAssembly sets do not enable the Save items.
					ListNames.ItemCheck-=new ItemCheckEventHandler(this.ListNames_ItemCheck);
					ListNamespaces.ItemCheck-=new ItemCheckEventHandler(this.ListNamespaces_ItemCheck);
					ListNames.BeginUpdate();
					ListNamespaces.BeginUpdate();
					try
					{
						for(int i=0;i<=ListAssemblies.Items.Count-1;i++)
							ReflectAssembly((Assembly)(ListAssemblies.Items[i].Tag),i,true);
					}
					finally
					{
						ListNames.EndUpdate();
						ListNamespaces.EndUpdate();
						ListNames.ItemCheck+=new ItemCheckEventHandler(this.ListNames_ItemCheck);
						ListNamespaces.ItemCheck+=new ItemCheckEventHandler(this.ListNamespaces_ItemCheck);
						Cursor.Current=Cursors.Default;
					}
				}
			}
		}

		private void ItemExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void ItemAbout_Click(object sender, System.EventArgs e)
		{
			// The about form is disposed right after its modal run.
			About.TFormAbout FA=new About.TFormAbout();
			FA.ShowDialog();
			FA.Dispose();
		}

		private void ItemNamespacesUncheckAll_Click(object sender, System.EventArgs e)
		{
			AllCheckedTo(false,ListNamespaces);
		}
		
		private void ItemNamespacesCheckAll_Click(object sender, System.EventArgs e)
		{
			AllCheckedTo(true,ListNamespaces);
		}
		
		private void ItemNamesCheckAll_Click(object sender, System.EventArgs e)
		{
			AllCheckedTo(true,ListNames);
		}

		private void ItemNamesUncheckAll_Click(object sender, System.EventArgs e)
		{
			AllCheckedTo(false,ListNames);
		}

		/// <summary>
		/// Adds one assembly unless one with the same full name, compared case-insensitively, is
		/// already listed.
		/// </summary>
		private void ItemMerge_Click(object sender, System.EventArgs e)
		{
			if(DialogLoad.ShowDialog()==DialogResult.OK)
			{
				Cursor.Current=Cursors.WaitCursor;
				ListNames.ItemCheck-=new ItemCheckEventHandler(this.ListNames_ItemCheck);
				ListNamespaces.ItemCheck-=new ItemCheckEventHandler(this.ListNamespaces_ItemCheck);
				ListNames.BeginUpdate();
				ListNamespaces.BeginUpdate();
				try
				{
					// A load failure is not caught here; the finally block still restores the
					// handlers, the list updates and the cursor.
					Assembly A=Assembly.LoadFrom(DialogLoad.FileName);
					// The early return also passes through finally, so a duplicate leaves the form
					// in its normal state.
					for(int i=0;i<=ListAssemblies.Items.Count-1;i++)
						if(string.Compare(((Assembly)ListAssemblies.Items[i].Tag).FullName,A.FullName,true)==0)
							return;
					ListViewItem Item=ListAssemblies.Items.Add(A.FullName);
					Item.Tag=A;
					Item.SubItems.Add(A.Location);
					// The status line is set before reflection and again after, once the namespace
					// and type counts are known.
					if(ListAssemblies.Items.Count<=1)
						StatusBarAssemblies.Text=string.Format("Assembly: {0}",A.GetName().Name);
					else
						StatusBarAssemblies.Text=string.Format("{0} Assemblies, {1} Namespaces, {2} Types",ListAssemblies.Items.Count,ListNamespaces.Items.Count,ListNames.Items.Count);
					// The row index serves as the assembly key for type and namespace rows; it
					// stays valid because rows are only appended or cleared all at once.
					ReflectAssembly(A,Item.Index,false);
					// Both lists sort ascending, and sorting once after all rows are added avoids
					// resorting per insert.
					ListNames.Sort();
					ListNamespaces.Sort();
					if(ListAssemblies.Items.Count<=1)
						StatusBarAssemblies.Text=string.Format("Assembly: {0}, {1} Namespaces, {2} Types",A.GetName().Name,ListNamespaces.Items.Count,ListNames.Items.Count);
					else
						StatusBarAssemblies.Text=string.Format("{0} Assemblies, {1} Namespaces, {2} Types",ListAssemblies.Items.Count,ListNamespaces.Items.Count,ListNames.Items.Count);
				}
				finally
				{
					ListNames.EndUpdate();
					ListNamespaces.EndUpdate();
					ListNames.ItemCheck+=new ItemCheckEventHandler(this.ListNames_ItemCheck);
					ListNamespaces.ItemCheck+=new ItemCheckEventHandler(this.ListNamespaces_ItemCheck);
					Cursor.Current=Cursors.Default;
				}
			}
		}
		
		/// <summary>
		/// Merges every *.dll in a chosen folder; files that fail with BadImageFormatException or
		/// FileLoadException are skipped, while any other exception ends the loop.
		/// </summary>
		private void ItemMergeAll_Click(object sender, System.EventArgs e)
		{
			DialogFolder.Description="Assemblies Folder";
			DialogFolder.SelectedPath=Directory.GetCurrentDirectory();
			if(DialogFolder.ShowDialog()==DialogResult.OK)
			{
				Cursor.Current=Cursors.WaitCursor;
				ListNames.ItemCheck-=new ItemCheckEventHandler(this.ListNames_ItemCheck);
				ListNamespaces.ItemCheck-=new ItemCheckEventHandler(this.ListNamespaces_ItemCheck);
				ListNames.BeginUpdate();
				ListNamespaces.BeginUpdate();
				try
				{
					string[] St=Directory.GetFileSystemEntries(DialogFolder.SelectedPath,"*.dll");
					Assembly A;
					for(int i=0;i<=St.Length-1;i++)
					{
						try
						{
							A=Assembly.LoadFrom(St[i]);
						}
						catch(BadImageFormatException)
						{
							continue;
						}
						catch(FileLoadException)
						{
							continue;
						}
						// Linear search for an assembly already listed under the same full name,
						// ignoring case.
						bool F=false;
						int j=0;
						while(!F && (j<ListAssemblies.Items.Count))
						{
							F=string.Compare(((Assembly)ListAssemblies.Items[j].Tag).FullName,A.FullName,true)==0;
							j++;
						}
						if(!F)
						{
							ListViewItem Item=ListAssemblies.Items.Add(A.FullName);
							Item.Tag=A;
							Item.SubItems.Add(A.Location);
							StatusBarAssemblies.Text=string.Format("{0} Assemblies, {1} Namespaces, {2} Types",ListAssemblies.Items.Count,ListNamespaces.Items.Count,ListNames.Items.Count);
							// Repaints so the status line shows progress between assemblies.
							Refresh();
							ReflectAssembly(A,Item.Index,false);
							StatusBarAssemblies.Text=string.Format("{0} Assemblies, {1} Namespaces, {2} Types",ListAssemblies.Items.Count,ListNamespaces.Items.Count,ListNames.Items.Count);
							Refresh();
						}
					}
					ListNames.Sort();
					ListNamespaces.Sort();
				}
				finally
				{
					ListNames.EndUpdate();
					ListNamespaces.EndUpdate();
					ListNames.ItemCheck+=new ItemCheckEventHandler(this.ListNames_ItemCheck);
					ListNamespaces.ItemCheck+=new ItemCheckEventHandler(this.ListNamespaces_ItemCheck);
					Cursor.Current=Cursors.Default;
				}
			}
		}

		/// <summary>
		/// The hashtables are cleared along with the lists, otherwise later merges would skip types
		/// and namespaces that are no longer shown.
		/// </summary>
		private void ItemClear_Click(object sender, System.EventArgs e)
		{
			Names.Clear();
			Namespaces.Clear();
			ListAssemblies.Items.Clear();
			ListNames.Items.Clear();
			ListNamespaces.Items.Clear();
			ItemNamespacesSave.Enabled=false;
			ItemNamesSave.Enabled=false;
			StatusBarAssemblies.Text="No assembly loaded";
		}

		/// <summary>
		/// Saves only rows whose check differs from the snapshot in subitem 2; for example a
		/// checked row with snapshot "0" is stored as no longer excluded and its snapshot becomes
		/// "1".
		/// </summary>
		private void ItemNamesSave_Click(object sender, System.EventArgs e)
		{
			for(int i=0;i<=ListNames.Items.Count-1;i++)
			{
				if(((ListNames.Items[i].Checked)&&(string.Compare(GetSubitem(ListNames.Items[i].SubItems,2).Text,"0")==0))||((!ListNames.Items[i].Checked)&&(string.Compare(GetSubitem(ListNames.Items[i].SubItems,2).Text,"0")!=0)))
				{
					// Image 1 marks a row whose alias came from a known-type entry, so only that
					// alias is stored; generated aliases are stored as an empty name.
					if(ListNames.Items[i].ImageIndex==1)
						Options.SetKnownType(ListNames.Items[i].Text,GetSubitem(ListNames.Items[i].SubItems,1).Text,!ListNames.Items[i].Checked);
					else
						Options.SetKnownType(ListNames.Items[i].Text,"",!ListNames.Items[i].Checked);
					if(ListNames.Items[i].Checked)
						GetSubitem(ListNames.Items[i].SubItems,2).Text="1";
					else
						GetSubitem(ListNames.Items[i].SubItems,2).Text="0";
				}
			}
			// Hands the updated options back to the options form.
			FormOptions.Options=Options;
			ItemNamesSave.Enabled=false;
		}
		
		/// <summary>
		/// Same changed-rows rule as for names, storing each namespace with its prefix column.
		/// </summary>
		private void ItemNamespacesSave_Click(object sender, System.EventArgs e)
		{
			for(int i=0;i<=ListNamespaces.Items.Count-1;i++)
			{
				if(((ListNamespaces.Items[i].Checked)&&(string.Compare(GetSubitem(ListNamespaces.Items[i].SubItems,2).Text,"0")==0))||((!ListNamespaces.Items[i].Checked)&&(string.Compare(GetSubitem(ListNamespaces.Items[i].SubItems,2).Text,"0")!=0)))
				{
					Options.SetKnownNamespace(ListNamespaces.Items[i].Text,GetSubitem(ListNamespaces.Items[i].SubItems,1).Text,!ListNamespaces.Items[i].Checked);
					if(ListNamespaces.Items[i].Checked)
						GetSubitem(ListNamespaces.Items[i].SubItems,2).Text="1";
					else
						GetSubitem(ListNamespaces.Items[i].SubItems,2).Text="0";
				}
			}
			FormOptions.Options=Options;
			ItemNamespacesSave.Enabled=false;
		}

		/// <summary>
		/// Any check the user makes enables the matching Save item; code that changes checks in
		/// bulk detaches this handler first.
		/// </summary>
		private void ListNamespaces_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			ItemNamespacesSave.Enabled=true;
		}
		
		private void ListNames_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			ItemNamesSave.Enabled=true;
		}

		/// <summary>
		/// The popup enables Tweak only when exactly one row is selected, so SelectedItems[0] is
		/// that row.
		/// </summary>
		private void ItemNamesTweak_Click(object sender, System.EventArgs e)
		{
			DialogResult R;
			if(ListNames.SelectedItems[0].ImageIndex==1)
				R=FormOptions.ShowDialogName(ListNames.SelectedItems[0].Text,GetSubitem(ListNames.SelectedItems[0].SubItems,1).Text,!ListNames.SelectedItems[0].Checked);
			else
				R=FormOptions.ShowDialogName(ListNames.SelectedItems[0].Text,"",!ListNames.SelectedItems[0].Checked);
			if(R==DialogResult.OK)
			{
				Options=this.FormOptions.Options;
				// Pending check changes are saved before the owning assembly, found from the row's
				// Tag index, is reflected again with the new options.
				ItemNamesSave_Click(null,null);
				if(ListAssemblies.Items.Count>0)
				{
					Cursor.Current=Cursors.WaitCursor;
					ListNames.ItemCheck-=new ItemCheckEventHandler(this.ListNames_ItemCheck);
					ListNamespaces.ItemCheck-=new ItemCheckEventHandler(this.ListNamespaces_ItemCheck);
					ListNames.BeginUpdate();
					ListNamespaces.BeginUpdate();
					try
					{
						int PO;
						PO=(int)ListNames.SelectedItems[0].Tag;
						ReflectAssembly((Assembly)(ListAssemblies.Items[PO].Tag),PO,true);
					}
					finally
					{
						ListNames.EndUpdate();
						ListNamespaces.EndUpdate();
						ListNames.ItemCheck+=new ItemCheckEventHandler(this.ListNames_ItemCheck);
						ListNamespaces.ItemCheck+=new ItemCheckEventHandler(this.ListNamespaces_ItemCheck);
						Cursor.Current=Cursors.Default;
					}
				}
			}
		}

		/// <summary>
		/// A namespace may span several assemblies, so every assembly index in the row's Tag list
		/// is reflected again.
		/// </summary>
		private void ItemNamespacesTweak_Click(object sender, System.EventArgs e)
		{
			if(FormOptions.ShowDialogNamespace(ListNamespaces.SelectedItems[0].Text,GetSubitem(ListNamespaces.SelectedItems[0].SubItems,1).Text,!ListNamespaces.SelectedItems[0].Checked)==DialogResult.OK)
			{
				Options=this.FormOptions.Options;
				ItemNamespacesSave_Click(null,null);
				if(ListAssemblies.Items.Count>0)
				{
					Cursor.Current=Cursors.WaitCursor;
					ListNames.ItemCheck-=new ItemCheckEventHandler(this.ListNames_ItemCheck);
					ListNamespaces.ItemCheck-=new ItemCheckEventHandler(this.ListNamespaces_ItemCheck);
					ListNames.BeginUpdate();
					ListNamespaces.BeginUpdate();
					try
					{
						ArrayList L=(ArrayList)(ListNamespaces.SelectedItems[0].Tag);
						for(int i=0;i<=L.Count-1;i++)
							ReflectAssembly((Assembly)(ListAssemblies.Items[(int)(L[i])].Tag),(int)(L[i]),true);
					}
					finally
					{
						ListNames.EndUpdate();
						ListNamespaces.EndUpdate();
						ListNames.ItemCheck+=new ItemCheckEventHandler(this.ListNames_ItemCheck);
						ListNamespaces.ItemCheck+=new ItemCheckEventHandler(this.ListNamespaces_ItemCheck);
						Cursor.Current=Cursors.Default;
					}
				}
			}
		}

		/// <summary>
		/// Check and uncheck need rows to exist; Tweak also needs exactly one selected row.
		/// </summary>
		private void ContextMenuNames_BeforePopup(object sender, TD.SandBar.MenuPopupEventArgs e)
		{
			ItemNamesCheckAll.Enabled=ListNames.Items.Count>0;
			ItemNamesUncheckAll.Enabled=ItemNamesCheckAll.Enabled;
			ItemNamesTweak.Enabled=(ItemNamesCheckAll.Enabled&&(ListNames.SelectedItems.Count==1));
		}

		private void ContextMenuNamespaces_BeforePopup(object sender, TD.SandBar.MenuPopupEventArgs e)
		{
			ItemNamespacesCheckAll.Enabled=ListNamespaces.Items.Count>0;
			ItemNamespacesUncheckAll.Enabled=ItemNamespacesCheckAll.Enabled;
			ItemNamespacesTweak.Enabled=(ItemNamespacesCheckAll.Enabled&&(ListNamespaces.SelectedItems.Count==1));
		}

		/// <summary>
		/// Generate is enabled only when types are listed and at least one namespace is checked.
		/// </summary>
		private void ItemPrefixUnit_BeforePopup(object sender, TD.SandBar.MenuPopupEventArgs e)
		{
			bool Checked=false;
			if(ListNames.Items.Count>0)
				for(int i=0;i<=ListNamespaces.Items.Count-1;i++)
					if(ListNamespaces.Items[i].Checked)
					{
						Checked=true;
						break;
					}
			ItemGenerate.Enabled=Checked;
		}

		/// <summary>
		/// Load and Merge All stay available; Merge and Clear follow whether any namespace is
		/// listed.
		/// </summary>
		private void ItemAssembly_BeforePopup(object sender, TD.SandBar.MenuPopupEventArgs e)
		{
			ItemMerge.Enabled=ListNamespaces.Items.Count>0;
			ItemClear.Enabled=ItemMerge.Enabled;
		}

		/// <summary>
		/// On dispose, unsaved check changes are written to the options, and the panel heights and
		/// form size are stored before the owned components are released.
		/// </summary>
		protected override void Dispose( bool Disposing )
		{
			if(Disposing)
			{
				ItemNamespacesSave_Click(null,null);
				ItemNamesSave_Click(null,null);
				ApplicationSts.PanelHeights.Assemblies=PanelAssemblies.Size.Height;
				ApplicationSts.PanelHeights.Namespaces=PanelNamespaces.Size.Height;
				ApplicationSts.MainFormSize=Size;
				ApplicationSts.Store();
				FormOptions.Dispose();
				DialogFolder.Dispose();
				ExceptionHandler.Dispose();
				if(components!=null)
					components.Dispose();
			}
			base.Dispose(Disposing);
		}

		/// <summary>
		/// Checking all leaves rows with snapshot "0" unchecked, so entries excluded by the options
		/// stay off; unchecking clears every row.
		/// </summary>
		private void AllCheckedTo(bool Value, ListView List)
		{
			for(int i=0;i<=List.Items.Count-1;i++)
				List.Items[i].Checked=((Value)&&(string.Compare(GetSubitem(List.Items[i].SubItems,2).Text,"0")!=0));
		}

		/// <summary>
		/// Pads the collection with empty subitems up to Index and returns it; subitem 0 is the row
		/// text, 1 the alias or prefix column, and 2 the snapshot, which has no column of its own.
		/// </summary>
		private ListViewItem.ListViewSubItem GetSubitem(ListViewItem.ListViewSubItemCollection Subitems, int Index)
		{
			while(Subitems.Count<=Index)
				Subitems.Add("");
			return Subitems[Index];
		}
		
		/// <summary>
		/// With Refresh false, new types and namespaces are added and existing ones are skipped;
		/// with Refresh true, only rows already listed are updated from the current options.
		/// </summary>
		private void ReflectAssembly(Assembly AAssembly, int ListIndex, bool Refresh)
		{
			Hashtable KnownTypes=Options.GetHashedKnownTypes();
			Hashtable KnownNamespaces=Options.GetHashedKnownNamespaces();
			// Tracks namespaces already handled in this call, mapping each one to its prefix, so
			// the namespace row is set up only once per call.
			Hashtable NSPrefixes=new Hashtable();
			Type[] T=AAssembly.GetTypes();
			for(int i=0;i<=T.Length-1;i++)
			{
				// For example "System.IO.FileStream" gives D as 9, Nm as "FileStream" and NSpace
				// as "System.IO".
				string S=T[i].ToString();
				int D=S.LastIndexOf('.');
				if(!T[i].IsInterface&&!T[i].IsPrimitive)
				{
					if(T[i].IsPublic||T[i].IsNestedPublic)
					{
						if(D>=0)
						{
							// Type names that contain '+', '-', '&' or '@' are skipped.
							if(S.IndexOfAny(new char[]{'+','-','&','@'})<0)
							{
								string Nm=S.Substring(D+1);
								string NSpace=S.Remove(D,S.Length-D);
								ListViewItem NSItem=null;
								ListViewItem NmItem=null;
								if(Refresh)
								{
									NmItem=(ListViewItem)(Names[S.ToUpper()]);
									if(NSPrefixes[NSpace.ToUpper()]==null)
										NSItem=(ListViewItem)(Namespaces[NSpace.ToUpper()]);
								}
								// Without refresh, a type listed by an earlier assembly keeps its
								// first row; with refresh, a type without a row gets no name row.
								if(((Refresh&&(NmItem!=null))||!Names.ContainsKey(S.ToUpper())))
								{
									string NSPrefix="";
									if(!Refresh)
									{
										if(!Namespaces.ContainsKey(NSpace.ToUpper()))
										{
											NSItem=ListNamespaces.Items.Add(NSpace);
											Namespaces.Add(NSpace.ToUpper(),NSItem);
										}
										// A namespace listed by an earlier assembly gets this one's index and
										// hands its prefix on to this assembly's types too.
										else if(NSPrefixes[NSpace.ToUpper()]==null)
											NSItem=(ListViewItem)(Namespaces[NSpace.ToUpper()]);
									}
									if(NSItem!=null)
									{
										NSItem.Checked=true;
										NSItem.ImageIndex=0;
										Options.TKnownNamespace KNS=KnownNamespaces[NSpace.ToUpper()] as Options.TKnownNamespace;
										if(KNS!=null)
										{
											// A known namespace entry decides the check, and a
											// non-empty prefix is shown with its dots removed, so
											// "A.B" becomes "AB", and switches the row to image 2.
											NSItem.Checked=!KNS.Exclude;
											if(string.Compare(KNS.Prefix,"")!=0)
											{
												NSPrefix=KNS.Prefix.Replace(".","");
												GetSubitem(NSItem.SubItems,1).Text=NSPrefix;
												NSItem.ImageIndex=2;
											}
										}
										else
											GetSubitem(NSItem.SubItems,1).Text="";
										// Registering the namespace here means that, during a
										// refresh, later types of the same namespace skip the
										// Namespaces lookup above and read their prefix from
										// NSPrefixes instead.
										NSPrefixes.Add(NSpace.ToUpper(),NSPrefix);
										if(NSItem.Checked)
											GetSubitem(NSItem.SubItems,2).Text="1";
										else
											GetSubitem(NSItem.SubItems,2).Text="0";
										// The namespace row collects each assembly index that
										// contributes to it, each only once.
										if(NSItem.Tag==null)
											NSItem.Tag=new ArrayList();
										ArrayList L=(ArrayList)NSItem.Tag;
										if(!L.Contains(ListIndex))
											L.Add(ListIndex);
									}
									else
										NSPrefix=(NSPrefixes[NSpace.ToUpper()] as string)??"";
									if(!Refresh)
									{
										NmItem=ListNames.Items.Add(S);
										Names.Add(S.ToUpper(),NmItem);
									}
									if(NmItem!=null)
									{
										// Image 0 is the plain case, 1 an alias from a known-type
										// entry, and 2 a name that carries a namespace prefix.
										NmItem.ImageIndex=0;
										Options.TKnownType KT=KnownTypes[S.ToUpper()] as Options.TKnownType;
										string DName="";
										if(KT!=null)
										{
											NmItem.Checked=!KT.Exclude;
											DName=KT.DelphiName;
											if(string.Compare(DName,"")!=0)
												NmItem.ImageIndex=1;
											else if(string.Compare(NSPrefix,"")!=0)
												NmItem.ImageIndex=2;
										}
										else
										{
											// Without a known-type entry every type is checked
											// except one named "Unit", compared in any case.
											NmItem.Checked=string.Compare(Nm.ToUpper(),"UNIT")!=0;
											if(string.Compare(NSPrefix,"")!=0)
												NmItem.ImageIndex=2;
										}
										if(NmItem.Checked)
											GetSubitem(NmItem.SubItems,2).Text="1";
										else
											GetSubitem(NmItem.SubItems,2).Text="0";
										if(string.Compare(DName,"")!=0)
											GetSubitem(NmItem.SubItems,1).Text=DName;
										else
										{
											// Aliases are category prefix plus namespace prefix
											// plus name; with EnumeratedPrefix "T" and prefix
											// "IO", an enum FileMode becomes "TIOFileMode".
											if(T[i].IsValueType)
											{
												if(T[i].IsEnum)
													GetSubitem(NmItem.SubItems,1).Text=Options.EnumeratedPrefix+NSPrefix+Nm;
												else
													GetSubitem(NmItem.SubItems,1).Text=Options.RecordPrefix+NSPrefix+Nm;
											}
											else
											{
												if(T[i].IsSubclassOf(typeof(Exception)))
												{
													if(Options.RemoveExceptionPostfix)
													{
														// Cuts from the last "Exception" to the end, so
														// "ArgumentException" becomes "Argument" before the
														// prefixes are added.
														D=Nm.LastIndexOf("Exception");
														if(D>=0)
															Nm=Nm.Remove(D,Nm.Length-D);
													}
													GetSubitem(NmItem.SubItems,1).Text=Options.ExceptionPrefix+NSPrefix+Nm;
												}
												else
												{
													// The "Class" suffix is cut only for COM types and
													// only when that option is on.
													if(T[i].IsCOMObject&&Options.RemoveClassPostfix)
													{
														D=Nm.LastIndexOf("Class");
														if(D>=0)
															Nm=Nm.Remove(D,Nm.Length-D);
													}
													GetSubitem(NmItem.SubItems,1).Text=Options.ClassPrefix+NSPrefix+Nm;
												}
											}
										}
										// Records the owning assembly's row index, which WriteUnit
										// and the name Tweak use.
										NmItem.Tag=ListIndex;
									}
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Writes "&lt;namespace&gt;.&lt;PF&gt;.pas" for each checked namespace, where PF is
		/// ClassPrefix or "P" when that is empty; with ClassPrefix "T", namespace System.IO gives
		/// "System.IO.T.pas".
		/// </summary>
		private void Generate(string StoreFolderPath)
		{
			string PF;
			if(string.Compare(Options.ClassPrefix,"")==0)
				PF="P";
			else
				PF=Options.ClassPrefix;
			// The status line shows each file as it is written and is restored at the end.
			string OldText=StatusBarAssemblies.Text;
			for(int i=0;i<=ListNamespaces.Items.Count-1;i++)
			{
				if(ListNamespaces.Items[i].Checked)
				{
					StatusBarAssemblies.Text=string.Format("Generating: {0}.{1}.pas",ListNamespaces.Items[i].Text,PF);
					WriteUnit(StoreFolderPath+Path.DirectorySeparatorChar.ToString()+ListNamespaces.Items[i].Text+"."+PF+".pas",ListNamespaces.Items[i].Text+"."+PF,ListNamespaces.Items[i].Text);
					Refresh();
				}
			}
			StatusBarAssemblies.Text=OldText;
		}

		/// <summary>
		/// FileMode.Create replaces any existing file of the same path.
		/// </summary>
		private void WriteUnit(string UnitPath, string UnitName, string Namespace)
		{
			Hashtable UsedAssemblies=new Hashtable();
			FileStream FS=new FileStream(UnitPath,FileMode.Create,FileAccess.Write);
			try
			{
				StreamWriter SW=new StreamWriter(FS);
				try
				{
					SW.BaseStream.Seek(0,SeekOrigin.Begin);
					SW.WriteLine(string.Format("unit {0};",UnitName));
					SW.WriteLine("");
					SW.WriteLine("interface");
					SW.WriteLine("");
					SW.WriteLine("{$region 'Info'} {");
					SW.WriteLine(string.Format("This code has been generated by PrefixIt! V{0} - {1}",Application.ProductVersion,DateTime.Now.ToString()));
					SW.WriteLine("Assemblies:");
					// Collects the row indices of the assemblies that supply checked types of
					// exactly this namespace, so only those appear in the header.
					for(int i=0;i<=ListNames.Items.Count-1;i++)
					{
						if(ListNames.Items[i].Checked)
						{
							string S=ListNames.Items[i].Text;
							// The namespace is the text before the last dot, compared ignoring
							// case, so types of "System.IO" do not count for "System".
							int D=S.LastIndexOf('.');
							S=S.Remove(D,S.Length-D);
							if(string.Compare(S,Namespace,true)==0)
								UsedAssemblies[ListNames.Items[i].Tag]=null;
						}
					}
					for(int i=0;i<=ListAssemblies.Items.Count-1;i++)
					{
						if(UsedAssemblies.Contains(i))
							SW.WriteLine(string.Format(" {0}, Location={1}",((Assembly)ListAssemblies.Items[i].Tag).FullName,((Assembly)ListAssemblies.Items[i].Tag).Location));
					}
					Options.TOptions O=Options;
					SW.WriteLine("Options:");
					SW.WriteLine(string.Format(" ClassPrefix={0}",O.ClassPrefix));
					SW.WriteLine(string.Format(" RecordPrefix={0}",O.RecordPrefix));
					SW.WriteLine(string.Format(" EnumeratedPrefix={0}",O.EnumeratedPrefix));
					SW.WriteLine(string.Format(" ExceptionPrefix={0}",O.ExceptionPrefix));
					SW.WriteLine(string.Format(" RemoveExceptionPostfix={0}",O.RemoveExceptionPostfix));
					SW.WriteLine(string.Format(" RemoveClassPostfix={0}",O.RemoveClassPostfix));
					// The full lists print one line per entry, such as " x[0]=Name Prefix", where
					// a blank in place of x marks an excluded entry.
					if(O.FullOptionsInUnits)
					{
						SW.WriteLine(" Known Namespaces");
						for(int i=0;i<=O.KnownNamespaces.Count-1;i++)
						{
							Options.TKnownNamespace KNS=(Options.TKnownNamespace)O.KnownNamespaces[i];
							string Mark="x";
							if(KNS.Exclude)
								Mark=" ";
							SW.WriteLine(string.Format(" {1}[{0}]={2} {3}",i,Mark,KNS.Name,KNS.Prefix.Replace(".","")));
						}
						SW.WriteLine(" Known Types");
						for(int i=0;i<=O.KnownTypes.Count-1;i++)
						{
							Options.TKnownType KT=(Options.TKnownType)O.KnownTypes[i];
							string Mark="x";
							if(KT.Exclude)
								Mark=" ";
							SW.WriteLine(string.Format(" {1}[{0}]={2} {3}",i,Mark,KT.NETName,KT.DelphiName));
						}
					}
					SW.WriteLine("}{$endregion}");
					SW.WriteLine("");
					// The namespace is named in a uses clause unless it is System, compared
					// ignoring case.
					if(string.Compare(Namespace.ToUpper(),"SYSTEM")!=0)
					{
						SW.WriteLine("uses");
						SW.WriteLine(string.Format("  {0};",Namespace));
						SW.WriteLine("");
					}
					// The "type" header is written once, before the first type, and not at all if
					// the namespace has no checked types.
					bool TypeWritten=false;
					for(int i=0;i<=ListNames.Items.Count-1;i++)
					{
						if(ListNames.Items[i].Checked)
						{
							string S=ListNames.Items[i].Text;
							int D=S.LastIndexOf('.');
							S=S.Remove(D,S.Length-D);
							if(string.Compare(S,Namespace,true)==0)
							{
								if(!TypeWritten)
								{
									SW.WriteLine("type");
									TypeWritten=true;
								}
								// When the types come from more than one assembly, each line ends
								// with a comment naming its assembly.
								if(UsedAssemblies.Count>1)
									S=string.Format("  {0} = {1}; //Assembly: {2}",ListNames.Items[i].SubItems[1].Text,ListNames.Items[i].Text,((Assembly)ListAssemblies.Items[(int)ListNames.Items[i].Tag].Tag).GetName().Name);
								else
									S=string.Format("  {0} = {1};",ListNames.Items[i].SubItems[1].Text,ListNames.Items[i].Text);
								SW.WriteLine(S);
							}
						}
					}
					SW.WriteLine("");
					SW.WriteLine("implementation");
					SW.WriteLine("");
					SW.WriteLine("end.");
				}
				finally
				{
					// The writer is closed before the stream so its buffered text is flushed
					// first.
					SW.Close();
				}
			}
			finally
			{
				FS.Close();
			}
		}
		
		/// <summary>
		/// Layout is built first, then the options and the stored sizes are applied, and the lookup
		/// tables are created before any assembly can be loaded.
		/// </summary>
		public TFormMain()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			Text=Application.ProductName;

			// All three lists share the colour that BorderExtender.TweakColor derives from the
			// namespace list's background.
			ListNamespaces.BackColor=BorderExtender.TweakColor(ListNamespaces.BackColor,10);
			ListNames.BackColor=ListNamespaces.BackColor;
			ListAssemblies.BackColor=ListNamespaces.BackColor;

			// Sets to zero the padding of 1 that the designer gave the form and the inner panel.
			DockPadding.All=0;
			PanelMore.DockPadding.All=0;         
			DialogFolder=new FolderBrowserDialog();
			FormOptions=new TFormOptions();
			Options=FormOptions.Options;
			ApplicationSts=TApplicationSts.Load(TApplicationSts.z.bk);
			// No scaling to the font, so the stored size is the size shown.
			AutoScale=false;
			// Size and panel heights come from the stored settings, so the window reopens as it
			// was left.
			Size=ApplicationSts.MainFormSize;
			PanelAssemblies.Size=new Size(PanelAssemblies.Size.Width,ApplicationSts.PanelHeights.Assemblies);
			PanelNamespaces.Size=new Size(PanelNamespaces.Size.Width,ApplicationSts.PanelHeights.Namespaces);
			Names=new Hashtable();
			Namespaces=new Hashtable();
			StatusBarAssemblies.Text="No assembly loaded";
			ItemNamespacesSave.Enabled=false;
			ItemNamesSave.Enabled=false;
		}
	}
}
