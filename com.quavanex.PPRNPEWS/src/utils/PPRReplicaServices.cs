/*
 * Keeps a metadata class named META_MODEL beside a table inside a replica, and sorts that table's
 * instances. checkReplicaModels builds the model once per replica: instance 0 holds a column type
 * code for each attribute, instance 1 the sort state. PPRReplicaSortServices.sort reads and
 * rewrites that state to skip a sort already in effect, then rebuilds the replica with the table's
 * instances in sorted order and swaps it into the shared ReplicaHolder. getColumnType maps an
 * attribute to an integer code, and the clean methods empty the old replica once it has been
 * replaced.
 */
using System;
using com.quavanex.PPRNBregistry.controler.interfaces.type;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyreplica;
using com.quavanex.catjsystem.catjsymonitor;
using com.quavanex.catjwsinfra.catjwsitype;


namespace com.quavanex.PPRNPEWS.utils
{
	  public partial class PPRReplicaServices
	 {
	public PPRReplicaServices()
	{
	}

	private const string COMPONENT_NAME = "PPRNPEWebServices";
	private static CATIMonitor _trace = new CATTraceMonitor(COMPONENT_NAME);
	/// <summary>
	/// The model class name is looked up by this constant in sort and in WSDatasConvertor, which
	/// skips it when picking a default table.
	/// </summary>
	public const string META_MODEL = "_AllModel_";
	public const string ATTRIBUTE_UID = "_WS_UID_";

	/// <summary>
	/// Returns the position of the first attribute whose name matches exactly, or -1 for a null
	/// list, a null name or no match; callers treat -1 as "leave alone".
	/// </summary>
	public static int getAttributeIndex(AttributeDefList iAttributeDefList, string iAttributeName)
	{
    	int retAttributeIndex = -1;
    	if (iAttributeDefList != null && iAttributeName != null)
    	{
       		int nbAtr = iAttributeDefList.getCount();
       		for (int i = 0; i < nbAtr; i++)
        	{
          		if (iAttributeName.Equals(iAttributeDefList.getItem(i).getName()))
          		{
            		retAttributeIndex = i;
            		break;
          		}
       		}
    	}
    	return retAttributeIndex;
	}

	public static object getInstanceValue(Instance instance, string iAttributeName)
	{
    	object attribute = null;

    	// Returns null both for a missing attribute and for a stored null value.
    	int atrIndex = getAttributeIndex(instance.getClassDef().getAttributes(), iAttributeName);
    	if (atrIndex != -1)
        	attribute = instance.getValue(atrIndex);

    	return attribute;
	}

	public static void setInstanceValue(Instance instance, string iAttributeName, object value)
	{
    	int atrIndex = getAttributeIndex(instance.getClassDef().getAttributes(), iAttributeName);
    	// A name not in the class is silently ignored, so a sort attribute missing from the table
    	// leaves the sort state all zeros.
    	if (atrIndex != -1)
        	instance.setValue(atrIndex, value);
	}

	public static void checkReplicaClasses(ReplicaHolder replicaHolder, string tableName)
	{
    	checkReplicaClasses(replicaHolder, tableName, null);
	}

	public static void checkReplicaClasses(ReplicaHolder replicaHolder, string tableName, com.quavanex.PPRNBbase.query.PPRCriteriaSort criteriaSort)
	{
    	checkReplicaModels(replicaHolder, tableName, criteriaSort);
	}

	[Obsolete]
	public static void checkReplicaModels(ReplicaHolder replicaHolder, string tableName)
	{
    	checkReplicaModels(replicaHolder, tableName, null);
	}

