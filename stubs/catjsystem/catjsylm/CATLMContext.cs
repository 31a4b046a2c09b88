// Stand-in for the host's licence grant context: com.quavanex.catjsystem.catjsylm.CATLMContext (opaque).
namespace com.quavanex.catjsystem.catjsylm
{
    public class CATLMContext { }
}
