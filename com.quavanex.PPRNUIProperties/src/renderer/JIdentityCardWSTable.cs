/*
 * Renders an object's identity card. A frame holds one CATTable bound to a JIdentityCardWSModel,
 * which fetches the object's attributes. getXMLRep reads the same kind of model without any table
 * to produce report XML.
 */
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;

using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNUIProperties.renderer.model;

namespace com.quavanex.PPRNUIProperties.renderer
{
/**
 * Table dedicated to the renderer of the IdentityCard.
 */
public class JIdentityCardWSTable : CATFrame
{
    //########################################################################
    // C O N S T R U C T O R
    //########################################################################
    public JIdentityCardWSTable(CATFrame mainFrame, string name,PortalUID uid)
        : this(mainFrame, name)
    {
        // Fills the table right after the frame exists, so a table built with a UID needs no
        // separate generate call.
        generate(uid);
    }

    public JIdentityCardWSTable(CATFrame mainFrame, string name)
        : base(mainFrame, name)
    {
        _frame = mainFrame;
    }

    //########################################################################
    // Initialisation
    //########################################################################
    public void generate(PortalUID uid)
    {
        // The table and model are created once per frame. Later generate calls only point the
        // model at the new UID, and initModel drops the cached results so the next read reloads.
        if ( null == _table )
        {
            _table = new CATTable(this, "IdCard");
            // Allow maximal space
            _table.setHeight(8);
            setConstraints(_table, new GC(0, 0, 1, 1, 1, CATFrame.HORIZONTAL));
        }
        if ( null == _model )
        {
            _model = new JIdentityCardWSModel(_table, uid);
            _table.setKeyModel(_model);
        }
        _model.initModel(uid);
    }
    public void setWidthPrefs(int nameWidth, int valueWidth)
    {
        // Width preferences are dropped if generate has not yet created a model.
        if ( null != _model )
            _model.setWidthPrefs( nameWidth, valueWidth);
    }

    /**
     * The identity card of the object as report data of type "array": one row per attribute,
     * its name and its value.
     */
    public static string getXMLRep(CATSession session, PortalUID uid)
    {
        JIdentityCardWSModel model = new JIdentityCardWSModel(null, uid);
        // getKeyCount can stay -1 when the results hold no attribute model, so Max makes the array
        // empty instead of failing on a negative size.
        string[] keys = new string[System.Math.Max(0, model.getKeyCount())];
        model.getKeys(0, keys);
        System.Text.StringBuilder xml = new System.Text.StringBuilder("<array>");
        foreach (string key in keys)
        {
            object value = model.getValue(session, key);
            // Each key and value is escaped. For example, key Name with value A&B gives
            // <row><cell>Name</cell><cell>A&amp;B</cell></row>, and a null value gives an empty
            // cell.
            xml.Append("<row><cell>").Append(System.Security.SecurityElement.Escape(key)).Append("</cell><cell>")
               .Append(System.Security.SecurityElement.Escape(null != value ? value.ToString() : "")).Append("</cell></row>");
        }
        return xml.Append("</array>").ToString();
    }

    //########################################################################
    // D A T A
    //########################################################################
    public CATFrame _frame = null;
    public CATTable _table = null;
    public JIdentityCardWSModel _model = null;
}
}
