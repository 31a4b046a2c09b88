// Stand-in for the platform's activation hook: com.quavanex.PPRNBbase.interfaces.PPRActivateIF (a widget told to initialise now).
namespace com.quavanex.PPRNBbase.interfaces
{
    public interface PPRActivateIF
    {
        void activate();
    }
}
