// Stand-in for the host's application error: com.quavanex.catjsystem.CATError (component, message id from a catalog, parameters /p1.., father error).
namespace com.quavanex.catjsystem
{
    public class CATError : java.lang.Exception
    {
        private readonly string _component;
        private readonly string _msgId;
        private readonly java.lang.Throwable _father;
        private readonly java.util.Hashtable _parameters = new java.util.Hashtable();

        public CATError(string iComponent, string iMsgId) : this(null, iComponent, iMsgId) { }

        public CATError(java.lang.Throwable iFather, string iComponent, string iMsgId) : base(iComponent + " - " + iMsgId)
        {
            _father = iFather;
            _component = iComponent;
            _msgId = iMsgId;
        }

        public virtual string getComponent() { return _component; }
        public virtual string getMsgId() { return _msgId; }
        public virtual java.lang.Throwable getFatherError() { return _father; }

        // Value of the placeholder /p<n> of the message.
        public virtual void setParameter(int iIndex, string iValue)
        {
            if (iValue == null) _parameters.remove(iIndex); else _parameters.put(iIndex, iValue);
        }

        // Text of the message id in the component's catalog (the id itself when absent), placeholders replaced.
        public virtual string getNLSMessage(CATSession iSession)
        {
            string text = iSession == null ? null : iSession.getMessageCatalog().get(_component, _msgId);
            if (text == null) text = _msgId;
            int max = 0;
            for (java.util.Enumeration e = _parameters.keys(); e.hasMoreElements();) max = System.Math.Max(max, (int)e.nextElement());
            for (int i = max; i > 0; i--)
            {
                string v = (string)_parameters.get(i);
                if (v != null) text = text.Replace("/p" + i, v);
            }
            return text;
        }

        public virtual void log(int iSeverity)
        {
            System.Console.Error.WriteLine("CATError [severity " + iSeverity + "] " + getNLSMessage(CATSession.getCurrentSession())
                + " (" + _component + " - " + _msgId + ")" + (_father != null ? " caused by " + _father : ""));
        }
    }
}
