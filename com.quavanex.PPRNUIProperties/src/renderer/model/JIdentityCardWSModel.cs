using com.quavanex.catjdialog;
using com.quavanex.PPRNBbase.uid;

using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyreplica;

using com.quavanex.catjsystem.catjsymonitor;

using com.quavanex.catjwsinfra.catjwsitype;

using com.quavanex.PPRNBregistry.controler;

using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNPEWS.utils;

namespace com.quavanex.PPRNUIProperties.renderer.model
{
/// <summary>
/// Table model with one row per attribute of the object and two columns, attribute name and value,
/// backed by a replica cached in session volatile data.
/// </summary>
public class JIdentityCardWSModel : CATKeyTableModel, CATKeyTableModelTypeExCollab
{
    private static CATIMonitor _trace = CATTrace.getTrace();

    /**
     *
     * @param table
     * @param uid
    */
    public JIdentityCardWSModel(CATTable table, PortalUID uid)
    {
        _table = table;
        initModel(uid);
    }

    /// <summary>
    /// Resets the key count to -1 (unknown) and drops the cached results, which a table of the same
    /// path may hold for an earlier object, so the next getResults or getKeyCount reloads; a null
    /// UID gives an empty table name.
    /// </summary>
    public void initModel(PortalUID uid)
    {
        _uid = uid;
        _tableName = (null != _uid ? _uid.getType() : "");
        _keyCount = -1;
        CATSession session = ((null != _table) ? _table.getSession() : CATSession.getCurrentSession());
        if (null != session)
            session.removeVolatileProperty(getVolatilePrefix() + ".Results");
    }

    /**
     * Get the replica for that the request is performed on this model
     * <b>Role</b> Get model replica results stored in volatile data
     * @return The replica holder.
     */
    private ReplicaHolder getResults(CATSession iSession)
    {
        // Get cached result
        ReplicaHolder replicaHolder = (ReplicaHolder)iSession.getVolatileProperty(getVolatilePrefix() + ".Results");
        if ( null == replicaHolder)
        {
            if (_trace.isTracing(CATTrace.Error)) _trace.traceText("JIdentityCardWSModel.getResults uid=" + _uid);

            // Create data holder
            replicaHolder = new ReplicaHolder();

            // A key count of 0 marks an earlier failure; the service is not called again and an
            // empty holder is cached instead.
            if (_keyCount == 0)
            {
                if (_trace.isTracing(CATTrace.Error)) _trace.traceText("JIdentityCardWSModel.getResults - Request had failed - Do not perform it again");
            }
            else
            {
              // Perform service and store results
              try
              {
                  PPREngineControler.getPPRWSEngine().getObjectProperties(iSession, _uid, "_QUERYMASK", replicaHolder);
                  PPRReplicaServices.checkReplicaModels(replicaHolder, _tableName);
              }
              catch (CATPPRCtrlError e)
              {
                  // Setting 0 here also stops the key-count initialisation below, so the table
                  // shows no rows.
                  _keyCount = 0;
                  _trace.traceException("JIdentityCardWSModel.getResults", e);

                  CATPPRWidgetError aError = new CATPPRWidgetError(e, "PPRNUIProperties", "check_error");
                  aError.setParameter(1, _uid.getAdapter());
                  if (null != _table)
                      CATDocumentManager.getDocumentManager(_table).errorBox(aError, "PPRNUIProperties", CATDocumentManager.OK_CANCEL);
              }
            }
            // The holder is cached even after a failure, so the error box is shown only once per
            // cache key.
            iSession.setVolatileProperty(getVolatilePrefix() + ".Results", replicaHolder);

            // Initialize model
            if (_keyCount == -1)
            {
                ClassDef ret = null;
                Replica rep = replicaHolder.getValue();
                if (null != rep)
                {
                    com.quavanex.catjsystem.catjsyreplica.ClassDefSet aClassDefSet = rep.getClasses();
                    if ( null != aClassDefSet )
                        ret =  aClassDefSet.getItem("_AllModel_");
                }
                // If "_AllModel_" is missing, _keyCount stays -1 and getKeyCount reports -1.
                if (null != ret)
                {
                    com.quavanex.catjsystem.catjsyreplica.AttributeDefList aAttributeDefList =  ret.getAttributes();
                    _keyCount = aAttributeDefList.getCount();
                    if ( 0 < _keyCount && "UID".Equals(((com.quavanex.catjsystem.catjsyreplica.Element)aAttributeDefList.getItem(0)).getName()))
                       _keyCount -= 1;
                }
            }

            if (_trace.isTracing(CATTrace.Error)) _trace.traceText("JIdentityCardWSModel.getResults keyCount=" + _keyCount);
        }

        return replicaHolder;
    }

