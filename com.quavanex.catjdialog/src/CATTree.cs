using System;

using com.quavanex.catjsystem;
using com.quavanex.catjdialog.odt;

namespace com.quavanex.catjdialog
{
    /// Tree widget implementation.
    /// A simple tree widget which displays a hierarchy. It can be connected to a specific database
    /// thanks to a model. The tree is able to select any node of the tree. Expand and collapse on any
    /// node of the tree. The tree supports one root node.
    /// The model provides to the tree one root object. From the root, the tree is able to compute the
    /// number of children, ask for a specific child, ask for a string (or an image) which represents
    /// the object.
    /// When the user selects a node in the tree, collapse or expands one node, the application that
    /// wrote the widget is notified.
    public partial class CATTree : CATDialog, CATIMenuProvider, CATIMenuFirer
    {
        private static CATNotification _selectionNotification = new CATNotification("Selection");
        private CATTreeCommandNotification _commandNotification;
        private CATTreeExpandNotification _expandNotification;
        private CATKeyPathTreeModel _model       = null;
        private String              _modelURL;
        private bool                _displayRoot = true;
        private bool                _isMultiSel  = false;
        private bool                _scrollable  = true;
        private int                 _minRows     = 13;
        private int                 _minWidth    = 26;
        private java.util.Vector    _expand;
        private String              _selectedKey = null;
        private KeyPath             _selectedKeyPath = null;
        private java.util.Vector    _selectedKeys;
        //--
        private static char         separatorChar = '/';
        private static char         specialChar = '%';
        private static char[][]     encoderTab = new char[][] { new char[] { '%', '0' }, new char[] { '/', '1' } };

        /// Creates a new widget.
        /// @param iParent The parent dialog object in which the widget is to be created.
        /// @param iName The name assigned to the widget.
        public CATTree(CATDialog iParent, String iName) : base(iParent, iName)
        {
            _commandNotification = new CATTreeCommandNotification("Tree Command");
            _expandNotification  = new CATTreeExpandNotification("Tree Expand");
            _expand              = new java.util.Vector();
        }

        /// Sets the model of the tree.
        /// The tree is initially created without model.
        /// @param iModelURL The tree model name. Names are available in the 
        /// Dialog Runtime document.
        /// The tree model URL may also be the name of a tree node of an object catalog.
        public virtual void setModelURL(String iModelURL)
        {
            // The URL is stored before the model is resolved, and cleared again if nothing can be
            // created from it. getModelURL therefore returns null after a failed set.
            _modelURL   = iModelURL;
            Object model = CATPrivate.instanciateModelFromUrl(_modelURL, this);
            if (model == null)
            {
                java.lang.System.@out.println("Warning: could not instanciate model URL [" + iModelURL + "].");
                _modelURL = null;
                return;
            }
            //--
            if (model is CATKeyPathTreeModel)
            {
                this.setKeyPathModel((CATKeyPathTreeModel)model);
            }
            else if (model is CATKeyTreeModel)
            {
                this.setKeyModel((CATKeyTreeModel)model);
            }
            else if (model is CATTreeModel)
            {
#pragma warning disable 612, 618
                this.setModel((CATTreeModel)model);
#pragma warning restore 612, 618
            }
        }

        /// Returns the model URL.
        /// Returns the URL used to instanciate the tree model.
        /// @return The URL of the model.
        /// @see #setModelURL
        /// @see #setModel
        public virtual String getModelURL()
        {
            return _modelURL;
        }

        /// Displays or hides the root node.
        /// The root node is displayed by default.
        /// @param iDisplayed <code>true</code> to display the root.
        ///  <dl><dt> true </dt><dd> The root is displayed. </dd>
        ///      <dt> false </dt><dd> The root is hidden. </dd>
        ///  </dl>
        /// @see #getDisplayRoot
        public virtual void setDisplayRoot(bool iDisplay) => _displayRoot = iDisplay;

        /// Retrieves the root mode.
        /// @return The current mode.
        ///  <dl><dt> true </dt><dd> The root is displayed. </dd>
        ///      <dt> false </dt><dd> The root is hidden. </dd>
        ///  </dl>
        /// @see #setDisplayRoot
        public virtual bool getDisplayRoot() => _displayRoot;

        /// Sets the scrollable attribute of the tree. 
        /// By default, the tree is scrollable. In this case, you can set the number of visible rows 
        /// and the minimum width using the setMinRows and setMinWidth functions respectively. 
        /// If the tree is not scrollable, then the tree size is set according to the width and image sizes, 
        /// and the setMinRows and  setMinWidth functions have no effect. 
        /// @param iScrollable <code>true</code> if the tree widget is scrollable.
        /// @see #getScrollable
        /// @see #setMinRows
        /// @see #setMinWidth
        public virtual void setScrollable(bool iScollable) => _scrollable = iScollable;

        /// Retrieves the scrollable attribute of the tree. 
        /// @return The scrollable value.
        ///  <dl><dt> true </dt><dd> The tree widget is scrollable. </dd>
        ///      <dt> false </dt><dd> The tree widget is not scrollable. </dd>
        ///  </dl>
        /// @see #getMinRows
        /// @see #getMinWidth
        ///
        public virtual bool getScrollable() => _scrollable;

        /// Sets the number of rows in the scrollable area for the widget. 
        /// The value is only taken in account if the tree is scrollable, and it sets only the base size of the widget. 
        /// The actual size will depend on the total number of objects in it. 
        /// In any case, you can stretch the widget, and scroll around to see any other node. 
        /// @param iMinRows The number of displayed rows.
        /// @see #setScrollable
        /// @see #getMinRows
        public virtual void setMinRows(int iMinRows) => _minRows = iMinRows;

        /// Retrieves the number of displayed rows. 
        /// @return The number of displayed rows.
        /// @see #getScrollable
        /// @see #setMinRows
        public virtual int getMinRows() => _minRows;

        /// Sets the number of displayed columns in the scrollable area for the widget. 
        /// The value is only taken in account if the tree is scrollable, and it sets only the base size of the widget. 
        /// In any case, you can stretch the widget, and scroll around to see every columns content. 
        /// @param iMinWidth The number of displayed columns.
        /// @see #setScrollable
        /// @see #getMinWidth
        public virtual void setMinWidth(int iMinWidth) => _minWidth = iMinWidth;

        /// Retrieves the number of displayed columns.
        /// @return The number of displayed columns.
        /// @see #getScrollable
        /// @see #setMinWidth
        public virtual int getMinWidth() => _minWidth;

        /// Attribute to known whether the selection mode is single or multiple. 
        /// @return <code>true</code> if the selection mode is multiple.
        ///  <dl><dt> true </dt><dd> The selection mode is multiple. </dd>
        ///      <dt> false </dt><dd> The selection mode is single. </dd>
        ///  </dl>
        /// @see #setMultipleSelection
        public virtual bool getMultipleSelection() => _isMultiSel;

        /// Associates the selection mode.
        /// @param iMultiple The multiple selection mode to set.
        ///  <dl><dt> true </dt><dd> The multiple selection mode. </dd>
        ///      <dt> false </dt><dd> The single selection mode. </dd>
        ///  </dl>
        /// @see #getMultipleSelection
        public virtual void setMultipleSelection(bool iMultiple)
        {
            // Switching mode replaces the selection storage. Turning multiple selection on starts
            // from an empty vector, and turning it off drops the vector. The single-selection
            // fields keep their values.
            if (iMultiple == _isMultiSel) { return; }
            _isMultiSel = iMultiple;
            _selectedKeys = (_isMultiSel ? new java.util.Vector() : null);
        }

