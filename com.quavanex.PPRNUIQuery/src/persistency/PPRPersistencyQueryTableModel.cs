using System;
using System.Collections;
using System.Text;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBbase.query;
using com.quavanex.PPRNBregistry.services.persistency.query;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsymonitor;


/// <summary>
/// <b>Role</b>:
/// This object defines the table model used to display the list of PPRPersistency queries.
/// 
/// <p>The table is composed of four columns displaying for each query the user id, the name of the
/// ressource upon which the query has been defined, the query name and the criteria to be used in
/// order to search for the workpackages. This table model stores the PPRPersistencyQuery in
/// its memcache, by the way allowing the parameters user to edit/remove a query from that list.
/// It is also implement the capability to provide to the caller the selected query in the table.</p>
/// 
/// @see com.quavanex.catjdialog.CATQueryManager
/// @see com.quavanex.PPRNBregistry.services.persistency.query.PPRPersistencyQueryManager
/// @see com.quavanex.PPRNBregistry.services.persistency.query.PPRPersistencyQuery
/// </summary>
namespace com.quavanex.PPRNUIQuery.persistency
{
	/// <summary>
	/// Table model of saved queries. Persisted queries are merged with in-memory additions, renames
	/// and deletions, which reach the store only through applyChanges.
	/// </summary>
	public class PPRPersistencyQueryTableModel : CATKeyTableModel, CATKeyTableModelCtxMenuEx
	{
		/// <summary>
		/// Name of the nls file associated with the component
		/// </summary>
		private const string COMPONENT_NAME = "PPRNUIQuery";

		/// <summary>
		/// For debug purpose.
		/// </summary>
		private static CATIMonitor _trace = CATMonitorManager.getMonitor(COMPONENT_NAME);

		/// <summary>
		/// Memorize the table model associated with the tree controller presenting the persistency
		/// query table model.
		/// </summary>
		private CATTable _table = null;
		/// <summary>
		/// Memorize the adaptor id for which this PPRPersistencyQueryTableModel is overloaded.
		/// </summary>
		private string _adapter = null;
		/// <summary>
		/// Memorize the query type for which this PPRPersistencyQueryTableModel is overloaded.
		/// </summary>
		private int _queryType = 1;
		/// <summary>
		/// Instance of the menu model overloaded in order to manage specific contextual menu actions.
		/// </summary>
		private InternalMenuModel _menu = null;
		/// <summary>
		/// Memorize the list of updated queries: added, modified, but not yet commited in the persistency.
		/// </summary>
		private ArrayList _updatedQueryList = null;
		/// <summary>
		/// Memorize the list of queries identifiers to delete for confirmation to the persistency.
		/// </summary>
		private ArrayList _deletedList = null;

		/// <summary>
		/// Constructor of the table model.
		/// </summary>
		/// <param name="table">the associated table model</param>
		public PPRPersistencyQueryTableModel(CATTable table)
		{
			_table = table;
			_menu = new InternalMenuModel(this);
			_updatedQueryList = new ArrayList();
			_deletedList = new ArrayList();
		}

		/// <summary>
		/// After this the pending lists and menu are null, so the model cannot be initialised or
		/// used again.
		/// </summary>
		public void clearModel()
		{
			_updatedQueryList.Clear();
            _updatedQueryList = null;
			_deletedList.Clear();
            _deletedList = null;
            _menu = null;
        }

        /// <summary>
        /// Any unapplied additions, renames and removals are discarded here. Cached lists bound to
        /// the session are not reset.
        /// </summary>
        public void initModel(String adapterId, int queryType)
		{
			_trace.traceText("PPRPersistencyQueryTableModel.initModel");
			_adapter = adapterId;
			_queryType = queryType;
			_updatedQueryList.Clear();
			_deletedList.Clear();
		}

		/// <summary>
		/// Return the value of the specified volatile property.
		/// This method will performRequest if no value bound to the specified property and
		/// the property performRequest is true.
		/// </summary>
		/// <param name="iName"> Name of the volatile property</param>
		/// <param name="performRequest"> Enable the request if property not found</param>
		/// <returns>the value of the specified volatile property.</returns>
		private object getVolatileProperty(string iName, bool performRequest)
		{
			// The key is prefixed with the table path, so several tables sharing one session keep
			// separate cached lists.
			object value = _table.getSession().getVolatileProperty(_table.getPath() + "." + iName);
			if (value == null)
			{
				if (performRequest)
				{
					// If loading fails, performRequest shows an error box and stores nothing, so
					// the second lookup still returns null.
					this.performRequest();
					value = _table.getSession().getVolatileProperty(_table.getPath() + "." + iName);
				}
			}
			return value;
		}

