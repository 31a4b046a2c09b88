/*
 * Backs a two-column criteria grid with one row per attribute of the attribute definition for the
 * current adapter, environment and type: column 0 shows the attribute's display name and column 1
 * holds the value the user typed. Typed values live in _key2value, keyed by internal attribute
 * name and stored in internal form, and addPPRCriteriaConditions turns each stored value into an
 * equality condition. The attribute definition is cached as a session volatile property under a
 * key built from the table path, environment and type. setAttributesFor fills that cache and sets
 * the environment and type, so it should run before the grid asks for keys or cells. Access errors
 * in the grid callbacks are printed and traced rather than thrown, so the grid sees zero rows or
 * falls back to the raw key.
 */
using com.quavanex.catjdialog;
using com.quavanex.PPRNBbase.attributes;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBbase.query;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.lang;
using java.util;

namespace com.quavanex.PPRNUIQuery.criteria
{
	public class PPRSimpleListCriteriaTableModel : CATKeyTableModel
	{
		/// <summary>
		/// The grid this model serves: its path prefixes the definition cache key, and its session
		/// supplies volatile properties and display-name lookups.
		/// </summary>
		public CATTable _table;
		private string _adapter;
		private string _selectedEnvironment;
		private string _selectedType;
		/// <summary>
		/// Internal attribute name to value in internal form; only keys with a non-blank value stay
		/// in it, and it feeds both column 1 and the generated conditions.
		/// </summary>
		private Hashtable _key2value;
 
		public PPRSimpleListCriteriaTableModel(CATTable table)
		{
			_adapter = null;
			_selectedEnvironment = null;
			_selectedType = null;
			_key2value = new java.util.Hashtable();
			_table = table;
		}
		
		public void setAdapter(string adapter)
		{
			_adapter = adapter;
		}
		