        /// Unselects all selected nodes.
        public virtual void unselectAll()
        {
            // In multiple mode this relies on _selectedKeys being set, which only
            // setMultipleSelection(true) does.
            if (_isMultiSel) {
                if (_selectedKeys.size() == 0) { return; }
                _selectedKeys.removeAllElements();
            } else {
                if (_selectedKey == null && _selectedKeyPath == null) { return; }
                _selectedKey = null;
                _selectedKeyPath = null;
            }
        }

        /// Tells if the model is using the keypath interface.
        /// @return <code>true</code> if the tree is using the keypath interface.
        ///  <dl><dt> true </dt><dd> The tree is using the keypath interface. </dd>
        ///      <dt> false </dt><dd> The tree is using the old interface. </dd>
        ///  </dl>
        public virtual bool isKeyPathMode()
        {
            // With no model set, the tree behaves as a flat-key tree, so the key methods do not
            // assert.
            if (_model == null) { return false; }
#pragma warning disable 612, 618
            if (_model is CATTreeModelWrapper)
#pragma warning restore 612, 618
            { return false; }
            if (_model is CATKeyTreeModelWrapper)
            { return false; }
            return true;
        }

        /// Tells if the model has contextual menus.
        /// @return <code>true</code> if the model has contextual menus.
        ///  <dl><dt> true </dt><dd> The model has contextual menus. </dd>
        ///      <dt> false </dt><dd> The model does not have contextual menus. </dd>
        ///  </dl>
        public virtual bool hasMenu()
        {
            // With no model set, this reports that menus exist, whereas getMenu returns null in
            // that case.
            if (_model == null) { return true; }
#pragma warning disable 612, 618
            if (_model is CATTreeModelWrapper) 
#pragma warning restore 612, 618
            { return ((CATTreeModelWrapper)_model).hasMenu(); }
            if (_model is CATKeyTreeModelWrapper) 
            { return ((CATKeyTreeModelWrapper)_model).hasMenu(); }
            return (_model is CATKeyPathTreeModelCtxMenuEx);
        }

        /// Retrieves the contextual menu items.
        /// @param iContext The node corresponding to the keypath.
        /// @return The contextual menu items. 
        public virtual CATMenuModel getMenu(Object iContext)
        {
            if (_model == null) { return null; }
#pragma warning disable 612, 618
            if (_model is CATTreeModelWrapper) 
#pragma warning restore 612, 618
            { return ((CATTreeModelWrapper)_model).getMenu(iContext); }
            if (_model is CATKeyTreeModelWrapper) 
            { return ((CATKeyTreeModelWrapper)_model).getMenu((String)iContext); }
            if (_model is CATKeyPathTreeModelCtxMenuEx)
            { return ((CATKeyPathTreeModelCtxMenuEx)_model).getContextualMenu(this,(String[])iContext); }
            return null;
        }

        /// Retrieves the menu notification of the tree.
        /// Applications are notified when the end-user has clicked on a menu command.
        /// This notification is different from the command notification.
        /// @return The menu command notification. <code>null</code> if notifications are not significant.
        /// This notification is different from the command notification.
        public virtual CATMenuNotification getMenuNotification() => _commandNotification;

        /// Retrieves the expand/collapse notification of the tree. <br>
        /// Applications are notified when the end-user has expanded or collapsed a node.
        /// @return The expand notification. <code>null</code> if notifications are not significant.
        public virtual CATTreeExpandNotification getExpandNotification() => _expandNotification;

        /// Retrieves the selection notification of the tree. <br>
        /// Applications are notified when the end-user has selected a node.
        /// @return The selection notification. <code>null</code> if notifications are not significant.
        public virtual CATNotification getSelectionNotification() => _selectionNotification;

        /// Retrieves the command notification of the tree.<br>
        /// Applications are notified when the end-user has invoked a node command.
        /// @return The command notification. <code>null</code> if notifications are not significant.
        public virtual CATTreeCommandNotification getCommandNotification() => _commandNotification;

        /// -------------- ///
        /// Key interfaces ///
        /// -------------- ///

        /// Sets the model of the tree.
        /// The tree is initially created without model.
        /// @param iModel The tree model implementation.
        /// @see #getKeyModel()
        public virtual void setKeyModel(CATKeyTreeModel iModel)
        {
            // Setting the same model again is skipped, which keeps the callbacks below from being
            // registered twice.
            if (_model != null && _model is CATKeyTreeModelWrapper && ((CATKeyTreeModelWrapper)_model).getKeyTreeModel() == iModel) { return; }
            if (iModel is CATKeyTreeModelBase) {
                ((CATKeyTreeModelBase)iModel).addCallback(CATPrivate._refreshContent, this, "_internalOnModelChanged",null);
                ((CATKeyTreeModelBase)iModel).addCallback(new   CATNodeRefreshNotification(""),  this, "_internalOnNodeRefreshed",null);
            }
            // Every model is stored as a CATKeyPathTreeModel. The wrapper type is what later tells
            // isKeyPathMode which mode is in use.
            this.setKeyPathModel(new CATKeyTreeModelWrapper(iModel));
        }

        /// Returns the model implementation.
        /// @return The tree model. <code>null</code> if none has been set.
        /// @see #setKeyModel
        public virtual CATKeyTreeModel getKeyModel()
        {
            CATKeyPathTreeModel model = this.getKeyPathModel();
            return (model is CATKeyTreeModelWrapper) ? ((CATKeyTreeModelWrapper)model).getKeyTreeModel() : null;
        }

        /// Collapses the node associated with the specified key.
        /// @param iKey the key of the object to collapse.
        /// @see #expandKey
        public virtual void collapseKey(String iKey)
        {
            if (this.isKeyPathMode()) { this.getSession().Assert("CATJDialog", "CATTree", "CATTree [" + this.getPath() + "] is using a keypath model. Please use collapseKeyPath() instead of collapseKey()."); }
            _internalCollapse(null,iKey);
        }

        /// Expands the node associated with the specified key.
        /// @param iKey The key of the object to expand.
        /// @see #collapseKey
        public virtual void expandKey(String iKey)
        {
            if (this.isKeyPathMode()) { this.getSession().Assert("CATJDialog", "CATTree", "CATTree [" + this.getPath() + "] is using a keypath model. Please use expandKeyPath() instead of expandKey()."); }
            _internalExpand(null,iKey);
        }

        /// Retrieves the expanded state of the node associated with the specified key.
        /// @param iKey The key of the object.
        /// @return <code>true</code> if the node is collapsed.
        ///  <dl><dt> true </dt><dd> The node is collapsed. </dd>
        ///      <dt> false </dt><dd> The node is expanded. </dd>
        ///  </dl>
        public virtual bool isKeyExpanded(String iKey)
        {
            if (this.isKeyPathMode()) { this.getSession().Assert("CATJDialog", "CATTree", "CATTree [" + this.getPath() + "] is using a keypath model. Please use isKeyPathExpanded() instead of isKeyExpanded()."); }
            if (iKey == null) { return false; }
            bool isExpanded;
            { if (_expand == null || !_expand.contains(iKey)) { isExpanded = false; } else { isExpanded = true; } }
            return isExpanded;
        }

