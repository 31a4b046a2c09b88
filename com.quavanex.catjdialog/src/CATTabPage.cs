/*
 * Keeps a tab container's page names in display order, optional title overrides and the selected
 * page name. Changes to the tab list, titles or selection send the refreshSelection notification;
 * selection changes made through _internalSetSelection with a notification list instead queue the
 * Tab Page Selected notification and record a SetSelection event. When nothing has been selected,
 * the first tab in order counts as the selection, which also drives isChildDisplayed.
 */
using System;
using java.util;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyxmlapp;

namespace com.quavanex.catjdialog
{
    public class CATTabPage : CATDialog
    {
        private CATNotification _tabActivated;
        /// <summary>
        /// Tab names in display order; indexes in the At methods refer to this vector.
        /// </summary>
        private Vector          _order;
        private Hashtable       _titles;
        private String          _selected;
		private bool         _tabVisibility;
        
        public CATTabPage(CATDialog iDialog, String iName) : base (iDialog, iName)
        {
            _tabActivated = new CATNotification("Tab Page Selected");
            _order        = new Vector();
            _titles       = new Hashtable();
			_tabVisibility= true;
        }
        
        public virtual String getSelection()
        {
            // Example: with tabs A and B and no selection yet, the result is A; with no tabs it is
            // null.
            if (_selected == null && _order.size() > 0)
                return (String)_order.elementAt(0);
            else
                return _selected;
        }
		
        /// <summary>
        /// Refresh is sent only when the name actually changed; this path queues no Tab Page
        /// Selected notification and records no event.
        /// </summary>
        public virtual void setSelection(String iName)
		    {if (_internalSetSelection(null, iName)) sendNotification(CATPrivate._refreshSelection);}

        public virtual Enumeration getTabs()
            {return _order.elements();}

        public virtual void setTabs(Enumeration iNames)
        {
            _order = new Vector();
            while (iNames.hasMoreElements())
                _order.addElement(iNames.nextElement().ToString());
            sendNotification(CATPrivate._refreshSelection);
        }

        public virtual void addTab(String iName) 
        { 
            _order.addElement(iName); 
            sendNotification(CATPrivate._refreshSelection);
        }

        public virtual void addTabAt(String iName, int index) 
        { 
            // Vector.insertElementAt throws when index exceeds the current tab count; an index
            // equal to the count appends.
            _order.insertElementAt(iName, index); 
            sendNotification(CATPrivate._refreshSelection);
        }

        public virtual void removeTab(String iName) 
        { 
            _order.removeElement(iName); 
            sendNotification(CATPrivate._refreshSelection);
        }

        public virtual void removeAndDestroyTab(String iName) 
        { 
            CATDialog child = getChild(iName);
            if (child != null) child.requestDestruction();
            _order.removeElement(iName); 
            sendNotification(CATPrivate._refreshSelection);
        }

        public virtual void removeTabAt(int index) 
        { 
            _order.removeElementAt(index); 
            sendNotification(CATPrivate._refreshSelection);
        }

        public virtual void removeAndDestroyTabAt(int index) 
        { 
            // The name is read at index before removal, since the child is looked up by name; an
            // out-of-range index throws.
            CATDialog child = getChild((String)_order.elementAt(index)); 
            if (child != null) child.requestDestruction();
            _order.removeElementAt(index); 
            sendNotification(CATPrivate._refreshSelection);
        }

        public virtual int getTabCount()
            {return _order.size();}

        public virtual String getTabAt(int index)
            {return (String)_order.elementAt(index);}

        public virtual void setTabTitle(String iName, String iTitle)
        {
            _titles.put(iName, iTitle);
            sendNotification(CATPrivate._refreshSelection);
        }   

        public virtual String getTabTitle(String iName)
        {
            // Example: with no override for tab General, the NLS key General.Title is read and
            // General itself is the default.
            String title = (String)_titles.get(iName);
            if (title != null) 
                return title;
            else
                return getNLS(iName+".Title", iName);
        }

        public virtual void setTabVisibility(bool iTabVisibility)
			{_tabVisibility= iTabVisibility;}

        public virtual bool getTabVisibility()
            {return _tabVisibility;}

        public virtual CATNotification getTabActivatedNotification()
            {return _tabActivated;}

        public override bool isChildDisplayed(CATDialog iChild) 
        { 
            // Uses getSelection, so with no explicit selection only the first tab's child counts
            // as displayed; the match is by reference.
            String childName = getSelection();
            if (childName == null) return false; 
            CATDialog displayedChild = getChild(childName);
            return displayedChild == iChild; 
        }

        public override bool displayChild(CATDialog iChild) 
        { 
            setSelection(iChild.getName()); 
            return base.displayChild(iChild); 
        }

        public override void initFromXML(CATXMLNode iNode)
        {
            base.initFromXML(iNode);
            // The order is rebuilt from the XML children's Name attributes after the base
            // initialization, leaving titles and selection as they were; the node must be a
            // CATXmlDefaultNode for the cast.
            _order  = new Vector();
            Enumeration children = ((CATXmlDefaultNode)iNode).getChildren();
            while (children.hasMoreElements())
            {
                CATXMLNode child = (CATXMLNode)children.nextElement();
                _order.addElement(child.getAttr("Name", null));
            }
        }

        /// <summary>Internal function to send notification to listeners and record
        /// events.</summary>
        /// <param name="iNotifications">Notification list.</param>
        /// <param name="iName">Tab page content to be displayed</param>
        /// <returns>CATTrue if at least one notification has been done.</returns>
        public virtual bool _internalSetSelection(CATNotificationList iNotifications, String iName)
        {
            // A null name is ignored, and matching the current selection exactly returns false so
            // no refresh or notification repeats.
            if (iName == null)  
                return false;
            if (_selected != null && _selected.CompareTo(iName) == 0) 
                return false;
            _selected = iName;
            // A null list changes the selection without notifying; with a list, the activated
            // notification is queued and, when recording is on, a SetSelection event is kept.
            if (iNotifications != null)
            {
                iNotifications.add(this, getTabActivatedNotification());
                if (getRecordSupport() != null)
				    getRecordSupport().addEvent(this, "SetSelection", new object[] { iName });
            }  
			return true;
        }

        public override void _internalRecordState(CATRecord iRecord, bool iRecursive) 
        {
            // Tab count and effective selection are recorded for this page before the base class
            // records the rest.
            iRecord.recordWidgetCheck(this, "TabCount", new java.lang.Integer(getTabCount()));
            iRecord.recordWidgetCheck(this, "Selection", getSelection());
            base._internalRecordState(iRecord, iRecursive);
        }

        public override System.Object saveState()
        {
            System.Object[] result = new System.Object[3];
            result[0] = _order;
            result[1] = _titles;
            result[2] = _selected;
            return result;
        }

        public override void restoreState(System.Object iState)
        {
            // Only a three-element array is accepted, in saveState's order of tab order, titles
            // and selection; anything else leaves the page unchanged.
            if(iState is System.Object[])
            {
                System.Object[] state = (System.Object[])iState;
                if (state.Length == 3)
                {
                    _order  = (Vector)state[0];
                    _titles = (Hashtable)state[1];
                    _selected = (String)state[2];
                }
            }
        }        
    }
}
