using com.quavanex.catjdialog;
using com.quavanex.PPRNBbase.attributes;
using com.quavanex.PPRNBbase.interfaces;

namespace com.quavanex.PPRNUIQuery.criteria
{
public partial class PPRAttributesCriteriaView
{
  /// <summary>
  /// The value in an editor: a text field's trimmed text, a date editor's date, a combo's selection mapped from its
  /// label to the internal value; null when the editor is empty or missing.
  /// </summary>
  public virtual object getEditedAttributeValue(CATDialog editField, PPRAttributesDefinitionIF attributesDefinition, int numAttribute)
  {
    if (editField is CATTextField)
      return getTextFieldValue((CATTextField)editField);
    if (editField is CATDateEditor)
      return ((CATDateEditor)editField).getDate();
    if (editField is CATComboBox)
    {
      string label = ((CATComboBox)editField).getSelection();
      if (label == null || label.Length == 0)
        return null;
      string value = PPRAttributes.getAttributeInternalValue(editField.getSession(), attributesDefinition, numAttribute, label);
      return value != null ? value : label;
    }
    return null;
  }
}
}
