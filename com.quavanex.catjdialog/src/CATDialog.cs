using System;
namespace com.quavanex.catjdialog
{
	
	using System;
	using CATJSException = com.quavanex.catjsystem.CATJSException;
	using CATODTRecorder = com.quavanex.catjsystem.CATODTRecorder;
	using CATSession = com.quavanex.catjsystem.CATSession;
	using CATXMLErrors = com.quavanex.catjsystem.CATXMLErrors;
	using CATXMLNode = com.quavanex.catjsystem.CATXMLNode;
	using CATLicensingError = com.quavanex.catjsystem.CATLicensingError;
	using CATCallTracker = com.quavanex.catjsystem.catjsyprofiler.CATCallTracker;
	using CATIOdtSupport = com.quavanex.catjsystem.catjsyodt.CATIOdtSupport;
	using CATXmlDefaultNode = com.quavanex.catjsystem.catjsyxmlapp.CATXmlDefaultNode;
	using Hashtable = java.util.Hashtable;
	using Vector = java.util.Vector;
	
	/// <summary> This class embodies the most basic element of any user interface:
	/// the Dialog Element -  this class is the abstract parent class of any User
	/// Interface element i.e.  CATDialog is the parent class of all the
	/// CAT... GUI classes
	/// </summary>
	public abstract partial class CATDialog:CATCallbackSource
	{
		/// <summary> The default context, no recording, no ODT capture.
		/// 
		/// </summary>
		/// <seealso cref="RECORD_CTX">
		/// </seealso>
		/// <seealso cref="REPLAY_CTX">
		/// </seealso>
		public const int NO_CTX = 0;
		
		/// <summary> The record context in which ODT operates. 
		/// 
		/// signals that we are capturing the state (aka ODT-izing)
		/// </summary>
		/// <seealso cref="NO_CTX">
		/// </seealso>
		/// <seealso cref="REPLAY_CTX">
		/// </seealso>
		
		public const int RECORD_CTX = 1;
		
		/// <summary> The replay context in which ODT operates. 
		/// 
		/// signals that we are applying a previously-captured
		/// state (aka ER-ing)
		/// </summary>
		/// <seealso cref="NO_CTX">
		/// </seealso>
		/// <seealso cref="RECORD_CTX">
		/// </seealso>
		
		public const int REPLAY_CTX = 2;

		private static Hashtable _notifications = new Hashtable();
		private static Hashtable _properties = new Hashtable();
		private static CATNotification _create = new CATNotification("Create");
		private static CATNotification _destroy = new CATNotification("Destroy");
		private static CATNotification _removeChild = new CATNotification("RemoveChild");
		private static CATNotification _newChild = new CATNotification("NewChild");
		[com.ms.vjsharp.cor.JavaFlags(12)]
		public static CATNotification _setDocument = new CATNotification("SetDocument");
		private static Hashtable _extensions = new Hashtable();
		private static Hashtable _notifs = new Hashtable();
		private CATDialog _parent = null;
		private System.Object _sticker = null;
		private System.String _name = null;
		private Vector _children = null;
		private bool _visibility = true;
		private bool _asyncRefresh = false;
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public System.String _messageCatalog = null;
		private static Hashtable _widgetClass = new Hashtable();
		private static Vector _filterTag;
		
		public CATDialog(CATDialog iParent, System.String iName)
		{
			_children = null;
			_parent = iParent;
			_sticker = CATCallTracker.trackObject(getSession(), this);
			_name = iName;
			
			// Names may not hold '.', ' ' or '_' because '.' joins names into NLS message keys in
			// getNLS and '/' paths rely on plain names.
			if (_name.IndexOf('.') != -1 || _name.IndexOf('_') != -1 || _name.IndexOf(' ') != -1)
				getSession().Assert("CATDialog", "CATDialog.CATDialog", "The name " + _name + " contains \".\", \" \" or \"_\" which is not supported !");
			if (_parent != null)
			{
				// A duplicate name is only reported; the widget is still added, and getChild and
				// search then find the first one.
				if (_parent.getChild(_name) != null)
					System.Console.Out.WriteLine("The name " + _name + " is already used in the same container");
				if (_parent._children == null)
					_parent._children = new Vector();
				_parent._children.addElement(this);
				// The parent is told before the subclass constructor body has run, so listeners
				// see a partially built child.
				_parent.sendNotification(_newChild);
			}
		}


