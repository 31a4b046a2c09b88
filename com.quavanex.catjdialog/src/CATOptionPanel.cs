/*
 * Holds one options page: its title, the settings object and a table of named option repositories,
 * plus the wiring that lets listeners subscribe to before-submit and after-submit notifications.
 * The constructor prepares empty registration tables, and init later supplies the real ones
 * together with the settings, the callback source and both submit notifications, then sends Init.
 * Registration, unregistration and repository calls rely on what init stores, so init must run
 * first. Only the title takes part in saveState and restoreState.
 */
using System;
using java.util;
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog
{
    public class CATOptionPanel : CATDialog, CATITitleDialog
    {
        //======================================
        //	     Private     DATA
        //======================================
        private String           _title;
		private CATSetting       _setting;
		/// <summary>
		/// Name-to-repository table; stays null until init hands one in.
		/// </summary>
		private Hashtable        _CAToptList;
		/// <summary>
		/// Maps a registration ID to the before-submit notification; after init this is the
		/// caller's own table, not a copy.
		/// </summary>
		private Hashtable        _listIdBefore;
		private Hashtable        _listIdAfter;
        private bool             _displayed;

		private static CATNotification    _init = new CATNotification("Init");
		private static CATNotification    _flush = new CATNotification("Flush");
		
        private CATCallbackSource _source;
        private CATNotification   _beforeSubmit;
        private CATNotification   _afterSubmit;
        
        //======================================
        //	     Constructor
        //======================================
        public CATOptionPanel(CATDialog iParent, String iName) : base(iParent, iName)
            { 
                _displayed = true;
                // Only panels whose parent is not named OptionsFrame make the document manager
                // call; a null manager means nothing happens.
                if (!("OptionsFrame".Equals(iParent.getName())))
                {
                    CATDocumentManager dm = CATDocumentManager.getDocumentManager(iParent);
                    if (dm != null) 
                    { 
                        dm.stackReplace("CATJadOptions", iName); 
                    }
                }
                _listIdBefore = new Hashtable();
                _listIdAfter  = new Hashtable();      
            }

        //======================================
        //	     Methods 
        //======================================

		/// <summary>
		/// Gets the settings object that groups a list of repositories.
		/// </summary>
		/// <returns>The settings object that groups a list of repositories.</returns>
		public virtual CATSetting getSetting()
            {return _setting;}

		/// <summary>
		/// Gets the notification to initialize the option panel when the settings object is updated.
		/// </summary>
		/// <returns>The notification.
		/// <dl>
		///   <dt>Possible Value</dt>
		///   <dd>"Initialize"</dd>
		/// </dl>
		/// </returns>
		public virtual CATNotification getInitializeNotification()
		{return _init;}

		/// <summary>
		/// Gets the notification that will be used to flush the configuration object backend.
		/// This can be used by the configuration object to flush internal stuff before
		/// the flush.
		/// </summary>
		/// <returns>The notification.
		/// <dl>
		///   <dt>Possible Value</dt>
		///   <dd>"FlushChanges"</dd>
		/// </dl>
		/// </returns>
		public virtual CATNotification getFlushChangesNotification()
		{return _flush;}

        /// <summary>
        /// Registers one listener under an ID: a second call with an ID already present does
        /// nothing, even with another listener or method. Needs init first, since _source and
        /// _beforeSubmit come from it.
        /// </summary>
        public virtual void registerToBeforeSubmit(String iRegistrationID, System.Object iListener, String iMethod, System.Object iData)
        {
            if (_listIdBefore.get(iRegistrationID) == null)
            {
                // The ID is recorded before the callback is added, and the stored value is the
                // shared before-submit notification.
                setListenerToBeforeSubmit(iRegistrationID, _beforeSubmit);
                _source.addCallback(_beforeSubmit, iListener, iMethod, iData);
            }
        }

        public virtual void registerToAfterSubmit(String iRegistrationID, System.Object iListener, String iMethod, System.Object iData)
        {
            if (_listIdAfter.get(iRegistrationID) == null)
            {
                setListenerToAfterSubmit(iRegistrationID, _afterSubmit);
                _source.addCallback(_afterSubmit, iListener, iMethod, iData);
            }
        }

        /// <summary>
        /// removeCallback receives the listener, method and data passed here, not the ones given at
        /// registration, which the ID table does not keep.
        /// </summary>
        public virtual void unRegisterToBeforeSubmit(String iRegistrationID, System.Object iListener, String iMethod, System.Object iData)
        {
            if (_listIdBefore.get(iRegistrationID) != null)
            {
                removeListenerToBeforeSubmit(iRegistrationID);
                _source.removeCallback(_beforeSubmit, iListener, iMethod, iData);
            }
        }

        public virtual void unRegisterToAfterSubmit(String iRegistrationID, System.Object iListener, String iMethod, System.Object iData)
        {
            if (_listIdAfter.get(iRegistrationID) != null)
            {
                removeListenerToAfterSubmit(iRegistrationID);
                _source.removeCallback(_afterSubmit, iListener, iMethod, iData);
            }
        }

        /// <summary>
        /// Get the option panel title.
        /// </summary>
        public virtual String getTitle()
        {
            // With no title set, or after setTitle(null), the NLS Title entry is read on each
            // call, defaulting to the panel name.
            if (_title==null)
		        return getNLS("Title", getName());
            else return _title; 
        }

        /// <summary>
        /// Change the option panel title.
        /// </summary>
        public virtual void setTitle(String iTitle)
            {_title = iTitle;}

    	/// <summary>
    	/// Gets the configuration Dialog.
    	/// </summary>
    	/// <returns>The configuration Dialog component.</returns>
        public virtual CATDialog getContent()
        {
            // The loop body returns at once, so only the first child is ever looked at; no
            // children or a null enumeration gives null.
            Enumeration children = getChildren();
            while (children != null && children.hasMoreElements())
            {
                return (CATDialog)children.nextElement();
            }
            return null;
        }

        public virtual void setOptionRepository(String iName, CATOptionRepository iRepository)
        {
            // Put into the table received in init; before init the table is null.
            _CAToptList.put(iName, iRepository);
        }

        public virtual CATOptionRepository getOptionRepository(String iName)
            {return (CATOptionRepository)_CAToptList.get(iName);}

        /// <summary>
        /// Wires the panel once: a non-null setting already stored makes later calls return without
        /// change, while a call with a null setting leaves the panel open to another init.
        /// </summary>
        public virtual void init(CATSetting iSetting,
                                 Hashtable iCAToptList, Hashtable iListIDBefore, Hashtable iListIDAfter,
                                 CATCallbackSource iSource, 
                                 CATNotification iBeforeSubmit, 
                                 CATNotification iAfterSubmit)
        {
            if (_setting != null)
                return;
            _setting      = iSetting;
            _source       = iSource;
            _beforeSubmit = iBeforeSubmit;
            _afterSubmit  = iAfterSubmit;

            // The tables are kept as passed, so registrations made through this panel are seen
            // through the caller's references too.
            _listIdBefore = iListIDBefore;
            _listIdAfter  = iListIDAfter;
            _CAToptList   = iCAToptList;
            _displayed    = true;
            sendNotification(_init);
        }

        private void setListenerToBeforeSubmit(String id, CATNotification notif)
            {_listIdBefore.put(id, notif);}

        private void removeListenerToBeforeSubmit(String id)
            {_listIdBefore.remove(id);}

        private void setListenerToAfterSubmit(String id, CATNotification notif)
            {_listIdAfter.put(id, notif);}

        private void removeListenerToAfterSubmit(String id)
            {_listIdAfter.remove(id);}

        public override System.Object saveState()
            {return _title;}

        public override void restoreState(System.Object iState)
        {
            // Any state that is not a string, including null, leaves the title unchanged.
            if(iState is String)
                _title = (String)iState;
        }

    }
}