        /// Returns the selection state of the node associated with the specified key.
        /// @param iKey The key of the object.
        /// @return <code>true</code> if the node is selected.
        ///  <dl><dt> true </dt><dd> The node is selected. </dd>
        ///      <dt> false </dt><dd> The node is not selected. </dd>
        ///  </dl>
        public virtual bool isKeySelected(String iKey)
        {
            if (this.isKeyPathMode()) { this.getSession().Assert("CATJDialog", "CATTree", "CATTree [" + this.getPath() + "] is using a keypath model. Please use isKeyPathSelected() instead of isKeySelected()."); }
            if (iKey == null) { return false; }
            bool isSelected;
            { if (_isMultiSel) { isSelected = _selectedKeys.contains(iKey); } else { if (_selectedKey == null || !_selectedKey.Equals(iKey)) { isSelected = false; } else { isSelected = true; } } }
            return isSelected;
        }

        /// Associates the selection state of the specified key.
        /// @param key The key of the object.
        /// @see #unselectKey
        public virtual void selectKey(String iKey)
        {
            if (this.isKeyPathMode()) { this.getSession().Assert("CATJDialog", "CATTree", "CATTree [" + this.getPath() + "] is using a keypath model. Please use selectKeyPath() instead of selectKey()."); }
            if (_isMultiSel) {
                if (!_selectedKeys.contains(iKey)) {
                    _selectedKeys.addElement(iKey);
                    sendNotification(CATPrivate._refreshScrollbar);
                }
            } else {
                // Throws on a null key. In multiple mode, a null key is stored.
                if (iKey.Equals(_selectedKey)) { return; }
                _selectedKey = iKey;
                sendNotification(CATPrivate._refreshScrollbar);
            }
        }

        /// Dissociates the selection state of the specified key.
        /// @param iKey The key of the object.
        /// @see #selectKey
        public virtual void unselectKey(String iKey)
        {
            if (this.isKeyPathMode()) { this.getSession().Assert("CATJDialog", "CATTree", "CATTree [" + this.getPath() + "] is using a keypath model. Please use unselectKeyPath() instead of unselectKey()."); }
            // Removes the key silently and sends no refresh, unlike selectKey.
            if (!(_isMultiSel)) { if (iKey.Equals(_selectedKey)) _selectedKey = null; }
            else if (_selectedKeys.contains(iKey)) _selectedKeys.removeElement(iKey);
        }

        /// Sets multiple selections at a time. 
        /// @param iKeys The array of selected keys.
        ///  <dl><dd> The array may be either <code>null</code> or an empty array to clear the all selections.
        ///  </dl>
        public virtual void setSelectedKeys(String[] iKeys)
        {
            if (this.isKeyPathMode()) { this.getSession().Assert("CATJDialog", "CATTree", "CATTree [" + this.getPath() + "] is using a keypath model. Please use setSelectedKeyPaths() instead of setSelectedKeys()."); }
            if (this._internalSetSelectedKeys(null, iKeys)) { this.sendNotification(CATPrivate._refreshScrollbar); }
        }

        /// Returns the key of the selected node (in single selection mode).
        /// @return The selected key. <code>null</code> if none is selected.
        /// @see #getSelectedKeys
        public virtual String getSelectedKey()
        {
            if (this.isKeyPathMode()) { this.getSession().Assert("CATJDialog", "CATTree", "CATTree [" + this.getPath() + "] is using a keypath model. Please use getSelectedKeyPath() instead of getSelectedKey()."); }
            // Returns the single-selection field even in multiple mode, where it is not kept up to
            // date.
            return _selectedKey;
        }

        /// Returns all selected nodes (in multiple selection mode).
        /// @return The selected keys. <code>null</code> if nothing is selected.
        /// @see #getSelectedKey
        public virtual String[] getSelectedKeys()
        {
            if (this.isKeyPathMode()) { this.getSession().Assert("CATJDialog", "CATTree", "CATTree [" + this.getPath() + "] is using a keypath model. Please use getSelectedKeyPaths() instead of getSelectedKeys()."); }
            // Returns null rather than an empty array, both in single mode and when nothing is
            // selected.
            if (!_isMultiSel) { return null; }
            if (_selectedKeys.size() == 0) { return null; }
            String[] _keys = new String[_selectedKeys.size()];
            _selectedKeys.copyInto(_keys);
            return _keys;
        }

        /// Sets the model of the tree.
        /// The tree is initially created without model.
        /// @param iModel The tree model.
        ///  <dl><dd> In Java programming language, you must reference the association "extends" rather than "implements".
        ///  </dl>
        /// @see #getKeyPathModel()
        public virtual void setKeyPathModel(CATKeyPathTreeModel iModel)
        {
            // Re-setting the same instance keeps the expanded and selected state. A new model clears
            // them, because stored keys may not exist in the new model.
            if (iModel == _model) { return; }
            // The old model no longer refreshes this tree nor keeps it alive.
            Object _old = this.getRealModel();
            if (_old is CATCallbackSource) {
                ((CATCallbackSource)_old).removeCallback(CATPrivate._refreshContent, this, "_internalOnModelChanged",null);
                ((CATCallbackSource)_old).removeCallback(new   CATNodeRefreshNotification(""),  this, "_internalOnNodeRefreshed",null);
            }
            if (iModel is CATKeyPathTreeModelBase) {
                ((CATKeyPathTreeModelBase)iModel).addCallback(CATPrivate._refreshContent, this, "_internalOnModelChanged",null);
                ((CATKeyPathTreeModelBase)iModel).addCallback(new   CATNodeRefreshNotification(""),  this, "_internalOnNodeRefreshed",null);
            }
            _expand.removeAllElements();
            // Selected keys or key paths of the old model are dropped too.
            this.unselectAll();
            _model = iModel;
            this.sendNotification(CATPrivate._refreshTree);
        }

        /// Returns the current model implementation. 
        /// @return the tree model. <code>null</code> if none has been set.
        /// @see #setKeyPathModel
        public virtual CATKeyPathTreeModel getKeyPathModel() => _model;

        /// Collapses the node associated with the specified key path.
        /// @param iKeyPath The path of keys to the object.
        ///  <dl><dd> The array contains the keys of the parent nodes. The last array element is the object key.
        ///  </dl>
        /// @see #expandKeyPath
        public virtual void collapseKeyPath(String[] iKeyPath)
        {
            // On a flat-key model, only the last path element, which is the node key, is used. An
            // empty array throws.
            if (!this.isKeyPathMode()) { this.collapseKey(iKeyPath[iKeyPath.Length - 1]); return; }
            _internalCollapseKeyPath(null,iKeyPath);
        }

        /// Expands the node associated with the specified key.
        /// @param iKeyPath The path of keys to the object.
        ///  <dl><dd> The array contains the keys of the parent nodes. The last array element is the object key.
        ///  </dl>
        /// @see #collapseKeyPath
        public virtual void expandKeyPath(String[] iKeyPath)
        {
            if (!this.isKeyPathMode()) { this.expandKey(iKeyPath[iKeyPath.Length - 1]); return; }
            _internalExpandKeyPath(null,iKeyPath);
        }

