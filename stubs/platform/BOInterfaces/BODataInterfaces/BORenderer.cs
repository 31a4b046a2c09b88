// Stand-in for the BO engine's renderer: com.quavanex.BOInterfaces.BODataInterfaces.BORenderer (builds a form's view of a named representation type).
namespace com.quavanex.BOInterfaces.BODataInterfaces
{
    public interface BORenderer
    {
        bool isRepTypeSupported(string iType);
        object getRepresentation(string iType, object iFrame);
    }
}