		[JavaThrownExceptions("1;com/quavanex/PPRNBbase/exception/CATPPRAccessError;")]
		private PPRAttributesDefinitionIF getAttributesDefinition()
		{
			// Cache key, e.g. path "P", environment "E", type "T" gives "P.AttrDef.E.T"; a null
			// environment or type is appended by StringBuffer as the text "null".
			string attrDefKey = new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(_table.getPath()).append(".AttrDef.").ToString()).append(_selectedEnvironment).ToString()).append(".").ToString()).append(_selectedType).ToString();
			PPRAttributesDefinitionIF attributesDefinition = (PPRAttributesDefinitionIF) _table.getSession().getVolatileProperty(attrDefKey);
			if (attributesDefinition == null)
			{
				// On a cache miss the definition is fetched in "QUERY" mode; a null result is not
				// cached, so the next call tries again.
				attributesDefinition = com.quavanex.PPRNUIQuery.criteria.PPRRestoreCriteria.getAttributesDefinition(_table.getSession(), _adapter, _selectedEnvironment, _selectedType, "QUERY");
				if (attributesDefinition != null)
				{
					_table.getSession().setVolatileProperty(attrDefKey, attributesDefinition);
				}
			}
			return attributesDefinition;
		}
		
		/// <summary>
		/// Switches the model to a new environment and type: it clears all values, caches the
		/// definition from the restored criteria under the same key getAttributesDefinition builds,
		/// then copies back each attribute's restored operand. Operands are copied only when the
		/// restore succeeded and the attribute has a non-null operand. The definition lookup can
		/// throw CATPPRAccessError.
		/// </summary>
		[JavaThrownExceptions("1;com/quavanex/PPRNBbase/exception/CATPPRAccessError;")]
		public void setAttributesFor(string adapter, string selectedEnvironment, string selectedType, PPRRestoreCriteria restoredCriteria)
		{
			_adapter = adapter;
			_selectedEnvironment = selectedEnvironment;
			_selectedType = selectedType;
			// Cleared before the lookup, so a null definition or a thrown error leaves no old
			// values behind.
			_key2value.clear();
			PPRAttributesDefinitionIF attributesDefinition = restoredCriteria.getAttributesDefinition(_table.getSession(), selectedEnvironment, selectedType, "QUERY");
			if (attributesDefinition != null)
			{
				string attrDefKey = new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append(_table.getPath()).append(".AttrDef.").ToString()).append(_selectedEnvironment).ToString()).append(".").ToString()).append(_selectedType).ToString();
				_table.getSession().setVolatileProperty(attrDefKey, attributesDefinition);
				int num = attributesDefinition.getAttributesCount();
				PPRNLSStringIF attributeName = null;
				string attributeKey = null;
				string nlsName = null;
				string conditionOperandOn = null;
				for (int i = 0; i < num; i++)
				{
					attributeName = attributesDefinition.getAttributeName(i);
					if (attributeName != null)
					{
						attributeKey = attributeName.getInternalName();
						if (attributeKey != null)
						{
							conditionOperandOn = restoredCriteria.getConditionOperandOn(attributeKey);
							nlsName = attributeName.getNLSName(_table.getSession());
							if (nlsName == null)
							{
								nlsName = attributeKey;
							}
							if (restoredCriteria.isRestoreSuccessfull() && conditionOperandOn != null)
							{
								_key2value.put(attributeKey, conditionOperandOn);
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Adds one condition per stored key, in hashtable enumeration order rather than row order;
		/// an empty map adds nothing.
		/// </summary>
		public void addPPRCriteriaConditions(PPRCriteria criteria)
		{
			PPRCriteriaCondition condition = null;
			string key = null;
			java.util.Enumeration enumeration = _key2value.keys();
			while (enumeration.hasMoreElements() == true)
			{
				key = ((string) enumeration.nextElement());
				condition = getPPRCriteriaCondition(key);
				if (condition != null)
				{
					criteria.addCondition(condition);
				}
			}
		}
		
		private PPRCriteriaCondition getPPRCriteriaCondition(string key)
		{
			PPRCriteriaCondition condition = null;
			string value = (string) _key2value.get(key);
			if (value != null)
			{
				// E.g. key "color" with stored value "red" gives the condition ("color", "=",
				// "red").
				condition = new PPRCriteriaCondition(key, "=", value);
			}
			return condition;
		}
		
		/// <summary>
		/// Column 0 gives the display name, falling back to iKey; column 1 gives the stored value
		/// converted to its display form, or the raw stored value if the conversion yields null. A
		/// null key, an unknown column or an empty result all return "".
		/// </summary>
		public override string getCell(string iKey, int iColumn)
		{
			string text = null;
			if (iKey != null)
			{
				int attributeIndex = -1;
				PPRAttributesDefinitionIF attributesDefinition = null;
				try
				{
					attributesDefinition = getAttributesDefinition();
					if (attributesDefinition != null)
					{
						attributeIndex = PPRAttributes.getAttributeIndex(attributesDefinition, iKey);
					}
				}
				catch (CATPPRAccessError error)
				{
					java.lang.System.err.println(new java.lang.StringBuffer().append("PPRSimpleListCriteriaTableModel.getCell ").append(error.getMessage()).ToString());
					PPRRestoreCriteria._trace.traceException("PPRSimpleListCriteriaTableModel.getCell", error);
				}
				switch (iColumn)
				{
				case 0:
					if (attributeIndex != -1)
					{
						PPRNLSStringIF attributeName = attributesDefinition.getAttributeName(attributeIndex);
						if (attributeName != null)
						{
							text = attributeName.getNLSName(_table.getSession());
						}
					}
					if (text == null)
					{
						text = iKey;
					}
					break;
				case 1:
				{
					text = (string) _key2value.get(iKey);
					if (text != null)
					{
						string attributeNlsValue = PPRAttributes.getAttributeNlsValue(_table.getSession(), attributesDefinition, attributeIndex, text);
						if (attributeNlsValue != null)
						{
							text = attributeNlsValue;
						}
					}
					break;
				}
				}
			}
			
			if (text == null || StringImpl.length(text) == 0)
			{
				return "";
			}
			return text;
		}
		
		public override int getColumnCount()
		{
			return 2;
		}
		
		public override string getColumnTitle(int iColumn)
		{
			// Looks up "ColumnTitle0" or "ColumnTitle1", with the same string as the default text.
			return _table.getNLS(new java.lang.StringBuffer().append("ColumnTitle").append(iColumn).ToString(), new java.lang.StringBuffer().append("ColumnTitle").append(iColumn).ToString());
		}
		
		/// <summary>
		/// Row count equals the attribute count; it is 0 when no definition is found or the lookup
		/// fails.
		/// </summary>
		public override int getKeyCount()
		{
			PPRAttributesDefinitionIF attributesDefinition = null;
			try
			{
				attributesDefinition = getAttributesDefinition();
			}
			catch (CATPPRAccessError error)
			{
				java.lang.System.err.println(new java.lang.StringBuffer().append("PPRSimpleListCriteriaTableModel.getKeyCount ").append(error.getMessage()).ToString());
				PPRRestoreCriteria._trace.traceException("PPRSimpleListCriteriaTableModel.getKeyCount", error);
			}
			if (attributesDefinition != null)
			{
				return attributesDefinition.getAttributesCount();
			}
			return 0;
		}
		
		/// <summary>
		/// Fills oKeys with the internal names of attributes iOffset to iOffset+oKeys.Length-1,
		/// e.g. offset 10 and length 5 read attributes 10 to 14. Attributes without a name give
		/// null entries, and oKeys is left untouched when no definition is available.
		/// </summary>
		public override void getKeys(int iOffset, string[] oKeys)
		{
			PPRAttributesDefinitionIF attributesDefinition = null;
			try
			{
				attributesDefinition = getAttributesDefinition();
			}
			catch (CATPPRAccessError error)
			{
				java.lang.System.err.println(new java.lang.StringBuffer().append("PPRSimpleListCriteriaTableModel.getKeys ").append(error.getMessage()).ToString());
				PPRRestoreCriteria._trace.traceException("PPRSimpleListCriteriaTableModel.getKeys", error);
			}
			if (attributesDefinition != null)
			{
				PPRNLSStringIF attributeName = null;
				for (int i = 0; i < oKeys.Length; i++)
				{
					attributeName = attributesDefinition.getAttributeName(iOffset + i);
					if (attributeName != null)
					{
						oKeys[i] = attributeName.getInternalName();
					}
					else
					{
						oKeys[i] = null;
					}
				}
			}
		}
		
		/// <summary>
		/// Blank input (after trimming) removes the key, so that attribute produces no condition.
		/// Otherwise the displayed value is converted to its internal form, and the trimmed text is
		/// stored as typed when the conversion yields null. Nothing is stored when no definition
		/// can be obtained.
		/// </summary>
		public override void setCell(string iKey, int iColumn, string iValue)
		{
			string text = StringImpl.trim(iValue);
			if (StringImpl.length(text) == 0)
			{
				_key2value.remove(iKey);
				return;
			}
			PPRAttributesDefinitionIF attributesDefinition = null;
			try
			{
				attributesDefinition = getAttributesDefinition();
			}
			catch (CATPPRAccessError error)
			{
				java.lang.System.err.println(new java.lang.StringBuffer().append("PPRSimpleListCriteriaTableModel.setCell ").append(error.getMessage()).ToString());
				PPRRestoreCriteria._trace.traceException("PPRSimpleListCriteriaTableModel.setCell", error);
			}
			if (attributesDefinition != null)
			{
				int attributeIndex = PPRAttributes.getAttributeIndex(attributesDefinition, iKey);
				string attributeInternalValue = PPRAttributes.getAttributeInternalValue(_table.getSession(), attributesDefinition, attributeIndex, text);
				if (attributeInternalValue != null)
				{
					text = attributeInternalValue;
				}
				_key2value.put(iKey, text);
			}
		}
		
		/// <summary>
		/// Only the value column is editable; the name column is plain text.
		/// </summary>
		public override int getType(string iKey, int iColumn)
		{
			if (iColumn == 1)
			{
				return tEDITABLE;
			}
			return tSTRING;
		}
	}
}
