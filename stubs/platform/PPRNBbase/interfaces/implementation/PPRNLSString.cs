// Stand-in for the platform's localised string: com.quavanex.PPRNBbase.interfaces.implementation.PPRNLSString.
using com.quavanex.catjsystem;

namespace com.quavanex.PPRNBbase.interfaces.implementation
{
    public class PPRNLSString : PPRNLSStringIF
    {
        private readonly string _internalName;
        private readonly string _label;
        public PPRNLSString(string iInternalName, string iLabel) { _internalName = iInternalName; _label = iLabel; }
        public virtual string getInternalName() { return _internalName; }
        public virtual string getNLSName(CATSession iSession) { return _label; }
        public override string ToString() { return _internalName; }
    }
}
