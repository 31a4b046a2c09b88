using System;
using java.util;
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog
{
    /// <summary>
    /// Controller of the "CATJadOptions" view: builds the option panel named by the command's
    /// document (the view of that name, whose root is an OptionPanel) into OptionsFrame and inits it
    /// with the user's setting and the tables and notifications shared with this command. OK flushes
    /// each repository between the before- and after-submit notifications; Cancel cancels each one.
    /// </summary>
    public class CATJadOptions
    {
        public CATFrame _OptionsFrame;

        private CATOptionPanel    _panel;
        private Hashtable         _options = new Hashtable();
        private CATCallbackSource _source  = new CATCallbackSource();

        private static CATNotification _beforeSubmit = new CATNotification("BeforeSubmit");
        private static CATNotification _afterSubmit  = new CATNotification("AfterSubmit");

        public virtual void onDocumentChanged(CATDialog iDialog, CATNotification iNotification, Object iData)
        {
            if (_panel != null) _panel.requestDestruction();
            _panel = null;
            _options = new Hashtable();
            _source = new CATCallbackSource();
            // Without a document the frame stays empty.
            String page = CATDocumentManager.getDocument(iDialog);
            if (page == null || page.Length == 0) return;
            // Built under OptionsFrame, the panel does not replace the command again. A page whose
            // view cannot be read is reported by instanciate and leaves the frame empty.
            _panel = (CATOptionPanel)_OptionsFrame.instanciate(page);
            if (_panel != null)
                _panel.init(new CATSetting(iDialog.getSession().getEnv(), false), _options, new Hashtable(), new Hashtable(),
                            _source, _beforeSubmit, _afterSubmit);
        }

        public virtual void onOK(CATDialog iDialog, CATNotification iNotification, Object iData)
        {
            _source.sendNotification(_beforeSubmit);
            for (Enumeration e = _options.elements(); e.hasMoreElements(); )
                ((CATOptionRepository)e.nextElement()).flush(iDialog.getSession(), false);
            _source.sendNotification(_afterSubmit);
            CATDocumentManager.getDocumentManager(iDialog).unstack();
        }

        public virtual void onCancel(CATDialog iDialog, CATNotification iNotification, Object iData)
        {
            for (Enumeration e = _options.elements(); e.hasMoreElements(); )
                ((CATOptionRepository)e.nextElement()).cancel(iDialog.getSession(), false);
            CATDocumentManager.getDocumentManager(iDialog).unstack();
        }
    }
}
