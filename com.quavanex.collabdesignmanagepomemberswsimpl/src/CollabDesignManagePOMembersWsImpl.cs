/*
 * Serves two member-related service calls by forwarding each call's arguments unchanged to the
 * object returned by DataAccessFactory.getAccess() and returning its Status; the class keeps no
 * state of its own.
 */
namespace com.quavanex.collabdesignmanagepomemberswsimpl
{
	public class CollabDesignManagePOMembersWsImpl : com.quavanex.collabdesignmanagepomembersws.ICollabDesignManagePOMembersService
	{
		
		public virtual com.quavanex.pprgenericws.Status getPOMembersInformation(com.quavanex.catjwsinfra.SessionToken iSessionId, com.quavanex.pprgenericws.Identifier iUserIdentifier, com.quavanex.catjsystem.catjsyreplica.Replica iData)
		{
			// The access object is fetched anew on every call rather than cached in a field.
			return com.quavanex.collabdesignaccessimpl.DataAccessFactory.getAccess().getPOMembersInformation(iSessionId, iUserIdentifier, iData);
		}
		
		public virtual com.quavanex.pprgenericws.Status queryPOMembers(com.quavanex.catjwsinfra.SessionToken iSessionId, com.quavanex.pprgenericws.SelectExpression iSelectExpression, com.quavanex.catjwsinfra.catjwsitype.ReplicaHolder oResults)
		{
			// oResults is handed through as is, so the caller gets any results only through that
			// holder object.
			return com.quavanex.collabdesignaccessimpl.DataAccessFactory.getAccess().queryPOMembers(iSessionId, iSelectExpression, oResults);
		}
	}
}
