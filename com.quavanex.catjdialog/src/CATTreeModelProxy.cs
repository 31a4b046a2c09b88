/*
 * Caches a CATTreeModel. Each node's label, icon, father and child flag are read from the wrapped
 * model on first request, and its children list on the first getChildren; after that they are
 * served from the cache. The root is fixed at construction. Nothing is ever invalidated, so later
 * changes in the wrapped model are not seen through the proxy.
 */
using System;
using System.ComponentModel;
using com.ms.vjsharp.lang;
namespace  com.quavanex.catjdialog
{
    using java.util;
    [Obsolete]
    public class CATTreeModelProxy : CATTreeModel
    {
	/// <summary>
	/// Per-node cache entries keyed by the wrapped model's node objects, so lookups rely on their
	/// equals and hash code.
	/// </summary>
	private Hashtable _nodes;
	private Object    _root ;
	private CATTreeModel _model ;

public  CATTreeModelProxy(CATTreeModel iModel)
	  {
		_nodes = new Hashtable();
		_model = iModel;
		_root = _model.getRoot();
	  }
public virtual Enumeration getChildren(Object iNode)
	  {
		Node node = getNode(iNode);
		// Null children marks a list not fetched yet; an empty Vector means fetched and empty.
		if (node._children == null)
		  {
			node._children = new Vector();
			Enumeration e = _model.getChildren(iNode);
			while (e.hasMoreElements()) node._children.addElement(e.nextElement());
		  }
		return node._children.elements();
	  }
public virtual Object getFather(Object iNode)
	  {
		return getNode(iNode)._father;
	  }
public virtual String getIcon(Object iNode)
	  {
		return getNode(iNode)._icon;
	  }
public virtual String getLabel(Object iNode)
	  {
		return getNode(iNode)._label;
	  }

	private  Node getNode(Object iObject)
	  {
		Node node = (Node)_nodes.get(iObject);
		if (node == null)
		  {
			node = new Node(this);
			node._label = _model.getLabel(iObject);
			node._hasChildren = _model.hasChildren(iObject);
			// Children stay unloaded until getChildren needs them.
			node._children = null;
			node._icon = _model.getIcon(iObject);
			node._father = _model.getFather(iObject);
			_nodes.put(iObject,node);
		  }
		return node;
	  }

public virtual Object getRoot()
	  {
		return _root;
	  }
public virtual bool hasChildren(Object iNode)
	  {
		return getNode(iNode)._hasChildren;
	  }

public virtual Object MemberwiseClone()
{
	ObjectImpl.clone(this);
	return base.MemberwiseClone();
}

public override string ToString()
{return ObjectImpl.jloToString(this);}

	private class Node
	  {
		public bool        _hasChildren;
		public String      _label ;
		public String      _icon;
		public Vector      _children;
		public Object      _father ;
		
		public  Node(CATTreeModelProxy  iOwner)
		  {
			this._owner = iOwner;
		  }


		public virtual Object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		public override string ToString()
		{return ObjectImpl.jloToString(this);}

		[EditorBrowsable(EditorBrowsableState.Never)]
		private CATTreeModelProxy _owner;
    }
}
}