		[com.ms.vjsharp.cor.JavaFlags(17)]
		public void checkFrameworkLicense(System.String iFrameworkName)
		{
			com.quavanex.catjsystem.catjsylm.CATLM lm = com.quavanex.catjsystem.CATLicenseServer.getLM(getSession());
			com.quavanex.catjsystem.catjsylm.CATLMContext iGrantCtx = com.quavanex.catjsystem.CATLicenseServer.getContext(getSession());
			if (lm == null)
				throw new CATLicensingError();
			// Both a missing license manager and a refusal raise CATLicensingError.
			if (!lm.isFrameworkAuthorized(iGrantCtx, iFrameworkName, 2))
				throw new CATLicensingError();
		}
		
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public void checkProductLicense(System.String iProductName)
		{
			com.quavanex.catjsystem.catjsylm.CATLM lm = com.quavanex.catjsystem.CATLicenseServer.getLM(getSession());
			com.quavanex.catjsystem.catjsylm.CATLMContext iGrantCtx = com.quavanex.catjsystem.CATLicenseServer.getContext(getSession());
			if (lm == null)
				throw new CATLicensingError();
			if (!lm.isProductAuthorized(iGrantCtx, iProductName))
				throw new CATLicensingError();
		}
		
		/// <summary> Searches the list of widget names contained in the current container.
		/// 
		/// </summary>
		/// <returns> Returns the widget with the input name.
		/// </returns>
		public virtual CATDialog getChild(System.String iName)
		{
			if (_children == null || iName == null)
				return null;
			java.util.Enumeration lChildren = _children.elements();
			while (lChildren.hasMoreElements())
			{
				CATDialog lChild = (CATDialog) lChildren.nextElement();
				if (lChild.getName().CompareTo(iName) == 0)
					return lChild;
			}
			return null;
		}


		/// <summary> Returns is visible
		/// 
		/// </summary>
		public virtual bool getVisibility()
		{
			return _visibility;
		}
		
		/// <summary> Sets visibility  
		/// 
		/// </summary>
		public virtual void  setVisibility(bool iVisibility)
		{
			if (_visibility == iVisibility) // Avoid unecessary mofifications
				return ;
			_visibility = iVisibility;
			sendNotification(CATPrivate._refreshVisibility);
		}
		
		/// <summary> Returns is auto-refreshable
		/// 
		/// </summary>
		public virtual bool getAsyncRefreshable()
		{
			return _asyncRefresh;
		}
		
		/// <summary> Sets auto-refreshable  
		/// 
		/// </summary>
		public virtual void  setAsyncRefreshable(bool iRefreshable)
		{
			_asyncRefresh = iRefreshable;
		}
		
		/// <summary> Refresh a widget that is auto-refreshable
		/// 
		/// </summary>
		public virtual void  requestAsyncRefresh()
		{
			if (_asyncRefresh && isDisplayed() && getVisibility())
				sendNotification(CATPrivate._asynchronousRefresh);
		}
		
		/// <summary> Returns is displayed
		/// 
		/// </summary>
		public virtual bool isDisplayed()
		{
			if (_parent == null)
				return false;
			// Displayed only if visible, every ancestor is displayed and each parent counts this
			// as a displayed child; a root is never displayed.
			return getVisibility() && _parent.isDisplayed() && (_parent.isChildDisplayed(this))?true:false;
		}
		
		/// <summary> Shows the element.
		/// 
		/// </summary>
		public virtual bool show()
		{
			if (_parent == null)
				return true;
			return _parent.displayChild(this);
		}
		
		/// <summary> Display the child widget given in input
		/// 
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual bool displayChild(CATDialog iChild)
		{
			if (_parent == null)
				return true;
			// Base containers ignore which child is asked for and just ask their own parent to
			// display them.
			return _parent.displayChild(this);
		}
		
