using java.lang;

namespace com.quavanex.catjdialog {
	/**
	 * A structure to record a callback descriptor.
	 */
	public class Callback {
		/**
		 * The target component for the callback method invocation.
		 */   				
		public object /*CATIDialog*/ _target;

		/**
		 * The invocated callback method name.
		 */   								
		public string _method;

		/**
		 * The data passed to the callback method.
		 */
		public object _data;
	}

}
