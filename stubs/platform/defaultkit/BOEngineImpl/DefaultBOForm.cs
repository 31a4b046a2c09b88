// Stand-in for the BO engine's form base: com.quavanex.defaultkit.BOEngineImpl.DefaultBOForm (a form step's uid, name, description, context, father, attribute values and button checks).
using System.Linq;
using com.quavanex.BOInterfaces.BODataInterfaces;
using com.quavanex.BOInterfaces.BODataInterfaces.context;
using com.quavanex.BOInterfaces.BODataInterfaces.type;
using com.quavanex.catjdialog;

namespace com.quavanex.defaultkit.BOEngineImpl
{
    public abstract class DefaultBOForm : BOForm, BORenderer, BOCheckFormItf
    {
        private readonly BOuid _uid;
        private readonly string _name;
        private string _description;
        private BOObject _father;
        private readonly java.util.Hashtable _values = new java.util.Hashtable();
        public int instanciate;
        protected BOUserExeContext _context;

        protected DefaultBOForm(BOuid iUid, string iName)
        {
            _uid = iUid;
            _name = iName;
        }

        public virtual BOuid getBOuid() { return _uid; }
        public virtual BOName getBOName() { return new BOName(_name); }
        public virtual string getDescription() { return _description; }
        public virtual void setDescription(string iDescription) { _description = iDescription; }
        public virtual void setContext(BOUserExeContext iContext) { _context = iContext; }

        // The father is kept on the form; the context argument is not used.
        public virtual BOObject getFather(BOUserExeContext iContext) { return _father; }
        public virtual void setFather(BOUserExeContext iContext, BOObject iFather) { _father = iFather; }

        /// <summary> A copy of this prototype for a step of a running process. </summary>
        public abstract BOObject newInstance(BOUserExeContext iContext, BOuid iUid, string iName);

        /// <summary> The value last set for the attribute of that uid's name; null when none. </summary>
        public virtual object getAttributeValue(BOuid iUid) { return _values.get(iUid.getAsString()); }

        public virtual void setAttributeValue(BOUserExeContext iContext, BOuid iUid, object iValue)
        {
            if (iValue == null)
                _values.remove(iUid.getAsString());
            else
                _values.put(iUid.getAsString(), iValue);
        }

        // A form without a view of its own: it supports no representation type and builds nothing.
        public virtual BORenderer getRenderer() { return this; }
        public virtual bool isRepTypeSupported(string iType) { return false; }
        public virtual object getRepresentation(string iType, object iFrame) { return null; }

        // The button checks: each returns true to let the step go ahead.
        public virtual bool onNext() { return true; }
        public virtual bool onCancel() { return true; }
        public virtual bool onPrevious() { return true; }

        /// <summary> True when this form's class implements the interface of that full name. </summary>
        public virtual bool isInterfaceSupported(string iInterface)
        {
            return iInterface != null && GetType().GetInterface(iInterface) != null;
        }

        /// <summary> Sets a widget property: calls the widget's set&lt;Name&gt; that takes the value as it is, or else
        /// the widget's setProperty with the value's text (converted there to the setter's type). </summary>
        protected void setProperty(CATDialog iDialog, string iName, object iValue)
        {
            System.Reflection.MethodInfo lSetter = iDialog.GetType().GetMethods().FirstOrDefault(m => m.Name == "set" + iName
                && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(iValue));
            if (lSetter == null)
            {
                iDialog.setProperty(iName, iValue.ToString());
                return;
            }
            try
            {
                lSetter.Invoke(iDialog, new object[] { iValue });
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(e.InnerException);
            }
        }
    }
}
