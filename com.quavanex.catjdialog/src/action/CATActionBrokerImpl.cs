/*
 * Registers action providers under their dialog's path and exposes every provider's actions as IDs
 * of the form "dialogPath.actionID". Lookups and firing split an ID at its first '.' to find the
 * provider in the path map. The provider list is used only to tell whether anything was ever
 * registered. Both collections are created on the first registration.
 */
using java.lang;
using java.util;
using com.ms.vjsharp;
using com.quavanex.catjdialog;

namespace com.quavanex.catjdialog.action
{
	/**********************************************************************/
	/* Action Broker                                                      */
	/**********************************************************************/

	public class CATActionBrokerImpl  : CATIActionBroker
	{
		// List of the CATIActionProvider
		private Vector _actionProviders;
		
		// Hashtable // Name of the Dialog->CATIActionProvider 
		private Hashtable _providersID;
		
		// to register an action  provider
		public virtual void addActionProvider(CATDialog iDialog, CATIActionProvider iProvider)
		{
			// A null provider is ignored. Registering a second provider under the same dialog path
			// replaces the first in the map, but both stay in the list.
			if (iProvider == null) return;
		
			if (_actionProviders == null)
				_actionProviders = new Vector();
			
			if (_providersID == null)
				_providersID = new Hashtable();

			_actionProviders.addElement(iProvider);

			_providersID.put(iDialog.getPath(), iProvider);
			
		}

		public virtual void removeActionProvider(CATDialog iDialog, CATIActionProvider iProvider)	
		{
			if (iProvider == null) return;			

			if (_actionProviders == null)
				return;
		
			// Removal from the map is by dialog path alone, whichever provider is currently stored
			// there.
			_actionProviders.removeElement(iProvider);

			if (_providersID == null) return;
			
			_providersID.remove(iDialog.getPath());			
			
		}

		public virtual string [] getSupportedTypes()
		{
			// No supported types are ever reported.
			return null;
		}

		public virtual string[] getActionIDs(string iType)
		{
			if (_actionProviders == null)
				return null;
			
			Vector prefixedIDs = new Vector();
			// Iterates the path map, so each path contributes its current provider once. For path
			// "Main.Tree" with IDs {"open","close"}, the result holds "Main.Tree.open" and
			// "Main.Tree.close".
			for (Enumeration e = _providersID.keys(); e.hasMoreElements(); )
				{
					string dialogPath = (string) e.nextElement();
					CATIActionProvider provider = (CATIActionProvider) _providersID.get(dialogPath);
				string[] ids=provider.getActionIDs(iType);
					for (int i=0; i < ids.Length;i++)
						prefixedIDs.addElement(new StringBuffer().append(dialogPath).append(".").append(ids[i]).ToString());
			}
			
			string[] res=new string[prefixedIDs.size()];
			prefixedIDs.copyInto(res);
			return res;
		}
		
		public virtual CATActionDesc getActionInfo(string iType, string iActionID)
		{
			// The ID is split at its first '.': "Frame.save.all" gives dialog path "Frame" and
			// action "save.all".
			string dialogPath = iActionID.Substring(0, iActionID.IndexOf('.'));
			string actionID = iActionID.Substring(iActionID.IndexOf('.') + 1);

			if (_providersID == null) return null;
			CATIActionProvider provider = (CATIActionProvider)_providersID.get(dialogPath);
			if (provider == null) return null;
			return provider.getActionInfo(iType, actionID);
		}
		
		public virtual bool fireAction(string iType, string iActionID, object iData)
		{
			// A single ID is wrapped in a one-element array.
			return fireActions(iType, new string[]{iActionID}, iData);
		}
		
		
		private bool fireActions(string iType, string[] iActionIDs, object iData)
		{
			if (_actionProviders == null) return false;

			// IDs are fired in order, so actions before an unknown path have already run when
			// false is returned.
			for (int i=0;i < iActionIDs.Length; i++)
			{
				string dialogPath = iActionIDs[i].Substring(0, iActionIDs[i].IndexOf('.'));
				string actionID = iActionIDs[i].Substring(iActionIDs[i].IndexOf('.') + 1);
				CATIActionProvider provider =
					(CATIActionProvider)_providersID.get(dialogPath);

				// Each ID is sent to the provider registered for its dialog path; an ID without one
				// gives false.
				if (provider == null) return false;
				// The provider's own return value is not checked.
				provider.fireAction(iType, actionID, iData);
			}
			return true;
		}

		public CATActionBrokerImpl()
		{
			_actionProviders=null;
			
			_providersID=null;			
		}
	}
}
