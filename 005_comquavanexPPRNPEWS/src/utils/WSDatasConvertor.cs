using System;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyreplica;
using com.quavanex.PPRNBregistry.controler.interfaces.type;



namespace com.quavanex.PPRNPEWS.utils
{ 
	  public class WSDatasConvertor
	 {
	public static CATTrace _trace;

	/// <summary>
	/// Linear search; returns null when no column has that name. Throws if name is null.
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
	/// Works out the type from the name and type name only, with no attribute definition.
	/// </summary>
	public static int getColumnType(string attributeName, string typeName)
	{
    	return PPRReplicaServices.getColumnType(null, typeName, attributeName);
	}
	 }
}