		/// <summary> Returns if a child widget of the current container is displayed
		/// 
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual bool isChildDisplayed(CATDialog iChild)
		{
			if (_children == null)
				return false;
			return _children.contains(iChild);
		}
		
		/// <summary> Returns list of current children of the widget.
		/// 
		/// This method is designed to give back the children of the current widget.
		/// Only the first level of children widget is retrieved.
		/// </summary>
		/// <returns> Enumeration of the child widgets.
		/// </returns>
		public virtual java.util.Enumeration getChildren()
		{
			if (_children == null)
				return null;
			// Enumerates a clone so callers can add or destroy children while iterating.
			return ((Vector) _children.clone()).elements();
		}
		
		public virtual bool hasChildren()
		{
			if (_children == null || _children.size() == 0)
				return false;
			return true;
		}
		
		/// <summary> Retrieves the notification names of dialog widget.
		/// 
		/// </summary>
		public virtual System.String[] getNotifications()
		{
			return getNotifications(this.GetType().FullName);
		}
		
		public static System.String[] getNotifications(System.String iClass)
		{
			// Results are cached per class name under this lock; a class that cannot be found
			// returns null and is not cached.
			lock (_notifications)
			{
				System.String[] lResult = (System.String[]) _notifications.get(iClass);
				if (lResult != null)
					return lResult;
				
				try
				{
					java.lang.reflect.Method[] lMethods = java.lang.Class.forName(iClass).getMethods();
					Vector lResults = new Vector();
					for (int i = 0; i < lMethods.Length; i++)
						if (lMethods[i].getName().StartsWith("get") && lMethods[i].getName().EndsWith("Notification") && lMethods[i].getReturnType() == java.lang.Class.FromType(typeof(CATNotification)))
							if (lMethods[i].getParameterTypes() == null || lMethods[i].getParameterTypes().Length == 0)
								lResults.addElement(lMethods[i].getName().Substring(3, (lMethods[i].getName().Length) - (12) - (3)));
					lResult = new System.String[lResults.size()];
					lResults.copyInto(lResult);
					_notifications.put(iClass, lResult);
					return lResult;
				}
				catch (java.lang.ClassNotFoundException)
				{
					return null;
				}
			}
		}
		
		/// <summary> Retrieves the properties of dialog widget.
		/// 
		/// </summary>
		public virtual System.Object[][] getProperties()
		{
			return getProperties(this.GetType().FullName);
		}
		
		/// <summary> Retrieves the value of a named property.
		/// 
		/// </summary>
		/// <param name="iName">The name of the property.
		/// </param>
		public virtual System.Object getProperty(System.String iName)
		{
			try
			{
				java.lang.reflect.Method method = java.lang.Class.FromType(this.GetType()).getMethod("get" + iName, new java.lang.Class[0]);
				return method.invoke(this, new System.Object[0]);
			}
			catch (java.lang.NoSuchMethodException)
			{
				getSession().Assert("CATJDialog", "CATJDialog.getProperty", "No method get" + iName);
			}
			catch (java.lang.IllegalAccessException)
			{
				getSession().Assert("CATJDialog", "CATJDialog.getProperty", "Method get" + iName + " not accessible");
			}
			catch (java.lang.reflect.InvocationTargetException)
			{
				getSession().Assert("CATJDialog", "CATJDialog.getProperty", "Exception in call to get" + iName);
			}
			// Reached after a failed lookup or call, once Assert has returned.
			return null;
		}
		
		/// <summary> Retrieves the create notification,
		/// 
		/// </summary>
		public virtual CATNotification getCreateNotification()
		{
			return _create;
		}
		
		/// <summary> Retrieves the destroy notification.
		/// 
		/// </summary>
		public virtual CATNotification getDestroyNotification()
		{
			return _destroy;
		}
		
		
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual System.String getExtensionClass(System.String iClass, System.String iExtension)
		{
			// E.g. class "a.b.CATComboBox" with extension "X" gives
			// "com.quavanex.catjdialog.catjdgX.CATComboBox_X".
			return "com.quavanex.catjdialog.catjdg" + iExtension + "." + iClass.Substring(iClass.LastIndexOf('.') + 1) + "_" + iExtension;
		}
		