	/// <summary>
	/// Adds the META_MODEL class when the replica has the table and no model yet: one Integer
	/// attribute per table attribute, instance 0 the column type codes, instance 1 the sort state
	/// (0 none, 1 ascending, 2 descending: the attribute of criteriaSort, when given).
	/// </summary>
	public static void checkReplicaModels(ReplicaHolder replicaHolder, string tableName, com.quavanex.PPRNBbase.query.PPRCriteriaSort criteriaSort)
	{
    	Replica replica = replicaHolder != null ? replicaHolder.getValue() : null;
    	// An existing model is never rebuilt, so a later call with a different criteriaSort does
    	// not change the stored sort state.
    	if (replica == null || replica.getClasses().getItem(META_MODEL) != null)
        	return;
    	ClassDef classDef = replica.getClasses().getItem(tableName);
    	if (classDef == null)
        	return;
    	AttributeDefList attributes = classDef.getAttributes();
    	ClassDef model = replica.createClassDef(META_MODEL);
    	// The model mirrors the table's attribute order, so index i in the model and in the table
    	// name the same column.
    	for (int i = 0; i < attributes.getCount(); i++)
        	model.getAttributes().add(new AttributeDef(attributes.getItem(i).getName(), AttributeType.Integer));
    	Instance types = model.createInstance();
    	Instance sort = model.createInstance();
    	for (int i = 0; i < attributes.getCount(); i++)
    	{
        	// Instance 0 gets the type codes and instance 1 the zeros; sort reads instance 1 by
        	// position, so the creation order above matters.
        	types.setValue(i, new java.lang.Integer(getColumnType(attributes.getItem(i))));
        	sort.setValue(i, new java.lang.Integer(0));
    	}
    	if (criteriaSort != null)
        	setInstanceValue(sort, criteriaSort.getAttributeName(), new java.lang.Integer(criteriaSort.isAscending() ? 1 : 2));
	}

	public static void cleanReplicaClasses(Replica replica)
	{
    	if (replica != null)
    	{
        	ClassDefSet classes = replica.getClasses();
        	for (int classDefIndex = 0; classDefIndex < classes.getCount(); classDefIndex++)
        	{
            	ClassDef classDef = classes.getItem(classDefIndex);
            	cleanReplicaClassDef(classDef);
            	// Decrementing after removal keeps the index at 0, so the loop removes every class
            	// until the set is empty, emptying each one first.
            	classes.remove(classDefIndex--);
        	}
    	}
	}

	public static void cleanReplicaClassDef(ClassDef classDef)
	{
    	if (classDef == null || classDef.getInstances() == null)
        	return;
    	// Instances go first, then each attribute definition, again by removing at index 0 until
    	// none remain.
    	classDef.getInstances().removeAll();
    	AttributeDefList attributeDefList = classDef.getAttributes();
    	for (int attributeDefIndex = 0; attributeDefIndex < attributeDefList.getCount(); attributeDefIndex++)
        	attributeDefList.remove(attributeDefIndex--);
	}

	public static int getColumnType(AttributeDef attributeDef)
	{
		return getColumnType(attributeDef, null, null);
	}

	/// <summary>
	/// Returns an integer code: an Integer attributeTypeWS is used as is, otherwise the code is 1
	/// for Integer attributes, 10 for Date and 0 otherwise, then raised to 11 by the user checks
	/// below. Example: an Integer attribute named "OwnerId" gets 1, then 11 because isLivename
	/// matches "Owner".
	/// </summary>
	public static int getColumnType(AttributeDef attributeDef, object attributeTypeWS, string attributeName)
	{
    	int columnType = 0;
    	// An Integer type short-circuits every check, including USER_ATTRIBUTE and the name tests.
    	if (attributeTypeWS is java.lang.Integer)
        	columnType = ((java.lang.Integer)attributeTypeWS).intValue();
    	else
    {
        	if (attributeDef != null)
        	{
            	// When an attribute definition is given, its own name replaces the attributeName
            	// argument.
            	attributeName = attributeDef.getName();
            	AttributeType attributeType = attributeDef.getAttributeType();
            	// With no type given, the name of the attribute's class stands in for the type in
            	// the PEOPLE test below.
            	if (attributeTypeWS == null)
            	{
                	ClassDef attributeClassDef = attributeDef.getClassDef();
                	if (attributeClassDef != null)
                    	attributeTypeWS = attributeClassDef.getName();
            	}
            	if (AttributeType.Integer.Equals(attributeType))
                	columnType = 1;
            	else if (AttributeType.Date.Equals(attributeType))
                	columnType = 10;
        	}
        	if ("USER_ATTRIBUTE".Equals(attributeTypeWS))
            	columnType = 11;
        	else if (isLivename(attributeName))
            	columnType = 11;
        	else if (attributeTypeWS != null && attributeTypeWS is string && ((string)attributeTypeWS).ToUpper().IndexOf("PEOPLE") != -1 && attributeName != null && attributeName.ToUpper().StartsWith("ID"))
            	columnType = 11;
    	}
    	if (_trace.isTracing(CATIMonitor.TextTracing))
        	_trace.traceText("getColumnType Type=" + attributeTypeWS + " name=" + attributeName + " valueType=" + columnType);
    	return columnType;
	}

