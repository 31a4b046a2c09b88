// Stand-in for the platform's tabular result: com.quavanex.PPRNBregistry.controler.interfaces.type.WSDatasResultSet (columns and rows).
namespace com.quavanex.PPRNBregistry.controler.interfaces.type
{
    public class WSDatasResultSet
    {
        private readonly java.util.Vector _columns;
        private readonly java.util.Vector _rows;

        // Columns are WSColumnDefinition, rows are object[] with one value per column.
        public WSDatasResultSet(java.util.Vector iColumns, java.util.Vector iRows) { _columns = iColumns; _rows = iRows; }

        public virtual java.util.Vector getColumns() { return _columns; }
        public virtual java.util.Vector getRows() { return _rows; }
    }
}
