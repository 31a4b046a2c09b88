namespace com.quavanex.catjdialog
{
    /// <summary>
    /// Presents a key tree model as a key-path model: only the last key of a path is used.
    /// </summary>
    public class CATKeyTreeModelWrapper : CATKeyPathTreeModel
    {
	private CATKeyTreeModel _model;

	public CATKeyTreeModelWrapper(CATKeyTreeModel iModel)
	  {
		_model = iModel;
	  }

	public virtual CATKeyTreeModel getKeyTreeModel()
	  {
		return _model;
	  }

	public virtual bool hasMenu()
	  {
		return _model is CATIMenuProvider && ((CATIMenuProvider)_model).hasMenu();
	  }

	public virtual CATMenuModel getMenu(string iKey)
	  {
		return (_model is CATIMenuProvider) ? ((CATIMenuProvider)_model).getMenu(iKey) : null;
	  }

	public virtual string getRootKey(CATDialog iDialog)
	  {
		return _model.getRootKey(iDialog);
	  }

	public virtual CATTreeNodeInfo getNodeInfo(CATDialog iDialog, string[] iKeyPath, bool iGetChildren)
	  {
		return _model.getNodeInfo(iDialog, iKeyPath[iKeyPath.Length - 1], iGetChildren);
	  }
    }
}
