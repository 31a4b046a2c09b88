/*
 * Lets a tree model request refreshes; refreshNode needs _wrapper, which CATTreeModelWrapper's
 * constructor sets, to turn the node into its key.
 */
using System;
namespace  com.quavanex.catjdialog
{
    [Obsolete]
    public class CATTreeModelBase : CATCallbackSource
    {
	public CATTreeModelWrapper _wrapper;

	public virtual void refreshContent()
	  {
		sendNotification(CATPrivate._refreshContent);
	  }

	public virtual void refreshNode(Object iNode)
	  {
		sendNotification (new CATNodeRefreshNotification(_wrapper.node2Key(iNode)));
	  }

    }
}
