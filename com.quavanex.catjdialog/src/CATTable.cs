/*
 * A table widget that holds a key-based table model and tracks four kinds of state: a single
 * selected cell, a set of selected row keys, a column sort history and per-column filters. It also
 * raises notifications for selection, sorting, cell edits, links, toolbar and context-menu
 * commands. Public setters change state directly. The _internal* methods take a notification list
 * and act on it only when it is non-null: they queue the matching notification and, when record
 * support exists, record a replayable event. Recording prefers a record driver named by the model,
 * converting keys to driver criteria; the Driver* methods turn criteria back into keys and
 * delegate to the plain method. Without a driver, keys are externalized through extData, and
 * single cells are wrapped in ScriptCell. The static advEditor* helpers parse the
 * "column/path/filter" string that _internalShowAdvFilterEditor hands to the advanced filter
 * editor window.
 */
namespace com.quavanex.catjdialog {
    using System;
    using com.ms.vjsharp.cor;
    using com.quavanex.catjsystem;
    using com.quavanex.catjsystem.catjsyscriptengine;
    
    /// <summary>
    /// Most behaviour switches on which interfaces the current _model implements: CATTableModel,
    /// the two contextual-menu interfaces, record-driver support and key externalization.
    /// </summary>
    public class CATTable : CATDialog, CATIMenuProvider, CATIMenuFirer {
        [System.Obsolete()]
        [JavaFlags(41)]
        public class Cell : CATCellSelection {
            
            public int _col;
            
            [JavaFlags(4)]
            public string[] _lines;
            
            public Cell() {
            }
        }
        
        /// <summary>
        /// Values stored in _selectionMode. Cell mode, the default, turns multiple selection off
        /// and line mode turns it on. No-selection mode makes both _internalSetSelection and
        /// _internalSetSelectedKeys refuse every change.
        /// </summary>
        public const int CELL_SELECTION_MODE = 2;
        
        public const int LINE_SELECTION_MODE = 1;
        
        public const int NO_SELECTION_MODE = 0;
        
        /// <summary>
        /// Set to 12 by the constructor. Stored and returned as given, with no range check.
        /// </summary>
        private int _height;
        
        /// <summary>
        /// Set to 1 by the constructor. setLineGroup stores any value unchecked.
        /// </summary>
        private int _lineGroup;
        
        /// <summary>
        /// Never negative, because setFirstLine clamps lower values to 0. No upper bound is
        /// applied.
        /// </summary>
        private int _firstLine;
        
        /// <summary>
        /// The table's model. While it is set, setKeyModel keeps a refresh-content callback
        /// registered on it, and every menu, driver and externalizer lookup below reads it.
        /// </summary>
        private CATKeyTableModel _model;
        
        /// <summary>
        /// Kept only when the URL produced a CATKeyTableModel; otherwise setModelURL resets it to
        /// null.
        /// </summary>
        private string _modelURL;
        
        /// <summary>
        /// The single selected cell, or null. A change counts only when the column or the key
        /// differs from the stored one.
        /// </summary>
        private CATCellSelection _selection;
        
        /// <summary>
        /// Only _internalSetSelectedKeys assigns this, and it turns an empty array into null, so
        /// this is either null or non-empty and already passed through CATSortServices.sort.
        /// </summary>
        private string[] _selectedKeys;
        
        /// <summary>
        /// Opaque value kept for callers of _internalGetShiftID and _internalSetShiftID; nothing
        /// here interprets it.
        /// </summary>
        private string _shiftID;
        
        private int _minWidth;
        
        private int _selectionMode;
        
        /// <summary>
        /// Overwritten by setSelectionMode when switching to cell mode (false) or line mode (true).
        /// </summary>
        private bool _multiSel;
        
        private CATMenuModel _toolbar;
        
        /// <summary>
        /// Each entry is column+1, positive for ascending and negative for descending, with index 0
        /// the most recent sort. A zero entry ends the list. Sorting column 2 ascending and then
        /// column 0 descending gives {-1, 3}.
        /// </summary>
        private int[] _sortHistory;
        
        /// <summary>
        /// Indexed by column and grown to column+1 on demand. A null entry, or a column past the
        /// end, means that column has no filter.
        /// </summary>
        private string[] _filters;
        
        /// <summary>
        /// The notification objects are created once in the constructor and reused. Each _internal*
        /// method sets the payload (selection, value or command) on the shared instance just before
        /// queueing it.
        /// </summary>
        private CATNotification _rowSelect;
        
        private CATNotification _cellSelect;
        
        private CATNotification _sortNotif;
        
        private CATCellActionNotification _cellAction;
        
        private CATCellActionNotification _actionLink;
        
        private CATMenuNotification _menuNotif;
        
        private CATMenuNotification _toolbarNotif;
        
        private CATCellChangedNotification _cellChangedNotif;
        
        private CATSetting _prefsRepo;
        
        [System.Obsolete()]
        public virtual void setModel(CATTableModel iModel) {
            setKeyModel(iModel);
        }
        
        /// <summary>
        /// @deprecated use getKeyModel
        /// </summary>
        [System.Obsolete()]
        public virtual CATTableModel getModel() {
            // Goes through getKeyModel, so calling this also activates the model with the current
            // session. A key model that is not a CATTableModel yields null.
            CATKeyTableModel model = this.getKeyModel();
            if ((model is CATTableModel)) {
                return ((CATTableModel)(model));
            }
            return null;
        }
        
