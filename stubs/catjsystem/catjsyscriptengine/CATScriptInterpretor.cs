// Stand-in for the host's ODT script interpreter: com.quavanex.catjsystem.catjsyscriptengine.CATScriptInterpretor (only held as a field).
namespace com.quavanex.catjsystem.catjsyscriptengine
{
    public class CATScriptInterpretor { }
}
