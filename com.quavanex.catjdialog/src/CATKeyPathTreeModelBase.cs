using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog
{
    /// <summary>
    /// Base class for Hierarchical and ordered CATPathElements key tree.
    /// </summary>
    public class CATKeyPathTreeModelBase : CATCallbackSource
    {
        /// <summary>
        /// Refreshes tree content.
        /// </summary>
        public virtual void refreshContent()
            {sendNotification(CATPrivate._refreshContent);}

		/// <summary>
		/// Refreshes a given node of the tree.
		/// </summary>
		/// <param name="iKeyPath">the identical path to the node.</param>
		public virtual void refreshKeyPath(string[] iKeyPath)
			{sendNotification(new CATNodeRefreshNotification(iKeyPath));}
    }
}
