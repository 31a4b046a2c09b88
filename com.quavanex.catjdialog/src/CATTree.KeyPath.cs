/*
 * Applies collapse, expand, single-selection and command-firing requests that name a tree item by
 * key path (an array of keys from the root down), records them for ODT and reports them. The
 * expand, collapse and select methods share one order of steps: fall back to the flat-key method
 * when the tree is not in key-path mode, update _expand or _selectedKeyPath, then record and
 * notify only when a notification list is given. A step is recorded as driver criteria when the
 * record driver turns the path into criteria, and as the encoded path otherwise.
 * _internalFireCommand records without needing a list and sends its notification directly.
 */
using System;

using com.quavanex.catjsystem;
using com.quavanex.catjdialog.odt;

namespace com.quavanex.catjdialog
{
    public partial class CATTree
    {
        /// <summary>
        /// Key-path version of _internalCollapse. On a flat-key model the last path element is
        /// used as the key.
        /// </summary>
        public virtual bool _internalCollapseKeyPath(CATNotificationList iNotifications, String[] iKeyPath)
        {
            // On a flat-key model only the last key of the path counts, so {"a","b","c"} collapses
            // key "c"; the path must not be empty.
            if (!this.isKeyPathMode()) { return _internalCollapse(iNotifications, iKeyPath[iKeyPath.Length - 1]); }
            KeyPath _keyPath = new KeyPath(iKeyPath);
            // Collapsing a path that is not expanded changes nothing and returns false, so nothing
            // is recorded or notified.
            if (!_expand.contains(_keyPath)) { return false; }
            _expand.removeElement(_keyPath);
            // Calls without a notification list are neither recorded nor notified.
            if (iNotifications != null && this.getRecordSupport() != null) {
                String _driver = this.getRecordDriverName();
                // criterias[0] is the criterion for the single path passed in; a null result means
                // no driver was usable, so the encoded path is recorded instead.
                Object[] criterias = (_driver == null) ? null : this.getDriverMgr().getCriteriasFromKeyPaths(this, this.getRealModel(), _driver, new String[][]{iKeyPath});
                if (criterias != null)
                    this.getRecordSupport().addEvent(this,"DriverCollapse",new Object[]{_driver,criterias[0]});
                else
                    this.getRecordSupport().addEvent(this,"CollapseSKeyPath",new Object[]{this.extKeyPath(iKeyPath)});
            }
            // The same _expandNotification object is refilled and reused for both collapse and
            // expand.
            if (iNotifications != null) { _expandNotification.set(iKeyPath); iNotifications.add(this, _expandNotification); }
            return true;
        }

        /// <summary>
        /// Key-path version of _internalExpand. The expand notification carries the key path.
        /// </summary>
        public virtual bool _internalExpandKeyPath(CATNotificationList iNotifications, String[] iKeyPath)
        {
            // As in collapse, a flat-key model uses only the last key of the path.
            if (!this.isKeyPathMode()) { return _internalExpand(iNotifications, iKeyPath[iKeyPath.Length - 1]); }
            KeyPath _keyPath = new KeyPath(iKeyPath);
            // Expanding a path that is already expanded returns false without recording or
            // notifying.
            if (_expand.contains(_keyPath)) { return false; }
            _expand.addElement(_keyPath);
            if (iNotifications != null) {
                if (this.getRecordSupport() != null) {
                    String _driver = this.getRecordDriverName();
                    Object[] criterias = (_driver == null) ? null : this.getDriverMgr().getCriteriasFromKeyPaths(this, this.getRealModel(), _driver, new String[][]{iKeyPath});
                    if (criterias != null)
                        this.getRecordSupport().addEvent(this,"DriverExpand",new Object[]{_driver,criterias[0]});
                    else
                        this.getRecordSupport().addEvent(this,"ExpandSKeyPath",new Object[]{this.extKeyPath(iKeyPath)});
                }
                _expandNotification.set(iKeyPath);
                iNotifications.add(this, _expandNotification);
            }
            return true;
        }

