/*
 * A hookup notification carrying a query uid and an action string, so one class serves
 * "openQuery", "findInQuery" and "findInQueryList". Equality and hash include the action, so the
 * same uid with different actions gives distinct notifications.
 */
using com.quavanex.PPRNBbase.uid;
using com.quavanex.catjdialog;

namespace com.quavanex.PPRNUIQuery.model.table {

public class PPRQueryHookupNotification : 
	CATHookupNotification
{
	private string _action = null;
	
	public PPRQueryHookupNotification(PortalUID settingPortalUid, string action) : base(settingPortalUid) {
		_action = action;
	}
	
	public virtual string getAction() {
		return _action;
	}
	
   public override bool Equals(object obj) {
      return (base.Equals(obj) && _action.Equals(((PPRQueryHookupNotification)obj).getAction()));
   }

   public override int GetHashCode() {
      return (_action != null ? _action.GetHashCode() : base.GetHashCode());
   }
}
}
