/*
 * Declares _internalFireCommand, which receives a context object and a command name string.
 */
namespace com.quavanex.catjdialog {

    public interface CATIMenuFirer {

    void _internalFireCommand ( object iContext , string iCommand );
}
}
