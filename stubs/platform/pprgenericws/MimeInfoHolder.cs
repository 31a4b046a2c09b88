// Stand-in for the generic web-service types: com.quavanex.pprgenericws.MimeInfoHolder (in/out parameter holding a MimeInfo).
namespace com.quavanex.pprgenericws
{
    public class MimeInfoHolder
    {
        private MimeInfo _value;
        public MimeInfoHolder(MimeInfo iValue) { _value = iValue; }
    }
}
