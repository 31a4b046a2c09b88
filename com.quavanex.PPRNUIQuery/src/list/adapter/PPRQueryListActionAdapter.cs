/*
 * Offers actions for a selection of query list entries: getActionsOn returns a set holding a
 * Remove action only when every selected UID is a QueryAdapter UID of type QUERYFindIn. Labels
 * come from the session's message catalog under "PPRQueryList", falling back to built-in English
 * text when the session, the catalog or the key is missing. The trace monitor is shared with the
 * matching action controller.
 */
namespace com.quavanex.PPRNUIQuery.list.adapter
{
   using com.quavanex.catjsystem.catjsymonitor;
   using com.quavanex.PPRNBregistry.action.interfaces;
   using com.quavanex.catjsystem;
   using com.quavanex.PPRNBbase.uid;
   using com.quavanex.PPRNBregistry.action.defaultkit;
   public class PPRQueryListActionAdapter  : com.quavanex.PPRNBregistry.action.interfaces.ActionAdapterSessionIF
   {
      /// <summary>
      /// Shared with PPRQueryListActionController, which traces removal errors through it.
      /// </summary>
      public static readonly com.quavanex.catjsystem.catjsymonitor.CATIMonitor _trace = com.quavanex.PPRNBbase.exception.CATPPRError.PPRComponentIdNPM.createMonitor();
      
      public virtual com.quavanex.PPRNBregistry.action.defaultkit.ActionRepSet getActionsOn(com.quavanex.catjsystem.CATSession iSession, com.quavanex.PPRNBbase.uid.PortalUID[] uids)
      {
         com.quavanex.PPRNBregistry.action.defaultkit.ActionRepSet actionRepSet = new com.quavanex.PPRNBregistry.action.defaultkit.ActionRepSet();
         if (_trace.isTracing(CATIMonitor.TextTracing))
            _trace.traceText("PPRQueryListActionAdapter getActionsOn");
         // A null or empty UID array yields an empty set.
         if (uids != null)
         {
            com.quavanex.PPRNBregistry.action.defaultkit.ActionRep removeFindIn = null;
            // Once any UID is not a FindIn query, the flag stays false and the action is dropped
            // for the rest of the loop; for example FindIn, other, FindIn gives no Remove action,
            // while FindIn, FindIn gives one.
            bool allFindInQuery = true;
            for (int i = 0;(i < uids.Length);i++)
            {
               // E0267822 BEGIN: Remove Remove action into Query List when Query contains 
               // at least one non FindIn specialization.
               if (((com.ms.vjsharp.lang.StringImpl.equals("QueryAdapter", uids[i].getAdapter())) && com.ms.vjsharp.lang.StringImpl.equals("QUERYFindIn", uids[i].getType())))
               {
                  // The action is created at most once, on the first FindIn UID while every UID
                  // seen so far is FindIn.
                  if ((removeFindIn == null))
                  {
                     if (allFindInQuery)
                        removeFindIn = this.getRemoveFindInQueryAction(iSession);
                  }
               }
               else
               {
                  allFindInQuery = false;
                  removeFindIn = null;
               }
               // E0267822 END
            }
            if ((removeFindIn != null))
               actionRepSet.addActionRep(removeFindIn);
         }
         return actionRepSet;
      }

      /**
      * Create an action editlist
      * @param iSession the current session
      * @return an action
      */
      private com.quavanex.PPRNBregistry.action.defaultkit.ActionRep getEditListToolbarAction(com.quavanex.catjsystem.CATSession iSession)
      {
         // A null session or catalog, or a missing key, leads to the default label.
         com.quavanex.catjsystem.CATMessageCatalog messageCatalog = ((iSession != null) ? iSession.getMessageCatalog() : null);
         System.String labelEditList = ((messageCatalog != null) ? messageCatalog.get("PPRQueryList", "TableQueryDef.EditList") : null);
         if ((labelEditList == null))
            labelEditList = "EditList";
         com.quavanex.PPRNBregistry.action.defaultkit.ActionRep actions = new com.quavanex.PPRNBregistry.action.defaultkit.ActionRep("PPRQueryListEdit", labelEditList, "", "", true);
         // Toolbar-only action, left out of the context menu.
         actions.setInCtxMenu(false);
         actions.setInToolBar(true);
         return actions;
      }
      
      /**
      * Create an action reload
      * @param iSession the current session
      * @return an action
      */
      private com.quavanex.PPRNBregistry.action.defaultkit.ActionRep getReloadToolbarAction(com.quavanex.catjsystem.CATSession iSession)
      {
         com.quavanex.catjsystem.CATMessageCatalog messageCatalog = ((iSession != null) ? iSession.getMessageCatalog() : null);
         System.String labelReload = ((messageCatalog != null) ? messageCatalog.get("PPRQueryList", "TableQueryDef.Reload") : null);
         if ((labelReload == null))
            labelReload = "Reload";
         com.quavanex.PPRNBregistry.action.defaultkit.ActionRep actions = new com.quavanex.PPRNBregistry.action.defaultkit.ActionRep("PPRQueryListReload", labelReload, "", "", true);
         actions.setInCtxMenu(false);
         actions.setInToolBar(true);
         return actions;
      }
      
      private com.quavanex.PPRNBregistry.action.defaultkit.ActionRep getRemoveFindInQueryAction(com.quavanex.catjsystem.CATSession iSession)
      {
         com.quavanex.catjsystem.CATMessageCatalog messageCatalog = ((iSession != null) ? iSession.getMessageCatalog() : null);
         System.String label = ((messageCatalog != null) ? messageCatalog.get("PPRQueryList", "TableQueryDef.Remove") : null);
         if ((label == null))
            label = "Remove";
         // "PPRQueryListRemove" is the action ID that PPRQueryListActionController matches to
         // build the confirmation dialog.
         return new com.quavanex.PPRNBregistry.action.defaultkit.ActionRep("PPRQueryListRemove", label, "", "Remove", true);
      }
   }
}
