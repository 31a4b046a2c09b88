// Stand-in for the platform's ask box call-back: com.quavanex.PPRNBJdialog.PPRAskBoxUserAnswer (given the box's inputs, told the user's answer).
namespace com.quavanex.PPRNBJdialog
{
    public interface PPRAskBoxUserAnswer
    {
        void setInputs(java.util.Hashtable iInputs);
        void userAnswered(com.quavanex.catjdialog.CATDialog iDialog, bool iYes);
    }
}
