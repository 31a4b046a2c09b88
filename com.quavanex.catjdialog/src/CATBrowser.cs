using System;
using System.Runtime.CompilerServices;
using com.ms.vjsharp.lang;
using java.util;
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog
{
	/// <summary>
	/// Document manager that also serves as the menu model for its own system toolbar.
	/// </summary>
	public class CATBrowser : CATDocumentManager, CATMenuModel
	{
		public const int HORIZONTAL = 1;
		public const int VERTICAL = 0;

		private System.String _url;
		private CATToolbar _toolbar;
		private CATLabel _titleLabel;
		private System.String _title;
		private int _toolbarLayout;
		private CATToolbar _systemToolbar;
		private bool _expanded;

		/**
		 * Constructs a browser.
		 */
		public CATBrowser(CATDialog iParent, System.String iName) : base(iParent,iName,iParent.getSession())
		{
			// The constructor builds both toolbars before calling setToolbarLayout, which
			// dereferences them.
			_toolbarLayout = VERTICAL;
			_expanded = true;
			_toolbar = new CATToolbar(this, "Toolbar");
			CATFrame frame = new CATFrame(this, "SystemToolbar");
			_systemToolbar = new CATToolbar(frame, "SystemToolbar");
			_titleLabel = new CATLabel(frame, "Title", 1);
			// The system toolbar takes row 0 and the title label row 1 inside the shared frame.
			frame.setConstraints(_systemToolbar, new GC( 0, 0, 1, 1, 1, 0) );
			frame.setConstraints(_titleLabel, new GC( 0, 1, 1, 1, 0, 3) );
			_systemToolbar.setModel(this);
			// Applies the initial VERTICAL layout so the two toolbars start with opposite
			// orientations.
			setToolbarLayout(_toolbarLayout);
		}

		/**
		 * @return The property dialog.
		 */
		public virtual CATDialog getProperty()
		{
			return getChild("Property");
		}

		/**
		 * Sets the toolbar layout.
		 *
		 * @see #HORIZONTAL
		 * @see #VERTICAL
		 * @see #getToolbarLayout
		 */
		public virtual void setToolbarLayout(int iLayout)
		{
			_toolbarLayout = iLayout;

			// The two toolbars are always given opposite orientations; any value other than
			// HORIZONTAL is handled like VERTICAL.
			if (_toolbarLayout == HORIZONTAL)
			{
				_toolbar.setLayout(CATToolbar.HORIZONTAL);
				_systemToolbar.setLayout(CATToolbar.VERTICAL);
			}
			else
			{
				_toolbar.setLayout(CATToolbar.VERTICAL);
				_systemToolbar.setLayout(CATToolbar.HORIZONTAL);
			}
		}

		/**
		 * Returns the toolbar layout.
		 *
		 * @see #HORIZONTAL
		 * @see #VERTICAL
		 * @see #setToolbarLayout
		 */
		public virtual int getToolbarLayout()
		{
			return _toolbarLayout;
		}

		/**
		 * @return The tree dialog.
		 */
		public virtual CATDialog getTree()
		{
			return getChild("Tree");
		}

		/**
		 * @see #setURL
		 */
		public virtual System.String getURL()
		{
			return _url;
		}

		/**
		 * Sets the URL displayed by the HTML viewer.
		 * @see #getURL
		 */
		public virtual void setURL(System.String iURL)
		{
			_url = iURL;
			// Every change, including null, fires the refresh notification so the HTML viewer
			// redraws.
			sendNotification(CATPrivate._refreshUrl);
		}

		/**
		 * @see #getTitle
		 */
		public virtual void setTitle(System.String iTitle)
		{
			_title = iTitle;
			_titleLabel.setTitle(_title);
		}

		/**
		 * Returns the title.
		 * @see #setTitle
		 */
		public virtual System.String getTitle()
		{
			return _title;
		}

		/**
		 * Sets the toolbar.
		 */
		public virtual void setToolbar(CATMenuModel iModel)
		{
			_toolbar.setModel(iModel);
		}

		/**
		 * Sets the system toolbar visible.
		 * @see #getSystemToolbarVisible
		 */
		public virtual void setSystemToolbarVisible(bool iSystemToolbarVisible)
		{
			_systemToolbar.setVisibility(iSystemToolbarVisible);
		}

		/**
		 * @see #setSystemToolbarVisible
		 */
		public virtual bool getSystemToolbarVisible()
		{
			return _systemToolbar.getVisibility();
		}

		/**
		 * @see #getToolbarExpanded
		 */
		public virtual void setToolbarExpanded(bool iExpanded)
		{
			// Only the flag is stored here; it changes no widget.
			_expanded = iExpanded;
		}

		/**
		 * @see #setToolbarExpanded
		 */
		public virtual bool getToolbarExpanded()
		{
			return _expanded;
		}

		/**
		 * @@see CATMenuModel#getItem
		 */
		public virtual System.String getItemIcon(System.String iItem, Object iContext)
		{
			// Builds an icon path from the item name, for example "Help" gives
			// "resources/graphic/SystemToolbar_Help.gif".
			return "resources/graphic/SystemToolbar_" + iItem + ".gif";
		}

		/**
		 * @@see CATMenuModel#getItem
		 */
		public virtual System.String getItemLabel(System.String iItem, Object iContext)
		{
			return iItem;
		}

		/**
		 * @see CATMenuModel#getItem
		 */
		public virtual Enumeration getItems(System.String iItem, Object iContext)
		{
			// A fresh list on every call, always Help, Settings and Exit in that order, whatever
			// item or context is passed.
			Vector v = new Vector();
			v.addElement("Help");
			v.addElement("Settings");
			v.addElement("Exit");
			return v.elements();
		}

		/**
		 * @return The toolbar.
		 */
		public virtual CATDialog getToolbar()
		{
			return getChild("Toolbar");
		}

		/* doc-inherit */
		public virtual bool isSubMenu(System.String iItem, Object iContext)
		{
			return false;
		}

		/* doc-inherit */
		public virtual bool isCheckBox(System.String iItem, Object iContext)
		{
			return false;
		}

		/* doc-inherit */
		public virtual bool isChecked(System.String iItem, Object iContext)
		{
			return false;
		}

		/**
		 * Returns true if the given child dialog is displayed or will be displayed when
		 * it is shown.
		 *
		 * @see #getProperty
		 * @see #getTree
		 * @see #getToolbar
		 * @see #setSystemToolbarVisible
		 */
		public override bool isChildDisplayed(CATDialog iChild)
		{
			// The system toolbar is matched through its frame child named "SystemToolbar", since
			// that frame is the direct child of this browser.
			return (iChild == getProperty() || iChild == getTree() || iChild == _toolbar || iChild == getChild("SystemToolbar") || iChild == getActiveCommand());
		}

		/**
		 * @see CATDocumentManager#activate
		 */
		public override CATDialog activate(System.String iCommand, System.String iDocument)
		{
			CATDialog candidate = base.activate(iCommand, iDocument);
			// Any change to the command stack clears the URL, so the HTML view does not keep
			// showing a page over the new command.
			setURL(null);
			return candidate;
		}

		/**
		 * @see CATDocumentManager#stack
		 */
		public override CATDialog stack(System.String iCommand, System.String iDocument)
		{
			CATDialog candidate = base.stack(iCommand, iDocument);
			setURL(null);
			return candidate;
		}

		/**
		 * @see CATDocumentManager#stack
		 */
		public override CATDialog stack(java.lang.Class iClass, System.String iDocument)
		{
			CATDialog candidate = base.stack(iClass, iDocument);
			setURL(null);
			return candidate;
		}

		/**
		 * @see CATDocumentManager#unstack
		 */
		public override void unstack()
		{
			base.unstack();
			setURL(null);
		}

		/**
		 * @see CATDocumentManager#_internalRecordState
		 */
		public override void _internalRecordState(CATRecord iRecord, bool iRecursive)
		{
			// The URL is recorded before the base state so replay checks it in that order.
			iRecord.recordWidgetCheck(this,"URL",getURL());
			base._internalRecordState(iRecord, iRecursive);
		}
	}
}
