/*
 * Menu notification whose context is either one key string or a key path array; getKey returns the
 * string itself or the path's last element, such as "leaf" from {"root","leaf"}.
 */
namespace com.quavanex.catjdialog
{
using System;

public class CATTreeCommandNotification : com.quavanex.catjdialog.CATMenuNotification
{
    public CATTreeCommandNotification(String description) : 
            base(description)
    {}
    [Obsolete]
    public virtual Object getNode()
    {
        return getContext();
    }
    public virtual String getKey()
    {
        if (getContext() is String[])
            return ((String[]) getContext())[((String[]) getContext()).Length-1];
        return ((String) getContext());
    }
    public virtual String[] getKeyPath()
    {
        return (String[]) getContext();
    }
} /* com.quavanex.catjdialog.CATTreeCommandNotification */
}