		/// <summary> Retrieves the dialog widget name.
		/// 
		/// </summary>
		public virtual System.String getName()
		{
			return _name;
		}
		
		/// <summary> Retrieves the new child notification.
		/// 
		/// </summary>
		public virtual CATNotification getNewChildNotification()
		{
			return _newChild;
		}
		
		/// <summary> Retrieves the string identified by the input message ID
		/// from the NLS message catalog - if no such message, the default
		/// value substituted.
		/// 
		/// </summary>
		/// <param name="iMessage">The message identifier.
		/// </param>
		/// <param name="iDefault">The default value.
		/// </param>
		/// <returns>The NLS-aware string value for the input message identifier.
		/// </returns>
		/// <seealso cref="setMessageCatalog">
		/// </seealso>
		public virtual System.String getNLS(System.String iMessage, System.String iDefault)
		{
			if (iMessage == null)
				return iDefault;
			if (_messageCatalog != null)
			{
				// A catalog set on this widget ends the search even when the message is missing
				// there.
				System.String message = getSession().getMessageCatalog().get(_messageCatalog, iMessage);
				if (message != null)
					return message;
				return iDefault;
			}
			if (_parent == null)
				return iDefault;
			// Without a catalog the key is prefixed with this name and asked of the parent, e.g.
			// "Title" on widget "Ok" becomes "Ok.Title".
			return _parent.getNLS(getName() + "." + iMessage, iDefault);
		}

		public virtual CATDialog getParent()
		{
			return _parent;
		}
		
		/// <summary> Sets the dialog widget's parent.
		/// 
		/// [Deprecated]
		/// </summary>
		[Obsolete(null, false)]
		public virtual void  _setParent(CATDialog iNewParent)
		{
			if (iNewParent == null)
				return ;
			if (!iNewParent.Equals(_parent))
			{
				if (_parent != null)
				{
					_parent._children.removeElement(this);
					_parent.sendNotification(_removeChild);
				}
				
				if (iNewParent.getChild(_name) != null)
					System.Console.Out.WriteLine("The name " + _name + " is already used in the same container");
				if (iNewParent._children == null)
					iNewParent._children = new Vector();
				iNewParent._children.addElement(this);
				iNewParent.sendNotification(_newChild);
				
				_parent = iNewParent;
			}
		}
		
		/// <summary> Retrieves the removeChild notification.
		/// 
		/// </summary>
		public virtual CATNotification getRemoveChildNotification()
		{
			return _removeChild;
		}
		
		/// <summary> Retrieves the "document change" notification.
		/// 
		/// </summary>
		public virtual CATNotification getDocumentChangedNotification()
		{
			return _setDocument;
		}

		/// <summary> Sets the attributes from an XML node.
		/// 
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual void  initFromXML(CATXMLNode iNode)
		{
			System.Object[][] properties = getProperties();
			for (int i = 0; i < properties.Length; i++)
			{
				System.String name = (System.String) properties[i][0];
				System.String value = iNode.getAttr(name, null);
				
				if (value != null)
				{
					setProperty(name, value);
				}
			}
		}
		
		/// <summary> Sets the attributes from an XML node file..
		/// 
		/// [Protected]
		/// </summary>
		public virtual CATDialog instanciate(System.String iFile, System.String iName)
		{
			CATDocumentManager manager = CATDocumentManager.getDocumentManager(this);
			try
			{
				java.io.Reader reader = manager.getResource("resources/dialog/" + iFile + ".XMLDlg");
				CATXMLNode root = CATXMLNode.createNode(reader);
				if (reader != null)
					reader.close();
				root.setAttr("Name", iName);
				// The file name also serves as the message catalog name.
				return instanciate(this, root, null, iFile);
			}
			catch (java.io.IOException)
			{
				getSession().Assert("CATDialog", "CATDialog.instanciate", "Unable to parse XMLDlg file for [" + iFile + "]");
			}
			return null;
		}
		