    /// <summary>
    /// Without a table, the identity string of this model is used as the cache prefix.
    /// </summary>
    private string getVolatilePrefix()
    {
        return (null != _table ? _table.getPath() : this.ToString());
    }

    /**
     * Get model features from a session
     * <b>Role</b>If the dialog model is up to date, returns
     * it from the volatile, otherwise calls the service and updates the volatile.
     * @param iSession The session.
     * @return model.
     */
    private ClassDef getMetaModel(CATSession iSession)
    {
        ClassDef ret = null;
        ReplicaHolder replicaHolder = getResults(iSession);
        if ( null != replicaHolder )
        {
            Replica rep = replicaHolder.getValue();
            if (null != rep)
            {
                com.quavanex.catjsystem.catjsyreplica.ClassDefSet aClassDefSet = rep.getClasses();
                if ( null != aClassDefSet )
                    ret =  aClassDefSet.getItem("_AllModel_");
            }
        }
        return ret;
    }

    /**
     * Get model features from a session
     * <b>Role</b>If the dialog model is up to date, returns
     * it from the volatile, otherwise calls the service and updates the volatile.
     * @param iSession The session.
     * @return model.
     */
    private ClassDef getRealModel(CATSession iSession)
    {
        ClassDef ret = null;
        ReplicaHolder replicaHolder = getResults(iSession);
        if ( null != replicaHolder )
        {
            Replica rep = replicaHolder.getValue();
            if (null != rep)
            {
                com.quavanex.catjsystem.catjsyreplica.ClassDefSet aClassDefSet = rep.getClasses();
                if ( null != aClassDefSet )
                    ret =  aClassDefSet.getItem( _tableName );
            }
        }
        return ret;
    }

    /**
     * Get column count
     * @return column count.
    */
    public override int getColumnCount()
    {
        CATSession session = ((null != _table) ? _table.getSession() : CATSession.getCurrentSession());
        // No columns are shown until the meta model is available.
        if (getMetaModel(session) == null)
            return 0;
        return 2;
    }

    /**
     * Get column title
     * @param iColumn The identity.
     * @return column title.
    */
    public override string getColumnTitle(int iColumn)
    {
        string ret = null;
        switch (iColumn)
        {
        case 0:
            ret = (null != _table ? _table.getNLS("ColumnTitle0", "Attribute") : "Attribute");
            break;

        case 1:
            ret = (null != _table ? _table.getNLS("ColumnTitle1", "Value") : "Value");
            break;
        }
        return ret;
    }

    /**
     * Get key count
     * @return key count.
     */
    public override int getKeyCount()
    {
        // Loading happens lazily on the first request while the count is unknown.
        if( _keyCount == -1 )
        {
            CATSession session = ((null != _table) ? _table.getSession() : CATSession.getCurrentSession());
            getResults(session);
        }

        return _keyCount;
    }

    /**
     * Returns the type of the value.
     * @param iSession The session.
     * @param iKey The key.
     * @return value type.
     */
    public int getValueType(CATSession iSession, string iKey)
    {
        // Returns 0 when the meta model or the type value is missing.
        int ret = 0;

        ClassDef rep = getMetaModel(iSession);
        if (null != rep)
        {
            java.lang.Integer typeInteger = (java.lang.Integer)PPRReplicaServices.getInstanceValue(rep.getInstances().getItem(0), iKey);
            if (typeInteger != null)
                ret = typeInteger.intValue();
        }
        return ret;
    }

