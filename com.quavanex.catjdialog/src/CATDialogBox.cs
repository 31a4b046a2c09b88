using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyxmlapp;

namespace com.quavanex.catjdialog
{
	/// <summary>
	/// Implements a dialog box with an OK, Cancel, Close, and/or Apply
	/// button (bottom button area). The dialog also adds a
	/// CATFrame object that contains the buttons.
	/// <para>This dialog should only be instantiated with a name.
	/// Buttons must be set with setStyle(OKCANCEL),
	/// setStyle(OKCANCELAPPLY), or setStyle(CLOSE).
	/// These are the only initial settings that save the trouble
	/// of declaring buttons.
	/// </para>
	/// <para style="font-weight:bold">XML data loader :</para>
	/// <ul style="line-height:130%">
	/// <li>Sample Document</li>
	/// <pre>
	/// &lt;?xml version="1.0" encoding="iso-8859-1"?>
    /// &lt;!DOCTYPE DialogDocument SYSTEM "./Dialogs.dtd"&lt;
    /// &lt;DialogDocument>
    /// &lt;DialogBox HelpTopic="HelpDialog.htm#DialogBox" Name="DialogBox" 
    /// Style="CATDLG_OK_APPLY_CANCEL" 
    /// Title="My dialog box">
    /// &lt;Tabulator AlignToLeft="false" FormLayout="true" Name="Tabulator">
    /// &lt;TabulatorPage Layout="true" Name="Page1" Title="Page 1">
    /// &lt;PagerArea PagerID="0">
    /// &lt;Label Name="Page1Text" Title="This is page 1."/>
    /// &lt;RowColSeparator Constraints="F,F,1,1,DEFAULT" Name="RCS1" Orientation="HORIZONTAL"/>
    /// &lt;Button Constraints="F,F,1,1,DEFAULT" Name="DialogBox.Tabulator.Page1.PagerArea.Button"
    /// Title="Press me" TitleAlignment="CATDLG_LEFT" Type="BUTTON"/>
    /// &lt;/PagerArea>
    /// &lt;/TabulatorPage>
    /// &lt;TabulatorPage Layout="true" Name="Page2" Title="Page 2">
    /// &lt;PagerArea PagerID="0">
    /// &lt;Label Name="Page2Text" Title="This is page 2."/>
    /// &lt;/PagerArea>
    /// &lt;/TabulatorPage>
    /// &lt;TabulatorPage Layout="true" Name="Page3" Title="Page 3">
    /// &lt;PagerArea PagerID="0">
    /// &lt;Label Name="Page3Text" Title="This is page 3."/>
    /// &lt;/PagerArea>
    /// &lt;/TabulatorPage>
    /// &lt;/Tabulator>
    /// &lt;Button Constraints="F,F,1,1,DEFAULT"
    /// Name="DialogBox.Button" Title="Press me" TitleAlignment="CATDLG_LEFT" Type="BUTTON"/>
    /// &lt;/DialogBox>
    /// &lt;/DialogDocument>
    /// </pre>
	/// </ul>
	/// </summary>

	public class CATDialogBox : CATDialogFrame, CATIDefaultButton, CATICmdButtons
	{
		/// <summary>
		/// Builds a CATDialogBox.
		/// </summary>
		/// <param name="iParent">The parent dialog</param>
		/// <param name="iName">The name</param>
		public CATDialogBox(CATDialog iParent, string iName) : base(iParent, iName)
		{
			_packed = false;
			_ButtonArea = new CATFrame(this, "ButtonArea");
			// The button area must exist before setStyle, because setStyle destroys its children
			// and adds new buttons to it. Every new dialog box therefore starts with OK and
			// Cancel.
			setStyle(OKCANCEL);
		}

		/// <returns> True if the dialog box is packed.
		/// </returns>
		public virtual bool getPacked()
		{
			return _packed;
		}

