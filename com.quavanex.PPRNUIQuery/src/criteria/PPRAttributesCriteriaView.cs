/*
 * Builds CATDialog editors for query attributes inside a CATFrame and reads the entered values
 * back. Either renderInFrame overload empties _attr2dlg and refills it with one editor per
 * rendered attribute, keyed by the attribute's internal name. The getEditedAttribute methods later
 * look editors up in that table, so rendering must come first, and a new render discards the
 * editors of the previous one. renderAttributeEditor picks the kind of editor: a combo box when
 * the definition gives authorized or help values, otherwise a widget chosen by the numeric
 * attribute type. The multi-attribute overload marks no field mandatory, while the
 * single-attribute overload marks its field mandatory.
 */
using java.util;
using java.text;

using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsymonitor;
using com.quavanex.catjdialog;

using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBbase.interfaces.implementation;
using com.quavanex.PPRNBbase.attributes;
using com.quavanex.PPRNBbase.utils;
using com.quavanex.PPRNBregistry.admin;
using com.quavanex.PPRNBJdialog.utils;

namespace com.quavanex.PPRNUIQuery.criteria
{
public partial class PPRAttributesCriteriaView
{
  // The hash table of all the edit fields used in this view
  //    - keyed by the internal attribute names
  //    - contains the CATDialog used to edit the associated parameter
  private Hashtable  _attr2dlg = null;


  public PPRAttributesCriteriaView()
  {
  }


  /// <summary>
  /// Null-tolerant lookup: a null table or a null name yields null instead of a failed call. A key
  /// absent from the Hashtable also yields null, so callers handle "no stored value" the same way
  /// in every case.
  /// </summary>
  private object getAttributeValue(     
    Hashtable attr2value,
    string    attributeName)
  {
    object attrValue = null;

    if( ( attr2value != null ) && ( attributeName != null ) )
      attrValue = attr2value.get(attributeName);

    return attrValue;
  }


  /// <summary>
  /// Lays out every defined attribute as a label and editor pair, prefilled from attr2value, which
  /// maps internal names to values. With a null definition or zero attributes nothing is added, but
  /// _attr2dlg is still emptied.
  /// </summary>
  public virtual void    renderInFrame(
    CATFrame    iFrame,
    PPRAttributesDefinitionIF   attributesDefinition,
    Hashtable   attr2value)
  {
    if( PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing) )
      PPRRestoreCriteria._trace.traceText("PPRAttributesCriteriaView.renderInFrame");

    // Reusing and clearing the table drops the editors of an earlier render, so values are read
    // only from the widgets created by this call.
    if( _attr2dlg == null )     
      _attr2dlg = new Hashtable();
    else
      _attr2dlg.clear();

    // Retrieve attribute definitions
    int     attributeCount = (attributesDefinition != null) ? attributesDefinition.getAttributesCount() : 0;

    if (attributeCount > 0)
    {
      int       column=0, row=0;
      PPRNLSStringIF attributeName;
      string           attributeKey;
      string    attributeLabel;
      CATLabel newLabel=null;
      CATDialog newField=null;

      // labels
      CATMessageCatalog catalog = iFrame.getSession().getMessageCatalog();
      // The catalog entry is a MessageFormat pattern whose {0} receives the attribute label. When
      // the session has no catalog or no entry, "{0} :" is used, so an attribute labelled Name
      // gets the title "Name :".
      string    attributeTooltipTemplate = (catalog != null) ? catalog.get("PPRAttributesCriteriaView", "AttrTitle") : null;
      if (attributeTooltipTemplate == null)
        attributeTooltipTemplate = "{0} :";

      for (int i=0; i<attributeCount; i++)
      {
        attributeName = attributesDefinition.getAttributeName(i);
        if( PPRRestoreCriteria._trace.isTracing(2) )
          PPRRestoreCriteria._trace.traceText( " Attribute Name:" + attributeName );

        // Attributes with a null name or a null internal name are skipped entirely and do not
        // advance row or column, so they leave no gap in the layout.
        if( attributeName != null )
        {
          attributeKey = attributeName.getInternalName();
          if( attributeKey != null )
          {            
            // Falls back to the internal name when no localized name is available.
            attributeLabel      = attributeName.getNLSName( iFrame.getSession() );
            if (attributeLabel == null)
              attributeLabel = attributeKey;

            newLabel = new CATLabel(iFrame, "Label"+i.ToString(), 3 );
            // Worked layout: the first shown attribute (column 0, row 0) gets 1,1 for its label
            // and 2,1 for its editor. The second (column 1, row 1) gets 3,1 and 4,1, and the third
            // wraps to 1,2 and 2,2, so two attributes share each value of row/2+1.
            GC labelConstraints = new GC(column*2+1, (row/2)+1, 1, 1, 2, 0);
            iFrame.setConstraints( newLabel, labelConstraints );
            newLabel.setTitle(MessageFormat.format(attributeTooltipTemplate, new object[]{attributeLabel}));

            newField = renderAttributeEditor(iFrame,attributesDefinition,i,getAttributeValue(attr2value,attributeKey),false);
            if (newField != null)
            {
              // Only editors that were actually created enter _attr2dlg. An attribute without an
              // editor has no entry there and yields no value later.
              _attr2dlg.put(attributeKey,newField);
              iFrame.setConstraints( newField,  new GC(column*2+2, (row/2)+1, 1, 1, 1, 1) );
            }

            // Advances even when no editor was created, so the next attribute still moves to the
            // following position.
            row++;
            column = (column+1)%2;
          }
        }
      }
      // left part is variable, right part stretchable
      iFrame.setColumnResizable(2,1);
      // Columns 2 and 4 are the column*2+2 values given to the editors, so only the editor columns
      // stretch.
      iFrame.setColumnResizable(4,1);
    }

