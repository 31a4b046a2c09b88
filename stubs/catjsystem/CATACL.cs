// Stand-in for the host's access list: com.quavanex.catjsystem.CATACL (user names, streamed as UTF-8 lines).
using System.Collections.Generic;

namespace com.quavanex.catjsystem
{
    public class CATACL
    {
        private readonly List<string> _names = new List<string>();

        // Reads an ACL written by stream().
        public CATACL(java.io.InputStream iInput)
        {
            System.IO.StreamReader reader = new System.IO.StreamReader(iInput.ToStream(), System.Text.Encoding.UTF8);
            string line;
            while ((line = reader.ReadLine()) != null)
                if (line.Length > 0) _names.Add(line);
        }

        // True when the identity's name is in the list; the token is not checked.
        public virtual bool isAuthorized(CATSecurityID iID, CATSecurityToken iToken)
        {
            return iID != null && iID.getName() != null && _names.Contains(iID.getName());
        }

        public virtual void stream(java.io.OutputStream iOutput)
        {
            sbyte[] bytes = (sbyte[])(object)System.Text.Encoding.UTF8.GetBytes(string.Join("\n", _names) + "\n");
            iOutput.write(bytes, 0, bytes.Length);
        }
    }
}
