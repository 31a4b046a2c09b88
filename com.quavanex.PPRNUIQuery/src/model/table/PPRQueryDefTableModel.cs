/*
 * Serves the query table's keys, cells and icons from two session volatile properties prefixed by
 * the table path. "QueryIds" is an ordered string array of uid strings, and "QueryId2Query" maps
 * those strings to PPRSettingQuery. Both are built lazily by performRequest when getKeys,
 * getKeyCount or getCell finds them missing. performRequest merges, in order, the "QuerySettings"
 * group, the user's persisted queries and the session find-in list. stop removes both properties
 * so the next read rebuilds them. The model also provides the row's contextual action menu and a
 * two-item toolbar whose commands the controller handles.
 */
using java.util;

using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.action.model;
using com.quavanex.PPRNBregistry.dialog;
using com.quavanex.PPRNBregistry.services.persistency.query;
using com.quavanex.PPRNBregistry.services.query;
using com.quavanex.PPRNUIQuery.list;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsymonitor;

namespace com.quavanex.PPRNUIQuery.model.table {

public class PPRQueryDefTableModel : CATKeyTableModel, CATKeyTableModelCtxMenuEx {

	private const string COMPONENT_NAME = "PPRNUIQuery";

	private static CATIMonitor _trace = CATJSyMonitorServices.getCATIMonitor("PPRQueryDefTableModel");

	private CATTable _table;

	private ActionMenuModel _menu;

	public PPRQueryDefTableModel(CATTable table, PPRWidgetDialog parent) {
		_table = table;
		_menu = new ActionMenuModel(_table, parent,
				"PPRNUIQueryList", 1);
		_toolbarMenu = new InternalToolbarMenuModel(this);
	}

	public virtual void clearModel() {
		// Called from the controller's listenDestroyEvent. After this, the menus are null, so
		// getContextualMenu and getToolbarMenu must not be relied on.
		PPRQueryListUserAnswer.removeFindInQueryIdList(_table.getSession());
		_menu = null;
		_toolbarMenu = null;
	}

	private object getVolatileProperty(string iName, bool performRequest) {
		// The table-path prefix keeps two tables in one session apart. When performRequest is true
		// and the value is missing, the model is rebuilt once and the property read again.
		object lValue = _table.getSession().getVolatileProperty(
				_table.getPath() + "." + iName);
		if (lValue == null) {
			if (performRequest) {
				this.performRequest();
				lValue = _table.getSession().getVolatileProperty(
						_table.getPath() + "." + iName);
			}
		}
		return lValue;
	}

	private void setVolatileProperty(string iName, object iValue) {
		_table.getSession().setVolatileProperty(_table.getPath() + "." + iName,
				iValue);
	}

	private void removeVolatileProperty(string iName) {
		_table.getSession().removeVolatileProperty(_table.getPath() + "." + iName);
	}

