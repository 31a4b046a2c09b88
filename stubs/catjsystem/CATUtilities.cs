// Stand-in for the host's utilities: com.quavanex.catjsystem.CATUtilities (file search along a ';' path list, escape encoding).
namespace com.quavanex.catjsystem
{
    public class CATUtilities
    {
        // The first existing <root>/<relPath> along the ';'-separated root list, or null.
        public static java.io.File searchFile(string iRootPathList, string iRelPath)
        {
            if (iRootPathList == null || iRelPath == null) return null;
            foreach (string root in iRootPathList.Split(';'))
            {
                if (root.Trim().Length == 0) continue;
                java.io.File f = new java.io.File(root.Trim(), iRelPath.TrimStart('/', '\\'));
                if (System.IO.File.Exists(f.getPath()) || System.IO.Directory.Exists(f.getPath())) return f;
            }
            return null;
        }

        // Every existing <root>/<relDir>/<name> along the ';'-separated root list (an empty array when none).
        public static java.io.File[] searchFiles(string iRootPathList, string iRelDir, string iName)
        {
            System.Collections.Generic.List<java.io.File> result = new System.Collections.Generic.List<java.io.File>();
            if (iRootPathList != null && iRelDir != null && iName != null)
                foreach (string root in iRootPathList.Split(';'))
                {
                    java.io.File f = searchFile(root, iRelDir.TrimEnd('/', '\\') + "/" + iName);
                    if (f != null) result.Add(f);
                }
            return result.ToArray();
        }

        public static void copyFile(java.io.File iFrom, java.io.File iTo)
        {
            try { System.IO.File.Copy(iFrom.getPath(), iTo.getPath(), true); }
            catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException) { throw new java.io.IOException(e.Message); }
        }

        // Each table row is { character, code }: the character is written as iEscape followed by its code.
        public static string encode(char iEscape, char[][] iTable, string iString)
        {
            if (iString == null || iTable == null) return iString;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(iString.Length);
            foreach (char c in iString)
            {
                char[] row = find(iTable, c, 0);
                if (row == null) sb.Append(c);
                else sb.Append(iEscape).Append(row[1]);
            }
            return sb.ToString();
        }

        // Reverse of encode: iEscape followed by a code of the table gives the character back; anything else is kept.
        public static string decode(char iEscape, char[][] iTable, string iString)
        {
            if (iString == null || iTable == null) return iString;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(iString.Length);
            for (int i = 0; i < iString.Length; i++)
            {
                char c = iString[i];
                char[] row = c == iEscape && i + 1 < iString.Length ? find(iTable, iString[i + 1], 1) : null;
                if (row == null) sb.Append(c);
                else { sb.Append(row[0]); i++; }
            }
            return sb.ToString();
        }

        private static char[] find(char[][] iTable, char c, int iColumn)
        {
            foreach (char[] row in iTable)
                if (row != null && row.Length > 1 && row[iColumn] == c) return row;
            return null;
        }
    }
}
