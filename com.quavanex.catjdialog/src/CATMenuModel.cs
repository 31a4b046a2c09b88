namespace com.quavanex.catjdialog {

    /// <summary>
    /// Menu or toolbar model: the items under an item id, with their labels, icons and kinds.
    /// </summary>
    public interface CATMenuModel {

    java.util.Enumeration getItems ( string iItem , object iContext );

    string getItemLabel ( string iItem , object iContext );

    string getItemIcon ( string iItem , object iContext );

    bool isSubMenu ( string iItem , object iContext );

    bool isCheckBox ( string iItem , object iContext );

    bool isChecked ( string iItem , object iContext );
}
}
