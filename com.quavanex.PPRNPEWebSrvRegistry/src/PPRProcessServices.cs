/*
 * Keeps one static table that lists process actions for each object type name, and answers which
 * actions apply to a set of UIDs. The register, remove, reset and type methods edit that table,
 * and SaveActionRegistry and LoadFromActionRegistry hand it to PPRProcessDataRegAccess. The table
 * and the process list are static, so every instance shares them, whether it comes from the public
 * constructor or from getPPRProcessServices. getProcessList builds its list from the prefix and
 * path system properties and caches it until resetProcessList is called. The private DOM helpers
 * read child elements and attribute values.
 */
using System;
using System.Collections;
using com.quavanex.catjwsinfra;
using com.quavanex.PPRNBregistry.action.defaultkit;
using com.quavanex.PPRNBregistry.action.interfaces;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNPEWebSrvRegistry;
namespace com.quavanex.PPRNPEWebSrvRegistry
{
	public partial class PPRProcessServices : com.quavanex.PPRNBregistry.action.interfaces.ActionAdapterIF
	{
		/// <summary>
		/// Maps a type name to a Vector of actions. A key with an empty Vector is a registered type
		/// that has no actions.
		/// </summary>
		private static java.util.Hashtable listOfSupportedTypes = new java.util.Hashtable();

		private static PPRProcessServices inst;

		private static PPR_Process[] prcs;

		public static System.String prefix = java.lang.System.getProperty("PPRProcessPrefix");

		public static System.String theprocesspath = java.lang.System.getProperty("PPRProcessPath");

		/// <summary>
		/// Creates the instance on the first call and returns that same object on later calls.
		/// </summary>
		public static PPRProcessServices getPPRProcessServices()
		{
			if (inst == null)
				inst = new PPRProcessServices();
			return inst;
		}

		public PPRProcessServices()
		{
		}

		public virtual ActionRepSet getActionsOn(SessionToken sessionToken, PortalUID[] uids)
		{
			ActionRepSet acCommandRepSet;
			acCommandRepSet = new ActionRepSet();
			// Actions are appended in UID order, so a type that appears twice in uids adds its
			// actions twice. Types with no entry are skipped.
			for (int i = 0; i < uids.Length; i++)
			{
				System.String type;
				type = uids[i].getType();
				java.util.Vector actions;
				actions = (java.util.Vector)PPRProcessServices.listOfSupportedTypes.get(type);
				if (actions != null)
				{
					for (int j = 0; j < actions.size(); j++)
					{
						ActionRepIF action;
						action = (ActionRepIF)actions.elementAt(j);
						acCommandRepSet.addActionRep(null, action);
					}
				}
			}
			return acCommandRepSet;
		}

		public virtual void registerActions(System.String type, PPR_Process[] actions)
		{
			java.util.Vector typeActions = (java.util.Vector)PPRProcessServices.listOfSupportedTypes.get(type);
			if (typeActions == null)
			{
				typeActions = new java.util.Vector();
				PPRProcessServices.listOfSupportedTypes.put(type, typeActions);
			}
			// No duplicate check is made, so registering the same process twice lists it twice.
			for (int i = 0; i < actions.Length; i++)
				typeActions.addElement(actions[i]);

		}

		public virtual void removeActions(System.String type, PPR_Process[] actions)
		{
			java.util.Vector typeActions = (java.util.Vector)PPRProcessServices.listOfSupportedTypes.get(type);
			// A missing type is created here too, so removing from an unknown type registers that
			// type with an empty list.
			if (typeActions == null)
			{
				typeActions = new java.util.Vector();
				PPRProcessServices.listOfSupportedTypes.put(type, typeActions);
			}
			// Vector.removeElement drops only the first equal element, so a process registered
			// twice needs two removals.
			for (int i = 0; i < actions.Length; i++)
				typeActions.removeElement(actions[i]);

		}

		public virtual void resetActions(System.String type)
		{
			// A null type is ignored. An existing type keeps its key but loses all its actions.
			if (type != null)
				PPRProcessServices.listOfSupportedTypes.put(type, new java.util.Vector());
		}

		public virtual void resetAllActions()
		{
			// A new table is swapped in, so a table already returned by getListOfRegisteredActions
			// keeps the old entries.
			PPRProcessServices.listOfSupportedTypes = new java.util.Hashtable();
		}