		/// <summary>
		/// Sets a dialog box packed.
		/// This method should be called before the dialog box
		/// received the getDialog method.
		/// </summary>
		/// <param name="iPacked">
		/// If iPacked is <tt>true</tt> the dialog box is packed.
		/// </param>
		public virtual void setPacked(bool iPacked)
		{
			// Only the flag is stored. No layout change is triggered here.
			_packed = iPacked;
		}

		/// <summary>
		/// Sets the default button of the dialog box.
		/// </summary>
		/// <param name="iButton">
		/// One of the button constants:
		/// OK_BUTTON, CANCEL_BUTTON, APPLY_BUTTON, CLOSE_BUTTON.
		/// </param>
		/// <seealso cref="CATIDefaultButton.setDefaultButton(int)"/>
		public virtual void setDefaultButton(int iButton)
		{
			// The value is stored without checking it against the current style.
			_default = iButton;
		}

		/// <returns> The default button of the dialog box.</returns>
		/// <seealso cref="CATIDefaultButton.getDefaultButton()"/>
		public virtual CATButton getDefaultButton()
		{
			// _default is never set in the constructor, so it stays 0 until setDefaultButton or
			// the XML attribute sets it. Any value outside 1 to 4 returns null, as does a button
			// that the current style did not create: a default of APPLY_BUTTON under OKCANCEL
			// gives null.
			switch (_default)
			{
				case OK_BUTTON:
					return (CATButton) _ButtonArea.getChild("OK");
				case CANCEL_BUTTON:
					return (CATButton) _ButtonArea.getChild("Cancel");
				case APPLY_BUTTON:
					return (CATButton) _ButtonArea.getChild("Apply");
				case CLOSE_BUTTON:
					return (CATButton) _ButtonArea.getChild("Close");
			}
			return null;
		}

		/// <summary>
		/// Enables or disables the OK button.
		/// </summary>
		/// <param name="iEnable">
		/// Set this to <tt>true</tt> to enable the button.
		/// Set this to <tt>false</tt> to disable the button.
		/// </param>
		public virtual void setOKEnable(bool iEnable)
		{
			// A missing button is skipped without error, but the refresh notification is still
			// sent.
			if (_ButtonArea.getChild("OK") != null)
				((CATButton) _ButtonArea.getChild("OK")).setEnable(iEnable);
			sendNotification(CATPrivate._refreshButtonArea);
		}
		/// <returns> The OK enable state.</returns>
		public virtual bool getOKEnable()
		{
			// Returns true when the current style has no OK button, so callers cannot tell a
			// missing button from an enabled one.
			if (_ButtonArea.getChild("OK") != null)
				return ((CATButton) _ButtonArea.getChild("OK")).getEnable();
			return true;
		}
		/// <summary>
		/// Enables or disables the Cancel button.
		/// </summary>
		/// <param name="iEnable">
		/// Set this to <tt>true</tt> to enable the button.
		/// Set this to <tt>false</tt> to disable the button.
		/// </param>
		public virtual void setCANCELEnable(bool iEnable)
		{
			if (_ButtonArea.getChild("Cancel") != null)
				((CATButton) _ButtonArea.getChild("Cancel")).setEnable(iEnable);
			sendNotification(CATPrivate._refreshButtonArea);
		}
		/// <returns> The Cancel enable state.</returns>
		public virtual bool getCANCELEnable()
		{
			if (_ButtonArea.getChild("Cancel") != null)
				return ((CATButton) _ButtonArea.getChild("Cancel")).getEnable();
			return true;
		}
		/// <summary>
		/// Enables or disables the Apply button.
		/// </summary>
		/// <param name="iEnable">
		/// Set this to <tt>true</tt> to enable the button.
		/// Set this to <tt>false</tt> to disable the button.
		/// </param>
		public virtual void setAPPLYEnable(bool iEnable)
		{
			if (_ButtonArea.getChild("Apply") != null)
				((CATButton) _ButtonArea.getChild("Apply")).setEnable(iEnable);
			sendNotification(CATPrivate._refreshButtonArea);
		}
		/// <returns> The Apply enable state.</returns>
		public virtual bool getAPPLYEnable()
		{
			if (_ButtonArea.getChild("Apply") != null)
				return ((CATButton) _ButtonArea.getChild("Apply")).getEnable();
			return true;
		}

