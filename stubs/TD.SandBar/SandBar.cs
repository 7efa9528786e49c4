// Stand-in for the commercial TD.SandBar menu library, which no registry serves: only the members
// TFormMain uses, with the work handed to Windows Forms' MenuStrip, ToolStripMenuItem and
// ContextMenuStrip.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TD.SandBar
{
	public class MenuPopupEventArgs : EventArgs
	{
	}

	/// <summary>Office-style look: Windows Forms' professional renderer.</summary>
	public class Office2002Renderer : ToolStripProfessionalRenderer
	{
	}

	/// <summary>Ties the form's four tool bar containers together and sets the menus' look.</summary>
	public class SandBarManager : Component
	{
		public Form OwnerForm { get; set; }
		public ToolBarContainer TopContainer { get; set; }
		public ToolBarContainer BottomContainer { get; set; }
		public ToolBarContainer LeftContainer { get; set; }
		public ToolBarContainer RightContainer { get; set; }

		public ToolStripRenderer Renderer
		{
			get { return ToolStripManager.Renderer; }
			set { ToolStripManager.Renderer = value; }
		}
	}

	/// <summary>A docked strip of the form that holds tool bars.</summary>
	public class ToolBarContainer : Panel
	{
		public SandBarManager Manager { get; set; }
	}

	/// <summary>The menu bar: its Buttons are the menu strip's items.</summary>
	public class MenuBar : MenuStrip
	{
		public bool AddRemoveButtonsVisible { get; set; }
		public Guid Guid { get; set; }
		public bool Movable { get; set; }
		public bool Tearable { get; set; }

		public ToolStripItemCollection Buttons
		{
			get { return Items; }
		}

		/// <summary>Opens Menu on a right-click over Control.</summary>
		public void SetSandBarMenu(Control Control, ContextMenuBarItem Menu)
		{
			Control.ContextMenuStrip = Menu.Strip;
		}
	}

	public class ToolbarItemBase : ToolStripMenuItem
	{
	}

	/// <summary>
	/// A menu item: Activate is raised on click, BeginGroup puts a separator before it, and
	/// BeforePopup is raised before its sub-items show.
	/// </summary>
	public class MenuItemBase : ToolbarItemBase
	{
		public delegate void BeforePopupEventHandler(object sender, MenuPopupEventArgs e);

		public event BeforePopupEventHandler BeforePopup;
		public event EventHandler Activate;
		public bool BeginGroup { get; set; }

		public virtual ToolStripItemCollection MenuItems
		{
			get { return DropDownItems; }
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (Activate != null)
				Activate(this, e);
		}

		/// <summary>Raises BeforePopup, then sets the separators before the grouped items.</summary>
		protected void Popup(object sender, EventArgs e)
		{
			if (BeforePopup != null)
				BeforePopup(this, new MenuPopupEventArgs());
			ToolStripItemCollection items = MenuItems;
			for (int i = items.Count - 1; i >= 0; i--)
				if (items[i] is ToolStripSeparator)
					items.RemoveAt(i);
			for (int i = items.Count - 1; i > 0; i--)
				if (items[i] is MenuItemBase && ((MenuItemBase)items[i]).BeginGroup)
					items.Insert(i, new ToolStripSeparator());
		}
	}

	public class MenuButtonItem : MenuItemBase
	{
	}

	/// <summary>A top-level menu of the bar.</summary>
	public class MenuBarItem : MenuItemBase
	{
		public MenuBarItem()
		{
			DropDownOpening += new EventHandler(Popup);
		}
	}

	/// <summary>A context menu: kept off the bar, it opens over the controls SetSandBarMenu names.</summary>
	public class ContextMenuBarItem : MenuItemBase
	{
		internal readonly ContextMenuStrip Strip = new ContextMenuStrip();

		public ContextMenuBarItem()
		{
			Available = false;
			Strip.Opening += new CancelEventHandler(Popup);
		}

		public override ToolStripItemCollection MenuItems
		{
			get { return Strip.Items; }
		}
	}
}
