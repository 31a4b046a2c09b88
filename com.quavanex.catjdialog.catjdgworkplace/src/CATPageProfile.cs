/*
 * Reads one Page element of the workplace definition into its Id, Name and Type, plus an instance
 * profile for each child element in document order. CATWorkplaceServices reads the internal
 * instance array directly to filter it.
 */
namespace com.quavanex.catjdialog.catjdgworkplace
{
	using System;
	using com.quavanex.catjsystem.catjsyxmlapp;
	
	/// <summary> A page of a workplace: &lt;Page Id Name Type&gt; with its &lt;Instance&gt; elements. </summary>
	public class CATPageProfile
	{
		/// <summary> Filters of CATWorkplaceServices.getAppList and getAppInstances. </summary>
		public const int ALL = 0;
		public const int ALL_APPS = 0;
		/// <summary>
		/// getAppInstances drops generative applications only for this value; any other filter,
		/// such as ALL_APPS, keeps every instance.
		/// </summary>
		public const int WITHOUT_GENERATIVE_APP = 1;
		
		private String _id;
		private String _name;
		private String _type;
		internal CATAppInstanceProfile[] _instances;
		
		internal CATPageProfile(CATXmlDefaultNode iNode)
		{
			_id = iNode.getAttr("Id", null);
			_name = iNode.getAttr("Name", null);
			_type = iNode.getAttr("Type", null);
			java.util.Vector insts = new java.util.Vector();
			for (java.util.Enumeration e = iNode.getChildren(); e.hasMoreElements(); )
				insts.addElement(new CATAppInstanceProfile((CATXmlDefaultNode) e.nextElement()));
			// A page without child elements gets an empty array, not null.
			_instances = new CATAppInstanceProfile[insts.size()];
			insts.copyInto(_instances);
		}
		
		public virtual String getId()
		{
			return _id;
		}
		
		public virtual String getName()
		{
			return _name;
		}
		
		public virtual String getType()
		{
			return _type;
		}
	}
}