	/// <summary>
	/// Case-sensitive prefix and suffix tests: "OwnerName" and "X_C_RESPONSIBLE" match, "owner"
	/// does not.
	/// </summary>
	public static bool isLivename(string attributeName)
	{
    	bool isLivename = false;
    	if (attributeName != null)
        	isLivename = attributeName.StartsWith("Responsible") || attributeName.StartsWith("Creator") || attributeName.StartsWith("Owner") || attributeName.StartsWith("User") || attributeName.EndsWith("C_LASTMOD_USER") || attributeName.EndsWith("C_RESPONSIBLE") ;
    	return isLivename;
	}
	 }


	 /// <summary>
	 /// Sorts one table of the replica held by a ReplicaHolder by one attribute, replacing the
	 /// holder's replica with a rebuilt copy.
	 /// </summary>
	 public class  PPRReplicaSortServices
	 {
	 private const string COMPONENT_NAME = "PPRNPEWebServices";
	private static CATIMonitor _trace = new CATTraceMonitor(COMPONENT_NAME);
	private ReplicaHolder _replicaHolder;
	private string _tableName;

	public PPRReplicaSortServices(ReplicaHolder replicaHolder, string tableName)
	{
    	_replicaHolder = null;
    	_tableName = null;
    	_replicaHolder = replicaHolder;
    	_tableName = tableName;
	}