        /// <summary>
        /// @deprecated use setSelectedKeys(String[] iSelection)
        /// </summary>
        [System.Obsolete()]
        public virtual void setSelectedRow(int[] iSelection) {
            // A null array clears the key selection instead of building an empty key list.
            if ((iSelection == null)) {
                this.setSelectedKeys(null);
                return;
            }
            // Rows become decimal string keys: {3, 10} turns into {"3", "10"}.
            string[] keys = new string[iSelection.Length];
            for (int i = 0; (i < keys.Length); i = (i + 1)) {
                keys[i] = java.lang.Integer.toString(iSelection[i]);
            }
            this.setSelectedKeys(keys);
        }
        
        /// <summary>
        /// @deprecated use isKeySelected(String iKey)
        /// </summary>
        [System.Obsolete()]
        public virtual bool isRowSelected(int iRow) {
            // The row is turned into its decimal text, so it matches only a key stored in exactly
            // that form: 7 matches "7" but not "07".
            return this.isKeySelected(java.lang.Integer.toString(iRow));
        }
        
        /// <summary>
        /// @deprecated use getSelectedKeys
        /// </summary>
        [System.Obsolete()]
        public virtual int[] getSelectedRow() {
            // No selection returns null, not an empty array.
            if ((this._selectedKeys == null)) {
                return null;
            }
            int[] rows = new int[this._selectedKeys.Length];
            for (int i = 0; (i < rows.Length); i = (i + 1)) {
                // Each key is parsed with Integer.parseInt, so a key that is not a decimal integer
                // throws NumberFormatException here.
                rows[i] = java.lang.Integer.parseInt(this._selectedKeys[i]);
            }
            return rows;
        }
        
        /// <summary>
        /// @deprecated use getSelectedKeys
        /// </summary>
        [System.Obsolete()]
        public virtual int[] getAllRowSelected() {
            return this.getSelectedRow();
        }
        
        /// <summary>
        /// The value recorded for a single cell: the externalized key plus the column. It writes
        /// itself either as script text or as a Java constructor expression for replay.
        /// </summary>
        [JavaFlags(33)]
        [InnerAttribute()]
        public class ScriptCell {
            
            private object _extKey;
            
            private int _col;
            
            [JavaFlags(32770)]
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            private CATTable _table;
            
            public ScriptCell(CATTable iTable, object iExtKey, int iColumn) {
                this._table = iTable;
                if ((iTable == null)) {
                    iTable.GetType();
                }
                this._extKey = iExtKey;
                this._col = iColumn;
            }
            
            public virtual string toScript(CATScriptWriter iWriter) {
                // Declares CATCellSelection as a class the replay needs before emitting the call
                // that names it.
                iWriter.needClassForReplay(java.lang.Class.FromType(typeof(CATCellSelection)));
                // With key K serialized by the writer and column 2, the result reads
                // CellSelection(<serialized K>, 2).
                return ("CellSelection(" 
                                + iWriter.serializeObj(this._extKey) 
                                + ", " 
                                + this._col 
                                + ")");
            }
            
            /// <summary>
            /// The same key and column as toScript, but as a constructor call with the fully
            /// qualified class name and no class registration on the writer.
            /// </summary>
            public virtual string toJava(CATScriptWriter iWriter) {
                return ("new com.quavanex.catjdialog.CATCellSelection(" 
                                + iWriter.serializeObj(this._extKey) 
                                + ", " 
                                + this._col 
                                + ")");
            }
            
            [JavaFlags(4227077)]
            [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            public virtual object MemberwiseClone() {
                com.ms.vjsharp.lang.ObjectImpl.clone(this);
                return base.MemberwiseClone();
            }
            
            [JavaFlags(4227073)]
            public override string ToString() {
                return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
            }
        }
        
        public CATTable(CATDialog iDialog, string iName) : 
                base(iDialog, iName) {
            this._height = 12;
            this._lineGroup = 1;
            this._firstLine = 0;
            this._minWidth = 12;
            this._selectionMode = CATTable.CELL_SELECTION_MODE;
            this._multiSel = false;
            // Each notification is created once per table and reused for every event of its kind.
            this._rowSelect = new CATNotification("Table Row Selected");
            this._cellSelect = new CATNotification("Table Cell Selected");
            this._sortNotif = new CATNotification("Table Column Sort Requested");
            this._cellAction = new CATCellActionNotification("Table Cell Action");
            this._actionLink = new CATCellActionNotification("Table Internal Link");
            this._menuNotif = new CATMenuNotification("Table Menu Command");
            this._toolbarNotif = new CATMenuNotification("Table Toolbar Command");
            this._cellChangedNotif = new CATCellChangedNotification("Table Cell Changed");
        }
        
        [JavaThrownExceptions("1;com/quavanex/catjsystem/CATError;")]
        public virtual void setModelURL(string iModelURL) {
            // The URL is stored before instantiation, and the table itself is passed to the
            // factory.
            this._modelURL = iModelURL;
            object model = CATPrivate.instanciateModelFromUrl(this._modelURL, this);
            // A null result or a model that is not a CATKeyTableModel clears the URL and leaves
            // the current model unchanged.
            if (((model == null) 
                        || (!(model is CATKeyTableModel)))) {
                this._modelURL = null;
                return;
            }
            this.setKeyModel(((CATKeyTableModel)(model)));
        }
        
        public virtual string getModelURL() {
            return this._modelURL;
        }
        
        public virtual CATKeyTableModel getKeyModel() {
            // Every call activates the model with this table's session before returning it; null
            // is returned unchanged.
            if ((this._model != null)) {
                this._model.activate(this.getSession());
            }
            return this._model;
        }
        
