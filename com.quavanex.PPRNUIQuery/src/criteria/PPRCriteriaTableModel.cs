/*
 * Backs a CATTable that lists the conditions of a PPRCriteria, one row per condition, with
 * attribute, operator and operand columns. Row keys are the conditions' positions as strings, so a
 * selection is turned back into an index with int.Parse and each removal clears the selection.
 * setCriteriaFor must run first, because it replaces the criteria and records the adapter,
 * environment and type. Those values name the attribute definition cached in the session, which
 * getCell uses for localized labels. A nested menu model supplies the Remove and RemoveAll
 * commands.
 */
using java.util;

using com.quavanex.catjdialog;
using com.quavanex.PPRNBbase.query;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBbase.attributes;
using com.quavanex.PPRNBbase.utils;
using com.quavanex.PPRNBbase.exception;

namespace com.quavanex.PPRNUIQuery.criteria
{
public class PPRCriteriaTableModel : CATKeyTableModel, CATKeyTableModelCtxMenuEx
{
  private CATTable                 _table = null;
  private PPRCriteria              _criteria = null;
  private string              _adapter = null;
  /// <summary>
  /// _selectedEnvironment and _selectedType, together with the table path, form the session key of
  /// the cached attribute definition.
  /// </summary>
  private string              _selectedEnvironment = null;  
  private string              _selectedType = null;

  // Context menu
  private InternalMenuModel   _menu = null;

  public PPRCriteriaTableModel(CATTable table)
  {
    _table = table;

    _menu   = new InternalMenuModel(this);

    _criteria = new PPRCriteria(2);
  }

  public virtual PPRCriteria getCriteria()
  {
    return _criteria;
  }


  public virtual void    setCriteriaFor(   
    string   adapter,
    string   selectedEnvironment,
    string   selectedType,
    PPRRestoreCriteria restoredCriteria  )
  {
    _adapter = adapter;
    _selectedEnvironment = selectedEnvironment;  
    _selectedType = selectedType;

    // A failed restore yields an empty criteria object rather than null, so the other methods use
    // _criteria without null checks.
    _criteria = restoredCriteria.isRestoreSuccessfull() ? restoredCriteria.getCriteria() : null;
    if( _criteria == null )
      _criteria = new PPRCriteria(2);

    PPRAttributesDefinitionIF attributesDefinition = restoredCriteria.getAttributesDefinition(_table.getSession(), _selectedEnvironment, _selectedType, "QUERY");
    if (attributesDefinition != null)
    {
      // Key example: table path P, environment E and type T give "P.AttrDef.E.T".
      // getAttributesDefinition builds the same string, so the two must stay identical.
      string    attrDefKey = _table.getPath()+".AttrDef."+_selectedEnvironment+"."+_selectedType;
      _table.getSession().setVolatileProperty(attrDefKey,attributesDefinition );
    }
  }

  /// <summary>
  /// Returns the definition cached in the session, and on a miss loads it through
  /// PPRRestoreCriteria with the stored adapter. A null result is not cached, so the load is tried
  /// again on each call until it succeeds.
  /// </summary>
  private PPRAttributesDefinitionIF getAttributesDefinition()
  {
    string    attrDefKey = _table.getPath()+".AttrDef."+_selectedEnvironment+"."+_selectedType;
    PPRAttributesDefinitionIF    attributesDefinition = (PPRAttributesDefinitionIF)_table.getSession().getVolatileProperty(attrDefKey);
    if (attributesDefinition == null)
    {
      attributesDefinition = PPRRestoreCriteria.getAttributesDefinition(_table.getSession(), _adapter, _selectedEnvironment, _selectedType, "QUERY");
      if (attributesDefinition != null)
        _table.getSession().setVolatileProperty(attrDefKey,attributesDefinition);
    }

    return attributesDefinition;
  }

  public virtual  void    addCondition(
    string     attribute,
    string     @operator,
    string     operand)
  {
    PPRCriteriaCondition    condition = new PPRCriteriaCondition(attribute,@operator,operand );

    _criteria.addCondition(condition);
  }

  /// <summary>
  /// Edits the selected condition in place; with no selection it does nothing.
  /// </summary>
  public virtual  void      updateCondition(
    string     attribute,
    string     @operator,
    string     operand)
  {
    int numCon = getNumSelectedCondition();
    if (numCon != -1)
    {
      PPRCriteriaCondition    condition = _criteria.getConditionAt(numCon);
      condition.setAttributeName(attribute);
      condition.setOperator(@operator);
      condition.setOperand(operand);
    }
  }

  public virtual PPRCriteriaCondition    getSelectedCondition()
  {
    PPRCriteriaCondition  condition = null;
    int numCon = getNumSelectedCondition();

    if (numCon != -1)
      condition = _criteria.getConditionAt(numCon);

    return condition;
  }

  // Remove the selected criteria
  public virtual void   removeSelectedCondition()
  {
    int numCon = getNumSelectedCondition();

    if (numCon != -1)
    {
      // Clearing the selection matters because keys are positions: after removing index 1, the old
      // key "1" would name the condition that followed it.
      _criteria.removeConditionAt(numCon);
      _table.setSelectedKeys(null);
    }
  }

  // Remove all criteria
  public virtual void   removeAllConditions()
  {
    _criteria.removeAllConditions();
    _table.setSelectedKeys(null);
  }

  // Internal method !

  // get the selected condition
  private int getNumSelectedCondition()
  {
    int selectedCondition = -1;
    string[]  selectedKeys = _table.getSelectedKeys();

    if (selectedKeys != null)
    {
      if (selectedKeys.Length > 0)
      {
        // When several rows are selected, only the first key counts. Keys come from getKeys, so
        // they parse as integers.
        selectedCondition = int.Parse(selectedKeys[0]);
      }
    }
    return selectedCondition;
  }

