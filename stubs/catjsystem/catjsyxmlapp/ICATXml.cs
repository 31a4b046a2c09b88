// Stand-in for the host's XML-serialisable contract: com.quavanex.catjsystem.catjsyxmlapp.ICATXml (marker).
namespace com.quavanex.catjsystem.catjsyxmlapp
{
    public interface ICATXml { }
}