		/// <summary> Sets the attributes from an XML node file..
		/// 
		/// [Protected ou Private
		/// </summary>
		public virtual CATDialog instanciate(System.String iFile)
		{
			return this.instanciate(iFile, iFile);
		}
		
		/// <summary> Sets the attributes from an XML node file..
		/// 
		/// [Protected]
		/// </summary>
		public virtual CATDialog instanciate(System.String iFile, System.String iName, System.Object iController)
		{
			CATDocumentManager manager = CATDocumentManager.getDocumentManager(this);
			try
			{
				java.io.Reader reader = manager.getResource("resources/dialog/" + iFile + ".XMLDlg");
				CATXMLNode root = CATXMLNode.createNode(reader);
				if (reader != null)
					reader.close();
				root.setAttr("Name", iName);
				return instanciate(this, root, iController, iFile);
			}
			catch (java.io.IOException)
			{
				getSession().Assert("CATDialog", "CATDialog.instanciate", "Unable to parse XMLDlg file for [" + iFile + "]");
			}
			return null;
		}
		
		/// <summary> Sets the attributes from an XML node file..
		/// 
		/// [Protected]
		/// </summary>
		public virtual CATDialog instanciate(CATXMLNode iNode, System.Object iController, System.String iMessageCatalog)
		{
			return instanciate(this, iNode, iController, iMessageCatalog);
		}
		
