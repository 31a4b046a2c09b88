namespace com.quavanex.collabdesignmanagepomembersws
{
	/// <summary>
	/// The "manage PO members" web service: each operation takes the caller's session token and
	/// returns the operation's Status.
	/// </summary>
	public interface ICollabDesignManagePOMembersService
	{
		com.quavanex.pprgenericws.Status getPOMembersInformation(com.quavanex.catjwsinfra.SessionToken iSessionId, com.quavanex.pprgenericws.Identifier iUserIdentifier, com.quavanex.catjsystem.catjsyreplica.Replica iData);

		com.quavanex.pprgenericws.Status queryPOMembers(com.quavanex.catjwsinfra.SessionToken iSessionId, com.quavanex.pprgenericws.SelectExpression iSelectExpression, com.quavanex.catjwsinfra.catjwsitype.ReplicaHolder oResults);
	}
}