        /// <summary>
        /// The table listens to the model's content refresh while the model is set. A null model
        /// empties the table.
        /// </summary>
        public virtual void setKeyModel(CATKeyTableModel iModel) {
            // Setting the same instance again returns at once, so the callback is not added twice
            // and no refresh is sent.
            if ((iModel == this._model)) {
                return;
            }
            if ((this._model != null)) {
                // The old model is detached before the new one is attached, so changes in the old
                // model stop refreshing this table.
                this._model.removeCallback(CATPrivate._refreshContent, this, "_internalOnModelChanged", null);
            }
            this._model = iModel;
            if ((iModel != null)) {
                iModel.addCallback(CATPrivate._refreshContent, this, "_internalOnModelChanged", null);
            }
            // The refresh is sent also when the model is set to null, which is how the table gets
            // emptied.
            this.sendNotification(CATPrivate._refreshModel);
        }
        
        /// <summary>
        /// Registered by its method name as a string in setKeyModel. Renaming this method breaks
        /// both the add and the remove of the callback.
        /// </summary>
        public virtual void _internalOnModelChanged(CATDialog iDialog, CATNotification iNotification, object iData) {
            this.sendNotification(CATPrivate._refreshModel);
        }
        
        public virtual void setLineGroup(int iGroup) {
            this._lineGroup = iGroup;
        }
        
        public virtual int getLineGroup() {
            return this._lineGroup;
        }
        
        public virtual void setMinWidth(int iMinWidth) {
            this._minWidth = iMinWidth;
        }
        
        public virtual int getMinWidth() {
            return this._minWidth;
        }
        
        public virtual int getFirstLine() {
            return this._firstLine;
        }
        
        public virtual void setFirstLine(int iFirstLine) {
            // Negative values clamp to zero: -5 is stored as 0.
            if ((iFirstLine < 0)) {
                iFirstLine = 0;
            }
            this._firstLine = iFirstLine;
        }
        
        public virtual int getHeight() {
            return this._height;
        }
        
        public virtual void setHeight(int iHeight) {
            this._height = iHeight;
        }
        
