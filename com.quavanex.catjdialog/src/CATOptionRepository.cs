using System;
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog
{
    /// <summary>
    /// Backend for one option. Subclasses must implement flush to commit and cancel to discard
    /// pending changes.
    /// </summary>
    public abstract class CATOptionRepository : CATCallbackSource
    {
        private static CATNotification _valueChanged = new CATNotification("ValueChanged");
        /// <summary>
		/// Update information for the option managed by this configuration object
		/// backend.
		/// </summary>
		/// <param name="iSession">The session.</param>
		/// <param name="isAdmin">True if Global CI, False otherwise.</param>
		public abstract void flush(CATSession iSession, Boolean isAdmin);

		/// <summary>
		/// Ignore informations that have been changed for the option managed
		/// by this configuration object backend.
		/// @param iSession the session.
		/// @param isAdmin CATTrue if Global CI, false if local CI
		/// </summary>
		/// <param name="iSession">The session.</param>
		/// <param name="isAdmin">True if Global CI, False otherwise.</param>
		public abstract void cancel(CATSession iSession, Boolean isAdmin);
        
        /// <summary>Gets the notification sent when the value in the repository changes.</summary>
        /// <returns>The notification. <dl><dt>Possible Value</dt><dd>"ValueChanged"</dd></dl></returns>
        public virtual CATNotification getValueChangedNotification()
            {return _valueChanged;}
    }
}