        /// <summary>
        /// Key-path version of _internalSetSelectedKey (single selection).
        /// </summary>
        public virtual bool _internalSetSelectedKeyPath(CATNotificationList iNotifications, String[] iKeyPath)
        {
            // A flat-key model selects the last key of the path.
            if (!this.isKeyPathMode()) { return _internalSetSelectedKey(iNotifications, iKeyPath[iKeyPath.Length - 1]); }
            KeyPath _keyPath = new KeyPath(iKeyPath);
            // Selecting the path already selected returns false; otherwise the new path replaces
            // the previous one, since only one key path is kept.
            if (_keyPath.Equals(_selectedKeyPath)) { return false; }
            _selectedKeyPath = _keyPath;
            if (iNotifications != null) {
                if (this.getRecordSupport() != null) {
                    String _driver = this.getRecordDriverName();
                    Object[] criterias = (_driver == null) ? null : this.getDriverMgr().getCriteriasFromKeyPaths(this, this.getRealModel(), _driver, new String[][]{iKeyPath});
                    if (criterias != null)
                        this.getRecordSupport().addEvent(this,"DriverSingleSelect",new Object[]{_driver,criterias[0]});
                    else
                        this.getRecordSupport().addEvent(this,"SetSelectedSKeyPath",new Object[]{this.extKeyPath(iKeyPath)});
                }
                // The selection notification comes from getSelectionNotification rather than from
                // a stored field.
                iNotifications.add(this, getSelectionNotification());
            }
            return true;
        }

        /// <summary>
        /// Replay target of the "SetSelectedSKeyPaths" event: each encoded path is decoded.
        /// </summary>
        public virtual bool _internalSetSelectedSKeyPaths(CATNotificationList iNotifications, String[] iSKeyPaths)
        {
            // Each recorded string is decoded with path2KeyPath in order, and the whole set is
            // handed to _internalSetSelectedKeyPaths.
            String[][] _keyPaths = new String[iSKeyPaths.Length][];
            for (int i = 0; i < iSKeyPaths.Length; i++) _keyPaths[i] = this.path2KeyPath(iSKeyPaths[i]);
            return _internalSetSelectedKeyPaths(iNotifications, _keyPaths);
        }

        /// <summary>
        /// The context is a key path, a key, or a node of the old model. The command is recorded,
        /// checked against the contextual menu during replay, and the command notification is sent
        /// at once.
        /// </summary>
        public virtual void _internalFireCommand(Object iContext, String iCommand)
        {
            // Here recording does not depend on a notification list, and it uses recordWidgetCall
            // rather than addEvent.
            if (this.getRecordSupport() != null) {
                String _driver = this.getRecordDriverName();
                Object[] criterias;
                // A String[] context is a key path; any other context is a key or a node.
                if (iContext is String[]) {
                    String[] _keyPath = (String[])iContext;
                    criterias = (_driver == null) ? null : this.getDriverMgr().getCriteriasFromKeyPaths(this, this.getRealModel(), _driver, new String[][]{_keyPath});
                    if (criterias == null) this.getRecordSupport().recordWidgetCall(this,"FireCommandSKeyPath",new Object[]{this.extKeyPath(_keyPath),iCommand});
                } else {
#pragma warning disable 612, 618
                    // A node of a wrapped old model is turned into its key by the wrapper; any
                    // other non-string context makes the cast throw.
                    String _key = (_model is CATTreeModelWrapper) ? ((CATTreeModelWrapper)_model).node2Key(iContext) : (String)iContext;
#pragma warning restore 612, 618
                    criterias = (_driver == null) ? null : this.getDriverMgr().getCriteriasFromKeys(this, this.getRealModel(), _driver, new String[]{_key});
                    if (criterias == null) this.getRecordSupport().recordWidgetCall(this,"FireCommandKey",new Object[]{this.extKey(_key),iCommand});
                }
                // With driver criteria only the driver form is recorded, since both plain forms
                // above were skipped.
                if (criterias != null) this.getRecordSupport().recordWidgetCall(this,"DriverFireCommand",new Object[]{_driver,criterias[0],iCommand});
            }
            // During replay the command must be offered by this context's contextual menu;
            // otherwise a RuntimeException is thrown before any notification is sent.
            if (this.getReplaySupport() != null) {
                if (_model == null) { throw new java.lang.RuntimeException("No TreeModel"); }
                CATMenuModel menu = this.getMenu(iContext);
                if (menu == null) { throw new java.lang.RuntimeException("TreeModel doesn't support Contextual Menu"); }
                if (!CATPrivate.containsCommand(menu, iContext, null, iCommand)) { throw new java.lang.RuntimeException("CommandID [" + iCommand + "] not found in MenuModel"); }
            }
            // The notification is sent at once instead of being queued in a notification list.
            _commandNotification.set(iContext, iCommand);
            this.sendNotification(_commandNotification);
        }
    }
}
