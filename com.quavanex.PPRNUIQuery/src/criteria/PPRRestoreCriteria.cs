using System;
using System.Linq;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsymonitor;
using com.quavanex.catjsystem.catjsyreplica;
using com.quavanex.catjwsinfra.catjwsitype;
using com.quavanex.PPRNBbase.attributes;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBbase.query;
using com.quavanex.PPRNBJdialog.utils;
using com.quavanex.PPRNBregistry.controler;
using com.quavanex.PPRNBregistry.services.persistency.query;
using com.quavanex.PPRNBregistry.services.query;
using com.quavanex.pprgenericws;
using com.quavanex.PPRNPEWS.wscontroler;

namespace com.quavanex.PPRNUIQuery.criteria
{
	/// <summary>
	/// What a criteria form starts from: the criteria to restore (a previous or saved one, or none), the adapter's
	/// environment, type and attribute lists, and the combos filled from them. A strict restore fails when a wanted
	/// value is not in its list.
	/// </summary>
	public class PPRRestoreCriteria
	{
		public static CATIMonitor _trace = CATJSyMonitorServices.getCATIMonitor("PPRRestoreCriteria");

		private readonly String _adapter;
		private readonly PPRCriteria _criteria;
		private readonly PPRCriteriaContext _rootContext;
		// Whether a wanted value missing from its list fails the restore.
		private readonly bool _strict;
		private bool _restoreSuccessfull = true;

		public PPRRestoreCriteria(String adapter, PPRCriteria previous, PPRCriteriaContext rootContext, bool strict)
		{
			_adapter = adapter;
			_criteria = previous;
			_rootContext = rootContext;
			_strict = strict;
		}

		public virtual bool isRestoreSuccessfull() { return _restoreSuccessfull; }
		public virtual PPRCriteria getCriteria() { return _criteria; }
		public virtual String getEnvironment() { return _criteria != null ? _criteria.getEnvironment() : null; }
		public virtual String getTypeName() { return _criteria != null ? _criteria.getTypeName() : null; }
		public virtual String getSearchString() { return _criteria != null ? _criteria.getSearchString() : null; }
		public virtual String getMultiOperator() { return _criteria != null ? _criteria.getMultiOperator() : null; }

		// The restored criteria's first context, else the one given.
		public virtual PPRCriteriaContext getRootContext()
		{
			return _criteria != null && _criteria.getNumContexts() > 0 ? _criteria.getContextAt(0) : _rootContext;
		}

		// The operand of each condition of the restored criteria, by attribute.
		public virtual java.util.Hashtable getAttributeValues()
		{
			java.util.Hashtable values = new java.util.Hashtable();
			for (int i = 0; _criteria != null && i < _criteria.getNumConditions(); i++)
				if (_criteria.getConditionAttributeAt(i) != null && _criteria.getConditionOperandAt(i) != null)
					values.put(_criteria.getConditionAttributeAt(i), _criteria.getConditionOperandAt(i));
			return values;
		}

		public virtual String getConditionOperandOn(String attribute)
		{
			return (String)getAttributeValues().get(attribute);
		}

		public virtual PPRNLSStringArrayIF getEnvironmentList(CATSession session)
		{
			try { return engine().getEnvironmentList(session, _adapter); }
			catch (CATPPRCtrlError e) { throw new CATPPRAccessError(e, e.getComponent(), e.getMsgId()); }
		}

		// The environment's types; with a filter (a comma list of type names), only those.
		public virtual PPRNLSStringArrayIF getTypeList(CATSession session, String environment, String typeFilter)
		{
			if (environment == null) return new com.quavanex.PPRNBbase.interfaces.implementation.PPRNLSStringArray(new String[0]);
			PPRNLSStringArrayIF types;
			try { types = engine().getTypeList(session, _adapter, environment); }
			catch (CATPPRCtrlError e) { throw new CATPPRAccessError(e, e.getComponent(), e.getMsgId()); }
			if (typeFilter == null) return types;
			String[] allowed = typeFilter.Split(',').Select(t => t.Trim()).ToArray();
			int[] kept = Enumerable.Range(0, types.getIds().Length).Where(i => allowed.Contains(types.getIds()[i]) || allowed.Contains(types.getLabels()[i])).ToArray();
			return new com.quavanex.PPRNBbase.interfaces.implementation.PPRNLSStringArray(kept.Select(i => types.getIds()[i]).ToArray(), kept.Select(i => types.getLabels()[i]).ToArray(), false);
		}

		public virtual PPRAttributesDefinitionIF getAttributesDefinition(CATSession session, String environment, String type, String mode)
		{
			return getAttributesDefinition(session, _adapter, environment, type, mode);
		}

		// Null without environment or type, or when the adapter has no session.
		public static PPRAttributesDefinitionIF getAttributesDefinition(CATSession session, String adapter, String environment, String type, String mode)
		{
			if (environment == null || type == null) return null;
			ReplicaHolder holder = new ReplicaHolder();
			try { engine().getAttributesDefinition(session, adapter, environment, type, new ModeClause(mode), holder); }
			catch (CATPPRCtrlError e) { throw new CATPPRAccessError(e, e.getComponent(), e.getMsgId()); }
			Replica replica = holder.getValue();
			return replica != null && replica.getClasses().getCount() > 0 ? new PPRAttributesDefinition(replica.getClasses().getItem(0)) : null;
		}

		/// <summary>
		/// Fills the combo (null items: keeps its items, else the first is selected) and selects the wanted value if
		/// the combo has it. Returns the selection.
		/// </summary>
		public virtual String processComboBox(CATComboBox combo, PPRNLSStringArrayIF items, String wanted)
		{
			if (items != null) PPRComboBoxUtils.fillComboBox(combo, items);
			return select(combo, wanted);
		}

		public virtual String processComboBox(CATComboBox combo, PPRNLSStringIF[] items, String wanted)
		{
			if (items != null) PPRComboBoxUtils.fillComboBox(combo, items);
			return select(combo, wanted);
		}

		private String select(CATComboBox combo, String wanted)
		{
			if (!PPRComboBoxUtils.selectInComboBox(combo, wanted) && wanted != null && _strict) _restoreSuccessfull = false;
			return combo.getSelection();
		}

		// Null without a saved-query store or when the id is not in it.
		public static PPRCriteria getCriteriaFromPersistentID(CATSession session, String persistentId)
		{
			PPRPersistencyQueryManager manager = PPRSettingQuery.getPersistencyQueryManager(session);
			if (manager == null) return null;
			try { return manager.getPersistencyQuery(session, persistentId).getCriteria(); }
			catch (CATPPRAccessError) { return null; }
		}

		// The adapter's query executor: the class named by the environment entry PPRQueryResultModel.<adapter>, built with the adapter; null without one.
		public static PPRQueryResultModelIF instanciateQueryResultModel(CATSession session, String adapter)
		{
			String name = session.getEnv().getValue("PPRQueryResultModel." + adapter, null);
			return name == null ? null : (PPRQueryResultModelIF)Activator.CreateInstance(java.lang.Class.forName(name), adapter);
		}

		// -1 when the adapter has no executor or it cannot count.
		public static int getQueryObjectsCount(CATSession session, String adapter, PPRCriteria criteria)
		{
			PPRQueryResultModelIF model = instanciateQueryResultModel(session, adapter);
			return model != null ? model.getQueryObjectsCount(session, criteria) : -1;
		}

		private static PPRWServiceEngine engine() { return (PPRWServiceEngine)PPREngineControler.getPPRWSEngine(); }
	}
}
