using System;
namespace com.quavanex.catjdialog
{
	
	using System;
	using CATXMLNode = com.quavanex.catjsystem.CATXMLNode;
	using Vector = java.util.Vector;
	
	/// <summary>
	/// Combo box widget holding a list of string items and one selected item; the selection is kept
	/// on the first item whenever the list is filled or emptied of the current selection.
	/// </summary>
	public class CATComboBox:CATLeafElement
	{
		private static CATNotification _comboActivated = new CATNotification("ComboActivated");
		private Vector _items;
		private System.String _selected;
		private bool _enable;
		private bool _editable;
		private CATITranslator _translator;
		
		/// <summary> Creates a CATComboBox object.
		/// 
		/// </summary>
		public CATComboBox(CATDialog iDialog, System.String iName):base(iDialog, iName)
		{
			_items = new Vector();
			
			_selected = null;
			_enable = true;
			_editable = false;
			
			_items = new Vector();
		}
		
		/// <summary> The combo activated notification
		/// 
		/// A notification sent when the selection in the combo box changed.
		/// The CATCallbackManager.getNotificationItem() returns the selected item.
		/// </summary>
		public virtual CATNotification getComboActivatedNotification()
		{
			return _comboActivated;
		}
		
		/// <summary> Sets the object translating item values before displaying.
		/// 
		/// Note:
		/// If you set a translator, you should not use editable combo boxes.
		/// </summary>
		public virtual void  setItemTranslator(CATITranslator iTranslator)
		{
			if (_editable)
				getSession().Assert("CATComboBox", "CATComboBox.setItemTranslator", "Editable combo-boxes do not support item translators.");
			_translator = iTranslator;
		}
		
		/// <summary> Returns the object translating item values before displaying.
		/// 
		/// </summary>
		public virtual CATITranslator getItemTranslator()
		{
			return _translator;
		}
		
		/// <summary> Returns is widget is enabled.
		/// 
		/// </summary>
		public virtual bool getEnable()
		{
			return _enable;
		}
		
		/// <summary> Sets is widget is displayed enabled or disabled.
		/// 
		/// </summary>
		public virtual void  setEnable(bool iEnable)
		{
			_enable = iEnable;
		}
		
		/// <summary> Returns if widget is editable.
		/// 
		/// </summary>
		public virtual bool getEditable()
		{
			return _editable;
		}
		
		/// <summary> Sets if widget is editable.
		/// 
		/// Note:
		/// If you set a translator, you should not use editable combo boxes.
		/// </summary>
		public virtual void  setEditable(bool iEditable)
		{
			_editable = iEditable;
			
			if (_editable && _translator != null)
				getSession().Assert("CATComboBox", "CATComboBox.setEditable", "Editable combo-boxes do not support item translators.");
		}
		
		/// <summary> Retrieves the current selection.
		/// 
		/// </summary>
		public virtual System.String getSelection()
		{
			return _selected;
		}
		
		/// <summary> Returns the index of the current selection in the item list.
		/// 
		/// </summary>
		public virtual int getSelectionIndex()
		{
			// Returns -1 when nothing is selected or the selection is not in the list; indexOf
			// compares with equals, not by reference.
			return _items.indexOf(_selected);
		}
		
		/// <summary> Retrieves the title.
		/// 
		/// [Deprecated]
		/// </summary>
		[Obsolete(null, false)]
		public virtual System.String getTitle()
		{
			return getNLS(getName(), getName());
		}
		
		/// <summary> Sets the attributes from an XML node.
		/// 
		/// </summary>
		public override void  initFromXML(CATXMLNode iNode)
		{
			
			base.initFromXML(iNode);
			
			_items.removeAllElements();
			// The node is cast to CATXmlDefaultNode to reach its children, so any other CATXMLNode
			// implementation fails here with a cast exception.
			java.util.Enumeration children = ((com.quavanex.catjsystem.catjsyxmlapp.CATXmlDefaultNode) iNode).getChildren();
			while (children.hasMoreElements())
			{
				CATXMLNode node = (CATXMLNode) children.nextElement();
				// Only children tagged "Item" become entries; an Item without a Title attribute
				// adds an empty string.
				if (((com.quavanex.catjsystem.catjsyxmlapp.CATXmlDefaultNode) node).getTag().CompareTo("Item") == 0)
					_items.addElement(node.getAttr("Title", ""));
			}
			// An existing selection survives reloading from XML even when it is no longer among
			// the new items.
			if (_selected == null && _items.size() > 0)
				_selected = (System.String) _items.elementAt(0);
		}
		
		/// <summary> Returns a copy of the item list.
		/// 
		/// </summary>
		public virtual System.String[] getItemList()
		{
			System.String[] items = new System.String[_items.size()];
			_items.copyInto(items);
			return items;
		}
		
		/// <summary> Sets the item list.
		/// 
		/// </summary>
		public virtual void  setItemList(System.String[] iItems)
		{
			setItems(iItems);
		}
		
		/// <summary> Retrieves the item list.
		/// 
		/// </summary>
		public virtual java.util.Enumeration getItems()
		{
			return _items.elements();
		}
		
