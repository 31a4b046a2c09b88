/*
 * Turns one table of a replica into a WSDatasResultSet of column definitions and rows of raw
 * values. Column types come from PPRReplicaServices.getColumnType, so the codes match those stored
 * in the replica's model class.
 */
using System;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyreplica;
using com.quavanex.PPRNBregistry.controler.interfaces.type;



namespace com.quavanex.PPRNPEWS.utils
{ 
	  public class WSDatasConvertor
	 {
	public static CATTrace _trace = new CATTrace("WSDatasConvertor");

	/// <summary>
	/// One column per attribute of the table (typed by PPRReplicaServices.getColumnType) and one row
	/// per instance. A null table name takes the first class other than the model; null when the
	/// replica or the table is missing.
	/// </summary>
	public static WSDatasResultSet convertFrom(com.quavanex.catjwsinfra.catjwsitype.ReplicaHolder replicaHolder, string tableName)
	{
    	Replica replica = replicaHolder != null ? replicaHolder.getValue() : null;
    	if (replica == null)
        	return null;
    	ClassDefSet classes = replica.getClasses();
    	ClassDef classDef = classes.getItem(tableName);
    	// Runs only when no table name was given; the classDef test stops the loop at the first
    	// class other than the model.
    	for (int i = 0; tableName == null && classDef == null && i < classes.getCount(); i++)
        	if (!PPRReplicaServices.META_MODEL.Equals(classes.getItem(i).getName()))
            	classDef = classes.getItem(i);
    	_trace.traceText("WSDatasConvertor.convertFrom table=" + tableName + " found=" + (classDef != null));
    	if (classDef == null)
        	return null;
    	AttributeDefList attributes = classDef.getAttributes();
    	java.util.Vector columns = new java.util.Vector();
    	for (int i = 0; i < attributes.getCount(); i++)
        	columns.addElement(new WSColumnDefinition(attributes.getItem(i).getName(), PPRReplicaServices.getColumnType(attributes.getItem(i))));
    	java.util.Vector rows = new java.util.Vector();
    	InstanceSet instances = classDef.getInstances();
    	for (int r = 0; r < instances.getCount(); r++)
    	{
        	// Values are read by attribute index, so element i of each row matches column i.
        	object[] row = new object[attributes.getCount()];
        	for (int i = 0; i < row.Length; i++)
            	row[i] = instances.getItem(r).getValue(i);
        	rows.addElement(row);
    	}
    	return new WSDatasResultSet(columns, rows);
	}

	/// <summary>
	/// Returns the first column whose name equals the given one, or null if none does.
	/// </summary>
	private static WSColumnDefinition getColumnFromName(java.util.Vector columns, string name)
	{
    	WSColumnDefinition column = null;
    	java.util.Enumeration columnEnum = columns.elements();
    	while (columnEnum.hasMoreElements())
    	{
        	column = (WSColumnDefinition)columnEnum.nextElement();
        	if (name.Equals(column.getName()))
            	return column;
    	}
    	return null;
	}

	/// <summary>
	/// With no attribute definition, the code starts at 0 and only the user checks can change it,
	/// to 11. Example: ("idUser", "PeopleList") gives 11 and ("Name", "Part") gives 0.
	/// </summary>
	public static int getColumnType(string attributeName, string typeName)
	{
    	return PPRReplicaServices.getColumnType(null, typeName, attributeName);
	}
	 }
}
