using System;
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog
{
    /// <summary>
    /// Radio button that can belong to a group; turning it on makes it the group's selection.
    /// </summary>
    public class CATRadioButton : CATDialog
    {
        //======================================
        //	     Public      DATA
        //======================================
        /// <summary>State of the radiobutton changed.</summary>
        public static CATNotification _stateChanged = new CATNotification("StateChanged");

        //======================================
        //	     Private     DATA
        //======================================
        private String              _title;
        private bool                _state;
        private bool                _enable;
        /// <summary>
        /// May be shared with other buttons through the session's volatile property under the group
        /// name.
        /// </summary>
        private CATRadioButtonGroup _group;

        //======================================
        //	     Constructor
        //======================================
        public CATRadioButton(CATDialog iParent,
                             String iName) : base(iParent, iName)
            {
                _state  = false;
                _enable = true;
                _group  = null;
                // The title defaults to the NLS "Title" entry, falling back to the element name.
                _title  = getNLS("Title", iName); 
            }

        /// <summary>
        /// Adds it to a specified group.
        /// </summary>
        /// <param name="iGroup">the group to add the radio button.</param>
        public virtual void setGroup(CATRadioButtonGroup iGroup)
            {_group = iGroup;}

        /// <summary>Gets the radio button group.</summary>
        /// <returns>The radio button group.</returns>
        public virtual CATRadioButtonGroup getGroup()
            {return _group;}

        /// <summary>Gets the state of the CATRadioButton.</summary>
        /// <returns>Returns <code>true</code> if the CATRadioButton is selected, <code>false</code> otherwise.</returns>
        public virtual bool getState()
            {return _state;}

        /// <summary>
		/// Sets the CATRadioButton's state.
		/// </summary>
        /// <param name="iState">Radio Button state.</param>
        public virtual void setState(bool iState)
            {if (_internalSetState(null, iState)) sendNotification(CATPrivate._refreshState);}

        /// <summary> Gets the enable value.
		/// Allows developer to programmatically enable or disable an element of the dialog.
		/// The enable value set in the configuration file is taken as the initial setting for the element.
		/// @return The enable value.<dl><dt><b>Possible value:</b><dd>true to enable the element.<dt></b><dd>false to disable the element.</dl>
        /// </summary>
        /// <returns>The enable value.</returns>
        /// <remarks>Possible value:<list>
        /// <item>true to enable the element.</item>
        /// <item>false to disable the element.</item>
        /// </list></remarks>
        public virtual bool getEnable()
            {return _enable;}

        /// <summary>
		/// Sets the enable value.
        /// </summary>
		/// <param name="iEnable">The enable value.<dl><dt><b>Possible value:</b><dd>true to enable the element.<dt></b><dd>false to disable the element.</dl></param>
        public virtual void setEnable(bool iEnable)
            {_enable = iEnable;}

        /// <summary>Gets the RadioButton's title.</summary>
        /// <returns>The RadioButton's title.</returns>
        public virtual String getTitle()
            { return _title; }

        /// <summary>Sets the radio button's title.</summary>
        /// <param name="iTitle">The radio button's title.</param>
        public virtual void setTitle(String iTitle)
            {
                if (iTitle == null)
                {
                    // Clearing to null notifies only if a title existed.
                    if (_title != null)
                    {
                        _title = iTitle;
                        sendNotification(CATPrivate._refreshTitle);
                    }
                }
                else if (_title == null || iTitle.CompareTo(_title)!=0)
                {
                    _title = iTitle;
                    sendNotification(CATPrivate._refreshTitle);
                }
            }

        /// <summary>
		/// Gets the RadioButton's Notification called when the radiobutton's state changes.
        /// </summary>
        /// <returns>The radio button state notification.</returns>
        public virtual CATNotification getStateChangedNotification()
            {return _stateChanged;}

        /// <summary>Gets the value of attributes contained in this node and all the
        /// subnodes.</summary>
        /// <param name="iNode">a reference on the reference node</param>
        public override void initFromXML(CATXMLNode iNode)
        {
            base.initFromXML(iNode);
            String groupName = iNode.getAttr("Group", null);
            if (groupName == null)
                return;
            // Buttons with the same Group attribute in one session share one group object, so the
            // first to load creates it.
            _group = (CATRadioButtonGroup)getSession().getVolatileProperty(groupName);
            if (_group == null)
            {
                _group = new CATRadioButtonGroup();
                // Only the creating button can seed the selection here; later buttons are not
                // checked against the group.
                if (_state)
                    _group.setSelection(this);
                getSession().setVolatileProperty(groupName, _group);
            }
        }

        /// <summary>
        /// Saved as title, state text, enable text and the group reference; the group is kept as an
        /// object, not copied.
        /// </summary>
        public override System.Object saveState()
        {
            System.Object[] result = new System.Object[4];
            result[0] = _title;
            result[1] = _state ? "true" : "false";
            result[2] = _enable ? "true" : "false";
            result[3] = _group;
            return result;
        }

        public override void restoreState(System.Object iState)
        {
            if(iState is System.Object[])
            {
                System.Object[] state = (System.Object[])iState;
                // Any other length is ignored, leaving the current state unchanged.
                if (state.Length == 4)
                { 
                    _title      = (String)state[0];
                    // The state and enable strings are parsed case-insensitively; null or any
                    // other text gives false.
                    _state      = System.String.Equals((String)state[1], "true", System.StringComparison.OrdinalIgnoreCase);
                    _enable     = System.String.Equals((String)state[2], "true", System.StringComparison.OrdinalIgnoreCase);
                    _group      = (CATRadioButtonGroup)state[3];
                }
            }
        }

        /// <summary>
        /// Returns false with no side effects when the state is unchanged, which stops the
        /// recursion with the group's setSelection.
        /// </summary>
        public virtual bool _internalSetState(CATNotificationList iNotifications, bool iState) {
            if (_state == iState) 
                return false;
            _state = iState;
            // Turning on moves the group selection, which turns off the previous button. Turning
            // off leaves the group selection pointing here.
            if (iState && (_group != null))
                _group.setSelection(this);
            if (iNotifications != null)
            {
                // Queued and recorded only for user-driven calls that pass a list.
                iNotifications.add(this, getStateChangedNotification());
                if (getRecordSupport() != null)
				    getRecordSupport().addEvent(this, "SetState", new object[] { new java.lang.Boolean(iState) });
            }  
			return true;
        }

        public override void _internalRecordState(CATRecord iRecord, bool iRecursive) 
            { iRecord.recordWidgetCheck(this, "State", new java.lang.Boolean(getState())); }
    }
}
