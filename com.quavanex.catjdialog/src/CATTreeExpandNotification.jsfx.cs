/*
 * Tree expand notification that stores one context object through set; getKey and getKeyPath cast
 * it to a string or a string array, and before set every getter returns null.
 */
namespace com.quavanex.catjdialog
{
using System;

public class CATTreeExpandNotification : com.quavanex.catjdialog.CATNotification
{
    private Object _context;
    public CATTreeExpandNotification(String description) : 
            base(description)
    {}
    [Obsolete]
    public virtual Object getNode()
    {
        return _context;
    }
    public virtual void set(Object iContext)
    {
        _context = iContext;
    }
    public virtual String getKey()
    {
        return ((String) _context);
    }
    public virtual String[] getKeyPath()
    {
        return (String[]) _context;
    }
} /* com.quavanex.catjdialog.CATTreeExpandNotification */
}
