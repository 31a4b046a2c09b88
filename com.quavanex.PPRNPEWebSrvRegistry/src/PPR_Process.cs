/*
 * Describes one process as an ActionRepIF entry. It is built either from values or from a
 * PPR_Process DOM element, and toXML writes it back as XML. A single-step process has monostep set
 * and carries the step's name, input name and input type. The ActionRepIF getters return the id
 * and alias, and the path, icon, enabled and menu getters return fixed values.
 */
using System;
using com.quavanex.PPRNBregistry.action.interfaces;
using com.quavanex.PPRNPEWebSrvRegistry;

namespace com.quavanex.PPRNPEWebSrvRegistry
{
	public class PPR_Process : ActionRepIF
	{
		public System.String name;

		public System.String id;

		public System.String alias;

		public System.String description;

		public bool monostep;

		public System.String stepname;

		public System.String inputname;

		public System.String inputtype;

		public PPR_Process(System.String name, System.String id, System.String alias, System.String description)
		{
			this.name = null;
			this.id = null;
			this.alias = null;
			this.description = null;
			monostep = false;
			stepname = null;
			inputname = null;
			inputtype = null;
			this.name = name;
			this.id = id;
			this.alias = alias;
			this.description = description;
		}

		public PPR_Process(System.String name, System.String id, System.String alias, System.String description, System.String stepname, System.String inputname, System.String inputtype):this(name, id, alias, description)
		{
			monostep = true;
			this.stepname = stepname;
			this.inputname = inputname;
			this.inputtype = inputtype;
		}

		public PPR_Process(org.w3c.dom.Node node)
		{
			name = null;
			id = null;
			alias = null;
			description = null;
			monostep = false;
			stepname = null;
			inputname = null;
			inputtype = null;
			// A node whose name is not PPR_Process leaves every field null and monostep false.
			if (node.getNodeName().Equals("PPR_Process"))
			{
				// DOM getAttribute returns an empty string for a missing attribute, so fields read
				// here are never null.
				name = ((org.w3c.dom.Element)node).getAttribute("name");
				id = ((org.w3c.dom.Element)node).getAttribute("id");
				alias = ((org.w3c.dom.Element)node).getAttribute("alias");
				description = ((org.w3c.dom.Element)node).getAttribute("description");

				org.w3c.dom.NodeList children = node.getChildNodes();
				// Exactly one child element, of whatever name, makes the process single-step.
				// Text between tags is skipped.
				org.w3c.dom.Node child = null;
				int elements = 0;
				for (int i = 0; children != null && i < children.getLength(); i++)
				{
					if (children.item(i) is org.w3c.dom.Element)
					{
						child = children.item(i);
						elements++;
					}
				}
				// With zero, or with two or more, child elements the process stays multi-step and
				// the step fields stay null. The cast below holds because only Elements were
				// counted.
				if (elements == 1)
				{
					monostep = true;
					stepname = ((org.w3c.dom.Element)child).getAttribute("stepname");
					inputname = ((org.w3c.dom.Element)child).getAttribute("inputname");
					inputtype = ((org.w3c.dom.Element)child).getAttribute("inputtype");
				}
			}
		}

		/// <summary>
		/// Values are escaped, so a quote, "&amp;" or "&lt;" in them reads back as written.
		/// The element names match those read by the node constructor.
		/// </summary>
		public virtual System.String toXML()
		{
			System.Text.StringBuilder txt = new System.Text.StringBuilder();
			txt.Append(
				"<PPR_Process name=\"" + 
				escape(name) + 
				"\" id=\"" + 
				escape(id) + 
				"\" alias=\"" + 
				escape(alias) + 
				"\" description=\"" + 
				escape(description) + "\" >\n");
			// The child element is written as monostep, though the node constructor accepts a
			// single child element of any name.
			if (monostep)
			{
				txt.Append(
					"<monostep stepname=\"" + 
					escape(stepname) + 
					"\" inputname=\"" + 
					escape(inputname) + 
					"\" inputtype=\"" + 
					escape(inputtype) + "\" >\n");
				txt.Append("</monostep>\n");
			}
			txt.Append("</PPR_Process>\n");
			return txt.ToString();
		}

		/// <summary>
		/// '&amp;' is replaced first; otherwise the '&amp;' of an entity made earlier would be
		/// escaped again, turning "&lt;" into "&amp;amp;lt;". For "a&lt;b&amp;c" the result is
		/// "a&amp;lt;b&amp;amp;c". A null stays null, and the string concatenation in toXML writes
		/// it as an empty value, which reads back as an empty string.
		/// </summary>
		private static System.String escape(System.String value)
		{
			if (value == null)
				return null;
			return value.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;").Replace(">", "&gt;");
		}

		public override System.String ToString()
		{
			if (!monostep)
				return "PPR_Process[ " + name + " , " + id + " , " + alias + "]";
			return "PPR_Process[ monostep " + name + " , " + id + " , " + alias + " / " + stepname + " - " + inputname + " - " + inputtype + "]";
		}

		/// <summary> Service name
		/// 
		/// *
		/// </summary>
		public virtual System.String getID()
		{
			return id;
		}

		/// <summary> action alias
		/// 
		/// *
		/// </summary>
		public virtual System.String getAlias()
		{
			return alias;
		}

		/// <summary> action location
		/// 
		/// *
		/// </summary>
		public virtual System.String getPath()
		{
			// Constant, whatever the process fields hold.
			return "Local";
		}

		/// <summary> action icon
		/// 
		/// *
		/// </summary>
		public virtual System.String getIcon()
		{
			return null;
		}

		/// <summary> is action enabled
		/// 
		/// *
		/// </summary>
		public virtual bool isEnabled()
		{
			// Always false, so every process reports itself as disabled. addInCtxMenu below is the
			// only one of these flags that returns true.
			return false;
		}

		/// <summary> should we add it in tool bar?
		/// 
		/// *
		/// </summary>
		public virtual bool addInToolBar()
		{
			return false;
		}

		/// <summary> should we add it in the contextual menu
		/// 
		/// *
		/// </summary>
		public virtual bool addInCtxMenu()
		{
			return true;
		}
	}
}
