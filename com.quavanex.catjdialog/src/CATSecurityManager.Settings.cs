namespace com.quavanex.catjdialog
{
	public partial class CATSecurityManager
	{
		/// <summary>
		/// The role allowed to run a command (setting "c.&lt;command&gt;"), or null when none is set.
		/// </summary>
		public static System.String getAllowedRoleForCommand (com.quavanex.catjsystem.CATSetting iSettings, System.String iCommandName)
		{
			System.String value = null;
			try { value = iSettings.getString("CATSecurityManager", "c." + iCommandName, null); }
			catch (com.quavanex.catjsystem.catjsysetting.CATSettingException)
			{
			}
			if (value == null) return null;
			return com.ms.vjsharp.lang.StringImpl.createString(com.quavanex.catjsystem.catjsysso.CATBase64Utils.decode(value));
		}

		/// <summary>
		/// The ACL of a role (setting "r.&lt;role&gt;"), or null when none is set.
		/// </summary>
		public static com.quavanex.catjsystem.CATACL getRoleACL (com.quavanex.catjsystem.CATSetting iSettings, System.String iRoleName)
		{
			System.String value = null;
			try { value = iSettings.getString("CATSecurityManager", "r." + iRoleName, null); }
			catch (com.quavanex.catjsystem.catjsysetting.CATSettingException)
			{
			}
			if (value == null) return null;
			return new com.quavanex.catjsystem.CATACL(new java.io.ByteArrayInputStream(com.quavanex.catjsystem.catjsysso.CATBase64Utils.decode(value)));
		}
	}
}