    /**
     * Returns the keys array.
     * @param iOffset The offset.
     * @param oKeys The keys array.
    */
    public override void getKeys(int iOffset, string[] oKeys)
    {
        if (_trace.isTracing(CATTrace.Error)) _trace.traceText("JIdentityCardWSModel.getKeys length=" + oKeys.Length);
        CATSession session = ((null != _table) ? _table.getSession() : CATSession.getCurrentSession());

        ClassDef rep = getMetaModel(session);
        if (null != rep)
        {
            com.quavanex.catjsystem.catjsyreplica.AttributeDefList aAttributeDefList =  rep.getAttributes();

            // When the first attribute is "UID", both length and offset shift by one to skip it,
            // matching getKeyCount; e.g. offset 0 reads items 1 onward.
            int offset = iOffset;
            int length = aAttributeDefList.getCount();
            if ( "UID".Equals(((com.quavanex.catjsystem.catjsyreplica.Element)aAttributeDefList.getItem(0)).getName()))
            {
                 length -= 1;
                offset += 1;
            }
            // Copies no more names than the caller's array holds or than are left after the offset.
            int n = System.Math.Min(length - iOffset, oKeys.Length);
            for (int i = 0; i < n; i++)
                oKeys[i] = ((com.quavanex.catjsystem.catjsyreplica.Element)aAttributeDefList.getItem(i + offset)).getName();
        }

    }

    /**
     * Returns the value of the key.
     * @param iSession The session.
     * @param iKey The key.
     * @return value.
    */
    public object getValue(CATSession iSession, string iKey)
    {
        object ret = null;

        ClassDef rep = getRealModel(iSession);
        if (null != rep)
        {
            com.quavanex.catjsystem.catjsyreplica.InstanceSet aInstanceSet = rep.getInstances();
            // Only the first instance is read; an empty instance set yields null.
            if ( 0 < aInstanceSet.getCount() )
            {
                com.quavanex.catjsystem.catjsyreplica.Instance instance = aInstanceSet.getItem(0);
                ret = PPRReplicaServices.getInstanceValue(instance, iKey);
            }
        }
        return ret;
    }

    /**
     * Returns the text of a cell: the key in column 0, the value's text in column 1.
     * @param iKey The key.
     * @param iColumn The column.
     * @return text, empty when there is no value.
     */
    public override string getCell(string iKey, int iColumn)
    {
        if ( 0 == iColumn )
            return iKey;
        CATSession session = ((null != _table) ? _table.getSession() : CATSession.getCurrentSession());
        object value = getValue(session, iKey);
        return (null != value ? value.ToString() : "");
    }

    /**
     * Returns if the renderer is a name.
     * @param iKey The key.
     * @param iColumn The column.
     * @return value.
     */
    public override bool isALiveName(string iKey, int iColumn)
    {
        if ( 0 == iColumn )
            return false;
        CATSession session = ((null != _table) ? _table.getSession() : CATSession.getCurrentSession());
        // Only the value column can render a live name, and only for value type 11.
        return  ( getValueType( session, iKey ) == 11 ? true : false );
    }

    // RenderType
    public override int getRenderType(string iKey, int iColumn)
    {
        return 0;
    }

    public void setWidthPrefs(int nameWidth, int valueWidth)
    {
        // The trace prints the previous widths, since it runs before assignment.
        if ( _trace.isTracing(CATTrace.Error) ) _trace.traceText("JIdentityCardWSModel.setWidthPrefs name,value=" + _nameWidth + "," + _valueWidth  );
        _nameWidth = nameWidth;
        _valueWidth = valueWidth;

    }
    public override int getColumnWidth(int iColumn)
    {
        // Columns other than 0 and 1 get width 0.
        int ret = 0;
        switch (iColumn)
        {
        case 0:
            ret = _nameWidth;
            break;

        case 1:
            ret = _valueWidth;
            break;
        }
        return ret;
    }

    public override string ToString()
    {
        return GetType().FullName + "@" + GetHashCode().ToString("x");
    }

    private CATTable _table = null;
    private int _keyCount = -1;
    private string _tableName = null;
    private PortalUID _uid = null;
    /// <summary>
    /// Start at -1 until preferences are set; the widget passes its own values, which start at 0.
    /// </summary>
    private int _nameWidth = -1, _valueWidth = -1;
}
}
