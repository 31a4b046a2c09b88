/*
 * Gives each session a single CATHookup, created on first request and kept as a session property;
 * every hookup returns the same static notification from getHookupNotification.
 */
using System;
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog
{
    public class CATHookup : CATCallbackSource
    {
        //======================================
        //		Static      DATA
        //======================================
        private static CATHookupNotification _hookupNotification = new CATHookupNotification(null);
        private static CATTrace               _trace = new com.quavanex.catjsystem.CATTrace("CATHookup");

        public static CATHookup getHookup(CATSession iSession)
        {
            // The session property is both the lookup and the store, so later calls on the same
            // session get the instance created here.
            CATHookup hookup = (CATHookup)iSession.getProperty("CATJDialog.CATHookup");
            if (hookup == null)
            {
                hookup = new CATHookup();
                iSession.setProperty("CATJDialog.CATHookup", hookup);
            }
            return hookup;
        }

        /// <summary>
        /// Returns the hookup notification that all hookups share.
        /// </summary>
        [Obsolete]
        public virtual CATHookupNotification getHookupNotification()
        {return _hookupNotification;}
    }
}
