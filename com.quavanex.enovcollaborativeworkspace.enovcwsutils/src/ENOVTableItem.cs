/*
 * Keeps one shared item per name in a static table, each with an on/off flag, and lets callers
 * turn a list of names into the IDs or positions of the items switched on. getObject creates
 * unknown names as inactive items, so lookups also register every name they see.
 */
using java.util;

namespace com.quavanex.enovcollaborativeworkspace.enovcwsutils
{
public class ENOVTableItem
{

    private string _name;
    private bool _activated;

    public static ENOVTableItem getObject(string iName)
    {
	ENOVTableItem item = (ENOVTableItem)_objects.get(iName);
	if (item == null)
	{
	    item = new ENOVTableItem(iName);
	    _objects.put(iName, item);
	}
       	return item;
    }

    public virtual void activate(bool iFlag)
    {
	_activated = iFlag;
    }

    public virtual bool isActivated()
    {
	return _activated;
    }

    public static Vector getSelectedId(Vector AllObjects, Vector AllObjectsID)
    {
	Vector SelectedObjects = new Vector();
	for(int i=0; i<AllObjects.size(); i++)
	{
	    // IDs are matched by position, so AllObjectsID needs an entry at each index of AllObjects.
	    ENOVTableItem item = ENOVTableItem.getObject((string)AllObjects.elementAt(i));
	    if (item.isActivated())
		SelectedObjects.addElement(AllObjectsID.elementAt(i));
	}
	return SelectedObjects;
    }

    public static Vector getSelectedIndexes(Vector AllObjects)
    {
	Vector selectedIndexes = new Vector();
	for(int i=0; i<AllObjects.size(); i++)
	{
	    ENOVTableItem item = ENOVTableItem.getObject((string)AllObjects.elementAt(i));

	    // For names [a, b, c] with only b active, the result is [1].
	    if (item.isActivated())
		selectedIndexes.addElement(new java.lang.Integer(i));
	}
	return selectedIndexes;
    }



    private ENOVTableItem(string iName)
    {
	_name = iName;
	_activated = false;
    }

    private static Hashtable _objects = new Hashtable();
}
}