        /// Retrieves the expanded state of the node associated with the specified key path.
        /// @param iKeyPath The path of keys to the object.
        /// @return <code>true</code> if the node is collapsed.
        ///  <dl><dt> true </dt><dd> The node is collapsed. </dd>
        ///      <dt> false </dt><dd> The node is expanded. </dd>
        ///  </dl>
        public virtual bool isKeyPathExpanded(String[] iKeyPath)
        {
            if (iKeyPath == null) { return false; }
            if (!this.isKeyPathMode()) return(this.isKeyExpanded(iKeyPath[iKeyPath.Length - 1])); 
            // When the root is hidden, it counts as always expanded so that its children stay
            // visible.
            if (!this.getDisplayRoot() && iKeyPath.Length == 1) { return true; }
            bool isExpanded;
            { if (_expand == null || !_expand.contains(new KeyPath(iKeyPath))) { isExpanded = false; } else { isExpanded = true; } }
            return isExpanded;
        }

        /// Returns the selection state of the node associated with the specified key path.
        /// @param iKeyPath The path of keys to the object.
        /// @return <code>true</code> if the node is selected.
        ///  <dl><dt> true </dt><dd> The node is selected. </dd>
        ///      <dt> false </dt><dd> The node is not selected. </dd>
        ///  </dl>
        public virtual bool isKeyPathSelected(String[] iKeyPath)
        {
            if (iKeyPath == null) { return false; }
            if (!this.isKeyPathMode()) return(this.isKeySelected(iKeyPath[iKeyPath.Length - 1])); 
            bool isSelected;
            { if (_isMultiSel) { isSelected = _selectedKeys.contains(new KeyPath(iKeyPath)); } else { if (_selectedKeyPath == null || !_selectedKeyPath.Equals(new KeyPath(iKeyPath))) { isSelected = false; } else { isSelected = true; } } }
            return isSelected;
        }

        /// Associates the selection state of the specified key path.
        /// @param iKeyPath The path of keys to the object.
        ///  <dl><dd> The array contains the keys of the parent nodes. The last array element is the object key.
        ///  </dl>
        /// @see #unselectKey
        public virtual void selectKeyPath(String[] iKeyPath)
        {
            if (!this.isKeyPathMode()) { this.selectKey(iKeyPath[iKeyPath.Length - 1]); return; }
            KeyPath _keyPath = new KeyPath(iKeyPath);
            if (_isMultiSel) {
                if (!_selectedKeys.contains(_keyPath)) {
                    _selectedKeys.addElement(_keyPath);
                    sendNotification(CATPrivate._refreshScrollbar);
                }
            } else {
                if (_keyPath.Equals(_selectedKeyPath)) { return; }
                _selectedKeyPath = _keyPath;
                sendNotification(CATPrivate._refreshScrollbar);
            }
        }

        /// Dissociates the selection state of the specified key path.
        /// @param iKeyPath The path of keys to the object.
        ///  <dl><dd> The array contains the keys of the parent nodes. The last array element is the object key.
        ///  </dl>
        /// @see #selectKey
        public virtual void unselectKeyPath(String[] iKeyPath)
        {
            if (!this.isKeyPathMode()) { this.unselectKey(iKeyPath[iKeyPath.Length - 1]); return; }
            KeyPath _keyPath = new KeyPath(iKeyPath);
            if (!(_isMultiSel)) { if (_keyPath.Equals(_selectedKeyPath)) _selectedKeyPath = null; }
            else if (_selectedKeys.contains(_keyPath)) _selectedKeys.removeElement(_keyPath);
        }

        /// Sets multiple selections at a time. 
        /// @param iKeyPaths The array of selected key paths.
        ///  <dl><dd> The array may be either <code>null</code> or an empty array to clear the all selections.
        ///  </dl>
        public virtual void setSelectedKeyPaths(String[][] iKeyPaths)
        {
            // Null is treated as an empty array, so it clears the selection.
            if (iKeyPaths == null) iKeyPaths = new String[0][];
            if (!this.isKeyPathMode()) { String[] _keys = new String[iKeyPaths.Length]; for (int i = 0; i < iKeyPaths.Length; i++) _keys[i] = iKeyPaths[i][iKeyPaths[i].Length - 1]; this.setSelectedKeys(_keys); return; }
            if (this._internalSetSelectedKeyPaths(null, iKeyPaths)) { this.sendNotification(CATPrivate._refreshScrollbar); }
        }

        /// Returns the key path of the selected node (in single selection mode).
        /// @return The selected key path. <code>null</code> if none is selected.
        /// @see #getSelectedKeyPaths
        public virtual String[] getSelectedKeyPath()
        {
            if (!this.isKeyPathMode()) { this.getSession().Assert("CATJDialog", "CATTree", "CATTree [" + this.getPath() + "] is not using a keypath model. Please use getSelectedKey() instead of getSelectedKeyPath()."); }
            // Returns the stored array itself. Changing it changes the selection.
            return _selectedKeyPath == null ? null : _selectedKeyPath._path;
        }

        // ///////////////////////////////////////// //
        // Obsolete interfaces, maintained for compat //
        // ///////////////////////////////////////// //

        /// Sets the model of the tree.
        /// This function is obsolete, as it is only used with old COMPONENT tree model.
        /// The tree is initially created without model.
        /// @param iModel The tree model.
        ///  <dl><dd> In Java programming language, you must reference the association "extends" rather than
        ///      "implements". Since version 2.2 R6, "extends" is faster.
        ///  </dl>
        /// @see #getModel
        [ObsoleteAttribute()]
        public virtual void setModel(CATTreeModel iModel)
        {
            if (_model != null && _model is CATTreeModelWrapper && ((CATTreeModelWrapper)_model).getTreeModel() == iModel) { return; }
            if (iModel is CATTreeModelBase) {
                ((CATTreeModelBase)iModel).addCallback(CATPrivate._refreshContent, this, "_internalOnModelChanged",null);
                ((CATTreeModelBase)iModel).addCallback(new   CATNodeRefreshNotification(""),  this, "_internalOnNodeRefreshed",null);
            }
            this.setKeyPathModel(new CATTreeModelWrapper(iModel));
        }

        /// Returns the model implementation.
        /// @return The tree model. <code>null</code> if none has been set.
        /// @see #setModel
        [ObsoleteAttribute()]
        public virtual CATTreeModel getModel()
        {
            CATKeyPathTreeModel model = this.getKeyPathModel();
#pragma warning disable 612, 618
           return (model is CATTreeModelWrapper) ? ((CATTreeModelWrapper)model).getTreeModel() : null;
#pragma warning restore 612, 618
        }

        /// Initializes the selection of the specified object.
        /// This function is obsolete. Please use setSelectedKey instead.
        /// @param iSelection The object to select.
        /// @see #setSelectedKey
        [ObsoleteAttribute()]
        public virtual void setSelection(Object iSelection)
        {
            if (!(_model is CATTreeModelWrapper)) { return; }
            this.selectKey(((CATTreeModelWrapper)_model).node2Key(iSelection));
        }

        /// Returns the selected object.
        /// This function is obsolete. Please use getSelectedKey instead.
        /// @return Returns the selected object. <code>null</code> if none is selected.
        /// @see #getSelectedKey
        [ObsoleteAttribute()]
        public virtual Object getSelection()
        {
            if (!(_model is CATTreeModelWrapper)) { return null; }
            String _key = this.getSelectedKey();
            if (_key == null) { return null; }
            return ((CATTreeModelWrapper)_model).key2Node(_key);
        }

        /// Sets multiple selections at a time.
        /// This function is obsolete. Please use setSelectedKeys instead.
        /// @param iNodes The array of objects to be selected. The array may be
        ///  <code>null</code> or an empty array to clear the widget selections.
        /// @see #setSelectedKeys
        [ObsoleteAttribute()]
        public virtual void setSelectedNodes(Object[] iNodes)
        {
            if (!(_model is CATTreeModelWrapper)) { return; }
            // A null iNodes array throws, despite the documented contract.
            String[] _keys = new String[iNodes.Length];
            for (int i = 0; i < iNodes.Length; i++) _keys[i] = ((CATTreeModelWrapper)_model).node2Key(iNodes[i]);
            this.setSelectedKeys(_keys);
        }