	private void performRequest() {
		if (_trace.isTracing(CATIMonitor.TextTracing)) {
			_trace.traceText("PPRQueryDefTableModel.performRequest");
		}
		
		// Get pre-configured search
		Vector queryIdList = new Vector();
		// The list keeps display order and accepts repeats, while the map keeps the last query put
		// per id. A uid that comes from two sources therefore yields two rows, both showing the
		// later query.
		Hashtable queryId2Query = new Hashtable();
		try {
         PPRSettingQueryGroup queryGroup = PPRSettingQueryGroup.loadQueryGroup(_table.getSession(), "QuerySettings");
         // A missing group is skipped silently. An access error shows an error box, and loading
         // continues with the next source.
         if(queryGroup != null) {
            Enumeration settingQueries = queryGroup.getQueries().elements();
            while(settingQueries.hasMoreElements()) {
               addQuery((PPRSettingQuery)settingQueries.nextElement(),
                        queryIdList, queryId2Query);
            }
         }
      } catch (CATPPRAccessError e) {
      	CATPPRWidgetError exc = new CATPPRWidgetError(e, COMPONENT_NAME, "load_query_error");
      	CATDocumentManager.getDocumentManager(_table).errorBox(exc, COMPONENT_NAME, CATErrorBox.ERROR);
      }

		// Get user predefined query
		try {
			Vector persistencyQueries = getPersistencyQueryManager()
					.getPersistencyQueryListFor(_table.getSession(), true);
			Enumeration persistencyQueriesEnum = persistencyQueries.elements();
			while (persistencyQueriesEnum.hasMoreElements()) {
				// Each persisted query is converted with buildPPRSettingQuery, so every map value
				// has the same type.
				addQuery(PPRSettingQuery
						.buildPPRSettingQuery((PPRPersistencyQuery) persistencyQueriesEnum
								.nextElement()),
						queryIdList, queryId2Query);
			}
		} catch (CATPPRAccessError e) {
			CATPPRWidgetError exc = new CATPPRWidgetError(e, COMPONENT_NAME,
					"load_query_error");
			CATDocumentManager.getDocumentManager(_table).errorBox(exc, COMPONENT_NAME,
					CATErrorBox.ERROR);
		}
		
		// Get user selected query
		PortalUID queryId = null;
		try { 
			// An access error ends this loop at the failing uid, skipping later find-in entries;
			// queryId still holds that uid for the error message.
			Enumeration queryIdEnum = PPRQueryListUserAnswer.getFindInQueryIdList(_table.getSession()).elements();
			while (queryIdEnum.hasMoreElements()) {
            queryId = (PortalUID) queryIdEnum.nextElement();
				addQuery(PPRSettingQuery.getSettingQuery(_table.getSession(), queryId),
                queryIdList, queryId2Query);
         }
		} catch (CATPPRAccessError e) {
			CATPPRWidgetError exc = new CATPPRWidgetError(e, COMPONENT_NAME,
					"open_query_error");
			exc.setParameter(1, queryId.ToString());
			CATDocumentManager.getDocumentManager(_table).errorBox(exc, COMPONENT_NAME,
					CATErrorBox.ERROR);
		}
		// Finally update the table model
		string[] queryIds = new string[queryIdList.size()];
		// An array is stored because getKeys reads it with System.arraycopy.
		queryIdList.copyInto(queryIds);
		setVolatileProperty("QueryId2Query", queryId2Query);
		setVolatileProperty("QueryIds", queryIds);
	} 

	private void addQuery(PPRSettingQuery query, Vector queryIdList,
			Hashtable queryId2Query) {
		PortalUID portalUid = query.getPortalUid();
		// Rows are keyed by the uid's string form; getSelectedQueryId and getImage convert keys
		// back with PortalUIDServices.
		string queryId = portalUid.ToString();
		queryIdList.addElement(queryId);
		queryId2Query.put(queryId, query);
	}

	public override void stop(CATSession iSession) {
		if (_trace.isTracing(CATIMonitor.TextTracing)) {
			_trace.traceText("PPRQueryDefTableModel.stop");
		}

		base.stop(iSession);
		
		// Clearing the map and removing both properties forces the next getKeys, getKeyCount or
		// getCell to rebuild through performRequest.
		Hashtable queryId2Query = (Hashtable) getVolatileProperty(
				"QueryId2Query", false);
		if (queryId2Query != null)
			queryId2Query.clear();
		removeVolatileProperty("QueryId2Query");
		removeVolatileProperty("QueryIds");
	}

	// Used to access the model data

	public override void getKeys(int iOffset, string[] oKeys) {
		if (_trace.isTracing(CATIMonitor.TextTracing)) {
			_trace.traceText("PPRQueryDefTableModel.getKeys");
		}

		// Copies exactly oKeys.Length keys from iOffset, so iOffset plus oKeys.Length must not
		// exceed getKeyCount(); for example, offset 2 with a 3-slot buffer needs at least 5 keys.
		string[] queryIds = (string[]) getVolatileProperty("QueryIds", true);
		if (queryIds != null)
			java.lang.System.arraycopy(queryIds, iOffset, oKeys, 0, oKeys.Length);
	}

	public override int getKeyCount() {
		if (_trace.isTracing(CATIMonitor.TextTracing)) {
			_trace.traceText("PPRQueryDefTableModel.getKeyCount");
		}

		// Even counting triggers the lazy load, so the first call may query the settings and
		// persistency services.
		string[] queryIds = (string[]) getVolatileProperty("QueryIds", true);
		return (queryIds != null) ? queryIds.Length : 0;
	}
	
	public virtual PPRPersistencyQueryManager getPersistencyQueryManager() {
		return PPRSettingQuery.getPersistencyQueryManager(_table.getSession());
	}

