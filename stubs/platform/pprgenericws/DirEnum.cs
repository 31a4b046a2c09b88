// Stand-in for the generic web-service types: com.quavanex.pprgenericws.DirEnum (an expand's direction; only the default is ever sent).
namespace com.quavanex.pprgenericws
{
    public class DirEnum
    {
    }
}
