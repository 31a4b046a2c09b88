// Stand-in for the BO engine's step result: com.quavanex.corefoundation.BOEngineInterfaces.BOResult (status 1 waiting on a form, 2 done, -11 failed; the form or process; its XML).
using com.quavanex.BOInterfaces.BODataInterfaces;

namespace com.quavanex.corefoundation.BOEngineInterfaces
{
    public class BOResult
    {
        private readonly int _status;
        private readonly BOObject _outputs;
        private readonly string _xml;

        public BOResult(int iStatus, BOObject iOutputs, string iXML) { _status = iStatus; _outputs = iOutputs; _xml = iXML; }

        public virtual int getStatus() { return _status; }
        public virtual BOObject getOutputs() { return _outputs; }
        public virtual string getXMLDescription() { return _xml; }
    }
}