        public virtual bool hasMenu() {
            // With no model there is no menu.
            if ((this._model == null)) {
                return false;
            }
            // A CATTableModel counts only if it also implements CATTableModelCtxMenuEx. Because
            // this branch comes first, a CATTableModel that implements only
            // CATKeyTableModelCtxMenuEx reports false.
            if ((this._model is CATTableModel)) {
                return (this._model is CATTableModelCtxMenuEx);
            }
            if ((this._model is CATKeyTableModelCtxMenuEx)) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Follows the same branching as hasMenu. The context must be a CATCellSelection, or the
        /// cast throws.
        /// </summary>
        public virtual CATMenuModel getMenu(object iContext) {
            if ((this._model == null)) {
                return null;
            }
            if ((this._model is CATTableModel)) {
                if ((!(this._model is CATTableModelCtxMenuEx))) {
                    return null;
                }
                CATCellSelection context = ((CATCellSelection)(iContext));
                // A CATTableModel addresses rows by index, so the key is parsed as a decimal
                // integer: key "4" and column 1 call getContextualMenu(4, 1).
                int lineIndex = java.lang.Integer.parseInt(context._key);
                return ((CATTableModelCtxMenuEx)(this._model)).getContextualMenu(lineIndex, context._column);
            }
            if ((this._model is CATKeyTableModelCtxMenuEx)) {
                CATCellSelection context = ((CATCellSelection)(iContext));
                // Key models receive the key string as it is.
                return ((CATKeyTableModelCtxMenuEx)(this._model)).getContextualMenu(context._key, context._column);
            }
            return null;
        }
        
        public virtual CATMenuModel getToolbar() {
            return this._toolbar;
        }
        
        public virtual void setToolbar(CATMenuModel iToolbar) {
            this._toolbar = iToolbar;
        }
        
        public virtual int getSelectionMode() {
            return this._selectionMode;
        }
        
        public virtual void setSelectionMode(int iSelect) {
            // Re-setting the current mode returns early, so a multiple-selection flag set
            // explicitly survives it.
            if ((iSelect == this._selectionMode)) {
                return;
            }
            this._selectionMode = iSelect;
            // Switching to cell mode forces single selection and switching to line mode forces
            // multiple selection. No-selection mode leaves the flag alone. The current selections
            // are not cleared here.
            if ((iSelect == CATTable.CELL_SELECTION_MODE)) {
                this._multiSel = false;
            }
            if ((iSelect == CATTable.LINE_SELECTION_MODE)) {
                this._multiSel = true;
            }
        }
        
        public virtual void setMultipleSelection(bool iMultiple) {
            // Overrides the flag chosen by setSelectionMode until the next real mode change.
            this._multiSel = iMultiple;
        }
        
        public virtual bool getMultipleSelection() {
            return this._multiSel;
        }
        
        public virtual CATCellSelection getSelection() {
            return this._selection;
        }
        
        public virtual void setSelection(CATCellSelection iSelection) {
            // Passing no notification list means nothing is queued or recorded. Only
            // refreshSelection is sent, and only when the selection really changed.
            if (this._internalSetSelection(null, iSelection)) {
                this.sendNotification(CATPrivate._refreshSelection);
            }
        }
        
        /// <summary>
        /// Utilis pour la gestion des plusieurs selections.
        /// 
        /// @return the keys of the selection
        /// </summary>
        public virtual string[] getSelectedKeys() {
            // Returns the stored array itself, or null when no key is selected.
            return this._selectedKeys;
        }
        
        /// <summary>
        /// dfinis la slection.
        /// 
        /// @param iSelection the keys of the selection
        /// </summary>
        public virtual void setSelectedKeys(string[] iSelection) {
            // Unlike setSelection, no refreshSelection notification is sent, and the changed flag
            // is discarded.
            this._internalSetSelectedKeys(null, iSelection);
        }
        
        public virtual bool isKeySelected(string iKey) {
            // A null key or an empty selection gives false. Otherwise the keys are compared one by
            // one with Equals.
            if (((this._selectedKeys == null) 
                        || ((object)(iKey) == null))) {
                return false;
            }
            for (int i = 0; (i < this._selectedKeys.Length); i = (i + 1)) {
                if (iKey.Equals(((object)(this._selectedKeys[i])))) {
                    return true;
                }
            }
            return false;
        }
        
        public virtual CATColumnSort[] getSortHistory() {
            if ((this._sortHistory == null)) {
                return null;
            }
            // Walks back from the end past zero entries, so only trailing zeros are trimmed from
            // the result.
            int lastEntry = (this._sortHistory.Length - 1);
            while (((lastEntry >= 0) 
                        && (this._sortHistory[lastEntry] == 0))) {
                lastEntry = (lastEntry - 1);
            }
            CATColumnSort[] results = new CATColumnSort[(lastEntry + 1)];
            for (int i = 0; (i < results.Length); i = (i + 1)) {
                results[i] = new CATColumnSort();
                // Decodes each entry: 3 becomes column 2 ascending, and -1 becomes column 0
                // descending.
                results[i]._col = (System.Math.Abs(this._sortHistory[i]) - 1);
                results[i]._ascending = (this._sortHistory[i] > 0);
            }
            return results;
        }
        
        public virtual CATColumnSort getLastSort() {
            // Index 0 holds the most recent sort. A missing, empty or zero-headed history means no
            // sort has happened.
            if (((this._sortHistory == null) 
                        || ((this._sortHistory.Length == 0) 
                        || (this._sortHistory[0] == 0)))) {
                return null;
            }
            CATColumnSort result = new CATColumnSort();
            // Entry -3 decodes to column 2, descending.
            result._col = (System.Math.Abs(this._sortHistory[0]) - 1);
            result._ascending = (this._sortHistory[0] > 0);
            return result;
        }
        
        public virtual string getFilter(int iColumn) {
            // A column beyond the array means that column has no filter, so null is returned.
            if (((this._filters == null) 
                        || (this._filters.Length <= iColumn))) {
                return null;
            }
            return this._filters[iColumn];
        }
        
        public virtual void resetFilters() {
            // Clears every filter at once, without any notification, recording or refresh.
            this._filters = null;
        }
        
        public static CATTable advEditorGetTable(CATDialog iFrom) {
            // The document string is "column/path/filter", as built by
            // _internalShowAdvFilterEditor.
            string param = CATDocumentManager.getDocument(iFrom);
            int idx = param.IndexOf('/');
            int idx2 = param.IndexOf('/', (idx + 1));
            // Takes the text between the first two slashes and turns '_' back into '/':
            // "3/root_panel_table/x" gives "root/panel/table".
            string path = param.Substring((idx + 1), (idx2 - (idx + 1))).Replace('_', '/');
            CATSessionManager manager = CATSessionManager.getSessionManager(iFrom.getSession());
            CATDialog target = manager.getDialog(path);
            // Returns null when no dialog has that path or when the dialog found is not a table.
            if ((target == null)) {
                return null;
            }
            if ((!(target is CATTable))) {
                return null;
            }
            return ((CATTable)(target));
        }
        
        public static int advEditorGetColumn(CATDialog iFrom) {
            string param = CATDocumentManager.getDocument(iFrom);
            int idx = param.IndexOf('/');
            // The column is the text before the first slash: "3/root_t/x" gives 3.
            return java.lang.Integer.parseInt(param.Substring(0, idx));
        }
        
        public static string advEditorGetCurFilterValue(CATDialog iFrom) {
            string param = CATDocumentManager.getDocument(iFrom);
            int idx = param.IndexOf('/');
            int idx2 = param.IndexOf('/', (idx + 1));
            // Everything after the second slash is returned, so a filter that contains slashes
            // stays whole: "3/p/a/b" gives "a/b".
            return param.Substring((idx2 + 1));
        }
        
        public static void advEditorSetFilterValue(CATDialog iFrom, string iFilter) {
            CATTable table = advEditorGetTable(iFrom);
            int column = advEditorGetColumn(iFrom);
            // No notification list is passed, so nothing is queued or recorded. refreshModel is
            // sent only when the filter value actually changed.
            if (table._internalSetFilter(null, column, iFilter)) {
                table.sendNotification(CATPrivate._refreshModel);
            }
        }
        
        public virtual void sort(int iColumn, bool iAscending) {
            // With no notification list, only the sort history changes: nothing is queued,
            // recorded or refreshed.
            this._internalSort(null, iColumn, iAscending);
        }
        
        public virtual CATNotification getCellSelectNotification() {
            return this._cellSelect;
        }
        
        public virtual CATNotification getRowSelectNotification() {
            return this._rowSelect;
        }
        
        public virtual CATCellActionNotification getCellActionNotification() {
            return this._cellAction;
        }
        
        public virtual CATCellActionNotification getActionLinkNotification() {
            return this._actionLink;
        }
        
        public virtual CATMenuNotification getMenuNotification() {
            // Only a CATTableModel is activated here; other key models are returned without
            // activation.
            if (((this._model != null) 
                        && (this._model is CATTableModel))) {
                this._model.activate(this.getSession());
            }
            return this._menuNotif;
        }
        
        public virtual CATMenuNotification getToolbarNotification() {
            return this._toolbarNotif;
        }
        
        public virtual CATNotification getColumnSortNotification() {
            return this._sortNotif;
        }
        
        public virtual CATCellChangedNotification getCellChangedNotification() {
            return this._cellChangedNotif;
        }
        
        public virtual string _internalGetShiftID() {
            return this._shiftID;
        }
        
        public virtual void _internalSetShiftID(string iShiftID) {
            this._shiftID = iShiftID;
        }
        
        public virtual void _internalSetPrefsRepo(CATSetting iRepo) {
            this._prefsRepo = iRepo;
        }
        
        public virtual CATSetting _internalGetPrefsRepo() {
            return this._prefsRepo;
        }
        
        public virtual bool _internalActivateCell(CATNotificationList iNotifications, CATCellSelection iSelection) {
            if ((iNotifications != null)) {
                // The result is discarded; the call is made for its effect of activating the model
                // through getKeyModel.
                this.getModel();
                // The payload is set on the shared notification before it is queued.
                this._cellAction.setSelection(iSelection);
                iNotifications.add(this, this._cellAction);
                if ((this.getRecordSupport() != null)) {
                    string recordDriverName = this.getRecordDriverName();
                    // Criteria are looked up only when the model names a driver. When they exist,
                    // the first one is recorded with the column; otherwise the externalized cell
                    // is recorded.
                    object[] criterias = ((recordDriverName == null) 
                                    ? null 
                                    : this.getDriverMgr().getCriteriasFromKeys(this, this._model, recordDriverName, new string[] {
                                            iSelection._key}));
                    if ((criterias != null)) {
                        this.getRecordSupport().addEvent(this, "DriverActivateCell", new object[] {
                                    recordDriverName, 
                                    criterias[0], 
                                    new java.lang.Integer(iSelection._column)});
                    }
                    else {
                        this.getRecordSupport().addEvent(this, "ActivateCell", new object[] {
                                    this.extCell(iSelection)});
                    }
                }
            }
            // Returns true in every case, even when the list is null and nothing was done.
            return true;
        }
        
        [JavaThrownExceptions("1;java/lang/Exception;")]
        public virtual bool _internalDriverActivateCell(CATNotificationList iNotifications, string iDriverName, object iCriteria, int iColumn) {
            // The single criterion is mapped back to keys, and the first key is used as the cell's
            // row.
            string[] keys = this.getDriverMgr().getKeysFromCriterias(this, this._model, iDriverName, new object[] {
                        iCriteria});
            return this._internalActivateCell(iNotifications, new CATCellSelection(keys[0], iColumn));
        }
        
        /// <summary>
        /// Follows the same steps as _internalActivateCell, but uses the internal-link notification
        /// and the ClickLink/DriverClickLink events.
        /// </summary>
        public virtual bool _internalClickLink(CATNotificationList iNotifications, CATCellSelection iSelection) {
            if ((iNotifications != null)) {
                this.getModel();
                this._actionLink.setSelection(iSelection);
                iNotifications.add(this, this._actionLink);
                if ((this.getRecordSupport() != null)) {
                    string recordDriverName = this.getRecordDriverName();
                    object[] criterias = ((recordDriverName == null) 
                                    ? null 
                                    : this.getDriverMgr().getCriteriasFromKeys(this, this._model, recordDriverName, new string[] {
                                            iSelection._key}));
                    if ((criterias != null)) {
                        this.getRecordSupport().addEvent(this, "DriverClickLink", new object[] {
                                    recordDriverName, 
                                    criterias[0], 
                                    new java.lang.Integer(iSelection._column)});
                    }
                    else {
                        this.getRecordSupport().addEvent(this, "ClickLink", new object[] {
                                    this.extCell(iSelection)});
                    }
                }
            }
            return true;
        }
        
        [JavaThrownExceptions("1;java/lang/Exception;")]
        public virtual bool _internalDriverClickLink(CATNotificationList iNotifications, string iDriverName, object iCriteria, int iColumn) {
            string[] keys = this.getDriverMgr().getKeysFromCriterias(this, this._model, iDriverName, new object[] {
                        iCriteria});
            return this._internalClickLink(iNotifications, new CATCellSelection(keys[0], iColumn));
        }
        
        public virtual bool _internalSetSelection(CATNotificationList iNotifications, CATCellSelection iSelection) {
            // Returns false, with no notification, in no-selection mode, when both old and new are
            // null, or when the cell is the same.
            if ((this._selectionMode == CATTable.NO_SELECTION_MODE)) {
                return false;
            }
            if (((this._selection == null) 
                        && (iSelection == null))) {
                return false;
            }
            // Same column and equal key count as no change: ("5",2) against a stored ("5",2) gives
            // false, while ("5",3) gives true.
            if (((iSelection != null) 
                        && ((this._selection != null) 
                        && ((iSelection._column == this._selection._column) 
                        && iSelection._key.Equals(((object)(this._selection._key))))))) {
                return false;
            }
            // The new selection is stored before model activation and before any notification is
            // queued.
            this._selection = iSelection;
            if (((this._model != null) 
                        && (this._model is CATTableModel))) {
                // Only a CATTableModel is activated here.
                this._model.activate(this.getSession());
            }
            if ((iNotifications != null)) {
                iNotifications.add(this, this.getCellSelectNotification());
                // If the model names a record driver and that driver returns criteria for the key,
                // the Driver* form is recorded with the first criterion. Otherwise the key is
                // externalized through extCell, and a cleared selection is recorded as null.
                if ((this.getRecordSupport() != null)) {
                    string recordDriverName = this.getRecordDriverName();
                    object[] criterias = (((recordDriverName == null) || (iSelection == null)) 
                                    ? null 
                                    : this.getDriverMgr().getCriteriasFromKeys(this, this._model, recordDriverName, new string[] {
                                            iSelection._key}));
                    if ((criterias != null)) {
                        this.getRecordSupport().addEvent(this, "DriverSetSelection", new object[] {
                                    recordDriverName, 
                                    criterias[0], 
                                    new java.lang.Integer(iSelection._column)});
                    }
                    else {
                        this.getRecordSupport().addEvent(this, "SetSelection", new object[] {
                                    this.extCell(iSelection)});
                    }
                }
            }
            return true;
        }
        
        [JavaThrownExceptions("1;java/lang/Exception;")]
        public virtual bool _internalDriverSetSelection(CATNotificationList iNotifications, string iDriverName, object iCriteria, int iColumn) {
            string[] keys = this.getDriverMgr().getKeysFromCriterias(this, this._model, iDriverName, new object[] {
                        iCriteria});
            return this._internalSetSelection(iNotifications, new CATCellSelection(keys[0], iColumn));
        }
        
        /// <summary>
        /// With a null list nothing happens at all, not even the model update. Otherwise the event
        /// is recorded first, then the notification payload is set and queued, and then the model
        /// cell is written.
        /// </summary>
        public virtual bool _internalSetCell(CATNotificationList iNotifications, CATCellSelection iSelection, string iValue) {
            if ((iNotifications != null)) {
                if ((this.getRecordSupport() != null)) {
                    string recordDriverName = this.getRecordDriverName();
                    object[] criterias = ((recordDriverName == null) 
                                    ? null 
                                    : this.getDriverMgr().getCriteriasFromKeys(this, this._model, recordDriverName, new string[] {
                                            iSelection._key}));
                    if ((criterias != null)) {
                        this.getRecordSupport().addEvent(this, "DriverSetCell", new object[] {
                                    recordDriverName, 
                                    criterias[0], 
                                    new java.lang.Integer(iSelection._column), 
                                    iValue});
                    }
                    else {
                        this.getRecordSupport().addEvent(this, "SetCell", new object[] {
                                    this.extCell(iSelection), 
                                    iValue});
                    }
                }
                this._cellChangedNotif.setValue(iValue);
                this._cellChangedNotif.setSelection(iSelection);
                iNotifications.add(this, this._cellChangedNotif);
                if ((this._model != null)) {
                    // Without a model the change is notified but not stored anywhere.
                    this._model.setCell(iSelection._key, iSelection._column, iValue);
                }
            }
            return true;
        }
        
        [JavaThrownExceptions("1;java/lang/Exception;")]
        public virtual bool _internalDriverSetCell(CATNotificationList iNotifications, string iDriverName, object iCriteria, int iColumn, string iValue) {
            string[] keys = this.getDriverMgr().getKeysFromCriterias(this, this._model, iDriverName, new object[] {
                        iCriteria});
            return this._internalSetCell(iNotifications, new CATCellSelection(keys[0], iColumn), iValue);
        }
        
        public virtual bool _internalSort(CATNotificationList iNotifications, int iColumn, bool iAscending) {
            // Entries store column+1 so that column 0 is not confused with zero, which ends the
            // list.
            int newEntry = (iAscending ? (iColumn + 1) : -(iColumn + 1));
            if ((this._sortHistory == null)) {
                this._sortHistory = new int[] {
                        newEntry};
            }
            else {
                int i;
                // The scan stops at the first zero entry or at the end of the array.
                for (i = 0; ((i < this._sortHistory.Length) 
                            && (this._sortHistory[i] != 0)); i = (i + 1)) {
                    // When the column is already in the history, the entries before it shift down
                    // by one and the new direction goes to the front. For example, {3, -1} sorted
                    // on column 0 ascending becomes {1, 3}.
                    if ((iColumn == (System.Math.Abs(this._sortHistory[i]) - 1))) {
                        for (int j = i; (j > 0); j = (j - 1)) {
                            this._sortHistory[j] = this._sortHistory[(j - 1)];
                        }
                        this._sortHistory[0] = newEntry;
                        break;
                    }
                }
                // When no match is found, the entry is prepended to a copy one slot longer: {1, 3}
                // sorted on column 4 descending becomes {-5, 1, 3}.
                if (((i >= this._sortHistory.Length) 
                            || (this._sortHistory[i] == 0))) {
                    int[] newHistory = new int[(this._sortHistory.Length + 1)];
                    System.Array.Copy(this._sortHistory, 0, newHistory, 1, this._sortHistory.Length);
                    newHistory[0] = newEntry;
                    this._sortHistory = newHistory;
                }
            }
            // Only the history changes here; the notification tells listeners to apply the sort.
            if ((iNotifications != null)) {
                iNotifications.add(this, this._sortNotif);
                if ((this.getRecordSupport() != null)) {
                    this.getRecordSupport().addEvent(this, "Sort", new object[] {
                                new java.lang.Integer(iColumn), 
                                new java.lang.Boolean(iAscending)});
                }
            }
            return true;
        }
        
        public virtual bool _internalSetFilter(CATNotificationList iNotifications, int iColumn, string iFilter) {
            // An empty filter becomes null, so "" and null both mean no filter.
            if (((object)(iFilter) != null) 
                        && (iFilter.Length == 0)) {
                iFilter = null;
            }
            string oldValue = this.getFilter(iColumn);
            // Setting the same value, or clearing a filter that is already absent, returns false
            // and changes nothing.
            if ((iFilter == null)) {
                if ((oldValue == null)) {
                    return false;
                }
            }
            else {
                if ((iFilter.Equals(((object)(oldValue))) == true)) {
                    return false;
                }
            }
            // The array grows to column+1 and keeps the earlier entries: a length of 2 and column
            // 4 give length 5, with slots 2 and 3 null.
            if ((this._filters == null)) {
                this._filters = new string[(iColumn + 1)];
            }
            else {
                if ((this._filters.Length <= iColumn)) {
                    string[] newFilters = new string[(iColumn + 1)];
                    System.Array.Copy(this._filters, 0, newFilters, 0, this._filters.Length);
                    this._filters = newFilters;
                }
            }
            this._filters[iColumn] = iFilter;
            // Only recording happens here; no notification is queued. advEditorSetFilterValue
            // sends the refresh itself.
            if (((iNotifications != null) 
                        && (this.getRecordSupport() != null))) {
                this.getRecordSupport().addEvent(this, "SetFilter", new object[] {
                            new java.lang.Integer(iColumn), 
                            iFilter});
            }
            return true;
        }
        
        public virtual bool _internalShowAdvFilterEditor(CATNotificationList iNotifications, int iColumn, string iAdvEditorCommand, string iFilter) {
            CATSessionManager manager = CATSessionManager.getSessionManager(this.getSession());
            // An existing "AdvEditor" command window is unstacked and reused; otherwise a new one
            // is created.
            CATDocumentManager wui = manager.getCommandWindow("AdvEditor");
            if ((wui == null)) {
                wui = manager.newCommandWindow("AdvEditor", true);
            }
            else {
                wui.unstack();
            }
            // Builds "column/path/filter" with the path's slashes turned into underscores, so the
            // advEditor* helpers can split on '/'. Column 3, path "a/b" and filter "x" give
            // "3/a_b/x"; a null filter leaves nothing after the last slash.
            wui.activate(iAdvEditorCommand, ("" 
                            + iColumn 
                            + "/" 
                            + this.getPath().Replace('/', '_') 
                            + "/" 
                            + iFilter));
            if (((iNotifications != null) 
                        && (this.getRecordSupport() != null))) {
                this.getRecordSupport().addEvent(this, "ShowAdvFilterEditor", new object[] {
                            new java.lang.Integer(iColumn), 
                            iAdvEditorCommand, 
                            iFilter});
            }
            return true;
        }
        
        public virtual bool _internalActivateToolbar(CATNotificationList iNotifications, string iCommand) {
            if ((iNotifications != null)) {
                this.getModel();
                // The command is set with a null context, since toolbar commands are not tied to a
                // cell.
                this._toolbarNotif.set(null, iCommand);
                iNotifications.add(this, this._toolbarNotif);
                if ((this.getRecordSupport() != null)) {
                    this.getRecordSupport().addEvent(this, "ActivateToolbar", new object[] {
                                iCommand});
                }
            }
            return true;
        }
        
        public virtual bool _internalSetSelectedKeys(CATNotificationList iNotifications, string[] iSelection) {
            // An empty array becomes null before the mode check, so both mean "no keys".
            if (((iSelection != null) 
                        && (iSelection.Length == 0))) {
                iSelection = null;
            }
            if ((this._selectionMode == CATTable.NO_SELECTION_MODE)) {
                return false;
            }
            if ((iSelection != null)) {
                // The keys are sorted before comparison, so the same keys given in another order
                // compare as the same selection.
                CATSortServices.sort(iSelection, CATSortServices.getStringComparator(true), false);
            }
            // Going from no keys to no keys is not a change.
            if (((this._selectedKeys == null) 
                        || (this._selectedKeys.Length == 0))) {
                if (((iSelection == null) 
                            || (iSelection.Length == 0))) {
                    return false;
                }
            }
            // Two selections of the same length count as equal when they hold the same keys; both
            // are sorted, so they are compared key by key. Equal selections return false, so no
            // notification is sent and nothing is recorded.
            if (((this._selectedKeys != null) 
                        && ((iSelection != null) 
                        && (iSelection.Length == this._selectedKeys.Length)))) {
                bool sameSelection = true;
                for (int i = 0; (i < iSelection.Length); i = (i + 1)) {
                    if ((iSelection[i].Equals(((object)(this._selectedKeys[i]))) == false)) {
                        sameSelection = false;
                        break;
                    }
                }
                if ((sameSelection == true)) {
                    return false;
                }
            }
            // The model is activated, and the new keys stored, only after the change checks have
            // passed.
            if (((this._model != null) 
                        && (this._model is CATTableModel))) {
                this._model.activate(this.getSession());
            }
            this._selectedKeys = iSelection;
            if ((iNotifications != null)) {
                iNotifications.add(this, this.getRowSelectNotification());
                if ((this.getRecordSupport() != null)) {
                    string recordDriverName = this.getRecordDriverName();
                    // All keys are converted in one call, and the whole criteria array is
                    // recorded. Without a driver, or with a cleared selection, the externalized
                    // keys are recorded; null keys are recorded as null.
                    object[] criterias = (((recordDriverName != null) && (iSelection != null)) 
                                    ? this.getDriverMgr().getCriteriasFromKeys(this, this._model, recordDriverName, iSelection) 
                                    : null);
                    if ((criterias != null)) {
                        this.getRecordSupport().addEvent(this, "DriverSetSelectedKeys", new object[] {
                                    recordDriverName, 
                                    criterias});
                    }
                    else {
                        this.getRecordSupport().addEvent(this, "SetSelectedKeys", new object[] {
                                    this.extKeys(iSelection)});
                    }
                }
            }
            return true;
        }
        
        [JavaThrownExceptions("1;java/lang/Exception;")]
        public virtual bool _internalDriverSetSelectedKeys(CATNotificationList iNotifications, string iDriverName, object[] iCriterias) {
            // Every key returned for the criteria becomes part of the selection.
            string[] keys = this.getDriverMgr().getKeysFromCriterias(this, this._model, iDriverName, iCriterias);
            return this._internalSetSelectedKeys(iNotifications, keys);
        }
        
        /// <summary>
        /// The call is recorded as a widget call, checked when replaying, and then sent directly
        /// with sendNotification rather than through a notification list.
        /// </summary>
        public virtual void _internalFireCommand(object iContext, string iCommand) {
            this.getModel();
            if ((this.getRecordSupport() != null)) {
                // When recording, the context must be a CATCellSelection.
                CATCellSelection cell = ((CATCellSelection)(iContext));
                string recordDriverName = this.getRecordDriverName();
                object[] criterias = ((recordDriverName == null) 
                                ? null 
                                : this.getDriverMgr().getCriteriasFromKeys(this, this._model, recordDriverName, new string[] {
                                        cell._key}));
                if ((criterias != null)) {
                    this.getRecordSupport().recordWidgetCall(this, "DriverFireCommand", new object[] {
                                recordDriverName, 
                                criterias[0], 
                                new java.lang.Integer(cell._column), 
                                iCommand});
                }
                else {
                    this.getRecordSupport().recordWidgetCall(this, "FireCommand", new object[] {
                                this.extCell(cell), 
                                iCommand});
                }
            }
            if ((this.getReplaySupport() != null)) {
                // During replay the call fails with a RuntimeException if there is no model, if
                // the model offers no contextual menu for this context, or if the command is not
                // in that menu.
                if ((this.getKeyModel() == null)) {
                    throw new java.lang.RuntimeException("No TableModel");
                }
                CATMenuModel menu = this.getMenu(iContext);
                if ((menu == null)) {
                    throw new java.lang.RuntimeException("TableModel doesn\'t support Contextual Menu");
                }
                if ((CATPrivate.containsCommand(menu, iContext, null, iCommand) == false)) {
                    throw new java.lang.RuntimeException(("CommandID ["
                                    + (iCommand + "] not found in MenuModel")));
                }
            }
            // The menu notification carries both the context and the command.
            this._menuNotif.set(iContext, iCommand);
            this.sendNotification(this._menuNotif);
        }
        
        [JavaThrownExceptions("1;java/lang/Exception;")]
        public virtual void _internalDriverFireCommand(string iDriverName, object iCriteria, int iColumn, string iCommand) {
            // The criterion is resolved to keys, and the first key builds the cell context.
            string[] keys = this.getDriverMgr().getKeysFromCriterias(this, this._model, iDriverName, new object[] {
                        iCriteria});
            this._internalFireCommand(new CATCellSelection(keys[0], iColumn), iCommand);
        }
        
        public override void _internalRecordState(CATRecord iRecord, bool iRecursive) {
        }
        
        public virtual bool _internalSetSelectedRows(CATNotificationList iNotifications, int[] iSelection) {
            // Each row number becomes its decimal key before the key-selection logic runs.
            string[] keys = new string[iSelection.Length];
            for (int i = 0; (i < keys.Length); i = (i + 1)) {
                keys[i] = java.lang.Integer.toString(iSelection[i]);
            }
            return this._internalSetSelectedKeys(iNotifications, keys);
        }
        
        public virtual void _internalReplayFireCommand(object iContext, string iCommand) {
            // The replay entry point, which takes the same path as a live command, including the
            // replay checks.
            this._internalFireCommand(iContext, iCommand);
        }
        
        private string getRecordDriverName() {
            // Only a model implementing CATIRecordDriverSupport can name a driver. A null name
            // makes every recording fall back to plain events.
            if ((this._model is com.quavanex.catjdialog.odt.CATIRecordDriverSupport)) {
                return ((com.quavanex.catjdialog.odt.CATIRecordDriverSupport)(this._model)).getRecordDriverName();
            }
            return null;
        }
        
        private com.quavanex.catjdialog.odt.CATRecordDriverManager getDriverMgr() {
            // The manager is fetched by the name "RecordDriverManager" from the session's
            // environment on each call.
            return ((com.quavanex.catjdialog.odt.CATRecordDriverManager)(CATServerManager.getServer(this.getSession().getEnv(), "RecordDriverManager")));
        }
        
        private CATIOdtKeyExternalizer getExternalizer() {
            // The model itself may act as the key externalizer; otherwise none is used.
            if ((this._model is CATIOdtKeyExternalizer)) {
                return ((CATIOdtKeyExternalizer)(this._model));
            }
            return null;
        }
        
        private object extCell(CATCellSelection iCell) {
            // A null cell externalizes to null, which is how a cleared selection is recorded.
            if ((iCell == null)) {
                return null;
            }
            CATIOdtKeyExternalizer externalizer = this.getExternalizer();
            string absName = null;
            string repName = null;
            if ((externalizer != null)) {
                absName = externalizer.getKeyAbstractName(this, iCell._key);
                repName = externalizer.getKeyRepositoryName(this, iCell._key);
            }
            // Without an externalizer, or when it gives no abstract name, "key" is used as the
            // abstract name.
            if ((absName == null)) {
                absName = "key";
            }
            // Requires record support; every caller checks getRecordSupport before reaching this.
            object extKey = this.getRecordSupport().extData(absName, iCell._key, repName);
            return new CATTable.ScriptCell(this, extKey, iCell._column);
        }
        
        private object[] extKeys(string[] iKeys) {
            if ((iKeys == null)) {
                return null;
            }
            object[] res = new object[iKeys.Length];
            for (int i = 0; (i < iKeys.Length); i = (i + 1)) {
                string absName = null;
                string repName = null;
                // The externalizer is looked up again for each key, and each key gets its own
                // abstract and repository names.
                CATIOdtKeyExternalizer externalizer = this.getExternalizer();
                if ((externalizer != null)) {
                    absName = externalizer.getKeyAbstractName(this, iKeys[i]);
                    repName = externalizer.getKeyRepositoryName(this, iKeys[i]);
                }
                if ((absName == null)) {
                    absName = "key";
                }
                res[i] = this.getRecordSupport().extData(absName, iKeys[i], repName);
            }
            return res;
        }
    }
}
