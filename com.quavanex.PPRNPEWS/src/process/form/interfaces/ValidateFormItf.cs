/*
 * Declares three button handlers, one per navigation button, each returning a boolean.
 */
namespace com.quavanex.PPRNPEWS.process.form.interfaces
{
    public interface ValidateFormItf
    {
        bool onNextButton();
        bool onCancelButton();
        bool onPreviousButton();
    }
}
