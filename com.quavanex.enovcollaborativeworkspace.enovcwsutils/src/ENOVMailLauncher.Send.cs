/*
 * Sends a plain-text mail over an SMTP socket to the server and port read from
 * ENOVMail.properties. The constructor reads those settings. sendMail opens the socket and reads
 * the greeting. It then sends HELO, MAIL FROM, one RCPT TO per entry of mailusers, DATA with the
 * subject, date and msg lines, and QUIT. Every reply is gathered through getReplyCode into one
 * buffer, traced at the end, and the socket is closed even when a step throws.
 */
using com.quavanex.catjsystem;

using java.io;
using java.net;
using java.util;

namespace com.quavanex.enovcollaborativeworkspace.enovcwsutils
{
public partial class ENOVMailLauncher
  {
    // The mail server comes from resources/properties/ENOVMail.properties along CATInstallPath.
    public ENOVMailLauncher(CATSession iSession)
	{
	server = ENOVPropertiesUtil.getProperties(iSession, "ENOVMail.properties", "Server");
	ServerPort = ENOVPropertiesUtil.getProperties(iSession, "ENOVMail.properties", "ServerPort");
	// A missing or non-numeric ServerPort makes parseInt throw, so the constructor fails.
	port = java.lang.Integer.parseInt(ServerPort);
	}

  // RFC 5322 date, e.g. "Fri, 05 Mar 2010 14:30:00 +0100", in local time.
  public static string getStringDate(Date iDate){
      System.DateTimeOffset t = System.DateTimeOffset.FromUnixTimeMilliseconds(iDate.getTime()).ToLocalTime();
      string s = t.ToString("ddd, dd MMM yyyy HH:mm:ss zzz", System.Globalization.CultureInfo.InvariantCulture);
      // Drops the colon of the offset, so "+01:00" becomes "+0100".
      return s.Remove(s.Length - 3, 1);
  }

    // Reads one reply (its continuation lines "250-..." included) into replyAnswer; returns its code, -1 at end of stream.
    private static int getReplyCode(BufferedReader reader, java.lang.StringBuffer replyAnswer) {
		string line = reader.readLine();
		// A fourth character of '-' marks a continuation line, so the loop keeps reading until the
		// reply's last line.
		while (line != null && line.Length > 3 && line[3] == '-') {
			replyAnswer.append(line + "\n");
			line = reader.readLine();
		}
		// At end of stream any continuation lines already read stay in replyAnswer.
		if (line == null) return -1;
		replyAnswer.append(line + "\n");
		return java.lang.Integer.parseInt(line.Substring(0, 3));
	}

    // Sends the mail over SMTP; stops at the first reply refused (a recipient, say) and returns false.
    public virtual bool sendMail() {
		java.lang.StringBuffer reply = new java.lang.StringBuffer();
		socket = new Socket(server, port);
		try {
			input = new BufferedReader(new InputStreamReader(socket.getInputStream()));
			sortie = new DataOutputStream(socket.getOutputStream());
			dateMail = getCurrentDate();
			bool ok = isReplyOk(getReplyCode(input, reply))
				&& write(input, sortie, "HELO " + System.Net.Dns.GetHostName() + "\r\n", reply)
				&& write(input, sortie, "MAIL FROM:<" + expediteur + ">\r\n", reply);
			for (int i = 0; ok && i < mailusers.size(); i++)
				ok = write(input, sortie, "RCPT TO:<" + mailusers.elementAt(i) + ">\r\n", reply);
			if (ok && write(input, sortie, "DATA\r\n", reply)) {
				string data = "Subject: " + Subject + "\r\nDate: " + dateMail + "\r\n\r\n";
				for (int i = 0; i < msg.size(); i++)
					data += msg.elementAt(i) + "\r\n";
				sortie.write(com.ms.vjsharp.lang.StringImpl.getBytes(data));
				ok = write(input, sortie, ".\r\n", reply);
			}
			else ok = false;
			// QUIT is sent whether or not the mail was accepted, and its reply does not change the
			// result.
			write(input, sortie, "QUIT\r\n", reply);
			_trace.println(reply.ToString());
			return ok;
		}
		finally {
			socket.close();
		}
	}
  }
}
