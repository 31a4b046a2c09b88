/*
 * A dialog container that stores grid-layout data for its children: a constraint object per child
 * name, a weight per column index and per row index, a packed flag and an optional default button.
 * initFromXML fills these from GC, Column and Row child nodes after the base initialization, then
 * calls checkLayout once. Each layout setter stores its value and sends the refresh-layout
 * notification, while the getters read the tables directly. The default button and packed flag are
 * only stored and returned.
 */
namespace com.quavanex.catjdialog
{
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/quavanex/catjdialog/CATIDefaultButton;")]
    public partial class CATFrame : com.quavanex.catjdialog.CATDialog, com.quavanex.catjdialog.CATIDefaultButton
    {
        /// <summary>
        /// Maps a child name to its GC; the string overload of setConstraints stores a name without
        /// checking that such a child exists.
        /// </summary>
        private java.util.Hashtable _constraints;
        /// <summary>
        /// Maps a column index (Integer) to its weight (Integer); getColumnResizable looks entries
        /// up and getColumnTotal sums them.
        /// </summary>
        private java.util.Hashtable _columns;
        /// <summary>
        /// Same shape as the column table, keyed by row index.
        /// </summary>
        private java.util.Hashtable _rows;
        /// <summary>
        /// Only stored and returned by this class; nothing here reads it for layout.
        /// </summary>
        private bool _packed;
        /// <summary>
        /// Null until initFromXML or setDefaultButton assigns a button.
        /// </summary>
        private com.quavanex.catjdialog.CATButton _defaultButton;
        public CATFrame(com.quavanex.catjdialog.CATDialog iDialog, string iName) : base(iDialog, iName
            )
        {
            // All tables start empty, so every column and row has weight 0 until one is set.
            _constraints = new java.util.Hashtable();
            _columns = new java.util.Hashtable();
            _rows = new java.util.Hashtable();
            _packed = false;
        }

        public virtual int getColumnResizable(int iX)
        {
            // Columns without an entry have weight 0 and do not grow.
            java.lang.Integer width = (java.lang.Integer)_columns.get(new java.lang.Integer(iX));
            if (width == null) return 0;
            return width.intValue();
        }

        /// <summary>
        /// Sum of all column weights; for weights 1 and 2 the total is 3.
        /// </summary>
        public virtual int getColumnTotal()
        {
            // Order of enumeration does not matter for a sum; an empty table gives 0.
            int total = 0;
            java.util.Enumeration widths = _columns.elements();
            while (widths.hasMoreElements())
            {
                total += ((java.lang.Integer)widths.nextElement()).intValue();
            }
            return total;
        }

        /// <summary>
        /// Same lookup as for columns, on the row table; a row never set gives 0.
        /// </summary>
        public virtual int getRowResizable(int iY)
        {
            java.lang.Integer width = (java.lang.Integer)_rows.get(new java.lang.Integer(iY));
            if (width == null) return 0;
            return width.intValue();
        }

        /// <summary>
        /// For row weights 2 and 3 the total is 5; with no rows set it is 0.
        /// </summary>
        public virtual int getRowTotal()
        {
            int total = 0;
            java.util.Enumeration widths = _rows.elements();
            while (widths.hasMoreElements())
            {
                total += ((java.lang.Integer)widths.nextElement()).intValue();
            }
            return total;
        }

        public virtual bool getPacked()
        {
            return _packed;
        }

        public virtual void setPacked(bool iPacked)
        {
            _packed = iPacked;
        }

        public virtual com.quavanex.catjdialog.GC getConstraints(string iName)
        {
            // Null when no constraints were stored under that exact name.
            return (com.quavanex.catjdialog.GC)_constraints.get(iName);
        }

