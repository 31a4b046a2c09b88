namespace com.quavanex.catjdialog {

    /// <summary>
    /// Node tree model: the nodes are the model's own objects.
    /// </summary>
    public interface CATTreeModel {

    object getRoot ();

    java.util.Enumeration getChildren ( object iNode );

    object getFather ( object iNode );

    string getLabel ( object iNode );

    string getIcon ( object iNode );

    bool hasChildren ( object iNode );
}
}
