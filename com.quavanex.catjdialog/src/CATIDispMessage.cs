/*
 * Declares a message with an int severity, session-dependent text, optional details shown from a
 * dialog, and an ID. The constants give the severity codes 0 to 4.
 */
namespace com.quavanex.catjdialog {

    public interface CATIDispMessage {

    public const int INFO = 0;
    public const int WARNING = 1;
    public const int ERROR = 2;
    public const int OK_STATUS = 3;
    public const int NOT_OK_STATUS = 4;

    int getSeverity ();

    string getMessage ( com.quavanex.catjsystem.CATSession iSession );

    bool hasDetails ();

    void showDetails (CATDialog iFrom);

    string getID ();
}
}
