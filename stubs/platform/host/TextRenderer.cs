// Stand-in for the host's renderer: prints each displayed widget of the session's windows as text.
using System;
using System.Collections.Generic;
using System.Text;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;

namespace PortalHost
{
    public static class TextRenderer
    {
        private static readonly string[] _getters = { "getTitle", "getText", "getValue", "getState", "getItemList", "getSelection", "getSelectedKeys", "getFormat", "getDate", "getPosition", "getCurrentCard" };

        public static string render(CATSessionManager iManager)
        {
            StringBuilder sb = new StringBuilder();
            CATDocumentManager[] windows = iManager.getAllCommandWindows();
            Array.Sort(windows, (a, b) => string.CompareOrdinal(a.getName(), b.getName()));
            foreach (CATDocumentManager window in windows)
                if (!window.isTerminated()) render(window, sb);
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
                renderTable((CATTable)iWidget, ((CATTable)iWidget).getKeyModel(), sb);
            if (iWidget is CATTree && ((CATTree)iWidget).getKeyPathModel() != null)
                renderNode((CATTree)iWidget, new[] { ((CATTree)iWidget).getKeyPathModel().getRootKey(iWidget) }, sb);
            java.util.Enumeration children = iWidget.getChildren();
            while (children != null && children.hasMoreElements())
            {
                CATDialog child = (CATDialog)children.nextElement();
                if (isCurrent(iWidget, child) && iWidget.isChildDisplayed(child) && child.getVisibility())
                    render(child, sb);
            }
        }

        /// <summary> A wizard shows its current page and its buttons (read first with the wizard's state, its position sets them), a card container its current card. </summary>
        private static bool isCurrent(CATDialog iParent, CATDialog iChild)
        {
            if (iParent is CATWizard) return iChild.getName() == "PrivateButtonArea" || iChild.getName() == ((CATWizard)iParent).getPosition();
            return !(iParent is CATCardContainer) || iChild.getName() == ((CATCardContainer)iParent).getCurrentCard();
        }

        /// <summary> The column titles and each row's cells, then each row's context menu (of its first cell) by key. </summary>
        private static void renderTable(CATTable iTable, CATKeyTableModel iModel, StringBuilder sb)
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
            foreach (string key in keys)
            {
                string menu = renderMenu(iTable, new CATCellSelection(key, 0));
                if (menu.Length > 0) sb.Append("  ").Append(key).Append(menu).Append('\n');
            }
        }

        /// <summary> A node's label indented by its depth ("*" when selected), then its children when expanded; a hidden root shows only its children. </summary>
        private static void renderNode(CATTree iTree, string[] iPath, StringBuilder sb)
        {
            bool shown = iPath.Length > 1 || iTree.getDisplayRoot(), open = !shown || iTree.isKeyPathExpanded(iPath);
            CATTreeNodeInfo info = iTree.getKeyPathModel().getNodeInfo(iTree, iPath, open);
            if (shown) sb.Append(' ', 2 * iPath.Length).Append(info.getLabel()).Append(iTree.isKeyPathSelected(iPath) ? " *" : "").Append(renderMenu(iTree, node(iTree, iPath))).Append('\n');
            if (open && info.getChildrenKeys() != null)
                foreach (string key in info.getChildrenKeys()) renderNode(iTree, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Append(iPath, key)), sb);
        }

        /// <summary> A node as the tree's menu takes it: the old model's node, else its key path or its key. </summary>
        private static object node(CATTree iTree, string[] iPath)
        {
            string key = iPath[iPath.Length - 1];
            if (iTree.getKeyPathModel() is CATTreeModelWrapper) return ((CATTreeModelWrapper)iTree.getKeyPathModel()).key2Node(key);
            return iTree.isKeyPathMode() ? iPath : (object)key;
        }

        /// <summary> " Menu=[...]": the commands of the widget's context menu there, those of its submenus included; "" without a menu. </summary>
        private static string renderMenu(CATIMenuProvider iWidget, object iContext)
        {
            CATMenuModel menu = iWidget.hasMenu() ? iWidget.getMenu(iContext) : null;
            if (menu == null) return "";
            List<string> commands = new List<string>();
            addCommands(menu, iContext, null, commands);
            return " Menu=" + format(commands.ToArray());
        }

        private static void addCommands(CATMenuModel iMenu, object iContext, string iItem, List<string> oCommands)
        {
            java.util.Enumeration items = iMenu.getItems(iItem, iContext);
            while (items.hasMoreElements())
            {
                string item = (string)items.nextElement();
                if (iMenu.isSubMenu(item, iContext)) addCommands(iMenu, iContext, item, oCommands);
                else oCommands.Add(item);
            }
        }

        private static string format(object iValue)
        {
            if (iValue is CATDate) iValue = ((CATDate)iValue).getDate();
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
