// Stand-in for the host's unique id: com.quavanex.catjsystem.CATUUID.
namespace com.quavanex.catjsystem
{
    public class CATUUID
    {
        private readonly string _id = System.Guid.NewGuid().ToString("N");
        public override string ToString() { return _id; }
    }
}