		/// <summary>
		/// Sets the title of the Apply button.
		/// </summary>
		/// <param name="iTitle"> The title. </param>
		public virtual void setAPPLYTitle(string iTitle)
		{
			if (_ButtonArea.getChild("Apply") != null)
				((CATButton) _ButtonArea.getChild("Apply")).setTitle(iTitle);
			sendNotification(CATPrivate._refreshButtonArea);
		}
		/// <summary>
		/// Sets the title of the OK button.
		/// </summary>
		/// <param name="iTitle"> The title. </param>
		public virtual void setOKTitle(string iTitle)
		{
			if (_ButtonArea.getChild("OK") != null)
				((CATButton) _ButtonArea.getChild("OK")).setTitle(iTitle);
			sendNotification(CATPrivate._refreshButtonArea);
		}
		/// <summary>
		/// Sets the title of the Cancel button.
		/// </summary>
		/// <param name="iTitle"> The title. </param>
		public virtual void setCANCELTitle(string iTitle)
		{
			if (_ButtonArea.getChild("Cancel") != null)
				((CATButton) _ButtonArea.getChild("Cancel")).setTitle(iTitle);
			sendNotification(CATPrivate._refreshButtonArea);
		}
		/// <summary>
		/// Sets the title of the Close button.
		/// </summary>
		/// <param name="iTitle"> The title. </param>
		public virtual void setCLOSETitle(string iTitle)
		{
			if (_ButtonArea.getChild("Close") != null)
				((CATButton) _ButtonArea.getChild("Close")).setTitle(iTitle);
			sendNotification(CATPrivate._refreshButtonArea);
		}
		/// <returns> The title of the Apply button.</returns>
		public virtual string getAPPLYTitle()
		{
			if (_ButtonArea.getChild("Apply") != null)
				return ((CATButton) _ButtonArea.getChild("Apply")).getTitle();
			// An empty string means the current style has no Apply button.
			return "";
		}
		/// <returns> The title of the OK button.</returns>
		public virtual string getOKTitle()
		{
			if (_ButtonArea.getChild("OK") != null)
				return ((CATButton) _ButtonArea.getChild("OK")).getTitle();
			return "";
		}
		/// <returns> The title of the Cancel button.</returns>
		public virtual string getCANCELTitle()
		{
			if (_ButtonArea.getChild("Cancel") != null)
				return ((CATButton) _ButtonArea.getChild("Cancel")).getTitle();
			return "";
		}
		/// <returns> The title of the Close button.</returns>
		public virtual string getCLOSETitle()
		{
			if (_ButtonArea.getChild("Close") != null)
				return ((CATButton) _ButtonArea.getChild("Close")).getTitle();
			return "";
		}

