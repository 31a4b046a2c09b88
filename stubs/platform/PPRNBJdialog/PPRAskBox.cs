// Stand-in for the platform's confirmation box: com.quavanex.PPRNBJdialog.PPRAskBox (controller of the view PPRAskBox, stacked with "Name=value/..." encoded properties: shows message MsgId of catalog Component with P1, tells the answer to a new UserAnswer class given the properties).
using com.quavanex.catjdialog;

namespace com.quavanex.PPRNBJdialog
{
    public class PPRAskBox
    {
        public CATLabel _Message;
        private java.util.Hashtable _inputs = new java.util.Hashtable();

        public virtual void onDocumentChanged(CATDialog iDialog, CATNotification iNotification, object iData)
        {
            string document = CATDocumentManager.getDocument(_Message);
            if (document == null) return;
            _inputs = new java.util.Hashtable();
            foreach (string p in document.Split('/'))
                if (p.IndexOf('=') > 0) _inputs.put(p.Substring(0, p.IndexOf('=')), System.Uri.UnescapeDataString(p.Substring(p.IndexOf('=') + 1)));
            string text = _Message.getSession().getMessageCatalog().get((string)_inputs.get("Component"), (string)_inputs.get("MsgId"));
            _Message.setTitle(java.text.MessageFormat.format(text ?? (string)_inputs.get("MsgId"), new object[] { _inputs.get("P1") }));
        }

        public virtual void onYes(CATDialog iDialog, CATNotification iNotification, object iData) { answer(iDialog, true); }
        public virtual void onNo(CATDialog iDialog, CATNotification iNotification, object iData) { answer(iDialog, false); }

        private void answer(CATDialog iDialog, bool iYes)
        {
            PPRAskBoxUserAnswer answer = (PPRAskBoxUserAnswer)java.lang.Class.forName((string)_inputs.get("UserAnswer")).newInstance();
            answer.setInputs(_inputs);
            answer.userAnswered(iDialog, iYes);
            CATDocumentManager.getDocumentManager(iDialog).unstack();
        }
    }
}
