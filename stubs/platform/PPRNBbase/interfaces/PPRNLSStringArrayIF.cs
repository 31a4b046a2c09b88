// Stand-in for the platform's id/label list: com.quavanex.PPRNBbase.interfaces.PPRNLSStringArrayIF.
namespace com.quavanex.PPRNBbase.interfaces
{
    public interface PPRNLSStringArrayIF
    {
        string[] getIds();
        string[] getLabels();
    }
}
