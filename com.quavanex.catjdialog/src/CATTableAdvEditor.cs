namespace com.quavanex.catjdialog
{
    /// <summary>
    /// Controller of the "AdvEditor" view: edits the filter of the table column named by the
    /// command's document (see CATTable._internalShowAdvFilterEditor).
    /// </summary>
    public class CATTableAdvEditor
    {
        public CATTextField _Filter;

        public virtual void onCreate(CATDialog iDialog, CATNotification iNotification, object iData)
        {
            _Filter.setText(CATTable.advEditorGetCurFilterValue(iDialog));
        }

        public virtual void onOK(CATDialog iDialog, CATNotification iNotification, object iData)
        {
            CATTable.advEditorSetFilterValue(iDialog, _Filter.getText());
            onCancel(iDialog, iNotification, iData);
        }

        public virtual void onCancel(CATDialog iDialog, CATNotification iNotification, object iData)
        {
            CATDocumentManager.getDocumentManager(iDialog).unstack();
        }
    }
}