		/// <summary>
		/// Sets the value of a volatile property.
		/// </summary>
		/// <param name="iName">Name of the volatile property</param>
		/// <param name="iValue">Value bound to the volatile property</param>
		private void setVolatileProperty(string iName, object iValue)
		{
			_table.getSession().setVolatileProperty(_table.getPath() + "." + iName, iValue);
		}

		/// <summary>
		/// Removes the value bound to a volatile property.
		/// </summary>
		/// <param name="iName">Name of the volatile property</param>
		private void removeVolatileProperty(string iName)
		{
			_table.getSession().removeVolatileProperty(_table.getPath() + "." + iName);
		}

		/// <summary>
		/// Forces the table model to start.
		/// Once the table model is started, it may be used as a table model for any
		/// table.
		/// </summary>
		/// <param name="iSession">Session used to start the table model</param>
		public override void start(CATSession iSession)
		{
			_trace.traceText("PPRPersistencyQueryTableModel.start");
			base.start(iSession);
		}


		/// <summary>
		/// Performs all needed processing and operations required by the model in order to
		/// obtain the list of queries. This method is called when some data needs to be retrieved
		/// for this model.
		/// 
		/// @see #getKeys
		/// @see #getCell
		/// </summary>
		private void performRequest()
		{
			try
			{
				ArrayList queryKeys = new ArrayList();
				Hashtable queryId2Query = new Hashtable();
				_trace.traceText("PPRPersistencyQueryTableModel.performRequest # _deletedList " + _deletedList.Count);
				java.util.Vector queryList = getPersistencyQueryManager().getPersistencyQueryListFor(_table.getSession(), _adapter, _queryType);
				PPRPersistencyQuery query = null;
				java.util.Enumeration queries = queryList.elements();
				while (queries.hasMoreElements())
				{
					query = (PPRPersistencyQuery)queries.nextElement();
					// Ids queued for deletion are hidden at once, before applyChanges removes them
					// from the store.
					if (_deletedList.Contains(query.getId()))
					{
						_trace.traceText("PPRPersistencyQueryTableModel.performRequest _deletedList contains " + query.getId());
					}
					else
					{
						queryKeys.Add(query.getId());
						queryId2Query[query.getId()] = query;
					}
				}
				IEnumerator e = _updatedQueryList.GetEnumerator();
				while (e.MoveNext())
				{
					query = (PPRPersistencyQuery)e.Current;
					// In-memory copies replace the stored ones in the map, so a pending rename
					// shows in the Name column before it is applied.
					queryId2Query[query.getId()] = query;
					// Only status 1 (create) adds a key. A status 2 query is already in the key
					// list from the stored list, so adding it here would show it twice.
					if (query.getSaveStatus() == 1) // status == create
						queryKeys.Add(query.getId());
				}
				string[] queryIds = new string[queryKeys.Count];
				queryKeys.CopyTo(queryIds, 0);
				// These values are rebuilt only when absent. Only stop removes them, and the next
				// read of count, keys or cells then triggers a new load.
				setVolatileProperty("QueryId2Query", queryId2Query);
				setVolatileProperty("QueryIds", queryIds);
			}
			catch (CATPPRAccessError exc)
			{
				CATPPRWidgetError error = new CATPPRWidgetError(exc, COMPONENT_NAME, "persist_query_load_error");
				CATDocumentManager.getDocumentManager(_table).errorBox(error, COMPONENT_NAME, CATErrorBox.ERROR);
			}
		}


		/// <summary>
		/// Returns the index of the specified key, or -1 if the key can not be found.
		/// </summary>
		/// <param name="iKey">Key used to search the index</param>
		public int getKeyIndex(string iKey)
		{
			// False means no load is triggered, so this returns -1 until a count, key or cell read
			// has filled the cache.
			string[] queryIds = (string[])getVolatileProperty("QueryIds", false);
			if (iKey != null && queryIds != null)
			{
				for (int i = 0; i < queryIds.Length; i++)
					if (iKey.Equals(queryIds[i]))
						return i;
			}
			return -1;
		}