		/// <returns> The style of panel dialog box (button area). </returns>
		public virtual int getStyle()
		{
			return _style;
		}
		/// <summary>
		/// Sets the style of panel dialog box (button area).
		/// </summary>
		/// <param name="iStyle">The style constant.</param>
		public virtual void setStyle(int iStyle)
		{
			_style = iStyle;
			// Destroy children of the _ButtonArea
			java.util.Enumeration children = _ButtonArea.getChildren();
			// Every existing child of the button area is requested for destruction before new
			// buttons are added, so switching style replaces the whole row. NONE, or any value
			// other than OKCANCEL, OKCANCELAPPLY or CLOSE, leaves the row empty.
			while (children != null && children.hasMoreElements())
				((CATDialog) children.nextElement()).requestDestruction();
			com.quavanex.catjsystem.CATMessageCatalog catalog;
			// Titles come from the session's message catalog, falling back to the current session
			// when this dialog has none yet.
			if (getSession() != null)
				catalog = getSession().getMessageCatalog();
			else
				catalog = CATSession.getCurrentSession().getMessageCatalog();
			if (_style == OKCANCEL)
			{
				CATButton OK = new CATButton(_ButtonArea, "OK");
				// The catalog text replaces the title only while it still equals the button's
				// name, so a title that differs from the name is kept.
				if (OK.getTitle().Equals("OK"))
					OK.setTitle(catalog.get("JDialogMessages", "DialogButton.OK"));
				// Each button passes its own notification as callback data, and _internalOnButton
				// resends it from the dialog box.
				OK.addCallback(OK.getButtonActivatedNotification(), this, "_internalOnButton", _ok);
				// Grid cells run left to right: OK at column 0 and Cancel at column 1 here. With
				// Apply, the order is OK 0, Apply 1, Cancel 2.
				_ButtonArea.setConstraints(OK, new GC(0, 0, 1, 1, 0, 0));
				CATButton Cancel = new CATButton(_ButtonArea, "Cancel");
				if (Cancel.getTitle().Equals("Cancel"))
					Cancel.setTitle(catalog.get("JDialogMessages", "DialogButton.CANCEL"));
				Cancel.addCallback(Cancel.getButtonActivatedNotification(), this, "_internalOnButton", _cancel);
				_ButtonArea.setConstraints(Cancel, new GC(1, 0, 1, 1, 0, 0));
			}
			else if (_style == OKCANCELAPPLY)
			{
				CATButton OK = new CATButton(_ButtonArea, "OK");
				if (OK.getTitle().Equals("OK"))
					OK.setTitle(catalog.get("JDialogMessages", "DialogButton.OK"));
				OK.addCallback(OK.getButtonActivatedNotification(), this, "_internalOnButton", _ok);
				_ButtonArea.setConstraints(OK, new GC(0, 0, 1, 1, 0, 0));
				CATButton Apply = new CATButton(_ButtonArea, "Apply");
				if (Apply.getTitle().Equals("Apply"))
					Apply.setTitle(catalog.get("JDialogMessages", "DialogButton.APPLY"));
				Apply.addCallback(Apply.getButtonActivatedNotification(), this, "_internalOnButton", _apply);
				_ButtonArea.setConstraints(Apply, new GC(1, 0, 1, 1, 0, 0));
				CATButton Cancel = new CATButton(_ButtonArea, "Cancel");
				if (Cancel.getTitle().Equals("Cancel"))
					Cancel.setTitle(catalog.get("JDialogMessages", "DialogButton.CANCEL"));
				Cancel.addCallback(Cancel.getButtonActivatedNotification(), this, "_internalOnButton", _cancel);
				_ButtonArea.setConstraints(Cancel, new GC(2, 0, 1, 1, 0, 0));
			}
			else if (_style == CLOSE)
			{
				CATButton Close = new CATButton(_ButtonArea, "Close");
				if (Close.getTitle().Equals("Close"))
					Close.setTitle(catalog.get("JDialogMessages", "DialogButton.CLOSE"));
				Close.addCallback(Close.getButtonActivatedNotification(), this, "_internalOnButton", _close);
				_ButtonArea.setConstraints(Close, new GC(0, 0, 1, 1, 0, 0));
			}

			// Sent once after the whole row is rebuilt, not once per button.
			sendNotification(CATPrivate._refreshStyle);
		}

		/// <summary>
		/// Initializes the cap (title, help topic, etc) from XML node properties:
		/// <table border="1">
		/// <tr><th>Property<th>Value
		/// <tr><td>DefaultButton<td> OK | Cancel | Apply | Close | 1 | 2 | 3 | 4
		/// </table>
		/// </summary>
		public override void initFromXML(CATXMLNode iNode)
		{
			// The base class is initialised first, and the default button is applied afterwards.
			base.initFromXML(iNode);
			// Sets the default button
			string defaultButton = iNode.getAttr("DefaultButton", null);
			if (defaultButton != null)
			{
				// Matching ignores case, so "OK", "ok" and "1" all select OK_BUTTON. An
				// unrecognised value leaves the default button unchanged.
				defaultButton = defaultButton.ToLower();
				if (defaultButton.Equals("1") || defaultButton.Equals("ok"))
					setDefaultButton(OK_BUTTON);
				if (defaultButton.Equals("2") || defaultButton.Equals("cancel"))
					setDefaultButton(CANCEL_BUTTON);
				if (defaultButton.Equals("3") || defaultButton.Equals("apply"))
					setDefaultButton(APPLY_BUTTON);
				if (defaultButton.Equals("4") || defaultButton.Equals("close"))
					setDefaultButton(CLOSE_BUTTON);
			}
		}

