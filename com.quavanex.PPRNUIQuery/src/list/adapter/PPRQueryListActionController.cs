/*
 * Turns the Remove action of the query list into a confirmation dialog; getActionController
 * answers only "PPRQueryListRemove" with a non-null UID array and returns null for everything
 * else. The dialog controller is built from the first selected UID only, with properties naming
 * the query, the answer handler class, the component and the message.
 */
namespace com.quavanex.PPRNUIQuery.list.adapter
{
   using com.quavanex.PPRNBregistry.action.interfaces;
   using com.quavanex.catjsystem;
   using com.quavanex.PPRNBbase.uid;
   using com.quavanex.PPRNBregistry.action.defaultkit;
   using com.quavanex.PPRNBregistry.services.query;
   using com.quavanex.PPRNBbase.utils;
   using com.quavanex.PPRNBbase.exception;
   public class PPRQueryListActionController  : com.quavanex.PPRNBregistry.action.interfaces.ActionControllerSessionIF
   {
      public virtual com.quavanex.PPRNBregistry.action.interfaces.ActionCtrlIF getActionController(com.quavanex.catjsystem.CATSession iSession, System.String isourceID, System.String actionID, com.quavanex.PPRNBbase.uid.PortalUID[] uids)
      {
         com.quavanex.PPRNBregistry.action.interfaces.ActionCtrlIF ctrl = null;
         // Other action IDs and a null UID array give a null controller.
         if ((com.ms.vjsharp.lang.StringImpl.equals("PPRQueryListRemove", actionID) && (uids != null)))
            ctrl = this.removeFindInQuery(uids);
         return ctrl;
      }

      private com.quavanex.PPRNBregistry.action.interfaces.ActionCtrlIF removeFindInQuery(com.quavanex.PPRNBbase.uid.PortalUID[] portalUids)
      {
         com.quavanex.PPRNBregistry.action.interfaces.ActionCtrlIF ctrl = null;
         // Only the first UID is used even when several are selected; an empty array gives null.
         com.quavanex.PPRNBbase.uid.PortalUID portalUid = ((portalUids.Length > 0) ? portalUids[0] : null);
         if ((portalUid != null))
         {
            try
            {
               com.quavanex.PPRNBregistry.services.query.PPRSettingQuery settingQuery = PPRSettingQuery.getSettingQuery(portalUid);
               System.String portalUidS = portalUid.toStringWithoutParameters();
               // The query ID and the query tag are encoded before being placed in the
               // slash-separated property string.
               java.lang.StringBuffer propList = new java.lang.StringBuffer(("QueryId=" + com.quavanex.PPRNBbase.utils.EncodeDecodeString.encode(portalUidS)));
               propList.append("/UserAnswer=com.quavanex.PPRNUIQuery.list.PPRQueryListUserAnswer");
               propList.append("/Component=PPRQueryList");
               propList.append("/MsgId=Remove");
               propList.append(("/P1=" + com.quavanex.PPRNBbase.utils.EncodeDecodeString.encode(settingQuery.getTag())));
               System.String[] askBoxProps = new System.String[] {propList.ToString()
   };
               // The single property string is the only dialog argument.
               ctrl = new com.quavanex.PPRNBregistry.action.defaultkit.ActionCtrl("PPRAskBox", 2, 1, "JDialog", askBoxProps);
            }
            catch (CATPPRAccessError e)
            {
               // An access error while loading the setting query is only traced, and null is
               // returned so no dialog opens.
               PPRQueryListActionAdapter._trace.traceException("PPRQueryListActionController.removeFindIn", e);
            }
         }
         return ctrl;
      }
   }
}
