using System;

using com.quavanex.BOInterfaces.BODataInterfaces;
using com.quavanex.BOInterfaces.BODataInterfaces.type;
using com.quavanex.BOInterfaces.BODataInterfaces.context;
using com.quavanex.BOInterfaces.exception;


using com.quavanex.catjdialog;
using GC = com.quavanex.catjdialog.GC;

using com.quavanex.defaultkit.BOEngineImpl;
using com.quavanex.defaultkit.BOEngineImpl.type;


using com.quavanex.PPRNPEWS.process.form.interfaces;

using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsymonitor;

using com.quavanex.PPRNBbase.exception;

namespace com.quavanex.PPRNPEWS.process.form
{
    /// <summary>
    /// Sign-in page: greets the user, requires a user name and a password, and hands both to the
    /// engine as the UserName and Password attributes.
    /// </summary>
    public class UserInfoForm : DefaultBOForm, BORenderer, ValidateFormItf
    {
        public static string COMPONENT_NAME = "PPRUserInfoForm";
        private static CATIMonitor _trace = CATMonitorManager.getMonitor("com.quavanex.PPRNPEWS.form.UserInfoForm");
        private CATTextField text_user;
        private CATTextField text_passwd;
        private CATLabel label_welcome;
        public UserInfoForm(BOuid b_uid, string b_name) : base(b_uid, b_name)
        {
        }
        public string getUserName()
        {
            // Valid only after getRepresentation has found the text fields.
            return text_user.getText();
        }
        public string getPassword()
        {
            return text_passwd.getText();
        }

        public override object getAttributeValue(BOuid uuid)
        {
            _trace.traceText("getAttributeValue[UserInfoForm]=" + (uuid != null ? uuid.getAsString() : null));
            // A missing uid or uid string yields null rather than falling through to the base
            // lookup.
            if (uuid == null || uuid.getAsString() == null)
                return null;
            if (uuid.getAsString().Equals("UserName"))
            {
                _trace.traceText("text_user.getText()=" + text_user.getText());
                return getUserName();
            }
            else if (uuid.getAsString().Equals("Password"))
                return getPassword();
            return base.getAttributeValue(uuid);
        }
        public override BOObject newInstance(BOUserExeContext ctx, BOuid uid, string name)
        {
            UserInfoForm me = null;
            if (uid != null)
                me = new UserInfoForm(uid, name);
            else
                me = new UserInfoForm(new DefaultBOuid(), name);

            try
            {
                me.setDescription(this.getDescription());
                if (ctx != null)
                {
                    me.setContext(ctx);
                    me.setFather(ctx, this.getFather(ctx));
                    me.instanciate = ((DefaultBOUserExeContext)ctx).getNewInstanceNumber(this.getBOuid(),
                        this.getFather(ctx));
                }
                else
                {
                    me.setContext(_context);
                    me.setFather(_context, this.getFather(_context));
                }
                return me;
            }
            catch (BOException e)
            {
                e.printStackTrace();
            }
            return null;
        }
        public int getType()
        {
            return 3;
        }
        public string getRepresentation()
        {
            return "";
        }
        public System.Boolean isExtendedRendererClass()
        {
            return true;
        }
        public override BORenderer getRenderer()
        {
            return this;
        }

        public override bool isRepTypeSupported(string type)
        {
            return "JDIALOG_DESCRIPTION".Equals(type);
        }
        public override object getRepresentation(string type, object frame)
        {
            java.util.Hashtable hash = null;
            CATFrame cat_frame = null;
            if (frame is java.util.Hashtable)
            {
                hash = (java.util.Hashtable)frame;
                cat_frame = (CATFrame)hash.get("CATFrame");
            }
            else if (frame is CATFrame)
                cat_frame = (CATFrame)frame;
            if ("JDIALOG_DESCRIPTION".Equals(type))
            {
                // The dialog name is fixed here, so the page needs the PPRUserInfoForm description
                // whatever attributes are set.
                CATDialog panelBase = cat_frame.instanciate("PPRUserInfoForm", "PPRUserInfoForm");
                cat_frame.setConstraints(panelBase, new GC(0, 0, 1, 1, GC.TOP, GC.NOFILL));
                // The fields must be found before the greeting is set and before any button check
                // reads them.
                lookupTextFields(panelBase);
                if (label_welcome != null)
                {
                    System.String userName = cat_frame.getSession().getUser().getName();
                    // An Anonymous or missing user name shows as empty, so only the greeting text
                    // and a trailing space appear.
                    if (userName == null || userName.Equals("Anonymous"))
                        userName = "";
                    label_welcome.setTitle(label_welcome.getNLS("Title", "") + " " + userName);
                }
            }
            return cat_frame;
        }
        /// <summary>
        /// Depth-first search of the dialog tree; a text field or label is not searched further,
        /// and when a name repeats, the last match found wins.
        /// </summary>
        private void lookupTextFields(CATDialog iDialog)
        {
            java.util.Enumeration nodeEnum = iDialog.getChildren();
            if (nodeEnum != null)
            {
                while (nodeEnum.hasMoreElements())
                {
                    CATDialog node = (CATDialog)nodeEnum.nextElement();
                    if (node is CATTextField)
                    {
                        if (node.getName().Equals("TextFieldUser"))
                            text_user = (CATTextField)node;
                        else if (node.getName().Equals("TextFieldPasswd"))
                            text_passwd = (CATTextField)node;
                    }
                    else if (node is CATLabel)
                    {
                        if (node.getName().Equals("LabelWelcome"))
                            label_welcome = (CATLabel)node;
                    }
                    else
                        lookupTextFields(node);
                }
            }
        }
        /// <summary>
        /// The base cancel check runs first; the own check runs only when the base allows it.
        /// </summary>
        public override bool onCancel()
        {
            bool isCanceled = base.onCancel();
            if (isCanceled)
                isCanceled = onCancelButton();
            return isCanceled;
        }

        /// <summary>
        /// Only the own check decides; the base onNext is not consulted.
        /// </summary>
        public override bool onNext()
        {
            return onNextButton();
        }

        public bool onCancelButton()
        {
            return true;
        }

        public bool onNextButton()
        {
            bool isOk = true;
            // Input is trimmed, so a value of only spaces counts as empty.
            System.String user = com.ms.vjsharp.lang.StringImpl.trim(text_user.getText());
            System.String passwd = com.ms.vjsharp.lang.StringImpl.trim(text_passwd.getText());
            // The user name is checked first, and only one error box is shown per press.
            if (user.Length == 0)
            {
                CATPPRWidgetError error = new CATPPRWidgetError(COMPONENT_NAME, "no_user_error");//NLS
                CATDocumentManager.getDocumentManager(text_user).errorBox(error, COMPONENT_NAME, CATErrorBox.INFO);
                isOk = false;
            }
            else if (passwd.Length == 0)
            {
                CATPPRWidgetError error = new CATPPRWidgetError(COMPONENT_NAME, "no_password_error");//NLS
                CATDocumentManager.getDocumentManager(text_passwd).errorBox(error, COMPONENT_NAME, CATErrorBox.INFO);
                isOk = false;
            }
            return isOk;
        }
        /// <summary>
        /// Going back from the sign-in page is always refused.
        /// </summary>
        public bool onPreviousButton()
        {
            return false;
        }


        /// <summary>Internal method for cloning object field by field.
        /// </summary>
        public System.Object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        } //Clone


        /// <summary>Returns a string that represents the current object.
        /// </summary>
        public override System.String ToString()
        {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        } //ToString

    }
}
