// Stand-in for the action registry (PPRNBregistry): com.quavanex.PPRNBregistry.action.defaultkit.ActionDescriptionImpl (the title, type lists and id are not read in the project).
using com.quavanex.PPRNBregistry.action.interfaces;

namespace com.quavanex.PPRNBregistry.action.defaultkit
{
    public class ActionDescriptionImpl : ActionDescription
    {
        private string _methodActionName;
        private int _inputType;

        public ActionDescriptionImpl(string iTitle, string[] iTypes, string iActionID) { }
        public ActionDescriptionImpl(string iTitle, string[] iContexts, string[] iMethodParameters, string iActionID) { }

        public virtual int getInputType() { return _inputType; }
        public virtual void setInputType(int iInputType) { _inputType = iInputType; }
        public virtual string getMethodActionName() { return _methodActionName; }
        public virtual void setMethodActionName(string iName) { _methodActionName = iName; }
    }
}
