/*
 * Presents a CATTreeModel, whose nodes are objects, through the key-path interface by giving each
 * node a string key. Keys are the decimal value of a counter, assigned the first time node2Key
 * sees a node. They are kept in two maps, one for each direction, and none is removed or reused.
 * Key lookups therefore only work for nodes already handed out, such as the root from getRootKey
 * or the children listed by getNodeInfo.
 */
using System;
using com.ms.vjsharp.lang;
using static com.ms.vjsharp.lang.StringImpl;
namespace  com.quavanex.catjdialog
{
    using java.util;
    public class CATTreeModelWrapper : CATKeyPathTreeModel
    {
	private CATTreeModel _model;
	private Hashtable _key2Node;
	private Hashtable _node2Key;
	private int _counter;
	private String _rootKey;

	private static Object _NULL;

public  CATTreeModelWrapper(CATTreeModel iModel)
	  {
		_key2Node = new Hashtable();
		_node2Key = new Hashtable();
		_counter = 0;
		_model = iModel;
		// Lets a CATTreeModelBase map nodes to keys for its refreshNode notifications.
		if (_model is CATTreeModelBase)
			((CATTreeModelBase)_model)._wrapper = this;
	  }


public virtual bool hasMenu()
	  {
		if (!(_model is CATTreeModelCtxMenuEx))
		  return false;
		return true;
	  }
public virtual CATMenuModel getMenu(Object iNode)
	  {
		if (!(_model is CATTreeModelCtxMenuEx))
		  return null;
		return ((CATTreeModelCtxMenuEx)_model).getContextualMenu(iNode);
	  }
public virtual Object key2Node(String iKey)
	  {
		return _key2Node.get(iKey);
	  }

public virtual String node2Key(Object iNode)
	  {
		// A null node gets no key, which getUniquePathToKey uses to detect the top of the tree.
		if (iNode == null) return null;
		String key = (String)_node2Key.get(iNode);
		if (key == null)
		  {
			lock(this)
			  {
				// Example: the first node seen gets "0", the next "1", and so on.
				key = valueOf(_counter);
				_counter++;
			  }
			_node2Key.put(iNode,key);
			_key2Node.put(key,iNode);
		  }
		return key ;
	  }
public virtual CATTreeModel getTreeModel()
	  {
		return _model;
	  }

public virtual String getRootKey(CATDialog iDialog)
	  {
		// Computed once; a later change of the model's root is not reflected.
		if (_rootKey == null) _rootKey = node2Key(_model.getRoot());
		return _rootKey;
	  }
public virtual CATTreeNodeInfo getNodeInfo(CATDialog iDialog, String[] iKeyPath, bool iGetChildren)
	  {
		// Only the last key of the path is used; an unknown key gives a null node, which is passed
		// on to the model.
		Object 		  node  = key2Node(iKeyPath[iKeyPath.Length - 1]);
		CATTreeNodeInfo info = new CATTreeNodeInfo(_model.hasChildren(node));
		info.setLabel(_model.getLabel(node));
		info.setIcon(_model.getIcon(node));
		if (info.isExpandable())
		  {
			if (iGetChildren)
			  {
				Enumeration enumeration = _model.getChildren(node);
				Vector      children = new Vector();
				while (enumeration.hasMoreElements()) children.addElement(node2Key(enumeration.nextElement()));
				String[] array = new string[children.size()];
				children.copyInto(array);
				info.setChildrenKeys(array);
			  }
		  }
		return info;
	  }

public virtual Object MemberwiseClone()
{
	ObjectImpl.clone(this);
	return base.MemberwiseClone();
}

public override string ToString()
{return ObjectImpl.jloToString(this);}

}
}
