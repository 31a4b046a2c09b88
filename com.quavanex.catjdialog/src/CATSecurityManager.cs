/*
 * Decides whether a session may run a command by checking the session's user against the access
 * list of the role assigned to that command in the "CATSecurityManager" settings section. Role
 * entries are keyed "r." plus the role name and hold Base64 text of a streamed ACL; command
 * entries are keyed "c." plus the command name and hold Base64 bytes of a role name. init must run
 * before isAuthorized, since _env feeds its settings. Missing entries fall back to granting
 * access.
 */
using System;
using cor = System.Diagnostics;
using VJNative = com.ms.vjsharp.lang;
using java.lang;
using java.io;
using java.util;
using java.util.zip;

namespace com.quavanex.catjdialog
{
	public partial class CATSecurityManager : com.quavanex.catjsystem.CATServer
	{
		private com.quavanex.catjsystem.catjsyenv.CATEnvironment _env;
		/// <summary>
		/// One token shared across all instances, passed to every ACL check here and handed out by
		/// getAccessToken.
		/// </summary>
		private static com.quavanex.catjsystem.CATSecurityToken _token = new com.quavanex.catjsystem.CATSecurityToken();

		public override void init (com.quavanex.catjsystem.catjsyenv.CATEnvironment iEnv)
		{
			_env = iEnv;
		}

		public virtual System.Boolean isAuthorized (com.quavanex.catjsystem.CATSession iSession, System.String iName)
		{
			com.quavanex.catjsystem.CATSetting settings = new com.quavanex.catjsystem.CATSetting(_env, true);
			System.String role = getAllowedRoleForCommand(settings, iName);
			// A command with no assigned role is open to every session.
			if (role == null) return true;
			
			com.quavanex.catjsystem.CATACL acl = getRoleACL(settings, role);
			// A role that has no stored ACL likewise grants access.
			if (acl == null) return true;
			
			return acl.isAuthorized(iSession.getUser(), _token);
		}

		public static com.quavanex.catjsystem.CATSecurityToken getAccessToken ()
		{
			return _token;
		}

		public static System.String [] getAllRoles (com.quavanex.catjsystem.CATSetting iSettings)
		{
			java.util.Vector roles = new java.util.Vector();
			try
			{
				com.quavanex.catjsystem.CATSetting.CATAttribute [] attributes = iSettings.getAttributes("CATSecurityManager");
				// Only "r."-prefixed keys count as roles, so "r.Editor" yields "Editor"; if
				// reading the section throws, the list stays empty.
				for (System.Int32 i = 0; i < attributes.Length; i++) if (attributes[i]._name.StartsWith("r.")) roles.addElement(attributes[i]._name.Substring(2));
			}
			catch (com.quavanex.catjsystem.catjsysetting.CATSettingException)
			{
			}
			
			// Administrator is always listed, even with no stored ACL, so the result is never
			// empty.
			if (!roles.contains("Administrator")) roles.addElement("Administrator");
			System.String [] result = new System.String[roles.size()];
			roles.copyInto(result);
			return result;
		}

		public static System.Boolean isConfigured (com.quavanex.catjsystem.CATSetting iSettings)
		{
			return (getRoleACL(iSettings, "Administrator") != null);
		}

		public virtual System.Boolean isAdministrator (com.quavanex.catjsystem.CATSession iSession)
		{
			com.quavanex.catjsystem.CATACL acl = getRoleACL(new com.quavanex.catjsystem.CATSetting(iSession.getEnv(), true), "Administrator");
			// Without an Administrator ACL, isConfigured returns false and every session is
			// treated as administrator.
			if (acl == null)
			{
				java.lang.System.@out.println("CATSecurityManager not configured: everyone is Administrator");
				return true;
			}
			
			return acl.isAuthorized(iSession.getUser(), _token);
		}

		/// <summary>
		/// False when the access list could not be streamed or the settings refused it.
		/// </summary>
		public static bool  setRoleACL (com.quavanex.catjsystem.CATSetting iSettings, System.String iRoleName, com.quavanex.catjsystem.CATACL iAcl)
		{
			if (iAcl == null)
			{
				// A null ACL deletes the role's entry rather than storing an empty one.
				try { iSettings.delete("CATSecurityManager", "r." + iRoleName, 1); }
				catch (com.quavanex.catjsystem.catjsysetting.CATSettingException)
				{
					return false;
				}
				return true;
			}
			
			java.io.ByteArrayOutputStream output = new java.io.ByteArrayOutputStream();
			try { iAcl.stream(output); }
			catch (java.io.IOException)
			{
				return false;
			}
			
			// The streamed ACL bytes are Base64-encoded so they can be kept as a string setting.
			try { iSettings.setString("CATSecurityManager", "r." + iRoleName, com.quavanex.catjsystem.catjsysso.CATBase64Utils.encode(output.toByteArray()), 0); }
			catch (com.quavanex.catjsystem.catjsysetting.CATSettingException)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// False when the settings refused the role.
		/// </summary>
		public static bool  setAllowedRoleForCommand (com.quavanex.catjsystem.CATSetting iSettings, System.String iCommandName, System.String iRoleName)
		{
			if (iRoleName == null)
			{
				// A null role deletes the command's entry, which makes isAuthorized open the
				// command to everyone.
				try { iSettings.delete("CATSecurityManager", "c." + iCommandName, 1); }
				catch (com.quavanex.catjsystem.catjsysetting.CATSettingException)
				{
					return false;
				}
				return true;
			}
			
			try { iSettings.setString("CATSecurityManager", "c." + iCommandName, com.quavanex.catjsystem.catjsysso.CATBase64Utils.encode(com.ms.vjsharp.lang.StringImpl.getBytes(iRoleName)), 0); }
			catch (com.quavanex.catjsystem.catjsysetting.CATSettingException)
			{
				return false;
			}
			return true;
		}
	}
}