		/// <summary> Returns the number of items in the combo.
		/// 
		/// </summary>
		public virtual int getItemCount()
		{
			return _items.size();
		}

		/// <summary> Sets the item list.
		/// 
		/// </summary>
		public virtual void  setItems(java.util.Enumeration iEnum)
		{
			_items.removeAllElements();
			
			// Selection is cleared before filling so an empty enumeration leaves no selection.
			_selected = null; // The selection is on first item
			while (iEnum.hasMoreElements())
				_items.addElement(iEnum.nextElement());
			if (_items.size() > 0)
				_selected = (System.String) _items.elementAt(0);
			sendNotification(CATPrivate._refreshContent);
		}
		
		/// <summary> Sets the item list.
		/// 
		/// </summary>
		public virtual void  setItems(System.String[] itemsTab)
		{
			_items.removeAllElements();
			
			_selected = null; // The selection is on first item
			for (int i = 0; i < itemsTab.Length; i++)
				_items.addElement(itemsTab[i]);
			if (_items.size() > 0)
				_selected = (System.String) _items.elementAt(0);
			sendNotification(CATPrivate._refreshContent);
		}
		
		/// <summary> Retrieves a single item from the item list.
		/// 
		/// </summary>
		public virtual System.String getItem(int index)
		{
			return (System.String) _items.elementAt(index);
		}
		
		/// <summary> Appends an item to the item list.
		/// 
		/// </summary>
		public virtual void  addItem(System.String item)
		{
			_items.addElement(item);
			// Appending the first item to an empty list selects it; later appends keep the current
			// selection.
			if (_items.size() == 1)
				_selected = item;
			sendNotification(CATPrivate._refreshContent);
		}
		
		/// <summary> Insert an item at the specified index in the item list.
		/// 
		/// </summary>
		public virtual void  insertItem(System.String item, int index)
		{
			_items.insertElementAt(item, index);
			// Unlike addItem, inserting only selects when nothing was selected before.
			if (_selected == null && _items.size() == 1)
				_selected = item;
			sendNotification(CATPrivate._refreshContent);
		}
		
		/// <summary> Remove an item from the item list.
		/// 
		/// </summary>
		public virtual void  removeItem(System.String item)
		{
			// Textual comparison, as removeElement below removes the equal entry.
			if (_selected != null && _selected.Equals(item))
				_selected = null;
			_items.removeElement(item);
			
			// First item if any
			if (_selected == null && _items.size() > 0)
			{
				_selected = (System.String) _items.elementAt(0);
			}
			
			sendNotification(CATPrivate._refreshContent);
		}
		
		/// <summary> Remove an item from the item list.
		/// 
		/// </summary>
		public virtual void  removeItem(int index)
		{
			removeItem((System.String) _items.elementAt(index));
		}
		
		/// <summary> Sets the initial selection.
		/// 
		/// </summary>
		public virtual void  setSelection(System.String iSelection)
		{
			if (_internalSetSelection(null, iSelection))
			{
				sendNotification(CATPrivate._refreshSelection);
			}
		}
		
		/// <summary> Sets the initial selection.
		/// 
		/// </summary>
		public virtual void  setSelection(int index)
		{
			setSelection((System.String) _items.elementAt(index));
		}
		
		/// <summary>
		/// Returns true only when the selection really changed; null or the same text is ignored.
		/// Notifications and a record event are added only when a notification list is given, so
		/// programmatic setSelection neither notifies listeners nor records.
		/// </summary>
		public virtual bool _internalSetSelection(CATNotificationList iNotifications, System.String iSelection)
		{
			if (iSelection == null)
				return false;
			
			// Textual comparison, so reselecting equal text is a no-op even if it is a different
			// instance.
			if (_selected != null && _selected.CompareTo(iSelection) == 0)
				return false;
			
			_selected = iSelection;
			
			if (iNotifications != null)
			{
				iNotifications.add(this, getComboActivatedNotification());
				if (getRecordSupport() != null)
					getRecordSupport().addEvent(this, "SetSelection", new System.Object[]{iSelection});
			}
			
			return true;
		}
		
		public override void  _internalRecordState(CATRecord iRecord, bool iRecursive)
		{
			iRecord.recordWidgetCheck(this, "Selection", getSelection());
		}
		
		public override System.Object saveState()
		{
			System.Object[] state = new System.Object[3];
			state[0] = _selected;
			// A copy of the item Vector is stored, so later changes to the list leave the saved
			// state as it was.
			state[1] = _items.clone();
			state[2] = _enable ? "true" : "false";
			return state;
		}
		
		public override void  restoreState(System.Object iState)
		{
			if (iState is System.Object[])
			{
				System.Object[] state = (System.Object[]) iState;
				// Any array of another length is ignored and the current state is kept.
				if (state.Length == 3)
				{
					_selected = (System.String) state[0];
					_items = (Vector) ((Vector) state[1]).clone();
					// Only the exact string "true" enables; null or anything else disables.
					if (state[2] != null && ((System.String) state[2]).CompareTo("true") == 0)
						_enable = true;
					else
						_enable = false;
				}
			}
		}
	}
}
