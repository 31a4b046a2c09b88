using com.quavanex.PPRNBbase.query;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;

namespace com.quavanex.PPRNUIQuery.persistency
{
	/// <summary>
	/// Controller of the saved-query form "PPRPersistencyQueryForm": keeps, in the session, the criteria a widget
	/// registers under its id (the form's RegisterId) for the form to save, and names the hookup notification sent
	/// after a save.
	/// </summary>
	public class PPRPersistencyQueryController
	{
		private static readonly CATNotification _saveNotification = new CATNotification("PPRPersistencyQuerySave");

		public static void register(string iRegisterId, PPRCriteria iCriteria)
		{
			CATSession.getCurrentSession().setProperty("PPRPersistencyQueryController." + iRegisterId, iCriteria);
		}

		public static CATNotification getSaveNotification()
		{
			return _saveNotification;
		}
	}
}
