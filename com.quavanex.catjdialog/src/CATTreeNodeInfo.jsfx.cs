/*
 * Holds the display data for one tree node: expandability fixed at construction, plus a label, an
 * icon and optional child keys. The constructors chain, so each one adds a single field to the
 * previous one.
 */
namespace com.quavanex.catjdialog
{
using System;

public class CATTreeNodeInfo
{
    /// <summary>
    /// Every constructor reaches the one-argument constructor, which overwrites this default.
    /// </summary>
    private bool _isExpandable = true;
    private String _label;
    private String _icon;
    private String[] _children = null;
    public CATTreeNodeInfo(bool iIsExpandable)
    {
        _isExpandable = iIsExpandable;
    }
    public CATTreeNodeInfo(bool iIsExpandable, String iLabel) : 
            this(iIsExpandable)
    {
        _label = iLabel;
    }
    public CATTreeNodeInfo(bool iIsExpandable, String iLabel, String iIcon) : 
            this(iIsExpandable, iLabel)
    {
        _icon = iIcon;
    }
    public virtual void setLabel(String iLabel)
    {
        _label = iLabel;
    }
    public virtual void setIcon(String iIcon)
    {
        _icon = iIcon;
    }
    public virtual void setChildrenKeys(String[] iKeys)
    {
        // Stores the caller's array reference without copying it, so later changes to that array
        // show through getChildrenKeys.
        _children = iKeys;
    }
    public virtual String getLabel()
    {
        return _label;
    }
    public virtual String getIcon()
    {
        return _icon;
    }
    public virtual bool isExpandable()
    {
        return _isExpandable;
    }
    public virtual String[] getChildrenKeys()
    {
        return _children;
    }
} /* com.quavanex.catjdialog.CATTreeNodeInfo */
}
