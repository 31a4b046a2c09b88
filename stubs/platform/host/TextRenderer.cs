// Stand-in for the host's renderer: prints each displayed widget of the session's windows as text.
using System;
using System.Text;
using com.quavanex.catjdialog;

namespace PortalHost
{
    public static class TextRenderer
    {
        private static readonly string[] _getters = { "getTitle", "getText", "getValue", "getState", "getItemList", "getSelection", "getSelectedKeys", "getFormat" };

        public static string render(CATSessionManager iManager)
        {
            StringBuilder sb = new StringBuilder();
            CATDocumentManager[] windows = iManager.getAllCommandWindows();
            Array.Sort(windows, (a, b) => string.CompareOrdinal(a.getName(), b.getName()));
            foreach (CATDocumentManager window in windows)
                render(window, sb);
            return sb.ToString();
        }

        private static void render(CATDialog iWidget, StringBuilder sb)
        {
            sb.Append(iWidget.getPath()).Append(" (").Append(iWidget.GetType().Name).Append(')');
            foreach (string getter in _getters)
            {
                if (iWidget is CATTree && getter.StartsWith("getSelected")) continue; // the nodes show the tree's selection
                System.Reflection.MethodInfo m = iWidget.GetType().GetMethod(getter, Type.EmptyTypes);
                object value = m == null ? null : m.Invoke(iWidget, null);
                if (value != null && !(value is CATDialog))
                    sb.Append(' ').Append(getter.Substring(3)).Append('=').Append(format(value));
            }
            sb.Append('\n');
            if (iWidget is CATTable && ((CATTable)iWidget).getKeyModel() != null)
                renderTable(((CATTable)iWidget).getKeyModel(), sb);
            if (iWidget is CATTree && ((CATTree)iWidget).getKeyPathModel() != null)
                renderNode((CATTree)iWidget, new[] { ((CATTree)iWidget).getKeyPathModel().getRootKey(iWidget) }, sb);
            java.util.Enumeration children = iWidget.getChildren();
            while (children != null && children.hasMoreElements())
            {
                CATDialog child = (CATDialog)children.nextElement();
                if (iWidget.isChildDisplayed(child) && child.getVisibility())
                    render(child, sb);
            }
        }

        private static void renderTable(CATKeyTableModel iModel, StringBuilder sb)
        {
            int cols = iModel.getColumnCount();
            sb.Append("  |");
            for (int c = 0; c < cols; c++) sb.Append(' ').Append(iModel.getColumnTitle(c)).Append(" |");
            sb.Append('\n');
            string[] keys = new string[Math.Max(0, iModel.getKeyCount())];
            iModel.getKeys(0, keys);
            foreach (string key in keys)
            {
                sb.Append("  |");
                for (int c = 0; c < cols; c++) sb.Append(' ').Append(iModel.getCell(key, c)).Append(" |");
                sb.Append('\n');
            }
        }

        /// <summary> A node's label indented by its depth ("*" when selected), then its children when expanded; a hidden root shows only its children. </summary>
        private static void renderNode(CATTree iTree, string[] iPath, StringBuilder sb)
        {
            bool shown = iPath.Length > 1 || iTree.getDisplayRoot(), open = !shown || iTree.isKeyPathExpanded(iPath);
            CATTreeNodeInfo info = iTree.getKeyPathModel().getNodeInfo(iTree, iPath, open);
            if (shown) sb.Append(' ', 2 * iPath.Length).Append(info.getLabel()).Append(iTree.isKeyPathSelected(iPath) ? " *" : "").Append('\n');
            if (open && info.getChildrenKeys() != null)
                foreach (string key in info.getChildrenKeys()) renderNode(iTree, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Append(iPath, key)), sb);
        }

        private static string format(object iValue)
        {
            if (iValue is Array)
            {
                StringBuilder sb = new StringBuilder("[");
                foreach (object o in (Array)iValue) sb.Append(sb.Length > 1 ? "," : "").Append(format(o));
                return sb.Append(']').ToString();
            }
            if (iValue is bool) return (bool)iValue ? "true" : "false";
            return "\"" + iValue + "\"";
        }
    }
}
