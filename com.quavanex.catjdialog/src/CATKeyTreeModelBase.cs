using System;
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog
{
    /// <summary>
    /// Base class for Hierarchical and unordered key tree.
    /// </summary>
    public class CATKeyTreeModelBase : CATCallbackSource
    {
        /// <summary>
        /// Refreshes tree content.
        /// </summary>
        public virtual void refreshContent()
            {sendNotification(CATPrivate._refreshContent);}

		/// <summary>
		/// Refreshes a given node of the tree.
		/// </summary>
		/// <param name="iKey">The node keeper unique Id.</param>
		public virtual void refreshNode(String iKey)
			{sendNotification(new CATNodeRefreshNotification(iKey));}
    }
}