        public override void initFromXML(com.quavanex.catjsystem.CATXMLNode iNode)
        {
            base.initFromXML(iNode);
            // The default button is resolved before the children are parsed, so it must be a child
            // already created by the base initialization.
            string defaultName = iNode.getAttr("DefaultButton", null);
            com.quavanex.catjdialog.CATDialog child;
            // A missing attribute, unknown child or non-button child leaves the current default
            // button unchanged.
            if (defaultName != null)
            {
                child = getChild(defaultName);
                if (child != null && child is com.quavanex.catjdialog.CATButton) setDefaultButton((com.quavanex.catjdialog.CATButton
                    )child);
            }
            // The cast requires the node to be a CATXmlDefaultNode, since only that type exposes
            // its children here.
            java.util.Enumeration children = ((com.quavanex.catjsystem.catjsyxmlapp.CATXmlDefaultNode)iNode).getChildren()
                ;
            while (children.hasMoreElements())
            {
                com.quavanex.catjsystem.CATXMLNode node = (com.quavanex.catjsystem.CATXMLNode)children.nextElement();
                // Tags are matched case-sensitively; any tag other than GC, Column or Row is
                // skipped.
                if (com.ms.vjsharp.lang.StringImpl.compareTo(((com.quavanex.catjsystem.catjsyxmlapp.CATXmlDefaultNode
                    )node).getTag(), "GC") == 0)
                {
                    // Anchor starts empty and only gains bits for letters present, so an attribute
                    // with none of L, R, T, B gives 0.
                    int anchor = 0;
                    string anchorAttr = node.getAttr("A", "L");
                    // Anchor letters map to bits: L=1, R=2, T=4, B=8, so "LT" gives 5; default "L"
                    // gives 1. Character codes 76, 82, 84, 66 are those letters.
                    if (com.ms.vjsharp.lang.StringImpl.indexOf(anchorAttr, 76) >= 0) anchor |= com.quavanex.catjdialog.GC.LEFT;
                    if (com.ms.vjsharp.lang.StringImpl.indexOf(anchorAttr, 82) >= 0) anchor |= com.quavanex.catjdialog.GC.RIGHT;
                    if (com.ms.vjsharp.lang.StringImpl.indexOf(anchorAttr, 84) >= 0) anchor |= com.quavanex.catjdialog.GC.TOP;
                    if (com.ms.vjsharp.lang.StringImpl.indexOf(anchorAttr, 66) >= 0) anchor |= com.quavanex.catjdialog.GC.BOTTOM;
                    int justify = 0;
                    string justifyAttr = node.getAttr("J", "N");
                    // Justify letters: H=1 and V=2, by codes 72 and 86; default "N" sets none.
                    if (com.ms.vjsharp.lang.StringImpl.indexOf(justifyAttr, 72) >= 0) justify |= com.quavanex.catjdialog.GC.FILLH;
                    if (com.ms.vjsharp.lang.StringImpl.indexOf(justifyAttr, 86) >= 0) justify |= com.quavanex.catjdialog.GC.FILLV;
                    // Position defaults to 0,0 and size to one cell; a non-numeric value throws
                    // NumberFormatException.
                    setConstraints(node.getAttr("Name", null), new com.quavanex.catjdialog.GC(java.lang.Integer
                        .parseInt(node.getAttr("X", "0")), java.lang.Integer.parseInt(node.getAttr("Y", "0"))
                        , java.lang.Integer.parseInt(node.getAttr("W", "1")), java.lang.Integer.parseInt(node.
                        getAttr("H", "1")), anchor, justify));
                }
                else if (com.ms.vjsharp.lang.StringImpl.compareTo(((com.quavanex.catjsystem.catjsyxmlapp.CATXmlDefaultNode
                    )node).getTag(), "Column") == 0)
                {
                    // A repeated column or row index replaces the earlier weight.
                    int column = java.lang.Integer.parseInt(node.getAttr("X", "0"));
                    // A Column without W gets weight 1, which makes it resizable by default.
                    int width = java.lang.Integer.parseInt(node.getAttr("W", "1"));
                    setColumnResizable(column, width);
                }
                else if (com.ms.vjsharp.lang.StringImpl.compareTo(((com.quavanex.catjsystem.catjsyxmlapp.CATXmlDefaultNode
                    )node).getTag(), "Row") == 0)
                {
                    int row = java.lang.Integer.parseInt(node.getAttr("Y", "0"));
                    // Same defaults as columns: row index 0 and weight 1 when the attributes are
                    // absent.
                    int width = java.lang.Integer.parseInt(node.getAttr("W", "1"));
                    setRowResizable(row, width);
                }
            }
            // Checked once after all constraints are read, not after each entry.
            checkLayout();
        }

        public virtual void setColumnResizable(int iX, int iW)
        {
            // Every setter sends a refresh notification, so the layout follows each change.
            _columns.put(new java.lang.Integer(iX), new java.lang.Integer(iW));
            // Storing a weight of 0 still keeps an entry, and the result reads the same as a
            // column never set.
            sendNotification(com.quavanex.catjdialog.CATPrivate._refreshLayout);
        }

        public virtual void setConstraints(com.quavanex.catjdialog.CATDialog iDialog, com.quavanex.catjdialog.GC
             iConstraints)
        {
            // Keyed by the child's name at the time of the call, so later lookups through
            // getConstraints must use that same name.
            _constraints.put(iDialog.getName(), iConstraints);
            sendNotification(com.quavanex.catjdialog.CATPrivate._refreshLayout);
        }

        public virtual void setConstraints(string iName, com.quavanex.catjdialog.GC iConstraints)
        {
            // A GC node without a Name attribute reaches here with null, and java.util.Hashtable
            // does not accept a null key.
            _constraints.put(iName, iConstraints);
            sendNotification(com.quavanex.catjdialog.CATPrivate._refreshLayout);
        }

        public virtual void setRowResizable(int iY, int iW)
        {
            // A repeated index overwrites the earlier weight and still sends the notification.
            _rows.put(new java.lang.Integer(iY), new java.lang.Integer(iW));
            sendNotification(com.quavanex.catjdialog.CATPrivate._refreshLayout);
        }

        /// <summary>
        /// Returns the live table, so changes made through it skip the refresh notification.
        /// </summary>
        public virtual java.util.Hashtable getColumnW()
        {
            return _columns;
        }

        public virtual java.util.Hashtable getRowW()
        {
            // Live row table, so changes made through it skip the refresh notification just as
            // with getColumnW.
            return _rows;
        }

        public virtual void setDefaultButton(com.quavanex.catjdialog.CATButton iButton)
        {
            // Not checked against the children; a later call replaces the button and null clears
            // it.
            _defaultButton = iButton;
        }

        public virtual com.quavanex.catjdialog.CATButton getDefaultButton()
        {
            return _defaultButton;
        }

        /// <summary>
        /// Frames keep no state of their own to save or restore.
        /// </summary>
        public override object saveState()
        {
            return null;
        }

        /// <summary>
        /// Nothing is kept by saveState, so the argument is ignored.
        /// </summary>
        public override void restoreState(object iState)
        {
        }
    }
}