        /// Returns all selected objects.
        /// This function is obsolete. Please use getSelectedKeys instead.
        /// @return The selected objects. <code>null</code> if nothing is selected.
        /// @see #getSelectedKeys
        [ObsoleteAttribute()]
        public virtual Object[] getSelectedNodes()
        {
            if (!(_model is CATTreeModelWrapper)) { return null; }
            String[] _keys = this.getSelectedKeys();
            if (_keys == null || _keys.Length == 0) return null;
            Object[] _nodes = new Object[_keys.Length];
            for (int i = 0; i < _keys.Length; i++) _nodes[i] = ((CATTreeModelWrapper)_model).key2Node(_keys[i]);
            return _nodes;
        }

        /// Collapses the node associated with the specified object.
        /// This function is obsolete. Please use collapseKey instead.
        /// @param iNode The object to collapse.
        /// @see #collapseKey
        [ObsoleteAttribute()]
        public virtual void collapse(Object iNode)
        {
            if (!(_model is CATTreeModelWrapper)) { return; }
            this.collapseKey(((CATTreeModelWrapper)_model).node2Key(iNode));
        }

        /// Expands the node associated to the specified object.
        /// This function is obsolete. Please use expandKey instead.
        /// @param iNode The object to expand.
        /// @see #expandKey
        [ObsoleteAttribute()]
        public virtual void expand(Object iNode)
        {
            if (!(_model is CATTreeModelWrapper)) { return; }
            this.expandKey(((CATTreeModelWrapper)_model).node2Key(iNode));
        }

        /// Returns the expanded state of the node associated with the specified object.
        /// This function is obsolete. Please use isKeyExpanded instead.
        /// @param iNode The object.
        /// @return Returns <code>true</code> if the node is collapsed.
        ///  <dl><dt> true </dt><dd> The node is collapsed. </dd>
        ///      <dt> false </dt><dd> The node is expanded. </dd>
        ///  </dl>
        /// @see #isKeyExpanded
        [ObsoleteAttribute()]
        public virtual bool isExpanded(Object iNode)
        {
            if (!(_model is CATTreeModelWrapper)) { return false; }
            return this.isKeyExpanded(((CATTreeModelWrapper)_model).node2Key(iNode));
        }

        /// --------------------------------- ///
        /// private functions and interfaces  ///
        /// --------------------------------- ///
        public virtual void _internalOnModelChanged(CATDialog iDialog, CATNotification iNotification, Object iData)  => this.sendNotification(CATPrivate._refreshTree);

        /// <summary>
        /// Forwards the model's node-refresh notification unchanged, so the widget receives the
        /// same node information.
        /// </summary>
        public virtual void _internalOnNodeRefreshed(CATDialog iDialog, CATNotification iNotification, Object iData) => this.sendNotification(iNotification);

        /// <summary>
        /// Returns true only when the state actually changed. Collapsing a key that is already
        /// collapsed is a no-op with no record.
        /// </summary>
        public virtual bool _internalCollapse(CATNotificationList iNotifications, String iKey)
        {
            if (this.isKeyPathMode()) { this.getSession().Assert("CATJDialog", "CATTree", "CATTree [" + this.getPath() + "] is using a keypath model. Please use _internalCollapseKeyPath() instead of _internalCollapse()."); }
            if (!this.isKeyExpanded(iKey)) { return false; }
            _expand.removeElement(iKey);
            if (iNotifications != null && this.getRecordSupport() != null) {
                Object[] criterias = null;
                // criterias[0] is taken as the criterion for the single key that was passed.
                String _driver = this.getRecordDriverName(); criterias = ((_driver == null) ? null : this.getDriverMgr().getCriteriasFromKeys(this, this.getRealModel(), _driver, new String[]{iKey}));
                if (criterias != null)
                    this.getRecordSupport().addEvent(this,"DriverCollapse",new Object[]{_driver,criterias[0]});
                else
                    this.getRecordSupport().addEvent(this,"Collapse",new Object[]{this.extKey(iKey)});
            }
            // As for expand, the expand/collapse notification carries the node of the old node
            // model, or else the key.
            if (iNotifications != null) {
                _expandNotification.set((_model is CATTreeModelWrapper) ? ((CATTreeModelWrapper)_model).key2Node(iKey) : iKey);
                iNotifications.add(this, _expandNotification);
            }
            return true;
        }

        /// <summary>
        /// Resolves the recorded driver criterion back to a key or key path in the current model
        /// mode. Only the first match is used, and an empty result throws.
        /// </summary>
        public virtual bool _internalDriverCollapse(CATNotificationList iNotifications, String iDriverName, Object iCriteria) 
        {
            if (this.isKeyPathMode()) {
                String[][] _keyPath;
                _keyPath = getDriverMgr().getKeyPathsFromCriterias(this, getRealModel(), iDriverName, new Object[]{iCriteria});
                return _internalCollapseKeyPath(iNotifications,_keyPath[0]);
            }
            String[] _keys ;
            _keys = getDriverMgr().getKeysFromCriterias(this, getRealModel(), iDriverName, new Object[]{iCriteria});
            return _internalCollapse(iNotifications,_keys[0]);
        }

        /// <summary>
        /// Adds the key to the expanded set and reports true only if it was not already there. This
        /// keeps _expand free of duplicates.
        /// </summary>
        public virtual bool _internalExpand(CATNotificationList iNotifications, String iKey)
        {
            if (this.isKeyPathMode()) { this.getSession().Assert("CATJDialog", "CATTree", "CATTree [" + this.getPath() + "] is using a keypath model. Please use _internalExpandKeyPath() instead of _internalExpand()."); }
            if (this.isKeyExpanded(iKey)) { return false; }
            _expand.addElement(iKey);
            if (iNotifications != null) {
                if (this.getRecordSupport() != null) {
                    Object[] criterias = null;
                    String _driver = this.getRecordDriverName(); criterias = ((_driver == null) ? null : this.getDriverMgr().getCriteriasFromKeys(this, this.getRealModel(), _driver, new String[]{iKey}));
                    if (criterias != null)
                        this.getRecordSupport().addEvent(this,"DriverExpand",new Object[]{_driver,criterias[0]});
                    else
                        this.getRecordSupport().addEvent(this,"Expand",new Object[]{this.extKey(iKey)});
                }
                // Listeners on the old node model receive the node object. All other models
                // receive the key string.
                if (_model is CATTreeModelWrapper)
                    _expandNotification.set(((CATTreeModelWrapper)_model).key2Node(iKey));
                else
                    _expandNotification.set(iKey);
                iNotifications.add(this, _expandNotification);
            }
            return true;
        }

        public virtual bool _internalDriverExpand(CATNotificationList iNotifications, String iDriverName, Object iCriteria) 
        {
            if (this.isKeyPathMode()) {
                String[][] _keyPath;
                _keyPath = getDriverMgr().getKeyPathsFromCriterias(this, getRealModel(), iDriverName, new Object[]{iCriteria});
                return _internalExpandKeyPath(iNotifications,_keyPath[0]);
            }
            String[] _keys ;
            _keys = getDriverMgr().getKeysFromCriterias(this, getRealModel(), iDriverName, new Object[]{iCriteria});
            return _internalExpand(iNotifications,_keys[0]);
        }

