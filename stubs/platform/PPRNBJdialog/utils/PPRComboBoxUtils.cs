// Stand-in for the platform's combo helpers: com.quavanex.PPRNBJdialog.utils.PPRComboBoxUtils (fill with values shown by label, select a value).
using com.quavanex.catjdialog;
using com.quavanex.PPRNBbase.interfaces;

namespace com.quavanex.PPRNBJdialog.utils
{
    public static class PPRComboBoxUtils
    {
        // The items are the texts themselves.
        public static void fillComboBox(CATComboBox iCombo, string[] iItems) { iCombo.setItems(iItems ?? new string[0]); }

        // The items are the internal values; the combo shows their labels when it is not editable.
        public static void fillComboBox(CATComboBox iCombo, PPRNLSStringIF[] iItems)
        {
            iItems = iItems ?? new PPRNLSStringIF[0];
            fill(iCombo, System.Array.ConvertAll(iItems, i => i.getInternalName()), System.Array.ConvertAll(iItems, i => i.getNLSName(iCombo.getSession())));
        }

        public static void fillComboBox(CATComboBox iCombo, PPRNLSStringArrayIF iItems)
        {
            fill(iCombo, iItems == null ? new string[0] : iItems.getIds(), iItems == null ? new string[0] : iItems.getLabels());
        }

        // Selects the item; false (selection unchanged) when the combo has no such item.
        public static bool selectInComboBox(CATComboBox iCombo, string iItem)
        {
            if (iItem == null || System.Array.IndexOf(iCombo.getItemList() ?? new string[0], iItem) < 0) return false;
            iCombo.setSelection(iItem);
            return true;
        }

        private static void fill(CATComboBox iCombo, string[] iIds, string[] iLabels)
        {
            iCombo.setItems(iIds);
            if (!iCombo.getEditable()) iCombo.setItemTranslator(new Labels(iIds, iLabels));
        }

        private class Labels : CATITranslator
        {
            private readonly string[] _ids, _labels;
            public Labels(string[] iIds, string[] iLabels) { _ids = iIds; _labels = iLabels; }
            public string translate(CATDialog iDialog, string iInternalValue)
            {
                int k = System.Array.IndexOf(_ids, iInternalValue);
                return k < 0 || _labels[k] == null ? iInternalValue : _labels[k];
            }
        }
    }
}