		public static System.String getWidgetClass(com.quavanex.catjsystem.catjsyenv.CATEnvironment iEnv, System.String iWidgetType)
		{
			System.String lClass = (System.String) _widgetClass.get(iWidgetType);
			if (lClass == null)
			{
				java.io.File lFile = com.quavanex.catjsystem.CATUtilities.searchFile(iEnv.getValue("CATInstallPath", null), "resources/widget/" + iWidgetType + ".XMLWidget");
				if (lFile != null)
				{
					CATXMLNode lRoot = CATXMLNode.createNode(lFile);
					if (lRoot != null)
					{
						lClass = lRoot.getAttr("Class", null);
						if (lClass != null)
							_widgetClass.put(iWidgetType, lClass);
					}
				}
				if (lClass == null)
				{
					lClass = "com.quavanex.catjdialog.CAT" + iWidgetType;
					// The guessed class name is cached, so the warning is printed only once per
					// widget type.
					_widgetClass.put(iWidgetType, lClass);
					System.Console.Out.WriteLine("WARNING - Widget [" + iWidgetType + "] not defined in an XMLWidget file - trying class " + lClass);
				}
			}
			return lClass;
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual void  instanciateChildren(CATXMLNode iNode, System.Object iController)
		{
			if (_supportsChildren())
			{
				java.util.Enumeration children = ((CATXmlDefaultNode) iNode).getChildren();
				for (; children.hasMoreElements(); )
				{
					// Children are created through the static instanciate, which attaches them to
					// this widget.
					CATXMLNode child = (CATXMLNode) children.nextElement();
					// As a child is automatically added to it's parent on
					// construction, the object reference need not be saved.
					instanciate(this, child, iController, null);
				}
			}
		}
		
		public virtual void  requestDestruction()
		{
			if (_children != null)
			{
				// Each child removes itself from this list while being destroyed, so the loop
				// ends; it runs from the last child to avoid shifting the rest.
				while (_children.size() > 0)
					((CATDialog) _children.lastElement()).requestDestruction();
				_children.removeAllElements();
				_children = null;
			}
			if (_parent != null)
			{
				_parent._children.removeElement(this);
				_parent.sendNotification(_removeChild);
			}
			sendNotification(_destroy);
			reset();
		}
		
		/// <summary> Returns the path or the "universal resource locator" of this widget.
		/// 
		/// The path of a widget is used to uniquely identify this widget in the whole
		/// hierarchy of widgets anchored to a particular app or to an CATIAFrame.
		/// 
		/// </summary>
		/// <seealso cref="search">
		/// </seealso>
		public virtual System.String getPath()
		{
			if (_parent == null)
				return "/" + _name;
			return _parent.getPath() + "/" + _name;
		}
		
		/// <summary> Returns the child widget identified by the given "path"
		/// which is the representation of this widget's universal resource locator.
		/// 
		/// </summary>
		/// <param name="iPath">A path characterized by "/" separators between level in the
		/// user interface widgets' hierarchy, and having the form
		/// /rootWidgetName/childWidgetName/../grandChildWidgetName.
		/// </param>
		/// <returns> The widget for the input path, if one exists,
		/// else null.
		/// </returns>
		/// <seealso cref="getPath">
		/// </seealso>
		public virtual CATDialog search(System.String iPath)
		{
			// Prefix test: the path must start with this widget's own path, and the rest is walked
			// one name at a time through getChild.
			if (getPath().Length > iPath.Length)
				return null;
			if (iPath.Substring(0, getPath().Length).CompareTo(getPath()) != 0)
				return null;
			if (iPath.CompareTo(getPath()) == 0)
				return this;
			// Skips the '/' after this path; a prefix that is not followed by '/', e.g. "/ab"
			// checked from "/a", names no widget below this one.
			if (iPath[getPath().Length] != '/')
				return null;
			iPath = iPath.Substring(getPath().Length + 1);
			System.String pathCell;
			CATDialog widget = this;
			while (iPath != null)
			{
				int i = iPath.IndexOf('/');
				if (i >= 0)
				{
					pathCell = iPath.Substring(0, i);
					iPath = iPath.Substring(i + 1);
				}
				else
				{
					pathCell = iPath;
					iPath = null;
				}
				widget = widget.getChild(pathCell);
				if (widget == null)
					return null;
			}
			return widget;
		}
		
		/// <summary> Retrieves the session container.
		/// 
		/// </summary>
		public virtual CATSession getSession()
		{
			// Session, context, replay and record support all come from the root; subclasses at
			// the top override these, the base returns null or NO_CTX.
			if (_parent == null)
				return null;
			return _parent.getSession();
		}
		
		/// <summary> Returns the "context" in which ODT operates (recording, state capture,
		/// playback etc.
		/// 
		/// </summary>
		/// <returns> an integer which defines the list of predefined ODT contexts
		/// </returns>
		public virtual int getContext()
		{
			if (_parent == null)
				return NO_CTX;
			return _parent.getContext();
		}
		
		public virtual CATIOdtSupport getReplaySupport()
		{
			if (_parent == null)
				return null;
			return _parent.getReplaySupport();
		}
		
		public virtual CATRecord getRecordSupport()
		{
			if (_parent == null)
				return null;
			return _parent.getRecordSupport();
		}

		public virtual void  _internalRecordState(CATRecord iRecord, bool iRecursive)
		{
			if (iRecursive)
			{
				if (_children != null)
				{
					java.util.Enumeration e = _children.elements();
					while (e.hasMoreElements())
					{
						CATDialog widget = (CATDialog) e.nextElement();
						// Hidden or undisplayed children are left out of the recorded state.
						if (isChildDisplayed(widget))
							widget._internalRecordState(iRecord, true);
					}
				}
			}
		}
		
		/// <summary> Sets the message catalog name
		/// 
		/// [Protected ou Private]
		/// </summary>
		public virtual void  setMessageCatalog(System.String iName)
		{
			_messageCatalog = iName;
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual void errorBox(com.quavanex.catjsystem.CATError iError)
		{
			CATDocumentManager manager = CATDocumentManager.getDocumentManager(this);
			manager.errorBox(iError, null, CATErrorBox.ERROR);
		}
		
		public override System.String ToString()
		{
			return this.GetType().FullName + " [" + getPath() + "]";
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public CATDialog()
		{
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual void  setName(System.String iName)
		{
			_name = iName;
		}
		
		
		public virtual System.Object saveState()
		{
			return null;
		}
		
		public virtual void  restoreState(System.Object iState)
		{
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual bool _supportsChildren()
		{
			return true;
		}
	}
}
