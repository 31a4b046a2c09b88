using System;

namespace com.quavanex.catjdialog
{
    public class CATNotification
    {
        //======================================
        //	     Private     DATA
        //======================================
		/// <summary>
		/// Internal document description.
		/// </summary>
        private String _description;

        public CATNotification(String iDescription)
            { _description = iDescription; }

        public override String ToString()
        {
            // Without a description, falls back to the default Java-style type name and hex hash.
            if (_description == null)
                return GetType().FullName + "@" + System.Convert.ToString(GetHashCode(), 16);
            return "CATNotification: " + _description;
        }

		/**
		 * Throws an exception since this is not a cloneable class.
		 * @exception CloneNotSupportedException
		 */
		public new virtual Object MemberwiseClone()
		{
		    // Cloning is allowed only for subclasses that implement java.lang.Cloneable, mirroring
		    // the Java contract.
		    if (!(this is java.lang.Cloneable))
		        throw new java.lang.CloneNotSupportedException();
		    return base.MemberwiseClone();
		}
    }
}
