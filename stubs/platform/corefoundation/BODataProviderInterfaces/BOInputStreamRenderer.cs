// Stand-in for the BO engine's resource reader contract: com.quavanex.corefoundation.BODataProviderInterfaces.BOInputStreamRenderer (opens the resource a uid names; null when there is none).
using com.quavanex.BOInterfaces.BODataInterfaces.type;

namespace com.quavanex.corefoundation.BODataProviderInterfaces
{
    public interface BOInputStreamRenderer
    {
        java.io.InputStream getInputStream(BOuid iUid);
    }
}