  // -------------------------------------------------------------
  // Table model methods
  // -------------------------------------------------------------

  // Cell value accessor
  public override string getCell(string iKey, int iColumn)
  {
    string        outString = null;    
    int           row =  int.Parse(iKey);

    int           attributeIndex = -1;
    PPRAttributesDefinitionIF     attributesDefinition=null;
    string        attributeName = _criteria.getConditionAttributeAt(row);

    // A CATPPRAccessError while loading the definition is logged and traced. attributeIndex then
    // stays -1, so every column falls back to raw values.
    try
    {
      attributesDefinition = getAttributesDefinition();
      attributeIndex = ( attributesDefinition != null ) ? PPRAttributes.getAttributeIndex(attributesDefinition, attributeName) : -1;
    }
    catch (CATPPRAccessError error)
    {
      java.lang.System.err.println("PPRCriteriaTableModel.getCell "+error.getMessage());
      PPRRestoreCriteria._trace.traceException( "PPRCriteriaTableModel.getCell", error );     
    }

    switch( iColumn ) 
    {
      // Column 0 shows the attribute's localized name, otherwise the stored attribute name.
      case 0:
        if (attributeIndex != -1)
        {
          PPRNLSStringIF    attrLabel = attributesDefinition.getAttributeName(attributeIndex);

          if( attrLabel != null )
            outString = attrLabel.getNLSName(_table.getSession());
        }

        if (outString == null)
          outString = attributeName;

        break;

      // Column 1 looks the operator up among the attribute's own operators to find its localized
      // name, otherwise it shows the raw operator.
      case 1:
        string      attrOperator = _criteria.getConditionOperatorAt(row);

        if (attributeIndex != -1)
        {
          PPRNLSStringArrayIF    attributeOperators = attributesDefinition.getAttributeOperators(attributeIndex);
          outString = PPRNLSStringServices.getNLSName( _table.getSession(), attributeOperators, attrOperator );
        }

        if (outString == null)
          outString = attrOperator;
        break;

      case 2:
        string      attrValue = _criteria.getConditionOperandAt(row);

        // Column 2 shows the localized operand, or the raw operand when none comes back. Any other
        // column returns null.
        outString =  PPRAttributes.getAttributeNlsValue(
          _table.getSession(), attributesDefinition, attributeIndex, attrValue );

        if  (outString == null )
          outString = attrValue;

        break;

    }

    return outString;
  }

  // number of conditions
  public override int getKeyCount()
  {
    return _criteria.getNumConditions();
  }

  // get the keys, index is the condition index
  public override void getKeys(int iOffset, string[] oKeys )
  {
    // When the table has been sorted, the criteria list itself is reordered before keys are
    // issued, so positions and keys stay in step. Only the ascending flag is passed, and only
    // column 0 reports itself sortable.
    CATColumnSort    colToSort = _table.getLastSort();
    if (colToSort != null)
      _criteria.sortConditions( colToSort._ascending );

    // Keys are consecutive positions starting at iOffset: an offset of 5 and an array of three
    // give "5", "6" and "7".
    for (int i=0; i<oKeys.Length; i++)
      oKeys[i] = (i+iOffset).ToString();
  }

  // Context menu
  public virtual CATMenuModel getContextualMenu(string iKey, int iCol)
  {
    // The same menu instance serves every row and column.
    return _menu;
  }

  // Column Operations
  public override bool isColumnSortable(int iColumn)
  {
    bool    sortable = (iColumn == 0);

    return sortable;
  }

  // Columns
  public override int getColumnCount()
  {
    return 3;
  }

  // Column labels
  public override string getColumnTitle(int iColumn)
  {
    // Titles come from the table's NLS keys ColumnTitle0 to ColumnTitle2, with the key itself as
    // the default.
    return _table.getNLS( "ColumnTitle"+iColumn.ToString(), "ColumnTitle"+iColumn.ToString() );
  }


  // -------------------------------------------------------------
  // InternalMenuModel context menu handler

  public class InternalMenuModel : CATMenuModel
  {
    private PPRCriteriaTableModel _model;

    public InternalMenuModel(PPRCriteriaTableModel model)
    {
      _model = model;
    }

    //------------------------------------------
    // Context menu
    //------------------------------------------

    // Command icon
    public virtual string getItemIcon(string iCommandID, object iContext)
    {
      return null;
    }
    // Command label
    public virtual string getItemLabel(string iCommandID, object iContext)
    {
      // Command IDs serve both as NLS keys and as fallback labels.
      return _model._table.getNLS(iCommandID,iCommandID);
    }

    // Menu command list
    public virtual Enumeration getItems(string iCommandID, object iContext)
    {
      Vector v = new Vector();

      // Right click on selected criteria, we allow to remove this criteria
      if (iContext is CATTable)
      {
        v.addElement("Remove");
        v.addElement("RemoveAll");
      }
      else
      {
        // Any context other than the table itself offers only Remove.
        v.addElement("Remove");
      }

      return v.elements();
    }
    // Check box handler (not used)
    public virtual bool isCheckBox(string iCommandID, object iContext)
    {
      return false;
    }

    // Check box status (not used)
    public virtual bool isChecked(string iCommandID, object iContext)
    {
      return false;
    }

    // Sub menu status (not used)
    public virtual bool isSubMenu(string iCommandID, object iContext)
    {
      return false;
    }
  }   
}
}