        /// <summary>
        /// Forces this model to stop.
        /// When the model is stopped, all references to the numerous virtual tree element
        /// are destroyed.
        /// </summary>
        /// <param name="iSession">the session id stopping the table model</param>
        public override void stop(CATSession iSession)
		{
			_trace.traceText("PPRPersistencyQueryTableModel.stop");
			base.stop(iSession);
			// The map is emptied as well as unbound, so any holder of the old reference sees no
			// stale queries.
			Hashtable queryId2Query = (Hashtable)getVolatileProperty("QueryId2Query", false);
			if (queryId2Query != null) queryId2Query.Clear();
			removeVolatileProperty("QueryId2Query");
			removeVolatileProperty("QueryIds");
		}


        /// <summary>
        /// Method to retrieve the persistency manager instance.
        /// 
        /// <br><b>Role:</b>This method is used to get the instance of the persistency
        /// manager instance.</br>
        /// <br><b>Implementation note:</b>The persitency manager is retrieved from the
        /// CATPPRPersistencyQuery server.</br>
        /// </summary>
        public PPRPersistencyQueryManager getPersistencyQueryManager()
        {
            PPRPersistencyQueryManager manager = null;
            PPRPersistencyQueryServer queryServer =
                 (PPRPersistencyQueryServer)CATServerManager.getServer(_table.getSession().getEnv(), "CATPPRPersistencyQuery");
            // Returns null when no CATPPRPersistencyQuery server is registered for the session's
            // environment.
            if (queryServer != null)
                manager = queryServer.getPersistencyQueryManager();
            return manager;
        }

        /// <summary>
        /// Selects a key in the table from its associated query identifier
        /// </summary>
        /// <param name="queryId"></param>
        public void setSelectedQueryId(string queryId)
        {
            // Replaces the whole selection with this single key.
            string[] keys = new string[1];
            keys[0] = queryId;
            _table.setSelectedKeys(keys);
        }

        /// <summary>
        /// Add a new query to be stored in the manager
        /// </summary>
        /// <param name="query"></param>
        public void addQuery(PPRPersistencyQuery query)
        {
            // Status 1 makes performRequest list the query and makes applyChanges store it. If it
            // is removed before that, it is dropped without a delete call.
            query.setSaveStatus(1); // query to be created at next change application
            _updatedQueryList.Add(query);
        }


        /// <summary>
        /// Update an existing query in the manager
        /// </summary>
        /// <param name="query"></param>
        /// <exception cref="CATPPRAccessError">if a problem occured in persistency</exception>
        public void updateQuery(string queryId, string newName)
        {
            if (queryId != null)
            {
                PPRPersistencyQuery query = getUpdatedQuery(queryId);
                if (query == null)
                {
                    // A stored query that is not yet pending is fetched and queued, so the rename
                    // is held in memory until applyChanges. An id unknown to the store leaves
                    // nothing changed.
                    query = getPersistencyQueryManager().getPersistencyQuery(_table.getSession(), queryId);
                    if (query != null)
                        _updatedQueryList.Add(query);
                }
                if (query != null)
                {
                    query.setQueryName(newName);
                    // A query still waiting to be created keeps status 1, so applyChanges stores
                    // it instead of updating a record that does not exist.
                    if (query.getSaveStatus() != 1)
                        query.setSaveStatus(2); // query to be updated at next change application
                }
            }
        }

