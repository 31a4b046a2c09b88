// Stand-in for the host's user session: com.quavanex.catjsystem.CATSession (thread-current session, properties, request listeners).
using com.quavanex.catjsystem.catjsyenv;

namespace com.quavanex.catjsystem
{
    public class CATSession
    {
        [System.ThreadStatic] private static CATSession _current;

        private readonly CATEnvironment _env;
        private readonly java.util.Hashtable _properties = new java.util.Hashtable();
        private readonly java.util.Hashtable _volatileProperties = new java.util.Hashtable();
        private readonly java.util.Vector _listeners = new java.util.Vector();
        private readonly string _id = new CATUUID().ToString();
        private CATSecurityID _user;
        private string _locale = "en";
        private CATMessageCatalog _catalog;

        public CATSession(CATEnvironment iEnv) { _env = iEnv; }

        public static CATSession getCurrentSession() { return _current; }
        public static void setCurrentSession(CATSession iSession) { _current = iSession; }

        public virtual CATEnvironment getEnv() { return _env; }
        public virtual string getID() { return _id; }

        public virtual CATSecurityID getUser() { return _user; }
        public virtual void setUser(CATSecurityID iUser) { _user = iUser; }
        public virtual string getUserID() { return _user == null ? null : _user.getName(); }

        public virtual string getLocale() { return _locale; }
        public virtual void setLocale(string iLocale) { _locale = iLocale; _catalog = null; }

        public virtual CATMessageCatalog getMessageCatalog()
        {
            if (_catalog == null) _catalog = new CATMessageCatalog(_env.getValue("CATInstallPath", ""), _locale);
            return _catalog;
        }

        public virtual object getProperty(string iName) { return _properties.get(iName); }
        // A null value removes the property.
        public virtual void setProperty(string iName, object iValue) { if (iValue == null) _properties.remove(iName); else _properties.put(iName, iValue); }
        public virtual void removeProperty(string iName) { _properties.remove(iName); }

        public virtual object getVolatileProperty(string iName) { return _volatileProperties.get(iName); }
        public virtual void setVolatileProperty(string iName, object iValue) { if (iValue == null) _volatileProperties.remove(iName); else _volatileProperties.put(iName, iValue); }
        public virtual void removeVolatileProperty(string iName) { _volatileProperties.remove(iName); }
        public virtual java.util.Enumeration getVolatileProperties() { return _volatileProperties.keys(); }

        public virtual void addRequestListener(CATRequestListener iListener)
        {
            lock (_listeners) if (!_listeners.contains(iListener)) _listeners.addElement(iListener);
        }

        public virtual void removeRequestListener(CATRequestListener iListener)
        {
            lock (_listeners) _listeners.removeElement(iListener);
        }

        // Host: called at the start of each request.
        public virtual void beginRequest()
        {
            object[] listeners;
            lock (_listeners) { listeners = new object[_listeners.size()]; _listeners.copyInto(listeners); }
            foreach (CATRequestListener l in listeners) l.start(this);
        }

        // Host: called at the end of each request; the volatile properties do not outlive it.
        public virtual void endRequest()
        {
            object[] listeners;
            lock (_listeners) { listeners = new object[_listeners.size()]; _listeners.copyInto(listeners); }
            foreach (CATRequestListener l in listeners) l.stop(this);
            _volatileProperties.clear();
        }

        // Reports a programming error of a framework.
        public virtual void Assert(string iFramework, string iMessage, string iDetails)
        {
            System.Console.Error.WriteLine("Assert [" + iFramework + "] " + iMessage + ": " + iDetails);
        }
    }
}