	/// <summary>
	/// The sort is skipped only when the model's instance 1 already holds this direction for this
	/// attribute; without a model, or with the attribute absent from the model, the table is sorted
	/// every time. Example: state [0,1,0] and sort of the second attribute ascending does nothing;
	/// descending rewrites the state to [0,2,0] and sorts.
	/// </summary>
	public virtual void sort(string attributeName, bool ascending)
	{
    	_trace.traceText("PPRReplicaSortServices sort attributeName=" + attributeName);
    	if (_replicaHolder != null)
    	{
        	ClassDef modelClassDef = null;
        	// Uses the same direction codes as checkReplicaModels: 1 ascending, 2 descending.
        	int ascendingValue = !ascending ? 2 : 1;
        	ClassDef classDef = null;
        	Replica replica = _replicaHolder.getValue();
        	ClassDefSet classes = replica != null ? replica.getClasses() : null;
        	if (replica != null && classes != null)
        	{
          		modelClassDef = classes.getItem(PPRReplicaServices.META_MODEL);
          		classDef = classes.getItem(_tableName);
          		if (modelClassDef != null)
          		{
            		// Instance 1 is the sort-state row that checkReplicaModels creates after the
            		// type row.
            		Instance modelInstance = modelClassDef.getInstances().getItem(1);
            		int sortedAttributeIndex = PPRReplicaServices.getAttributeIndex(modelClassDef.getAttributes(), attributeName);
            		if (sortedAttributeIndex != -1)
            		{
              			java.lang.Integer attributeAscending = (java.lang.Integer)modelInstance.getValue(sortedAttributeIndex);
              			// A null state leaves the model untouched but still lets the sort below
              			// run.
              			if (attributeAscending != null)
              			{
                			if (attributeAscending.intValue() == ascendingValue)
                			{
                  				_trace.traceText("PPRReplicaSortServices Already sorted !");
                  				classDef = null;
                			}
                			else
                			{
                  				// Only one attribute may carry a sort direction, so all others are
                  				// reset to 0 before the new one is set.
                  				int n = modelClassDef.getAttributes().getCount();
                  				for (int i = 0; i < n; i++)
                    				modelInstance.setValue(i, new java.lang.Integer(0));
                  				modelInstance.setValue(sortedAttributeIndex, new java.lang.Integer(ascendingValue));
                			}
              			}
            		}
          		}
        	}
        	// A null classDef means no table, or a sort already in effect.
        	if (classDef != null)
        	{
          		int attributeIndex = PPRReplicaServices.getAttributeIndex(classDef.getAttributes(), attributeName);
          		_trace.traceText("PPRReplicaSortServices attributeIndex=" + attributeIndex);
          		InstanceSet instanceSet = classDef.getInstances();
          		int resultNb = instanceSet.getCount();
          		if (resultNb > 0)
          		{
            		// Instances are copied into an array because CATSortServices sorts an array,
            		// not the instance set.
            		Instance[] resultSet = new Instance[resultNb];
            		for (int i = 0; i < resultNb; i++)
              			resultSet[i] = instanceSet.getItem(i);
            		CATSortServices.sort(resultSet, new ResultSetComparator(this, attributeIndex), ascending);
            		// The sorted table is rebuilt in a new replica rather than reordered in place:
            		// every other class is copied with its instances, the table is recreated
            		// without them, and instances are added in sorted order.
            		Replica clonedReplica = this.cloneReplica(replica, _tableName);
            		ClassDef clonedClassDef = this.cloneClassDef(classDef, clonedReplica, false);
            		Instance clonedInstance = null;
            		object val = null;
            		int nbAttr = classDef.getAttributes().getCount();
            		for (int resultIndex = 0; resultIndex < resultNb; resultIndex++)
            		{
              			clonedInstance = clonedClassDef.createInstance();
              			for (int attributeDefIndex = 0; attributeDefIndex < nbAttr; attributeDefIndex++)
              			{
                			val = resultSet[resultIndex].getValue(attributeDefIndex);
                			if (val != null)
                  				clonedInstance.setValue(attributeDefIndex, val);
              			}
            		}
            		// The old replica is emptied only after every value has been copied into the
            		// clone and the holder points at the clone, since cleaning removes the
            		// instances the copy reads from.
            		_replicaHolder.setValue(clonedReplica);
            		PPRReplicaServices.cleanReplicaClasses(replica);
          		}
        	}
    	}
	}

	/// <summary>
	/// The excepted table is skipped here so that the caller can recreate it with sorted instances
	/// instead.
	/// </summary>
	private Replica cloneReplica(Replica replicaFrom, string exceptTableName)
	{
    	Replica replicaTo = new Replica(replicaFrom.getName());
    	ClassDefSet classDefSetFrom = replicaFrom.getClasses();
    	for (int classDefIndex = 0; classDefIndex < classDefSetFrom.getCount(); classDefIndex++)
    	{
        	ClassDef classDefFrom = classDefSetFrom.getItem(classDefIndex);
        	if (classDefFrom.getName().Equals(exceptTableName))
        	{
            	continue;
        	}
        	ClassDef classDefTo = this.cloneClassDef(classDefFrom, replicaTo, true);
    	}
    	return replicaTo;
	}