	public virtual void setSelectedQueryId(PortalUID queryId) {
	   // Replaces the whole selection with one key in the same string form addQuery stores.
	   string[] queryIds = {
	      queryId.ToString()
      };
		_table.setSelectedKeys(queryIds);
	}
	
	public virtual PortalUID getSelectedQueryId() {
		PortalUID result = null;
		// Only the first selected key is used; returns null when nothing is selected.
		string uid = getSelectedKey();
		if (uid != null)
			result = PortalUIDServices.convertToUID(uid);
		return result;
	}
	
	private string getSelectedKey() {
		string[] uids = _table.getSelectedKeys();
		return (uids != null && uids.Length > 0) ? uids[0] : null;
	}
	
	public virtual void addFindInQuery(PortalUID portalUid) {
		PPRQueryListUserAnswer.addFindInQuery(_table.getSession(), portalUid);
	}
	
	public virtual void removeFindInQuery(PortalUID portalUid) {
		PPRQueryListUserAnswer.removeFindInQuery(_table.getSession(), portalUid);
	}
	
	// Manage the contextual menu associated to the table

	public virtual CATMenuModel getContextualMenu(string iKey, int iColumn) {
		// The menu targets the selected query, or an empty array when none is selected, whatever
		// iKey and iColumn were clicked.
		PortalUID queryId = getSelectedQueryId();
		if (queryId != null) {
			_menu.setObjectUID(_table.getSession(), new PortalUID[] { queryId });
		} else {
			_menu.setObjectUID(_table.getSession(), new PortalUID[] {});
		}
		return _menu;
	}
	
	private InternalToolbarMenuModel _toolbarMenu;

	/// <summary>
	/// Offers "EditList" and "Reload", the two ids PPRQueryListController.onToolbarCommand acts on;
	/// labels come from the table's NLS, falling back to the id. The items have no icons,
	/// checkboxes or submenus.
	/// </summary>
	public class InternalToolbarMenuModel : CATMenuModel {
	    private PPRQueryDefTableModel _owner;
	    public InternalToolbarMenuModel(PPRQueryDefTableModel owner) {
	       _owner = owner;
	    }
	    public virtual string getItemLabel(string iCommandID, object iContext) {
			return _owner._table.getNLS(iCommandID, iCommandID);
	    }
	    public virtual Enumeration getItems(string iCommandID, object iContext) {
			Vector result = new Vector();
			result.addElement("EditList");
			result.addElement("Reload");
			return result.elements();
	    }
	    public virtual string getItemIcon(string iCommandID, object iContext) {
			return null;
	    }
	    public virtual bool isCheckBox(string iCommandID, object iContext) {
	        return false;
	    }
	    public virtual bool isChecked(string iCommandID, object iContext) {
	        return false;
	    }
	    public virtual bool isSubMenu(string iCommandID, object iContext) {
	        return false;
	    }
	}
	public virtual CATMenuModel getToolbarMenu() {
		return _toolbarMenu;
	}

	// Description of the cells image

	public override string getImage(string iKey, int iColumn) {
		// Type 1 gets PredefinedQuery.gif, type 2 SaveQuery.gif, and any other type keeps
		// FavoriteQuery.gif.
		string result = "FavoriteQuery.gif";
		PortalUID queryId = PortalUIDServices.convertToUID(iKey);
		int queryType = PPRSettingQuery.getSettingQueryTypeFromPortalUID(queryId);
		switch (queryType) {
		case 1:
			result = "PredefinedQuery.gif";
			break;
		case 2:
			result = "SaveQuery.gif";
			break;
		default:
			break;
		}
		return result;
	}

	public override int getType(string iKey, int iColumn) {
		return tIMAGE;
	}

	// Description of the cells content

	public override string getCell(string iKey, int iColumn) {
		string result = null;
		Hashtable queryId2Query = (Hashtable) getVolatileProperty(
				"QueryId2Query", true);
		// The cell shows the query's tag; a key missing from the map gives a null cell.
		PPRSettingQuery query = (PPRSettingQuery) queryId2Query.get(iKey);
		if (query != null)
			result = query.getTag();
		return result;
	}

	// Description of the columns title

	public override int getColumnCount() {
		return 1;
	}

	public override string getColumnTitle(int iColumn) {
		// The NLS key is "ColumnTitle0" for the single column, and the key itself is the fallback
		// text.
		return _table.getNLS(
				"ColumnTitle" + iColumn,
				"ColumnTitle" + iColumn);
	}

}
}
