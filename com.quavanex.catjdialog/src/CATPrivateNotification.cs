namespace com.quavanex.catjdialog
{
    using System;
    using Class = System.Type;

    /// <summary>
    /// Private notification class.  
    /// This notification is identified by the name contained in its attributes. For example, any notification classes that wants to be identified by an Oid and an operator would have the following attributes. ["OID8598678676231211B", ">"]. Any CATPrivateNotification that contains those same attributes in the same order would be equal. 
    /// </summary>

    public class CATPrivateNotification : CATNotification
    {
        public System.String[] _args;

        /// <summary>
		/// Constructor with OID.
		/// </summary>

		public CATPrivateNotification(System.String[] iArgs):base(iArgs[0])
		{
			_args = iArgs;
		}

		/// <summary>
		/// Equals method for CATPrivateNotification. This method checks to see if the iObject passed in is a CATPrivateNotification. If it is, then it will compare the attributes of this notification with the attributes of the notification that is passed in.
		/// </summary>

		public override bool Equals(System.Object iObject)
		{
			if (!(iObject is CATPrivateNotification))
			{
				return false;
			}
			CATPrivateNotification notif = (CATPrivateNotification) iObject;
            // All attributes are compared in order; the hash code reads only the first.
            return System.Linq.Enumerable.SequenceEqual(_args, notif._args);
		}

		public override int GetHashCode()
		{
			return _args[0].GetHashCode();
		}
	}
}