		/// <summary>
		/// Gets the object used to layout the command dialog object children.
		/// This generic method is used to access the object by other dialog objects.
		/// </summary>
		/// <seealso cref="CATICmdButtons.getCmdButtons()"/>
		public virtual CATDialog getCmdButtons()
		{
			return getButtons();
		}

		/// <summary>
		/// Gets the dialog object used to layout the buttons.
		/// This specific method is used to access the object by a user class.
		/// </summary>
		public virtual CATDialog getButtons()
		{
			return _ButtonArea;
		}

		/// <summary>
		/// Returns the content added to the dialog box.
		/// </summary>
		public override CATDialog getContent()
		{
			// The button area is a child of the dialog box, created in the constructor. It and the
			// focal area are skipped, so the first remaining child is the user content. The result
			// is null if there is none.
			CATDialog focalArea = getFocalArea();

			// Not interested in buttons or focal content.
			java.util.Enumeration children = getChildren();
			while (children != null && children.hasMoreElements())
			{
				CATDialog child = (CATDialog) children.nextElement();
				if (child != _ButtonArea && child != focalArea)
					return child;
			}
			return null;
		}

		/// <returns> The notification associated with the OK button.</returns>
		public virtual CATNotification getOKNotification()
		{
			return CATDialogBox._ok;
		}
		/// <returns> The notification associated with the Cancel button.</returns>
		public virtual CATNotification getCANCELNotification()
		{
			return CATDialogBox._cancel;
		}
		/// <returns> The notification associated with the Close button.</returns>
		public virtual CATNotification getCLOSENotification()
		{
			return CATDialogBox._close;
		}
		/// <returns> The notification associated with the Apply button.</returns>
		public virtual CATNotification getAPPLYNotification()
		{
			return CATDialogBox._apply;
		}

		/// <summary>
		/// Activates the notification.
		/// </summary>
		/// <param name="iDialog">The dialog that sent the notification.</param>
		/// <param name="iNotif">The notification identifier.</param>
		/// <param name="iData">The callback data.</param>
		public virtual void _internalOnButton(CATDialog iDialog, CATNotification iNotif, object iData)
		{
			// iData is always the notification passed at registration in setStyle, so the cast
			// holds for these buttons.
			sendNotification((CATNotification) iData);
		}

		/// <summary>
		/// InteractiveData methods.
		/// </summary>

		public virtual bool _internalClickOK(CATNotificationList iNotifications)
		{
			// With a null list nothing is queued and no event is recorded, yet the method still
			// returns true.
			if (iNotifications != null)
			{
				iNotifications.add(this, getOKNotification());
				if (getRecordSupport() != null)
				{
					// The event name must match the method's suffix, ClickOK, so that a recorded
					// session names this click.
					getRecordSupport().addEvent(this, "ClickOK", new object[0]);
				}
			}
			return true;
		}
		public virtual bool _internalClickCLOSE(CATNotificationList iNotifications)
		{
			if (iNotifications != null)
			{
				iNotifications.add(this, getCLOSENotification());
				if (getRecordSupport() != null)
				{
					getRecordSupport().addEvent(this, "ClickCLOSE", new object[0]);
				}
			}
			return true;
		}
		public virtual bool _internalClickCANCEL(CATNotificationList iNotifications)
		{
			if (iNotifications != null)
			{
				iNotifications.add(this, getCANCELNotification());
				if (getRecordSupport() != null)
				{
					getRecordSupport().addEvent(this, "ClickCANCEL", new object[0]);
				}
			}
			return true;
		}
		public virtual bool _internalClickAPPLY(CATNotificationList iNotifications)
		{
			if (iNotifications != null)
			{
				iNotifications.add(this, getAPPLYNotification());
				if (getRecordSupport() != null)
				{
					getRecordSupport().addEvent(this, "ClickAPPLY", new object[0]);
				}
			}
			return true;
		}

