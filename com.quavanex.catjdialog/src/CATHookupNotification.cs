using System;
using System.Collections;

namespace com.quavanex.catjdialog
{
    /// <summary>
    /// Notification carrying an arbitrary payload object; equality is by runtime type only, not by
    /// payload.
    /// </summary>
    public class CATHookupNotification : CATNotification
    {
        //======================================
        //	     Private     DATA
        //======================================
        private System.Object _object;

        //======================================
        //	     Constructor
        //======================================
        public CATHookupNotification(System.Object iObject) : base("Hookup Notification")
            {_object = iObject;}

        //======================================
        //	     Equals
        //======================================
        public override bool Equals(System.Object iObject)
            { return (iObject != null && Object.ReferenceEquals(iObject.GetType(), this.GetType())); }

		/**
		 * The GetHashCode method serves as a hash function for a particular type.
		 * A hash function must have the following properties:
		 * <ul>
		 * <li>
		 * If two objects of the same type represent the same value, the 
		 * <code>GetHashCode</code> method must return the same value for each object.
		 * </li>
		 * 
		 * <li>
		 
		 * For maximum performance of hash-based algorithms and data structures, a hash
		 * function should have the ability to generate a random distribution for a
		 * given input set.
		 * </li>
		 * </ul>
		 * @return a hash code for the current Object.
		 * @see System.Collections.Hashtable
		 */

		 public override int GetHashCode()
		 {
			
			 // GetType() never yields a string, so the string branch is never taken and the hash
			 // is always the type's hash.
			 Object typeId = this.GetType();
			 // Consistent with Equals: all instances of one type compare equal and share this
			 // hash, whatever their payload.
			 return (typeId is string) ? ((string)typeId).GetHashCode() : typeId.GetHashCode();
		 }
        //======================================
        //	     Methods
        //======================================
        public virtual System.Object getObject()
            {return _object;}
    }
}
