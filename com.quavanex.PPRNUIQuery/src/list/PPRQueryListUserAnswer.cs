/*
 * Keeps a session-wide "find in" list of query uids, a Vector stored under the session property
 * "PPRNUIQuery.FindInList", and answers a yes/no ask box that removes one query from it. The
 * static helpers read, write and drop that property. Setting a null or empty list removes the
 * property instead of storing it. userAnswered uses the inputs given earlier to setInputs, and
 * after removing the uid it broadcasts a "findInQueryList" hookup notification, which
 * PPRQueryListController handles by clearing its selection.
 */
using java.util;

using com.quavanex.PPRNBJdialog;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNUIQuery.model.table;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsymonitor;

namespace com.quavanex.PPRNUIQuery.list {

public class PPRQueryListUserAnswer : PPRAskBoxUserAnswer
{
	private const string FIND_IN_QUERY_LIST_PROPERTY = "PPRNUIQuery.FindInList";
	
	private static CATIMonitor _trace = CATJSyMonitorServices.getCATIMonitor("PPRQueryListUserAnswer");
	
	private Hashtable _inputs;
	
	public PPRQueryListUserAnswer ()
	{
		_inputs = null;
	}
	/**
	 * Set the user input stored for later use if yes button is clicked
	 */
	public virtual void setInputs(Hashtable inputs) {
		_inputs = inputs;
	}
	/*******************************************************************************
	 * This method is executed when the user answered True or False
	 *******************************************************************************/
	public virtual void userAnswered (CATDialog iDialog, bool isYes)
	{
		if (_trace.isTracing(CATIMonitor.TextTracing)) {
			_trace.traceText ("PPRQueryListUserAnswer.userAnswered" + (isYes ? "true" : "false"));
		}
		
		// Nothing happens on a "no" answer, when no inputs were set, or when "QueryId" is absent;
		// an id that does not convert is only traced and no notification is sent.
		if (isYes && _inputs != null) {
			string queryIdString = (string) _inputs.get("QueryId");
			if (queryIdString != null) {
				if (_trace.isTracing(CATIMonitor.TextTracing)) {
					_trace.traceText ("PPRQueryListUserAnswer queryId=" + queryIdString);
				}
				PortalUID queryId = PortalUIDServices.convertToUID(queryIdString);
				if (queryId == null) {
					if (_trace.isTracing(CATIMonitor.TextTracing)) {
						_trace.traceText ("PPRQueryListUserAnswer ERROR unknown queryId=" + queryIdString);
					}
					return;
				}
				removeFindInQuery(iDialog.getSession(), queryId);
				CATHookup.getHookup(iDialog.getSession()).sendNotification(new PPRQueryHookupNotification(queryId, "findInQueryList"));
			}
		}
	}

	public static Vector getFindInQueryIdList(CATSession iSession) {
		// Never returns null: a null session or a missing property yields a new empty Vector,
		// which is stored only once it is passed to setFindInQueryIdList.
		Vector findInQueryIdList = null;
		if (iSession != null)
			findInQueryIdList = (Vector)iSession.getProperty(FIND_IN_QUERY_LIST_PROPERTY);
		if (findInQueryIdList == null) 
			findInQueryIdList = new Vector();
		return findInQueryIdList;
	}
	
	public static void setFindInQueryIdList(CATSession iSession, Vector findInQueryIdList) {
		if (iSession != null) {
			if (findInQueryIdList == null || findInQueryIdList.isEmpty())
				removeFindInQueryIdList(iSession);
			else iSession.setProperty(FIND_IN_QUERY_LIST_PROPERTY, findInQueryIdList);
		}
	}

	public static void removeFindInQueryIdList(CATSession iSession) {
		if (iSession != null)
			iSession.removeProperty(FIND_IN_QUERY_LIST_PROPERTY);	
	}
	
	public static void addFindInQuery(CATSession iSession, PortalUID portalUid) {
		Vector findInQueryIdList = getFindInQueryIdList(iSession);
		// Duplicates are rejected through contains, so equality rests on PortalUID; the list is
		// written back only when something was added.
		if (!findInQueryIdList.contains(portalUid)) {
			findInQueryIdList.addElement(portalUid);
			if (_trace.isTracing(CATIMonitor.TextTracing)) {
				_trace.traceText ("PPRQueryListUserAnswer.addFindInQuery(" + portalUid + ")");
			}
			setFindInQueryIdList(iSession, findInQueryIdList);
		}
	}
	
	public static void removeFindInQuery(CATSession iSession, PortalUID portalUid) {
		if (_trace.isTracing(CATIMonitor.TextTracing)) {
			_trace.traceText ("PPRQueryListUserAnswer.removeFindInQuery(" + portalUid + ")");
		}
		// A null uid does nothing; removing an absent uid still writes the list back, which drops
		// the property if the list is empty.
		if (portalUid != null) {
			Vector findInQueryIdList = getFindInQueryIdList(iSession);
			findInQueryIdList.removeElement(portalUid);
			setFindInQueryIdList(iSession, findInQueryIdList);
		}
	}
}
}
