using System;
namespace com.quavanex.PPRNPEWebSrvRegistry
{
	public partial class GenerateXMLforPPRServices
	{
		/// <summary>
		/// The method's declaration in filecontent, from its name to the closing parenthesis.
		/// </summary>
		private static System.String findOriginalService(java.lang.reflect.Method tmethod)
		{
			int start = filecontent.IndexOf(" " + tmethod.getName() + "(");
			return filecontent.Substring(start, filecontent.IndexOf(")", start) + 1 - start);
		}
	}
}
