// Stand-in for the BO engine's form check contract: com.quavanex.BOInterfaces.BODataInterfaces.BOCheckFormItf (a form that claims it is asked before each button's step).
namespace com.quavanex.BOInterfaces.BODataInterfaces
{
    public interface BOCheckFormItf
    {
        bool onNext();
        bool onCancel();
        bool onPrevious();
    }
}