        /// <summary>
        /// Single-selection setter used by user and replay actions. A null iKey throws unless the
        /// current selection is also null, because the reference test runs first.
        /// </summary>
        public virtual bool _internalSetSelectedKey(CATNotificationList iNotifications, String iKey)
        {
            // The assert text names the expand methods, although this is the selection setter.
            if (this.isKeyPathMode()) { this.getSession().Assert("CATJDialog", "CATTree", "CATTree [" + this.getPath() + "] is using a keypath model. Please use _internalExpandKeyPath() instead of _internalExpand()."); }
            if (_selectedKey == iKey || iKey.Equals(_selectedKey)) { return false; }
            _selectedKey=iKey;
            if (iNotifications != null) {
                if (this.getRecordSupport() != null) {
                    Object[] criterias = null;
                    String _driver = this.getRecordDriverName(); criterias = ((_driver == null) ? null : this.getDriverMgr().getCriteriasFromKeys(this, this.getRealModel(), _driver, new String[]{iKey}));
                    if (criterias != null)
                        this.getRecordSupport().addEvent(this,"DriverSingleSelect",new Object[]{_driver,criterias[0]});
                    else
                        this.getRecordSupport().addEvent(this,"SetSelectedKey",new Object[]{this.extKey(iKey)});
                }
                iNotifications.add(this, getSelectionNotification());
            }
            return true;
        }

        public virtual bool _internalDriverSingleSelect(CATNotificationList iNotifications, String iDriverName, Object iCriteria) 
        {
            if (this.isKeyPathMode()) {
                String[][] _keyPath;
                _keyPath = getDriverMgr().getKeyPathsFromCriterias(this, getRealModel(), iDriverName, new Object[]{iCriteria});
                return _internalSetSelectedKeyPath(iNotifications,_keyPath[0]);
            }
            String[] _keys ;
            _keys = getDriverMgr().getKeysFromCriterias(this, getRealModel(), iDriverName, new Object[]{iCriteria});
            return _internalSetSelectedKey(iNotifications,_keys[0]);
        }

        /// <summary>
        /// In flat-key mode, replaces the whole multi-selection. It returns false, and records
        /// nothing, when the new set matches the current one. Callers use the return value to
        /// decide whether to refresh the scrollbar. In single-selection mode the first key becomes
        /// the selected key, and no key clears the selection.
        /// </summary>
        public virtual bool _internalSetSelectedKeys(CATNotificationList iNotifications, String[] iKeys)
        {
            if (this.isKeyPathMode()) { this.getSession().Assert("CATJDialog", "CATTree", "CATTree [" + this.getPath() + "] is using a keypath model. Please use _internalSetSelectedKeyPaths() instead of _internalSetSelectedKeys()."); }
            if (!_isMultiSel && iKeys != null && iKeys.Length > 0) return _internalSetSelectedKey(iNotifications, iKeys[0]);
            if (!_isMultiSel) return clearSingleSelection(iNotifications, "SetSelectedKeys");
            // Avoid multiple scrollbar refreshes 
            // 1) no change 
            if (_selectedKeys.size() == 0 && (iKeys == null || iKeys.Length == 0)) return false;
            // 2) equality test 
            if (iKeys != null && (_selectedKeys.size() == iKeys.Length)) {
                // Set-equality check: each requested key must be found among the current keys and
                // each current key among the requested ones; order is ignored.
                bool allEqu = true;
                for (int i = 0; i < iKeys.Length; i++) {
                    bool found = false;
                    for (int k = 0; k < _selectedKeys.size(); k++) {
                        String key = (String)_selectedKeys.elementAt(k);
                        // Reference test first, then Equals. A null stored key would throw here.
                        if (key == iKeys[i] || key.Equals(iKeys[i])) {
                            found = true;
                            break;
                        }
                    }
                    if (!found) {
                        allEqu = false;
                        break;
                    }
                }
                for (int k = 0; allEqu && k < _selectedKeys.size(); k++) {
                    allEqu = false;
                    for (int i = 0; !allEqu && i < iKeys.Length; i++) allEqu = _selectedKeys.elementAt(k).Equals(iKeys[i]);
                }
                if (allEqu) return false;
            }
            // 3) ok, really set the keys 
            if (iKeys == null) iKeys = new String[0];
            // Clears before refilling, so the vector ends up holding exactly iKeys, duplicates
            // included and in the given order.
            _selectedKeys.removeAllElements();
            for (int i = 0; i < iKeys.Length; i++)
                _selectedKeys.addElement(iKeys[i]);
            // Only user or replay actions carry a notification list. Programmatic calls pass null,
            // so they neither record nor notify.
            if (iNotifications != null) {
                if (this.getRecordSupport() != null) {
                    String _driver;
                    // If the model names a record driver, the selection is recorded as driver
                    // criteria. Otherwise it is recorded as externalized raw keys.
                    Object[] criterias = ((_driver = this.getRecordDriverName()) == null) ? null : this.getDriverMgr().getCriteriasFromKeys(this, this.getRealModel(), _driver, iKeys);
                    if (criterias != null)
                        this.getRecordSupport().addEvent(this,"DriverMultipleSelect",new Object[]{_driver,criterias});
                    else
                        this.getRecordSupport().addEvent(this,"SetSelectedKeys",new Object[]{this.extKeys(iKeys)});
                }
                iNotifications.add(this, getSelectionNotification());
            }
            return true;
        }

        public virtual bool _internalDriverMultipleSelect(CATNotificationList iNotifications, String iDriverName, Object[] iCriterias) 
        {
            if (this.isKeyPathMode()) {
                String[][] _keyPaths;
                _keyPaths = getDriverMgr().getKeyPathsFromCriterias(this, getRealModel(), iDriverName, iCriterias);
                return _internalSetSelectedKeyPaths(iNotifications,_keyPaths);
            }
            String[] _keys ;
            _keys = getDriverMgr().getKeysFromCriterias(this, getRealModel(), iDriverName, iCriterias);
            return _internalSetSelectedKeys(iNotifications,_keys);
        }

