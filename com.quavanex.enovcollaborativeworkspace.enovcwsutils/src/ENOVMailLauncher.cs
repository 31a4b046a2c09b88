/*
 * Holds the recipients, message lines and subject of a mail to send, and offers helpers that write
 * a command to a stream and judge the numeric reply read back from the server. write sends the
 * command bytes, reads the reply code through getReplyCode and passes it to isReplyOk.
 */
using com.quavanex.catjsystem;

using java.io;
using java.net;
using java.util;

namespace com.quavanex.enovcollaborativeworkspace.enovcwsutils
{
public partial class ENOVMailLauncher
  {
    //--------------------------------------------------------------------------------------
    private static CATTrace _trace = new CATTrace("ENOVMailLauncher");
    //--------------------------------------------------------------------------------------
    

    private bool     debug = false;
  
    private string Subject = null;

    private string expediteur = null;
    
    private DataOutputStream sortie = null;
    
    private string dateMail;
    
    private string server;
    
    private string ServerPort;
    
    private int port;
    
    private BufferedReader input;
    
    private Socket socket;
    //ses attributs
    public Vector mailusers = null;
    
    public Vector msg = null;

    // Constructeur de la classe.
    public ENOVMailLauncher(Vector mailusers,Vector msg,string Subject,CATSession iSession)
		 : this(iSession)
	{
	this.mailusers=mailusers;
	this.msg=msg;
	this.Subject = Subject;
	// The sender is fixed here rather than taken from a parameter.
	this.expediteur ="FAVORITES_INFO";
	_trace.println("msg ds maillauncher="+msg);
	}
    
 //Donner la date courante
  public static string getCurrentDate(){
      Date currentdate=new Date(java.lang.System.currentTimeMillis());
      // Formatting of the current time is left to getStringDate.
      return getStringDate(currentdate);

  }

    private static bool write(BufferedReader reader, OutputStream writer,string cmd,java.lang.StringBuffer replyAnswer) {
		writer.write(com.ms.vjsharp.lang.StringImpl.getBytes(cmd));
		return isReplyOk(getReplyCode(reader,replyAnswer));
	}
	
	//teste si la reponse est correcte
	public static bool isReplyOk(int replyCode) {
		// Codes 100 to 399 count as success, so 250 or 354 pass while 421 or 550 fail.
		return (replyCode >= 100 && replyCode < 400);
	}
  
}
}