	/// <summary>
	/// Attribute definitions are copied by name and type in order, so values can be copied by
	/// index; null values are not set on the new instance.
	/// </summary>
	private ClassDef cloneClassDef(ClassDef classDefFrom, Replica replicaTo, bool cloneInstances)
	{
    	ClassDef classDefTo = replicaTo.createClassDef(classDefFrom.getName());
    	AttributeDefList attributeDefListFrom = classDefFrom.getAttributes();
    	int nbAttr = attributeDefListFrom.getCount();
    	for (int i = 0; i < nbAttr; i++)
    	{
        	AttributeDef attributeDefFrom = attributeDefListFrom.getItem(i);
        	classDefTo.getAttributes().add(new AttributeDef(attributeDefFrom.getName(), attributeDefFrom.getAttributeType()));
    	}
    	if (cloneInstances)
    	{
        	InstanceSet instanceSetFrom = classDefFrom.getInstances();
        	int instanceNb = instanceSetFrom.getCount();
        	Instance instanceTo = null;
        	Instance instanceFrom = null;
        	object val = null;
        	for (int instanceIndex = 0; instanceIndex < instanceNb; instanceIndex++)
        	{
            	instanceFrom = instanceSetFrom.getItem(instanceIndex);
            	instanceTo = classDefTo.createInstance();
            	for (int attributeDefIndex = 0; attributeDefIndex < nbAttr; attributeDefIndex++)
            	{
                	val = instanceFrom.getValue(attributeDefIndex);
                	if (val != null)
                    	instanceTo.setValue(attributeDefIndex, val);
            	}
        	}
    	}
    	return classDefTo;
	}

	
	
	/// <summary>
	/// Orders instances by the value at one attribute index: numerically when both are Integers,
	/// chronologically when both are Dates, and otherwise by collated text.
	/// </summary>
	private class ResultSetComparator : CATIComparator
	{
    	private int _attributeIndex;
    	private java.text.Collator _collator;

		public ResultSetComparator(PPRReplicaSortServices sortServices, int attributeIndex)
		{
			InitBlock(sortServices);
        	_attributeIndex = -1;
        	_collator = null;
        	_attributeIndex = attributeIndex;
        	// SECONDARY strength makes the collator ignore case but not accents, so "abc" and
        	// "ABC" compare as equal.
        	_collator = java.text.Collator.getInstance();
        	_collator.setStrength(java.text.Collator.SECONDARY);
		}
		
		/// <summary>
		/// A null sorts before any value and two nulls are equal.
		/// </summary>
		public virtual int compareIntegers(java.lang.Integer iFirst, java.lang.Integer iSecond)
		{
        	if (iFirst == null)
            	return iSecond != null ? -1 : 0;
        	if (iSecond == null)
            	return 1;
        	int first = iFirst.intValue();
        	int second = iSecond.intValue();
        	return first < second ? -1 : (first == second ? 0 : 1);
		}

		public virtual int compareDates(java.util.Date iFirst, java.util.Date iSecond)
		{
        	if (iFirst == null)
            	return iSecond != null ? -1 : 0;
        	if (iSecond == null)
            	return 1;
        	return iFirst.before(iSecond) ? -1 : (iFirst.Equals(iSecond) ? 0 : 1);
		}
		
		public virtual int compare(object iFirst, object iSecond)
		{
        	// An index of -1, from an attribute missing in the table, makes every pair equal, so
        	// the sort imposes no order.
        	if (_attributeIndex == -1)
            	return 0;
        	object val0 = ((Instance)iFirst).getValue(_attributeIndex);
        	object val1 = ((Instance)iSecond).getValue(_attributeIndex);
        	if (val0 is java.lang.Integer && val1 is java.lang.Integer)
            	return compareIntegers((java.lang.Integer)val0, (java.lang.Integer)val1);
        	if (val0 is java.util.Date && val1 is java.util.Date)
            	return compareDates((java.util.Date)val0, (java.util.Date)val1);
        	// Mixed or other types fall back to their text; a null becomes "" and so sorts before
        	// non-empty text.
        	val0 = val0 != null ? val0.ToString() : "";
        	val1 = val1 != null ? val1.ToString() : "";
        	return _collator.compare((string)val0, (string)val1);
		}

    	private void InitBlock(PPRReplicaSortServices enclosingInstance)
    	{
    		this._enclosingInstance = enclosingInstance;
    	}

    	private PPRReplicaSortServices _enclosingInstance;
    }
	 }


}