        /// <summary>
        /// Key-path version of _internalSetSelectedKeys. On a flat-key model, each path is reduced
        /// to its last element and handed to the key version. In single-selection mode the first
        /// path becomes the selected path, and no path clears the selection.
        /// </summary>
        public virtual bool _internalSetSelectedKeyPaths(CATNotificationList iNotifications, String[][] iKeyPaths)
        {
            if (iKeyPaths == null) iKeyPaths = new String[0][];
            if (!this.isKeyPathMode()) {
                String[] _keys     = new String[iKeyPaths.Length];
                // Uses only the leaf key. An empty inner path array would throw.
                for (int i = 0; i < iKeyPaths.Length; i++) _keys[i] = iKeyPaths[i][iKeyPaths[i].Length - 1];
                return _internalSetSelectedKeys(iNotifications,_keys);
            }
            if (!_isMultiSel && iKeyPaths.Length > 0) return _internalSetSelectedKeyPath(iNotifications, iKeyPaths[0]);
            if (!_isMultiSel) return clearSingleSelection(iNotifications, "SetSelectedSKeyPaths");
            {
                // Avoid multiple scrollbar refreshes 
                // 1) no change 
                if (_selectedKeys.size() == 0 && (iKeyPaths == null || iKeyPaths.Length == 0)) return false;
                // 2) equality test 
                if (iKeyPaths != null && (_selectedKeys.size() == iKeyPaths.Length)) {
                    bool allEqu = true;
                    for (int i = 0; i < iKeyPaths.Length; i++) {
                        bool found = false;
                        // Wraps the requested path so that KeyPath.Equals can compare it with the
                        // stored wrappers.
                        KeyPath requestedPath = new KeyPath(iKeyPaths[i]);
                        for (int k = 0; k < _selectedKeys.size(); k++) {
                            KeyPath selectedPath = (KeyPath)_selectedKeys.elementAt(k);
                            if (selectedPath.Equals(requestedPath)) {
                                found = true;
                                break;
                            }
                        }
                        if (!found) {
                            allEqu = false;
                            break;
                        }
                    }
                    // Each current path must be requested too, or duplicates would count as equal.
                    for (int k = 0; allEqu && k < _selectedKeys.size(); k++) {
                        allEqu = false;
                        for (int i = 0; !allEqu && i < iKeyPaths.Length; i++) allEqu = _selectedKeys.elementAt(k).Equals(iKeyPaths[i]);
                    }
                    if (allEqu) return false;
                }
                // 3) ok, really set the keys 
                _selectedKeys.removeAllElements();
                // Stores KeyPath wrappers, not raw arrays, so contains and removeElement match by
                // content. The caller's arrays are stored as given.
                for (int i = 0; i < iKeyPaths.Length; i++)
                    _selectedKeys.addElement(new KeyPath(iKeyPaths[i]));
                if (iNotifications != null) {
                    if (this.getRecordSupport() != null) {
                        String _driver;
                        Object[] criterias = ((_driver = this.getRecordDriverName()) == null) ? null : this.getDriverMgr().getCriteriasFromKeyPaths(this, this.getRealModel(), _driver, iKeyPaths);
                        if (criterias != null)
                            this.getRecordSupport().addEvent(this,"DriverMultipleSelect",new Object[]{_driver,criterias});
                        else
                            this.getRecordSupport().addEvent(this,"SetSelectedSKeyPaths",new Object[]{this.extKeyPaths(iKeyPaths)});
                    }
                    iNotifications.add(this, getSelectionNotification());
                }
            }
            return true;
        }

        /// <summary>
        /// Clears the single selection for the multiple-selection setters; the clearing is recorded
        /// as iEvent with no keys. Returns false when nothing was selected.
        /// </summary>
        private bool clearSingleSelection(CATNotificationList iNotifications, String iEvent)
        {
            if (_selectedKey == null && _selectedKeyPath == null) return false;
            this.unselectAll();
            if (iNotifications != null) {
                if (this.getRecordSupport() != null)
                    this.getRecordSupport().addEvent(this,iEvent,new Object[]{new Object[0]});
                iNotifications.add(this, getSelectionNotification());
            }
            return true;
        }

        private String getRecordDriverName()
        {
            Object model = this.getRealModel();
            return (model is CATIRecordDriverSupport) ? ((CATIRecordDriverSupport)model).getRecordDriverName() : null;
        }

        private CATRecordDriverManager getDriverMgr() => (CATRecordDriverManager)CATServerManager.getServer(this.getSession().getEnv(), "RecordDriverManager");

        /// <summary>
        /// Unwraps the adapter models so that drivers and externalizers see the model the
        /// application supplied, not the internal wrapper.
        /// </summary>
        private Object getRealModel()
        {
            if (_model == null) { return null; }
#pragma warning disable 612, 618
            if (_model is CATTreeModelWrapper)    
#pragma warning restore 612, 618
            { return ((CATTreeModelWrapper)_model).getTreeModel(); }
            if (_model is CATKeyTreeModelWrapper) 
            { return ((CATKeyTreeModelWrapper)_model).getKeyTreeModel(); }
            return _model;
        }

        private CATIOdtKeyExternalizer getExternalizer()
        {
            Object model = this.getRealModel();
            return (model is CATIOdtKeyExternalizer) ? (CATIOdtKeyExternalizer)model : null;
        }

        /// <summary>
        /// The label drops everything up to the last ';'. For example, "x;y;node" gives "path to
        /// node", and a path with no ';' is labelled just "path".
        /// </summary>
        private Object extPath(String iPath)
        {
            /* Remove the branch origin, if any : search last ';' */
            String _abstractName = null;
            int _i = iPath.LastIndexOf(';');
            if (_i >= 0) _abstractName = "path to " + iPath.Substring(_i+1); 
            else         _abstractName = "path";
            return getRecordSupport().extData(_abstractName,iPath,null);
        }

        private Object[] extPaths(String[] iPaths)
        {
            CATRecord         _record = getRecordSupport();
            Object[]          _rec    = new Object[iPaths.Length];
            for (int i = 0; i < iPaths.Length; i++) { 
                /* Remove the branch origin, if any : search last ';' */
                String _abstractName = null;
                int _j = iPaths[i].LastIndexOf(';');
                if (_j >= 0) _abstractName = "path to " + iPaths[i].Substring(_j+1); 
                else         _abstractName = "path";
                _rec[i] = _record.extData(_abstractName,iPaths[i],null);
            }
            return _rec;
        }

        /// <summary>
        /// Wraps a key for recording. If the model provides an externalizer it supplies the label
        /// and repository; otherwise the label falls back to "key". Requires record support, as the
        /// callers check.
        /// </summary>
        private Object   extKey(String iKey)
        {
            CATIOdtKeyExternalizer _externalizer = this.getExternalizer();
            String _abstractName   = null;
            String _repositoryName = null;
            if (_externalizer != null) {
                _abstractName   = _externalizer.getKeyAbstractName  (this, iKey);
                _repositoryName = _externalizer.getKeyRepositoryName(this, iKey);
            }
            if (_abstractName == null) _abstractName = "key";
            return getRecordSupport().extData(_abstractName,iKey,_repositoryName);
        }

        private Object[]   extKeys(String[] iKeys)
        {
            CATIOdtKeyExternalizer _externalizer = this.getExternalizer();
            CATRecord     _record = this.getRecordSupport();
            Object[]      _rec    = new Object[iKeys.Length];
            for (int i = 0; i < iKeys.Length; i++) { 
                String _abstractName   = null;
                String _repositoryName = null;
                if (_externalizer != null) {
                    _abstractName   = _externalizer.getKeyAbstractName  (this, iKeys[i]);
                    _repositoryName = _externalizer.getKeyRepositoryName(this, iKeys[i]);
                }
                if (_abstractName == null) _abstractName = "key";
                _rec[i] = _record.extData(_abstractName,iKeys[i],_repositoryName);
            }
            return _rec;
        }

        /// <summary>
        /// The key path is flattened into its encoded string form before being externalized, so
        /// replay can rebuild it with path2KeyPath.
        /// </summary>
        private Object   extKeyPath(String[] iKeyPath)
        {
            String path = this.keyPath2Path(iKeyPath);
            CATIOdtKeyExternalizer _externalizer   = this.getExternalizer();
            String _abstractName  = null;
            String _repositoryName = null;
            if (_externalizer != null) {
                _abstractName  = _externalizer.getKeyAbstractName  (this, path);
                _repositoryName = _externalizer.getKeyRepositoryName(this, path);
            }
            if (_abstractName == null) _abstractName = "keypath";
            return getRecordSupport().extData(_abstractName,path,_repositoryName);
        }