    if( PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing) )
      PPRRestoreCriteria._trace.traceText("PPRAttributesCriteriaView.renderInFrame done !");
  }


  /// <summary>
  /// Creates one editor for attribute numAttribute, named "Field" plus the index, and prefills it
  /// from attrValue. Authorized values take precedence over help values, and either list produces
  /// an editable combo box, so the user can still type a value outside the list. Without either
  /// list the numeric attribute type picks the widget, and unknown types fall back to a plain text
  /// field.
  /// </summary>
  private CATDialog renderAttributeEditor(      
    CATFrame                   iFrame,
    PPRAttributesDefinitionIF  attributesDefinition,
    int                        numAttribute,
    object                     attrValue,
    bool                       isMandatory         )
  {
    CATDialog newField = null;

    string attributeInternalName = attributesDefinition.getAttributeInternalName(numAttribute);
    int   attributeType         = attributesDefinition.getAttributeType(numAttribute);

    string    attributeSuffix    = "Field" + numAttribute.ToString();

    PPRNLSStringArrayIF  authorizedValues = attributesDefinition.getAttributeAuthorizedValues(numAttribute);
    PPRNLSStringArrayIF  helpValues = attributesDefinition.getAttributeHelpValues(numAttribute);
    
    if( PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing) )
    {
      PPRRestoreCriteria._trace.traceText( " Attribute Type:" + attributeType);
      PPRRestoreCriteria._trace.traceText(" Attribute Value:" + attrValue);
    }

    if (authorizedValues != null)
    {
      CATComboBox    comboBox = new CATComboBox(iFrame, attributeSuffix );
      newField = comboBox;

      comboBox.setEditable(true);

      // The list entries are converted to display strings for the session. A trailing empty item
      // is then added and selected, so the combo starts blank when attrValue is null.
      PPRComboBoxUtils.fillComboBox(
        comboBox,
        PPRNLSStringServices.convertToString( iFrame.getSession(), authorizedValues, false ) );
      comboBox.addItem("");
      PPRComboBoxUtils.selectInComboBox( comboBox, "" );

      if (attrValue != null)
      {
        // The stored value is mapped to its localized label because the combo shows labels. When
        // no label is found, the raw string is selected instead.
        attrValue = attrValue.ToString();

        string    attrlabelValue = PPRAttributes.getAttributeNlsValue(
          iFrame.getSession(), attributesDefinition, numAttribute, (string)attrValue );

        if (attrlabelValue != null)
          attrValue = attrlabelValue;

        PPRComboBoxUtils.selectInComboBox( comboBox, (string)attrValue );
      }
    }
    else if (helpValues != null)
    {
      // Built exactly like the authorized-values combo, but from the help values list.
      CATComboBox    comboBox = new CATComboBox(iFrame, attributeSuffix );
      newField = comboBox;

      comboBox.setEditable(true);

      PPRComboBoxUtils.fillComboBox(
        comboBox,
        PPRNLSStringServices.convertToString( iFrame.getSession(), helpValues, false ) );
      comboBox.addItem("");
      PPRComboBoxUtils.selectInComboBox(comboBox, "" );

      if (attrValue != null)
      {
        attrValue = attrValue.ToString();

        string    attrlabelValue = PPRAttributes.getAttributeNlsValue(
          iFrame.getSession(), attributesDefinition, numAttribute, (string)attrValue );

        if (attrlabelValue != null)
          attrValue = attrlabelValue;

        PPRComboBoxUtils.selectInComboBox( comboBox, (string)attrValue );
      }
    }
    else
    {
      switch (attributeType)
      {
        case 10: // date
          {
            CATDateEditor    dateEditor = new CATDateEditor(iFrame, attributeSuffix );
            newField = dateEditor;

            if (attrValue != null)
            {
              // A value that cannot be converted to a CATDate leaves the editor without a date
              // instead of failing.
              CATDate date = PPRInfoFormatPrefs.toCATDate( iFrame.getSession(), attrValue);

              if (date != null)
                dateEditor.setDate(date);
            }
            break;
          }

        case 1: // integer
          {
            CATTextField   inputField = new CATTextField(iFrame, attributeSuffix );
            // The mandatory pattern ^(\d)+$ needs at least one digit, while the optional ^(\d)*$
            // also accepts an empty field. Neither accepts a sign or a separator, so "-5" and
            // "1,000" do not match.
            if (isMandatory)
              inputField.setExpectedFormat("^(\\d)+$");
            else
              inputField.setExpectedFormat("^(\\d)*$");
            newField = inputField;

            if (attrValue != null)
              inputField.setText(attrValue.ToString());

            break;
          }

        case 3: // boolean
          {
            CATComboBox  comboBox = new CATComboBox(iFrame, attributeSuffix );
            newField = comboBox;

            // Builds the two choices with internal values "true" and "false" and session-formatted
            // labels. The empty item is added after them so that an unset boolean stays blank.
            PPRNLSStringIF[]    values = new PPRNLSStringIF[2];

            values[0] = new PPRNLSString( "true", PPRInfoFormatPrefs.getBooleanFormatNls( true, iFrame.getSession() ) );
            values[1] = new PPRNLSString( "false", PPRInfoFormatPrefs.getBooleanFormatNls( false, iFrame.getSession() ) );

            PPRComboBoxUtils.fillComboBox( comboBox, values );
            comboBox.addItem("");
            PPRComboBoxUtils.selectInComboBox( comboBox, "" );

            if (attrValue != null)
            {
              attrValue = attrValue.ToString();
              PPRComboBoxUtils.selectInComboBox( comboBox, (string)attrValue );
            }

            break;
          }

        case 0:  // string
        case 11: // long string
          {
            CATTextField    inputField = new CATTextField(iFrame, attributeSuffix );
            // Only mandatory string fields get an expected format, the single pattern ".";
            // optional ones get none.
            if (isMandatory)
              inputField.setExpectedFormat(".");

            newField = inputField;

            if (attrValue != null)
              inputField.setText(attrValue.ToString());

            break;
          }           

        default:
          {
            if( PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing) )
              PPRRestoreCriteria._trace.traceText("renderAttributeEditor unknown attributeType "+attributeType);
            // Unknown types are reported both to the trace and to standard error, then edited as
            // free text in the same way as strings.
            java.lang.System.err.println("renderAttributeEditor unknown attributeType "+attributeType);

            CATTextField    inputField = new CATTextField(iFrame, attributeSuffix );
            if (isMandatory)
              inputField.setExpectedFormat(".");
            newField = inputField;

            if (attrValue != null)
              inputField.setText(attrValue.ToString());

            break;
          }
      }
    }

    return newField;
  }


  /// <summary>
  /// Shows a single editor for attribute numAttribute, prefilled with value and marked mandatory. A
  /// numAttribute of -1 or a null definition leaves the frame without an editor and _attr2dlg
  /// empty.
  /// </summary>
  public virtual void    renderInFrame(
    CATFrame    iFrame,
    PPRAttributesDefinitionIF   attributesDefinition,
    int                         numAttribute,
    string value   )
  {
    if( PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing) )
      PPRRestoreCriteria._trace.traceText("PPRAttributesCriteriaView.renderInFrame");

    if( _attr2dlg == null )     
      _attr2dlg = new Hashtable();
    else
      _attr2dlg.clear();

    // Retrieve attribute definitions
    if( ( attributesDefinition != null ) && ( numAttribute != -1 ))
    {
      string attrInternalName = attributesDefinition.getAttributeInternalName(numAttribute);
      if( PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing) )
        PPRRestoreCriteria._trace.traceText( " Attribute Id:" + attrInternalName );

      if (attrInternalName != null)
      {
          // value

          CATDialog newField = renderAttributeEditor(iFrame,attributesDefinition,numAttribute,value,true);
          if (newField != null)
          {
            _attr2dlg.put(attrInternalName,newField);
            // No label is created here; the editor is the only widget this overload adds to the
            // frame.
            iFrame.setConstraints( newField,  new GC(0, 0, 1, 1, 5, 1) );
          }
      }
    }
  }


  // Edited value

  private static string     getTextFieldValue(     CATTextField tf )
  {
    // Trims the text and turns an empty result into null, so "  42 " gives "42" and "   " gives
    // null, the same result as a field whose text is null.
    string    v = null;

    if( (v = tf.getText()) != null )
    {
      v = v.Trim();

      // no value specified
      if( v.Length == 0 )
        v = null;
    }

    return v;
  }


  /* 
   * Get the modified attributes : a hashtable that contains
   *      - attribute names as keys.
   *      - single attribute values as values
   */
  public virtual Hashtable   getEditedAttributeValues(
    CATFrame        iFrame,
    PPRAttributesDefinitionIF           attributesDefinition)
  {
    if( PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing) )
      PPRRestoreCriteria._trace.traceText("PPRAttributesCriteriaView.getEditedAttributeValues");

    // A new table is built on every call. Attributes whose editor yields null are left out, which
    // also keeps null values away from java.util.Hashtable, so an empty field adds no criterion
    // for that attribute.
    Hashtable   result = new Hashtable();

    if( _attr2dlg != null )
    {
      // Iterates over the definition rather than over _attr2dlg, so editors of attributes missing
      // from this definition are ignored.
      int attributeCount = (attributesDefinition != null) ? attributesDefinition.getAttributesCount() : 0;

      CATDialog           editField = null;
      PPRNLSStringIF      attributeName = null;
      string              attributeInternalName = null;
      object              value = null;

      for (int i=0; i<attributeCount; i++)
      {
        attributeName = attributesDefinition.getAttributeName(i);
        if( PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing) )
          PPRRestoreCriteria._trace.traceText( " Attribute Name:" + attributeName );

        if( attributeName != null )
        {
          attributeInternalName = attributeName.getInternalName();
          if( attributeInternalName != null )
          {
            // Passes the widget and its index to the overload of getEditedAttributeValue that
            // takes the editor directly. The widget is null when rendering created none for this
            // attribute.
            editField = (CATDialog)_attr2dlg.get(attributeInternalName);
            value = getEditedAttributeValue(editField, attributesDefinition, i);
            if (value != null)
              result.put(attributeInternalName,value);
          }
        }
      }
    }

    return result;
  }

  /* Get the attribute value set in the editor numAttribute.
     Warning : to use when this view is constructed with renderInFrame(iFrame,attributesDefinition,numAttribute,value)
	 or when the user ask explicitly to show this attribute
   */
  public virtual object   getEditedAttributeValue(
    CATFrame        iFrame,
    PPRAttributesDefinitionIF           attributesDefinition,
    int numAttribute)
  {
    // Reads one attribute's editor by index, resolving the index to the internal name under which
    // rendering stored it. If any step yields null, or the index is -1, the method returns null.
    object value = null;

    if( PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing) )
      PPRRestoreCriteria._trace.traceText("PPRAttributesCriteriaView.getEditedAttributeValue");

    if (( _attr2dlg != null )&&(attributesDefinition != null)&&(numAttribute != -1))
    {
      PPRNLSStringIF      attributeName = attributesDefinition.getAttributeName(numAttribute);
      if( attributeName != null )
      {
        string attributeInternalName = attributeName.getInternalName();
        if( attributeInternalName != null )
        {
          CATDialog editField = (CATDialog)_attr2dlg.get(attributeInternalName);
          value = getEditedAttributeValue(editField, attributesDefinition, numAttribute);
        }
      }
    }

    return value;
  }
}
}