		public virtual java.util.Hashtable getListOfRegisteredActions()
		{
			// Returns the live table, not a copy, so changes made through it change the registry.
			return PPRProcessServices.listOfSupportedTypes;
		}

		public virtual java.util.Vector getListOfRegisteredTypes()
		{
			java.util.Vector types;
			types = new java.util.Vector();
			// Hashtable enumeration order is not defined, so the types come back in no fixed
			// order.
			java.util.Enumeration e = PPRProcessServices.listOfSupportedTypes.keys();
			while (e.hasMoreElements())
			{
				System.String type;
				type = (System.String)e.nextElement();
				types.addElement(type);
			}
			return types;
		}

		public virtual void registerType(System.String type)
		{
			// An existing type keeps its actions. Only an absent type gets an empty list.
			if (PPRProcessServices.listOfSupportedTypes.get(type) == null)
				PPRProcessServices.listOfSupportedTypes.put(type, new java.util.Vector());
		}

		public virtual void unregisterType(System.String type)
		{
			if (PPRProcessServices.listOfSupportedTypes.get(type) != null)
				PPRProcessServices.listOfSupportedTypes.remove(type);
		}

		public virtual void SaveActionRegistry()
		{
			PPRProcessDataRegAccess.SaveActionRegistry(PPRProcessServices.listOfSupportedTypes);
		}

		public virtual void LoadFromActionRegistry()
		{
			// The old table is replaced before loading, so earlier registrations are not merged
			// with the loaded data.
			PPRProcessServices.listOfSupportedTypes = new java.util.Hashtable();
			PPRProcessDataRegAccess.LoadFromActionRegistry(PPRProcessServices.listOfSupportedTypes);
		}

		public virtual PPR_Process[] getProcessList()
		{
			// Built on the first call and cached. resetProcessList clears it, so the next call
			// lists the processes again.
			if (PPRProcessServices.prcs == null)
				PPRProcessServices.prcs = PPRProcessServices.listProcess(PPRProcessServices.theprocesspath, PPRProcessServices.prefix);
			return PPRProcessServices.prcs;
		}

		public virtual void resetProcessList()
		{
			PPRProcessServices.prcs = null;
		}

		public static void main(System.String[] args)
		{
			PPRProcessServices services;
			services = new PPRProcessServices();
			PPR_Process[] processes;
			processes = services.getProcessList();
			services.registerActions("All", processes);
		}

		/// <summary>
		/// True only when exactly one direct child has the given name. No match gives false, and a
		/// second match returns false at once.
		/// </summary>
		private static bool unique(org.w3c.dom.Node root, System.String name)
		{
			org.w3c.dom.NodeList children;
			children = root.getChildNodes();
			bool bfind;
			bfind = false;
			for (int i = 0; i < children.getLength(); i++)
			{
				org.w3c.dom.Node child;
				child = children.item(i);
				if (child.getNodeName().Equals(name))
				{
					if (bfind == false)
						bfind = true;
					else
						return false;
				}
			}
			return bfind;
		}

		/// <summary>
		/// Only direct children are searched, and the first match is returned.
		/// </summary>
		private static org.w3c.dom.Node item(org.w3c.dom.Node root, System.String name)
		{
			org.w3c.dom.NodeList children;
			children = root.getChildNodes();
			for (int i = 0; i < children.getLength(); i++)
			{
				org.w3c.dom.Node child;
				child = children.item(i);
				if (child.getNodeName().Equals(name))
					return child;
			}
			return null;
		}

		private static System.String value(org.w3c.dom.Node node, System.String name)
		{
			org.w3c.dom.NamedNodeMap atts;
			atts = node.getAttributes();
			// A node without attributes, such as a text node, yields null, and so does a missing
			// attribute.
			if (atts == null)
				return null;
			org.w3c.dom.Node att;
			att = atts.getNamedItem(name);
			if (att == null)
				return null;
			
			return att.getNodeValue();
		}

		private static System.String value(org.w3c.dom.Node node)
		{
			// A null node gives null instead of throwing.
			if (node != null)
				
				return node.getNodeValue();
			return null;
		}

		private static void fireAction(PPR_Process prc, System.Object sessiontoken, System.String uid)
		{
		}
	}
}
