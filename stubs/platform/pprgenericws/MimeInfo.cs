// Stand-in for the generic web-service types: com.quavanex.pprgenericws.MimeInfo (the content type asked for with a document).
namespace com.quavanex.pprgenericws
{
    public class MimeInfo
    {
        private readonly string _type;
        public MimeInfo(string iType) { _type = iType; }
    }
}