		// ----------------------------------------
		// Class members

		/// <summary>
		/// OK button constant.
		/// Used for setDefaultButton() in order to make
		/// the OK button the default button.
		/// </summary>
		public const int OK_BUTTON = 1;
		/// <summary>
		/// Cancel button constant.
		/// Used for setDefaultButton() in order to make
		/// the Cancel button the default button.
		/// </summary>
		public const int CANCEL_BUTTON = 2;
		/// <summary>
		/// Apply button constant.
		/// Used for setDefaultButton() in order to make
		/// the Apply button the default button.
		/// </summary>
		public const int APPLY_BUTTON = 3;
		/// <summary>
		/// Close button constant.
		/// Used for setDefaultButton() in order to make
		/// the Close button the default button.
		/// </summary>
		public const int CLOSE_BUTTON = 4;
		/// <summary>
		/// NONE style constant.
		/// Used for setStyle() in order to add no button to the
		/// bottom button area of the dialog.
		/// </summary>
		public const int NONE = 0;
		/// <summary>
		/// OKCANCEL style constant.
		/// Used for setStyle() in order to put
		/// OK and Cancel buttons at the bottom
		/// of the dialog.
		/// </summary>
		public const int OKCANCEL = 1;
		/// <summary>
		/// OKCANCELAPPLY style constant.
		/// Used for setStyle() in order to put
		/// OK, Apply and Cancel buttons at the bottom
		/// of the dialog.
		/// </summary>
		public const int OKCANCELAPPLY = 2;
		/// <summary>
		/// CLOSE style constant.
		/// Used for setStyle() in order to put
		/// a Close button at the bottom
		/// of the dialog.
		/// </summary>
		public const int CLOSE = 3;
		private static CATNotification _ok = new CATNotification("OK");
		private static CATNotification _close = new CATNotification("Close");
		private static CATNotification _cancel = new CATNotification("Cancel");
		private static CATNotification _apply = new CATNotification("Apply");
		/// <summary>
		/// Members data.
		/// </summary>

		private CATFrame _ButtonArea;
		/// <summary>
		/// Holds whatever setStyle last received, including values that created no buttons.
		/// </summary>
		private int _style;
		/// <summary>
		/// Holds one of OK_BUTTON to CLOSE_BUTTON, or 0 until a default is set.
		/// </summary>
		private int _default;
		/// <summary>
		/// Tells if the dialog box is packed.
		/// </summary>
		private bool _packed;
	}

