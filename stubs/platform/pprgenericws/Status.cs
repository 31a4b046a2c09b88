// Stand-in for the generic web-service types: com.quavanex.pprgenericws.Status (an operation's status text; a failure contains "failed").
namespace com.quavanex.pprgenericws
{
    public class Status
    {
        private readonly string _status;
        public Status(string iStatus) { _status = iStatus; }
        public virtual string getStatus() { return _status; }
    }
}
