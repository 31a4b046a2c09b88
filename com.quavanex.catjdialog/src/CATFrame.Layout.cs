namespace com.quavanex.catjdialog
{
    public partial class CATFrame
    {
        /// <summary>
        /// No anchor: the widget is centred in its cell (GC.CENTER).
        /// </summary>
        public const int UNSPECIFIED = com.quavanex.catjdialog.GC.CENTER;

        /// <summary>
        /// Justify value of the "J" letter H of initFromXML: the widget fills its cell's width.
        /// </summary>
        public const int HORIZONTAL = com.quavanex.catjdialog.GC.FILLH;

        /// <summary>
        /// Weight of a column or row that takes a share of the extra space.
        /// </summary>
        public const int RESIZABLE = 1;

        /// <summary>
        /// Reports each constraint that names no child of the frame or covers no cell.
        /// </summary>
        public virtual void checkLayout()
        {
            java.util.Enumeration names = _constraints.keys();
            while (names.hasMoreElements())
            {
                string name = (string)names.nextElement();
                com.quavanex.catjdialog.GC gc = (com.quavanex.catjdialog.GC)_constraints.get(name);
                if (getChild(name) == null)
                    getSession().Assert("CATFrame", "CATFrame.checkLayout", "Frame " + getPath() + ": constraint " + gc + " names " + name + ", which is not a child of the frame.");
                else if (gc._w < 1 || gc._h < 1)
                    getSession().Assert("CATFrame", "CATFrame.checkLayout", "Frame " + getPath() + ": constraint " + gc + " of " + name + " covers no cell.");
            }
        }
    }
}