	/// <summary>
	/// Implements a DialogFrame with a button area, a focal area, a toolbox, which are
	/// chidlren of the frame and contains user defined children.
	/// This services is implemented for dialog boxes, tabulator pages, panel buttons...
	/// <para style="font-weight:bold">XML data loader :</para>
	/// <ul style="line-height:130%">
	/// <li>Sample Document of CATDialogBox instantiation</li>
	/// <pre>
	/// &lt;?xml version="1.0" encoding="iso-8859-1"?>
	/// &lt;!DOCTYPE DialogDocument SYSTEM "./Dialogs.dtd"&lt;
	/// &lt;DialogDocument>
	/// &lt;DialogBox HelpTopic="HelpDialog.htm#DialogBox" Name="DialogBox" Style="CATDLG_OK_APPLY_CANCEL" Title="My dialog box">
	/// &lt;Tabulator AlignToLeft="false" FormLayout="true" Name="Tabulator">
	/// &lt;TabulatorPage Layout="true" Name="Page1" Title="Page 1">
	/// &lt;PagerArea PagerID="0">
	/// &lt;Label Name="Page1Text" Title="This is page 1."/>
	/// &lt;RowColSeparator Constraints="F,F,1,1,DEFAULT" Name="RCS1" Orientation="HORIZONTAL"/>
	/// &lt;Button Constraints="F,F,1,1,DEFAULT" Name="DialogBox.Tabulator.Page1.PagerArea.Button" Title="Press me" TitleAlignment="CATDLG_LEFT" Type="BUTTON"/>
	/// &lt;/PagerArea>
	/// &lt;/TabulatorPage>
	/// &lt;TabulatorPage Layout="true" Name="Page2" Title="Page 2">
	/// &lt;PagerArea PagerID="0">
	/// &lt;Label Name="Page2Text" Title="This is page 2."/>
	/// &lt;/PagerArea>
	/// &lt;/TabulatorPage>
	/// &lt;TabulatorPage Layout="true" Name="Page3" Title="Page 3">
	/// &lt;PagerArea PagerID="0">
	/// &lt;Label Name="Page3Text" Title="This is page 3."/>
	/// &lt;/PagerArea>
	/// &lt;/TabulatorPage>
	/// &lt;/Tabulator>
	/// &lt;Button Constraints="F,F,1,1,DEFAULT" Name="DialogBox.Button" Title="Press me" TitleAlignment="CATDLG_LEFT" Type="BUTTON"/>
	/// &lt;/DialogBox>
	/// &lt;/DialogDocument>
	/// </pre>
	/// <li>Sample Document of CATPanelButton instantiation</li>
	/// <pre>
	/// &lt;?xml version="1.0" encoding="iso-8859-1"?>
	/// &lt;!DOCTYPE DialogDocument SYSTEM "./Dialogs.dtd"&lt;
	/// &lt;DialogDocument>
	/// &lt;PanelButton Constraints="F,F,1,1,DEFAULT" ExpandMode="false"
	/// HelpTopic="HelpDialog.htm#PanelButton" Name="PanelButton" NormalScreenSize="0,0"
	/// ReducedScreenSize="0,0" State="CATDLG_NORMAL_STATE">
	/// &lt;Label Name="Frame.PanelButton.Text" Title="Text to hide" WrapMode="true"/>
	/// &lt;/PanelButton>
	/// &lt;/DialogDocument>
	/// </pre>
	/// </ul>
	/// </summary>

	public class CATDialogFrame : CATDialog, CATIContainerDialog, CATIToolbarHolder, CATIFocalContentHolder
	{
		private string _title;
		private CATFrame _focalArea;
		private CATMenuModel _toolbarModel;
		/// <summary>
		/// Non-null only when the last setToolbarModelURL call succeeded.
		/// </summary>
		private string _toolbarModelURL;
		private CATToolbarCommandNotification _toolbarNotif;

		/// <summary>
		/// Builds a CATDialogFrame.
		/// </summary>
		public CATDialogFrame(CATDialog iParent, string iName)
			: base(iParent, iName)
		{
			// One notification object is created per frame and reused for every toolbar command;
			// _internalActivateToolbar overwrites its command each time instead of creating a new
			// one.
			_toolbarNotif = new CATToolbarCommandNotification("Toolbar Command");
			_focalArea = null;
		}

		/// <summary>
		/// instanciates the panel children frame.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override void instanciateChildren(CATXMLNode iNode, object iController)
		{
			// The node is cast to CATXmlDefaultNode to read its children and tags, so other node
			// types are not supported here.
			java.util.Enumeration children = ((CATXmlDefaultNode) iNode).getChildren();
			while (children.hasMoreElements())
			{
				CATXMLNode node = (CATXMLNode) children.nextElement();
				if (((CATXmlDefaultNode) node).getTag().Equals("FocalArea"))
				{
					// The focal area is created only when a FocalArea tag appears, and it is
					// reused if several such tags occur. Their children then accumulate in one
					// frame.
					if (_focalArea == null)
						_focalArea = new CATFrame(this, "FocalArea");
					// Children are built before the focal area's own attributes are read from the
					// same node.
					_focalArea.instanciateChildren(node, iController);
					_focalArea.initFromXML(node);
				}
				else
					CATDialog.instanciate(this, node, iController, null);
			}
		}

