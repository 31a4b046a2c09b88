// Stand-in for the BO engine's business object: com.quavanex.BOInterfaces.BODataInterfaces.BOObject (what a process step yields: a form, a process).
using com.quavanex.BOInterfaces.BODataInterfaces.type;

namespace com.quavanex.BOInterfaces.BODataInterfaces
{
    public interface BOObject
    {
        BOName getBOName();
    }
}
