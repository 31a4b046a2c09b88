namespace com.quavanex.catjdialog
{
using System;

public class CATTreeExpandNotification : com.quavanex.catjdialog.CATNotification
{
    private Object _o;
    public CATTreeExpandNotification(String description) : 
            base(description)
    {}
    [Obsolete]
    public virtual Object getNode()
    {
        return _o;
    }
    /// <summary>
    /// The value may be a single key or a key path; getKey and getKeyPath each cast, so only the
    /// matching getter works.
    /// </summary>
    public virtual void set(Object o)
    {
        _o = o;
    }
    public virtual String getKey()
    {
        return ((String) _o);
    }
    public virtual String[] getKeyPath()
    {
        return (String[]) _o;
    }
} /* com.quavanex.catjdialog.CATTreeExpandNotification */
}