        private Object[]   extKeyPaths(String[][] iKeyPaths)
        {
            CATIOdtKeyExternalizer _externalizer = this.getExternalizer();
            CATRecord     _record     = this.getRecordSupport();
            Object[]      _rec        = new Object[iKeyPaths.Length];
            for (int i = 0; i < iKeyPaths.Length; i++) { 
                String path = this.keyPath2Path(iKeyPaths[i]);
                String _abstractName  = null;
                String _repositoryName = null;
                if (_externalizer != null) {
                    _abstractName  = _externalizer.getKeyAbstractName  (this, path);
                    _repositoryName = _externalizer.getKeyRepositoryName(this, path);
                }
                if (_abstractName == null) _abstractName = "keypath";
                _rec[i] = _record.extData(_abstractName,path,_repositoryName);
            }
            return _rec;
        }

        /// <summary>
        /// StringTokenizer drops empty tokens, so an empty key inside a path cannot survive a round
        /// trip through the string form.
        /// </summary>
        private String[] path2KeyPath(String iPath)
        {
            java.util.StringTokenizer _tok      = new java.util.StringTokenizer(iPath, "" + separatorChar);
            java.util.Vector          _v        = new java.util.Vector();
            while (_tok.hasMoreTokens())
                _v.addElement(CATUtilities.decode(specialChar, encoderTab, _tok.nextToken()));
            String[]                  _keyPath  = new String[_v.size()];
            _v.copyInto(_keyPath);
            return _keyPath;
        }

        /// <summary>
        /// Each key is encoded so that a separator inside a key does not split it when decoded.
        /// Keys are joined with separatorChar and there is no trailing separator.
        /// </summary>
        private String keyPath2Path(String[] iKeyPath)
        {
            java.lang.StringBuffer _buffer = new java.lang.StringBuffer();
            for (int i = 0; i < iKeyPath.Length; i++) {
                if (i > 0) _buffer.append(separatorChar);
                _buffer.append(CATUtilities.encode(specialChar, encoderTab, iKeyPath[i]));
            }
            return _buffer.ToString();
        }

        ///
        /// Driver access callbacks
        ///
        public virtual void _internalFireCommandKey(String key,String iCommand)
        {
            // The old node model expects the node object. Other models pass the key through as the
            // context.
            Object node = key;
#pragma warning disable 612, 618
            if (_model is CATTreeModelWrapper) node = ((CATTreeModelWrapper)_model).key2Node(key);
#pragma warning restore 612, 618
            _internalFireCommand(node,iCommand);
        }

        public virtual void _internalDriverFireCommand(String iDriverName, Object iCriteria, String iCommand) 
        {
            if (this.isKeyPathMode()) {
                String[][] _keyPath;
                _keyPath = getDriverMgr().getKeyPathsFromCriterias(this, getRealModel(), iDriverName, new Object[]{iCriteria});
                _internalFireCommand(_keyPath[0], iCommand);
            } else {
                String[] _keys;
                _keys = getDriverMgr().getKeysFromCriterias(this, getRealModel(), iDriverName, new Object[]{iCriteria});
                _internalFireCommand(_keys[0], iCommand);
            }
        }

        /// <summary>
        /// Key paths that arrive as one encoded string are split on separatorChar and each token is
        /// decoded, inverting keyPath2Path.
        /// </summary>
        public virtual void _internalFireCommandSKeyPath(String iSKeyPath,String iCommand)
        {
            _internalFireCommand(this.path2KeyPath(iSKeyPath),iCommand);
        }

        public virtual bool _internalCollapseSKeyPath(CATNotificationList iNotifications,String iSKeyPath)
        {
            return _internalCollapseKeyPath(iNotifications,this.path2KeyPath(iSKeyPath));
        }
        public virtual bool _internalExpandSKeyPath(CATNotificationList iNotifications, String iSKeyPath)
        {
            return _internalExpandKeyPath(iNotifications,this.path2KeyPath(iSKeyPath));
        }
        public virtual bool _internalSetSelectedSKeyPath(CATNotificationList iNotifications,String iSKeyPath)
        {
            return _internalSetSelectedKeyPath(iNotifications,this.path2KeyPath(iSKeyPath));
        }

        /// Internal
        /// @keywords private
        public virtual void _internalFireCommandPath(String iPath,String iCommand) 
        {
            // String paths are routed through the "Path" driver, so the driver manager does the
            // conversion to keys or key paths.
            _internalDriverFireCommand("Path", iPath, iCommand);
        }
        /// Internal
        /// @keywords private
        public virtual bool _internalCollapsePath(CATNotificationList iNotifications,String iPath) 
        {
            return _internalDriverCollapse(iNotifications, "Path", iPath);
        }
        /// Internal
        /// @keywords private
        public virtual bool _internalExpandPath(CATNotificationList iNotifications, String iPath) 
        {
            return _internalDriverExpand(iNotifications, "Path", iPath);
        }
        /// Internal
        /// @keywords private
        public virtual bool _internalSetSelectedKeyPath(CATNotificationList iNotifications, String iPath) 
        {
            return _internalDriverSingleSelect(iNotifications, "Path", iPath);
        }
        /// Internal
        /// @keywords private
        public virtual bool _internalSetSelectedPath(CATNotificationList iNotifications, String iPath) 
        {
            return _internalDriverSingleSelect(iNotifications, "Path", iPath);
        }
        /// Internal
        /// @keywords private
        public virtual bool _internalSetSelectedPaths(CATNotificationList iNotifications, String[] iPaths) 
        {
            return _internalDriverMultipleSelect(iNotifications, "Path", iPaths);
        }

        /// <summary>
        /// Value wrapper that lets a String[] key path be stored in and searched for in
        /// java.util.Vector, which compares with Equals. Two paths are equal when they have the
        /// same length and equal keys at every position.
        /// </summary>
        private class KeyPath
        {
            public String[] _path;
            public KeyPath(String[] iPath)
            {
                _path = iPath;
            }
            /// <summary>
            /// Accepts either another KeyPath or a bare String[], so a raw path can be compared
            /// with a stored wrapper. Any other type, or null, is unequal.
            /// </summary>
            public override bool Equals(Object o)
            {
                if (o == null) return false;
                String[] path = null;
                if (o is KeyPath) path = ((KeyPath)o)._path;
                else if (o is String[]) path = (String[])o;
                else return false;
                if (path.Length != _path.Length) return false;
                // Compares from the last key back to the first. The leaf key is the one most
                // likely to differ, so a mismatch is usually found after a single comparison.
                for (int i = _path.Length - 1; i >= 0; i--) {
                    if (!path[i].Equals(_path[i])) return false;
                }
                return true;
            }
            /// <summary>
            /// Only the last key is hashed. This stays consistent with Equals, because equal paths
            /// always share their last key. Paths with the same leaf under different parents
            /// collide, which is allowed.
            /// </summary>
            public override int GetHashCode()
            {
                // Throws for an empty path array, because the index becomes -1.
                return (_path[_path.Length - 1]).GetHashCode();
            }
            /// <summary>
            /// Used for diagnostics only. For example, {"a","b"} gives "[a, b]".
            /// </summary>
            public override String ToString()
            {
                java.lang.StringBuffer _buffer = new java.lang.StringBuffer();
                _buffer.append("[");
                for (int i = 0; i < _path.Length; i++) {
                    if (i > 0) _buffer.append(", ");
                    _buffer.append(_path[i]);
                }
                _buffer.append("]");
                return _buffer.ToString();
            }
        }
    }///CLASS
}///NMSP
