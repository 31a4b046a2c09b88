/*
 * A refresh request for one node, given either by a single key or by a key path, and getKey and
 * getKeyPath answer in either form. Equality compares only the runtime type, so every instance
 * matches any other instance.
 */
namespace com.quavanex.catjdialog
{
    using System;


    public class CATNodeRefreshNotification : CATNotification
    {
        #region Fields
        private String _key;
        private String[] _keyPath;
        #endregion

        #region Public Interface

        public CATNodeRefreshNotification(System.String iKey)
            : base("Refresh Notification")
        {
            _key = iKey;
        }

		public CATNodeRefreshNotification(System.String[] iKeyPath) : 
				base("Refresh Notification")
		{
			_keyPath = iKeyPath;
		}

		public override System.Boolean Equals(System.Object iObject)
		{
            return (iObject.GetType() == this.GetType());
		}

        public override int GetHashCode()
        {
            // extract the hashcode of the jlo
            Object toHash = this.GetType();
            return (toHash is String) ? ((String)toHash).GetHashCode() : toHash.GetHashCode();
        }

		public virtual System.String getKey()
		{
			// The key is the last element of the path.
			if (_keyPath != null) return _keyPath[_keyPath.Length - 1];
			return _key;
		}
		
		public virtual System.String[] getKeyPath()
		{
			if (_keyPath != null) return _keyPath;
            // A lone key comes back wrapped as a one-element path.
            System.String[] keyPath = new System.String[1];
			keyPath[0] = _key;
			return keyPath;
		}

        #endregion
    }
}
