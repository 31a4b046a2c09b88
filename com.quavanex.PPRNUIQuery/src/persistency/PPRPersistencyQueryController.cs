using System;
using com.quavanex.PPRNBbase.query;
using com.quavanex.PPRNBbase.utils;
using com.quavanex.PPRNBregistry.services.persistency.query;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using java.util;

namespace com.quavanex.PPRNUIQuery.persistency
{
	/// <summary>
	/// Controller of the saved-query form "PPRPersistencyQueryForm". Its document is "Action=Save/AdapterID=../QueryType=../RegisterId=.."
	/// (save, under the name typed, the criteria a widget registered under RegisterId) or "Action=Edit" (rename and remove the
	/// user's saved queries through the table's menu). OK applies the changes and sends the save notification; Cancel drops them.
	/// </summary>
	public class PPRPersistencyQueryController
	{
		private static readonly CATNotification _saveNotification = new CATNotification("PPRPersistencyQuerySave");

		public CATTable _tableQueries;
		public CATTextField _tfName;

		private Hashtable _params;
		private PPRPersistencyQueryTableModel _model;
		// The query whose name is in the text field, renamed to it by the next menu command or OK.
		private string _editedId;

		public static void register(string iRegisterId, PPRCriteria iCriteria)
		{
			CATSession.getCurrentSession().setProperty("PPRPersistencyQueryController." + iRegisterId, iCriteria);
		}

		public static CATNotification getSaveNotification()
		{
			return _saveNotification;
		}

		private bool isSave() { return "Save".Equals(_params.get("Action")); }

		public void onCreate(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			_params = ParametersServices.extractParameters(CATDocumentManager.getDocument(iDialog), '/', '=');
			_model = new PPRPersistencyQueryTableModel(_tableQueries);
			reset();
			_tableQueries.setKeyModel(_model);
		}

		// Edit lists the user's queries on any adapter and of any type.
		private void reset()
		{
			_model.initModel((string)_params.get("AdapterID"), isSave() ? int.Parse((string)_params.get("QueryType")) : 0);
			_editedId = null;
		}

		private void keepRename()
		{
			if (_editedId != null) _model.updateQuery(_editedId, _tfName.getText());
			_editedId = null;
		}

		public void onMenu(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			string command = ((CATMenuNotification)iNotification).getCommand();
			if (command == "Reset") { reset(); return; }
			keepRename();
			if (command == "Remove") { _model.removeSelectedQuery(); return; }
			PPRPersistencyQuery query = _model.getSelectedQuery();
			if (query == null) return;
			_editedId = query.getId();
			_tfName.setText(query.getQueryName());
		}

		public void onButtonOK(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			CATSession session = iDialog.getSession();
			if (isSave())
				_model.addQuery(new PPRPersistencyQuery(session.getUserID(), (string)_params.get("AdapterID"), _tfName.getText(),
					(PPRCriteria)session.getProperty("PPRPersistencyQueryController." + (string)_params.get("RegisterId"))));
			else
				keepRename();
			_model.applyChanges();
			CATHookup.getHookup(session).sendNotification(_saveNotification);
			CATDocumentManager.getDocumentManager(iDialog).unstack();
		}

		public void onButtonCancel(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			CATDocumentManager.getDocumentManager(iDialog).unstack();
		}
	}
}