		/// <returns> The title used to build the shell. </returns>
		public virtual string getTitle()
		{
			// Without an explicit title, the NLS "Title" resource is used, with the dialog name as
			// the fallback.
			if (_title == null)
				return getNLS("Title", getName());
			return _title;
		}
		/// <summary>
		/// Sets the dialog box title.
		/// </summary>
		public virtual void setTitle(string iTitle)
		{
			_title = iTitle;
		}

		/// <summary>
		/// Reserved API.
		/// Returns the content added to the dialog box.
		/// </summary>
		public virtual CATDialog getContent()
		{
			// Not interested in focal content.
			java.util.Enumeration children = getChildren();
			while (children != null && children.hasMoreElements())
			{
				CATDialog child = (CATDialog) children.nextElement();
				// The first child that is not the focal area is returned. CATDialogBox overrides
				// this so that its button area is skipped as well.
				if (child != _focalArea)
					return child;
			}
			return null;
		}

		/// <summary>
		/// Returns the focal area
		/// </summary>
		public virtual CATFrame getFocalArea()
		{
			return _focalArea;
		}

		// ----------------------------------------
		/// <summary>
		/// Sets the URL giving the model instanciating the toolbar.
		/// </summary>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;com/quavanex/catjsystem/CATError;")]
		public virtual void setToolbarModelURL(string iModelURL)
		{
			object model = CATPrivate.instanciateModelFromUrl(iModelURL, this);
			// On failure the stored URL is cleared, but any toolbar model set earlier stays in
			// place.
			if (model == null)
			{
				java.lang.System.@out.println("Warning: could not instanciate model URL [" + iModelURL + "].");
				_toolbarModelURL = null;
				return ;
			}
			if (model is CATMenuModel)
			{
				setToolbar((CATMenuModel) model);
				// The URL is stored only after the model has been installed, so getToolbarModelURL
				// returns only a URL that loaded a CATMenuModel.
				_toolbarModelURL = iModelURL;
				return ;
			}
			// A model of another type is ignored, and the toolbar is left unchanged.
			java.lang.System.@out.println("Warning: model URL [" + iModelURL + "] not a CATMenuModel.");
			_toolbarModelURL = null;
		}

		/// <returns> the URL used to instanciate the toolbar.</returns>
		public virtual string getToolbarModelURL()
		{
			return _toolbarModelURL;
		}

		/// <summary>
		/// Sets the toolbar on the panel.
		/// </summary>
		public virtual void setToolbar(CATMenuModel iModel)
		{
			// Only the model is stored here. The URL is not updated, so it can go out of step when
			// this is called directly.
			_toolbarModel = iModel;
		}

		/// <returns> the toolbar model on the panel.</returns>
		public virtual CATMenuModel getToolbar()
		{
			return _toolbarModel;
		}

		// ----------------------------------------

		/// <returns> the notification sent when the toolbar contains a command.</returns>
		public virtual CATToolbarCommandNotification getToolbarNotification()
		{
			return _toolbarNotif;
		}

		/// <summary>
		/// Activates the notification.
		/// </summary>
		public virtual bool _internalActivateToolbar(CATNotificationList iNotifications, string iCommand)
		{
			if (iNotifications != null)
			{
				// The command is stored in the shared notification before it is queued. A second
				// call before that notification is handled would overwrite the first command.
				_toolbarNotif.set(iCommand);
				iNotifications.add(this, _toolbarNotif);
				if (getRecordSupport() != null)
				{
					// Unlike the button clicks, this event records its command as an argument.
					getRecordSupport().addEvent(this, "ActivateToolbar", new object[] {iCommand});
				}
			}
			return true;
		}
	}
}