        /// <summary>
        /// Search the persistency query with specified queryId, into _updatedQueryList
        /// </summary>
        /// <param name="queryId"></param>
        /// <returns></returns>
        private PPRPersistencyQuery getUpdatedQuery(string queryId)
        {
            if (queryId != null)
            {
                PPRPersistencyQuery query = null;
                IEnumerator e = _updatedQueryList.GetEnumerator();
                while (e.MoveNext())
                {
                    query = (PPRPersistencyQuery)e.Current;
                    if (queryId.Equals(query.getId()))
                        return query;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the selected query identifier.
        /// </summary>
        /// <returns></returns>
        private string getSelectedKey()
        {
            string[] keys = _table.getSelectedKeys();
            return ((keys == null || keys.Length == 0) ? null : keys[0]);
        }

        /// <summary>
        /// Remove a query with specified id
        /// </summary>
        /// <param name="queryId"></param>
        public void removeSelectedQuery()
        {
            string selectedKey = getSelectedKey();
            _trace.traceText("removeSelectedQuery selectedKey=" + selectedKey);
            if (selectedKey != null)
            {
                PPRPersistencyQuery query = getUpdatedQuery(selectedKey);
                bool toBeCreated = false;
                if (query != null)
                {
                    // Dropping the pending entry discards any unapplied rename or creation of this
                    // query.
                    _updatedQueryList.Remove(query);
                    toBeCreated = (query.getSaveStatus() == 1);
                }
                _trace.traceText("removeSelectedQuery toBeCreated=" + (toBeCreated ? "true" : "false"));
                // A query that was never stored needs no delete. Only ids of stored queries are
                // queued.
                if (!toBeCreated)
                    _deletedList.Add(selectedKey);
                // The selection is cleared so the removed key does not stay selected.
                _table.setSelectedKeys(new string[0]);
            }
        }

        /// <summary>
        /// Apply changes on queries : create, update or delete
        /// </summary>
        /// <exception cref="CATPPRAccessError">if problem occured in persistency</exception>
        public void applyChanges()
        {
            PPRPersistencyQuery query;
            IEnumerator queries = _updatedQueryList.GetEnumerator();
            while (queries.MoveNext())
            {
                query = (PPRPersistencyQuery)queries.Current;
                // Statuses other than 1 and 2 are skipped.
                switch (query.getSaveStatus())
                {
                    case 1: // create
                        getPersistencyQueryManager().store(query);
                        break;
                    case 2: // update
                        getPersistencyQueryManager().update(query);
                        break;
                }
            }
            // Creations and updates are sent before deletions. A deleted id never has a pending
            // update, because removeSelectedQuery takes it off that list.
            _updatedQueryList.Clear();
            string toBeDeleted = null;
            IEnumerator toDelete = _deletedList.GetEnumerator();
            while (toDelete.MoveNext())
            {
                toBeDeleted = (string)toDelete.Current;
                getPersistencyQueryManager().delete(toBeDeleted);
            }
            _deletedList.Clear();
        }

        /// <summary>
        /// Gets the selected query in the table
        /// </summary>
        /// <exception cref="CATPPRAccessError">if any access error occured</exception>
        public PPRPersistencyQuery getSelectedQuery()
        {
            PPRPersistencyQuery query = null;
            string selectedKey = getSelectedKey();
            if (selectedKey != null)
            {
                // update request of existing query is temporary handled in memory
                query = getUpdatedQuery(selectedKey);
                if (query == null)
                    query = getPersistencyQueryManager().getPersistencyQuery(_table.getSession(), selectedKey);
            }
            return query;
        }


		/// <summary>
		/// Returns the String displayed in a specified table cell.
		/// </summary>
		/// <param name="iKey">Keyid of the row</param>
		/// <param name="iColumn">number of the column</param>
		public override string getCell(string iKey, int iColumn)
		{
			string value = null;
			Hashtable queryId2Query = (Hashtable)getVolatileProperty("QueryId2Query", true);
			PPRPersistencyQuery query = (queryId2Query != null ? (PPRPersistencyQuery)queryId2Query[iKey] : null);
			if (query != null)
			{
				switch (iColumn)
				{
					// Columns 0 to 3 match getColumnCount. Any other column, or a key missing from
					// the map, yields null.
					case 0: value = query.getUserName(); break;
					case 1: value = query.getAdapterId(); break;
					case 2: value = query.getQueryName(); break;
					case 3:
						/*
						* builds the textual information of the query :
						* includes environment, dynamicType, context and criteria
						*/
						PPRCriteria criteria = query.getCriteria();
						if (criteria != null)
						{
							string[] queryParams = new string[4];
							queryParams[0] = criteria.getEnvironment();
							queryParams[1] = criteria.getTypeName();
							// context is composed of the list of rootLabel concatenated as a ;separated list of values
							StringBuilder contextBuf = new StringBuilder("");
							// Root labels are joined with ';' and no trailing separator, e.g.
							// "A;B" for two contexts.
							for (int s = 0; s < criteria.getNumContexts(); s++)
							{
								if (s > 0) contextBuf.Append(";");
								// bug 4266968 - set rootLabel instead of identifiant silverid
								contextBuf.Append(criteria.getContextAt(s).getRootLabel());
							}
							queryParams[2] = contextBuf.ToString();
							StringBuilder criteriaBuf = new StringBuilder(""); // expected resulting string
							// Types 2, 4 and 6 list conditions. Type 1 shows the raw search
							// string. Any other type leaves the criteria part empty.
							switch (criteria.getSearchType())
							{
                                case 2:
                                case 4:
                                case 6:
                                    int numConditions = criteria.getNumConditions();
                                    PPRCriteriaCondition cdtn = null;
                                    // The default pattern is used when the NLS key is missing. It
                                    // is a java.text.MessageFormat pattern, so a single quote in a
                                    // translation starts quoted text.
                                    string cdtnPattern = _table.getNLS("CdtnValue", "[{0} {1} {2}]"); // {0} attribute, {1} operator, {2} operand
                                    string[] cdtnParams = new string[3];
                                    for (int ic = 0; ic < numConditions; ic++)
                                    {
                                        // Conditions are joined by the multi operator. With
                                        // operator "OR", two conditions give "[a = x] OR [b = y]".
                                        if (ic > 0) criteriaBuf.Append(" " + criteria.getMultiOperator() + " ");
                                        cdtn = criteria.getConditionAt(ic);
                                        cdtnParams[0] = cdtn.getAttributeName();
                                        cdtnParams[1] = cdtn.getOperator();
                                        cdtnParams[2] = cdtn.getOperand();
                                        criteriaBuf.Append(java.text.MessageFormat.format(cdtnPattern, cdtnParams));
                                    }
									break;
                                case 1:
									criteriaBuf.Append(criteria.getSearchString());
									break;
							}
							queryParams[3] = criteriaBuf.ToString();
                            // Builds e.g. "Environment E Type T Context A;B : [a = x]".
                            value = java.text.MessageFormat.format(_table.getNLS("QueryValue", "Environment {0} Type {1} Context {2} : {3}"), queryParams);
						}
						break;
				}
			}
			return value;
		}

		public override int getKeyCount()
		{
			_trace.traceText("PPRPersistencyQueryTableModel.getKeyCount");
			string[] queryIds = (string[])getVolatileProperty("QueryIds", true);
			// Zero when the load failed or returned nothing.
			return (queryIds != null ? queryIds.Length : 0);
		}

		public override void getKeys(int iOffset, string[] oKeys)
		{
			_trace.traceText("PPRPersistencyQueryTableModel.getKeys");
			string[] queryIds = (string[])getVolatileProperty("QueryIds", true);
			if (queryIds != null)
                Array.Copy(queryIds, iOffset, oKeys, 0, oKeys.Length);
		}

		public override CATMenuModel getContextualMenu(string iKey, int iColumn)
		{
			// The same menu instance serves every row and column.
			return _menu;
		}

		public override int getColumnCount()
		{
			return 4;
		}

		public override string getColumnTitle(int iColumn)
		{
			// Keys run from ColumnTitle0 to ColumnTitle3. The key itself is the fallback label.
			return _table.getNLS("ColumnTitle" + iColumn, "ColumnTitle" + iColumn);
		}

        /// <summary>
        /// Contextual menu of the query table. It has no icons, check boxes or submenus, and labels
        /// come from the table's NLS resources.
        /// </summary>
        public class InternalMenuModel : CATMenuModel
        {
            private PPRPersistencyQueryTableModel _tableModel;

            public InternalMenuModel(PPRPersistencyQueryTableModel tableModel)
            {
                _tableModel = tableModel;
            }

            #region Interface CATMenuModel members

            /// <summary>
            /// Method to provide a item icon.
            /// 
            /// <br><b>Role:</b>Provides the icon to be displayed with each item of the contextual menu.
            /// </summary>
            /// <param name="iCommandID">the command identifier of the menu item</param>
            /// <param name="commandClientData">the context associated with the menu item</param>
            public string getItemIcon(string iCommandID, object iContext) => null;

            /// <summary>
            /// Method to provide a menu item label.
            /// 
            /// <br><b>Role:</b>Provides the label associated with each menu item, from a command
            /// identifier built as method of the command name and item id.</explain>
            /// </summary>
            /// <param name="iCommandID">the command identifier of the menu item</param>
            /// <param name="commandClientData">the context associated with the menu item</param>
            public string getItemLabel(string iCommandID, object iContext)
            {
                // The command id is both the NLS key and the fallback label.
                return _tableModel._table.getNLS(iCommandID, iCommandID);
            }

            public java.util.Enumeration getItems(string iCommandID, object iContext)
            {
                java.util.Vector items = new java.util.Vector();
                // "Reset" is offered only when the menu context is the table itself.
                if (iContext is CATTable)
                {
                    items.addElement("Edit");
                    items.addElement("Remove");
                    items.addElement("Reset");
                }
                else
                {
                    items.addElement("Edit");
                    items.addElement("Remove");
                }
                return items.elements();
            }

            public bool isCheckBox(string iCommandID, object iContext) => false;
            public bool isChecked(string iCommandID, object iContext) => false;
            public bool isSubMenu(string iCommandID, object iContext) => false;

            #endregion
        }
    }
}
