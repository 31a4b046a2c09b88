/*
 * Holds a method's name, id, alias and description. When it is built with the six-argument
 * constructor, it also holds a single input name and type and has monoarg set. ToString shows the
 * input part only for that single-input form.
 */
using System;
using com.quavanex.PPRNPEWebSrvRegistry;
namespace com.quavanex.PPRNPEWebSrvRegistry
{
	public class PPR_Method
	{
		public System.String name;

		public System.String id;

		public System.String alias;

		public System.String description;

		public bool monoarg;

		public System.String inputname;

		public System.String inputtype;

		public PPR_Method(System.String name, System.String id, System.String alias, System.String description)
		{
			// The fields are cleared before assignment, so the four-argument form leaves monoarg
			// false and the input fields null.
			this.name = null;
			this.id = null;
			this.alias = null;
			this.description = null;
			monoarg = false;
			inputname = null;
			inputtype = null;
			this.name = name;
			this.id = id;
			this.alias = alias;
			this.description = description;
		}

		public PPR_Method(System.String name, System.String id, System.String alias, System.String description, System.String inputname, System.String inputtype):this(name, id, alias, description)
		{
			monoarg = true;
			this.inputname = inputname;
			this.inputtype = inputtype;
		}

		public override System.String ToString()
		{
			if (!monoarg)
				return "PPR_Method[ " + name + " , " + id +" , " + alias + "]";
			return "PPR_Method[ monoarg " + name + " , " + id + " , " + alias + " / " + inputname + " - " + inputtype + "]";
		}
	}
}
