using System;
namespace com.quavanex.catjdialog
{
	using CATXMLNode = com.quavanex.catjsystem.CATXMLNode;
	using CATXmlDefaultNode = com.quavanex.catjsystem.catjsyxmlapp.CATXmlDefaultNode;
	using Vector = java.util.Vector;

	/// <summary> Builds widget trees from XMLDlg nodes and reads and writes widget properties by name. </summary>
	public abstract partial class CATDialog
	{
		static CATDialog()
		{
			// Tags read by their container's initFromXML rather than built as widgets.
			_filterTag = new Vector();
			_filterTag.addElement("GC");
			_filterTag.addElement("Column");
			_filterTag.addElement("Row");
			_filterTag.addElement("Item");
		}

		/// <summary> Properties of a widget class: {name, type} for each public set&lt;Name&gt; taking a String, int or boolean. </summary>
		public static System.Object[][] getProperties(System.String iClass)
		{
			lock (_properties)
			{
				System.Object[][] lResult = (System.Object[][]) _properties.get(iClass);
				if (lResult != null)
					return lResult;
				Vector lResults = new Vector();
				java.lang.reflect.Method[] lMethods = java.lang.Class.forName(iClass).getMethods();
				for (int i = 0; i < lMethods.Length; i++)
				{
					java.lang.Class[] lTypes = lMethods[i].getParameterTypes();
					System.String lName = lMethods[i].getName();
					if (lName.StartsWith("set") && lName.Length > 3 && lTypes.Length == 1 && getConverter(lTypes[0]) != null)
						lResults.addElement(new System.Object[] { lName.Substring(3), lTypes[0] });
				}
				lResult = new System.Object[lResults.size()][];
				lResults.copyInto(lResult);
				_properties.put(iClass, lResult);
				return lResult;
			}
		}

		private static System.Type getConverter(java.lang.Class iType)
		{
			System.Type lType = iType.ToType();
			return lType == typeof(System.String) || lType == typeof(int) || lType == typeof(bool) ? lType : null;
		}

		/// <summary> Sets a named property from its text: calls set&lt;Name&gt; with the value converted. </summary>
		public virtual void setProperty(System.String iName, System.String iValue)
		{
			System.Object[][] properties = getProperties();
			for (int i = 0; i < properties.Length; i++)
			{
				if (!iName.Equals(properties[i][0]))
					continue;
				java.lang.Class lType = (java.lang.Class) properties[i][1];
				System.Type lConv = getConverter(lType);
				System.Object lValue = iValue;
				if (lConv == typeof(int))
				{
					// A value that is not a number is left to the widget's own initFromXML
					// (e.g. DefaultButton="Apply").
					try { lValue = java.lang.Integer.parseInt(iValue.Trim()); }
					catch (java.lang.NumberFormatException) { return; }
				}
				else if (lConv == typeof(bool))
					lValue = "true".Equals(iValue.Trim().ToLowerInvariant());
				try
				{
					java.lang.Class.FromType(GetType()).getMethod("set" + iName, new java.lang.Class[] { lType }).invoke(this, new System.Object[] { lValue });
				}
				catch (java.lang.reflect.InvocationTargetException e)
				{
					throw e.getTargetException();
				}
				return;
			}
			getSession().Assert("CATJDialog", "CATJDialog.setProperty", "No property " + iName + " in " + GetType().FullName);
		}

		/// <summary> Builds the widget of an XMLDlg node under iParent, then its children; binds the
		/// controller's public field named after the widget (with or without a leading '_', or '_' and the
		/// name with a lower-case first letter: "LabelFeedback" binds _labelFeedback) and the callbacks
		/// named by the node's notification attributes, then sends the create notification.
		/// A root node without a controller may name its controller class with Controller="...".
		/// </summary>
		public static CATDialog instanciate(CATDialog iParent, CATXMLNode iNode, System.Object iController, System.String iMessageCatalog)
		{
			System.String lTag = ((CATXmlDefaultNode) iNode).getTag();
			if (_filterTag.contains(lTag))
				return null;
			System.String lName = iNode.getAttr("Name", lTag);
			System.String lClass = getWidgetClass(iParent.getSession().getEnv(), lTag);
			if (iController == null && iNode.getAttr("Controller", null) != null)
				iController = java.lang.Class.forName(iNode.getAttr("Controller", null)).newInstance();
			CATDialog lWidget;
			try
			{
				java.lang.reflect.Constructor lCtor = java.lang.Class.forName(lClass).getConstructor(new java.lang.Class[] { java.lang.Class.FromType(typeof(CATDialog)), java.lang.Class.FromType(typeof(System.String)) });
				lWidget = (CATDialog) lCtor.newInstance(new System.Object[] { iParent, lName });
			}
			catch (java.lang.reflect.InvocationTargetException e)
			{
				throw e.getTargetException();
			}
			if (iMessageCatalog != null)
				lWidget.setMessageCatalog(iMessageCatalog);
			if (iController != null)
			{
				System.Reflection.FieldInfo lField = iController.GetType().GetField("_" + lName) ?? iController.GetType().GetField(lName)
					?? iController.GetType().GetField("_" + lName.Substring(0, 1).ToLowerInvariant() + lName.Substring(1));
				if (lField != null && lField.FieldType.IsInstanceOfType(lWidget))
					lField.SetValue(iController, lWidget);
			}
			lWidget.instanciateChildren(iNode, iController);
			lWidget.initFromXML(iNode);
			if (iController != null)
			{
				// Every get<N>Notification() giving a CATNotification or a subclass (e.g. a table's
				// CellAction) can be bound by an attribute N.
				java.lang.reflect.Method[] lMethods = java.lang.Class.FromType(lWidget.GetType()).getMethods();
				for (int i = 0; i < lMethods.Length; i++)
				{
					System.String lGetter = lMethods[i].getName();
					if (!lGetter.StartsWith("get") || !lGetter.EndsWith("Notification") || lGetter.Length <= 15 || lMethods[i].getParameterTypes().Length != 0
						|| !typeof(CATNotification).IsAssignableFrom(lMethods[i].getReturnType().ToType()))
						continue;
					System.String lMethod = iNode.getAttr(lGetter.Substring(3, lGetter.Length - 15), null);
					if (lMethod != null)
						lWidget.addCallback((CATNotification) lMethods[i].invoke(lWidget, new System.Object[0]), iController, lMethod, null);
				}
			}
			lWidget.sendNotification(lWidget.getCreateNotification());
			return lWidget;
		}
	}
}
