/*
 * Drives a query-criteria form: the user picks an environment and a type from two combo boxes,
 * then fills attribute values in a table. The form turns these choices into a PPRCriteria (query
 * type 4, AND of equality conditions, optional root context), which is used for the select
 * expression XML, object counts, saving and validation. activate sets up the table model once and
 * asks AdapterServices to initialise the adapter, naming the callbacks onAfterInitAdaptersOK and
 * onAfterInitAdaptersKO as strings. The OK path shows the panel and restores the previous criteria
 * through the chain environment list, type list, attribute table. Properties set before activation
 * (adapter, persistent ID, select expression, root context, type filter, persistable, count
 * visibility) feed that first restore. The combo handlers rerun the later links of the chain
 * without restoring anything.
 */
using com.quavanex.catjdialog;
using com.quavanex.catjsystem.catjsymonitor;
using com.quavanex.pprgenericws;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBbase.query;
using com.quavanex.PPRNBbase.utils;
using com.quavanex.PPRNBregistry.action.interfaces;
using com.quavanex.PPRNBregistry.adapter;
using com.quavanex.PPRNBregistry.dialog;
using com.quavanex.PPRNPEWS.process.form.interfaces;
using com.quavanex.PPRNUIQuery.persistency;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.lang;
using java.io;
using java.text;

namespace com.quavanex.PPRNUIQuery.criteria
{
	[JavaInterfaces("1;com/quavanex/PPRNPEWS/process/form/interfaces/ValidateFormItf;")]
	public class PPRSimpleListCriteriaZoneComponent : PPRWidgetDialog, ValidateFormItf
	{
		public CATFrame _frame;
		public CATComboBox _cbEnvironment;
		public CATComboBox _cbType;
		public CATFrame _frameAttributes;
		public CATTable _tableAttributes;
		public CATLabel _lblContext;
		public CATTextField _tfContext;
		public CATButton _btCount;
		public CATButton _btSave;
		public CATWebPartFrame _wpfCount;
		public CATLabel _lblCount;
		private string _adapter;
		/// <summary>
		/// Guards the one-time setup in activate.
		/// </summary>
		private bool _hasBeenInit;
		/// <summary>
		/// Criteria to restore on first initialisation, set by setPersistentID or
		/// setSelectExpression.
		/// </summary>
		private PPRCriteria _previousCriteria;
		private PPRCriteriaContext _rootContext;
		/// <summary>
		/// Created in activate; until then setAdapterID only stores the adapter.
		/// </summary>
		private PPRSimpleListCriteriaTableModel _tableModel;
		private bool _isPersistable;
		private string _typeFilter;
		private bool _isCountVisible;
		
		public PPRSimpleListCriteriaZoneComponent()
		{
			_adapter = null;
			_hasBeenInit = false;
			_previousCriteria = null;
			_rootContext = null;
			_tableModel = null;
			_isPersistable = true;
			_typeFilter = null;
			_isCountVisible = true;
		}
		
		public PPRSimpleListCriteriaZoneComponent(CATDialog iParent, string iName) : base(iParent, iName, "PPRSimpleListCriteriaForm")
		{
			_adapter = null;
			_hasBeenInit = false;
			_previousCriteria = null;
			_rootContext = null;
			_tableModel = null;
			_isPersistable = true;
			_typeFilter = null;
			_isCountVisible = true;
			
			if (PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
			{
				PPRRestoreCriteria._trace.traceText("PPRSimpleListCriteriaForm Constructed as a widget");
			}
			// The parent checks the named product licence while the widget is being built.
			iParent.checkProductLicense("W3N.prd");
			_hasBeenInit = false;
		}
		
		/// <summary>
		/// The setup runs only on the first activation. The panel stays hidden until the adapter
		/// callback answers, and the callbacks are found by method name, so renaming them breaks
		/// the link.
		/// </summary>
		public override void activate()
		{
			if (PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
			{
				PPRRestoreCriteria._trace.traceText(new java.lang.StringBuffer().append("activate PPRSimpleListCriteriaForm adapter").append(_adapter).ToString());
			}
			if (!_hasBeenInit)
			{
				_hasBeenInit = true;
				setSearchPanelVisibility(false);
				_tableModel = new PPRSimpleListCriteriaTableModel(_tableAttributes);
				_tableAttributes.setKeyModel(_tableModel);
				if (PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
				{
					PPRRestoreCriteria._trace.traceText(new java.lang.StringBuffer().append("start adapter:").append(_adapter).ToString());
				}
				// A single adapter, which is null if setAdapterID was not called before
				// activation.
				string[] adapters = new string[]{ _adapter };
				AdapterServices adaptServices = new AdapterServices();
				adaptServices.checkAndInitAdapters(this, adapters, "onAfterInitAdaptersOK", "onAfterInitAdaptersKO");
			}
		}
		
		public void setSearchPanelVisibility(bool iVisibility)
		{
			_frame.setVisibility(iVisibility);
		}
		
		public void onAfterInitAdaptersOK(string[] adapters)
		{
			setSearchPanelVisibility(true);
			initSearchPanel();
		}
		
		/// <summary>
		/// Shows the error with the adapter name as parameter 1, then closes the widget even when
		/// iError is null.
		/// </summary>
		public void onAfterInitAdaptersKO(string[] adapters, CATPPRCtrlError iError)
		{
			if (iError != null)
			{
				CATPPRWidgetError widgetError = new CATPPRWidgetError(iError, "PPRNUIQuery", "check_error");
				if (adapters != null && adapters.Length > 0)
				{
					widgetError.setParameter(1, adapters[0]);
				}
				CATDocumentManager.getDocumentManager(_cbEnvironment).errorBox(widgetError, "PPRNUIQuery", CATErrorBox.ERROR);
			}
			processCloseNotification(_cbEnvironment.getSession());
		}
		
		public string getCtrlName()
		{
			return "Criteriazone";
		}
		
		public void setAdapterID(string adapterID)
		{
			if (PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
			{
				PPRRestoreCriteria._trace.traceText(new java.lang.StringBuffer().append("PPRSimpleListCriteriaForm setAdapterID=").append(adapterID).ToString());
			}
			_adapter = adapterID;
			if (_tableModel != null)
			{
				_tableModel.setAdapter(_adapter);
			}
		}
		
		public string getAdapterID()
		{
			return _adapter;
		}
		
		public void setPersistentID(string persistentId)
		{
			if (PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
			{
				PPRRestoreCriteria._trace.traceText(new java.lang.StringBuffer().append(new java.lang.StringBuffer().append("PPRSimpleListCriteriaForm setPersistentID(").append(persistentId).ToString()).append(")").ToString());
			}
			// An unknown or null ID keeps whatever criteria were set before.
			if (persistentId != null)
			{
				PPRCriteria criteriaFromPersistentID = PPRRestoreCriteria.getCriteriaFromPersistentID(_frame.getSession(), persistentId);
				if (criteriaFromPersistentID != null)
				{
					_previousCriteria = criteriaFromPersistentID;
				}
			}
		}
		
		/// <summary>
		/// Always returns null; the ID passed to setPersistentID is not kept.
		/// </summary>
		public string getPersistentID()
		{
			return null;
		}
		
		public SelectExpression getSelectExpression()
		{
			PPRCriteria criteria = getPPRCriteria();
			if (PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
			{
				PPRRestoreCriteria._trace.traceText(new java.lang.StringBuffer().append("getSelectExpression : ").append(criteria).ToString());
			}
			return new SelectExpression(PPRCriteria.getXmlApplication().getXml(criteria, false));
		}
		
		/// <summary>
		/// Builds the criteria from the current combo selections and the table's stored values.
		/// Type 4 is the same query type that onButtonSave sends as QueryType. The root context is
		/// attached as a new context object built from the root string.
		/// </summary>
		public PPRCriteria getPPRCriteria()
		{
			string selectedEnvironment = _cbEnvironment.getSelection();
			string selectedType = _cbType.getSelection();
			PPRCriteria criteria = new PPRCriteria(4);
			criteria.setAdapter(_adapter);
			criteria.setEnvironment(selectedEnvironment);
			criteria.setTypeName(selectedType);
			_tableModel.addPPRCriteriaConditions(criteria);
			criteria.setMultiOperator("AND");
			if (_rootContext != null)
			{
				PPRCriteriaContext criteriaContext = new PPRCriteriaContext(_rootContext.getRoot());
				criteria.addContext(criteriaContext);
			}
			return criteria;
		}
		
		public ActionDescription[] getSupportedActions()
		{
			return null;
		}
		
		public void setSelectExpression(SelectExpression selectExpression)
		{
			if (selectExpression != null)
			{
				// Parsed from XML into _previousCriteria; it is read only by initSearchPanel,
				// which runs from the adapter OK callback.
				_previousCriteria = PPRCriteria.readCriteria(new StringReader(selectExpression.getValue()));
			}
		}
		
		public string getRootContext()
		{
			if (_rootContext != null)
			{
				return _rootContext.getRoot();
			}
			return null;
		}
		
		/// <summary>
		/// A null value clears the context and hides its label and field.
		/// </summary>
		public void setRootContext(string rootContext)
		{
			_rootContext = ((rootContext != null) ? new PPRCriteriaContext(rootContext) : null);
			displayRootContext();
		}
		
		private void initSearchPanel()
		{
			if (PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
			{
				PPRRestoreCriteria._trace.traceText(new java.lang.StringBuffer().append("initSearchPanel ").append(_previousCriteria).ToString());
			}
			// Restores from _previousCriteria, which is null unless a persistent ID or select
			// expression supplied one.
			PPRRestoreCriteria restoredCriteria = new PPRRestoreCriteria(_adapter, _previousCriteria, _rootContext, true);
			setRestoreCriteria(restoredCriteria);
			_btSave.setVisibility(_isPersistable);
			_btCount.setVisibility(_isCountVisible);
			_wpfCount.setVisibility(false);
		}
		
		/// <summary>
		/// An access error anywhere in the environment, type and attribute chain is shown in an
		/// error box; the root-context step is skipped if the chain throws.
		/// </summary>
		private void setRestoreCriteria(PPRRestoreCriteria restoredCriteria)
		{
			try
			{
				setEnvironmentList(restoredCriteria);
				setRootContext(restoredCriteria);
			}
			catch (CATPPRAccessError e)
			{
				CATDocumentManager.getDocumentManager(_frame).errorBox(e, "PPRNUIQuery", CATErrorBox.ERROR);
			}
		}
		
		[JavaThrownExceptions("1;com/quavanex/PPRNBbase/exception/CATPPRAccessError;")]
		private void setEnvironmentList(PPRRestoreCriteria restoredCriteria)
		{
			PPRNLSStringArrayIF environmentList = restoredCriteria.getEnvironmentList(_cbEnvironment.getSession());
			string environment = restoredCriteria.getEnvironment();
			// The value returned after filling the combo becomes the environment passed down to
			// the type list.
			string selectedEnvironment = restoredCriteria.processComboBox(_cbEnvironment, environmentList, environment);
			setTypeListFor(selectedEnvironment, restoredCriteria);
		}
		
		[JavaThrownExceptions("1;com/quavanex/PPRNBbase/exception/CATPPRAccessError;")]
		private void setTypeListFor(string selectedEnvironment, PPRRestoreCriteria restoredCriteria)
		{
			if (PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
			{
				PPRRestoreCriteria._trace.traceText(new java.lang.StringBuffer().append("setTypeListFor selectedEnvironment:").append(selectedEnvironment).ToString());
			}
			// _typeFilter is passed along to narrow the type list.
			PPRNLSStringArrayIF typeList = restoredCriteria.getTypeList(_cbType.getSession(), selectedEnvironment, _typeFilter);
			string typeName = restoredCriteria.getTypeName();
			string selectedType = restoredCriteria.processComboBox(_cbType, typeList, typeName);
			setAttributeListFor(selectedEnvironment, selectedType, restoredCriteria);
		}
		
		[JavaThrownExceptions("1;com/quavanex/PPRNBbase/exception/CATPPRAccessError;")]
		private void setAttributeListFor(string selectedEnvironment, string selectedType, PPRRestoreCriteria restoredCriteria)
		{
			if (PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
			{
				PPRRestoreCriteria._trace.traceText(new java.lang.StringBuffer().append("setAttributeListFor selectedType:").append(selectedType).ToString());
			}
			_tableModel.setAttributesFor(_adapter, selectedEnvironment, selectedType, restoredCriteria);
			// Scrolls back to the first row before the refresh, so the grid reads the keys and
			// cells again for the new attribute set.
			_tableAttributes.setFirstLine(0);
			_tableModel.refreshContent();
		}
		
		private void setRootContext(PPRRestoreCriteria restoredCriteria)
		{
			// Replaces any root context set earlier with the one held by the restored criteria.
			_rootContext = restoredCriteria.getRootContext();
			displayRootContext();
		}
		
		private void displayRootContext()
		{
			if (_rootContext == null)
			{
				_lblContext.setVisibility(false);
				_tfContext.setVisibility(false);
			}
			else
			{
				_lblContext.setVisibility(true);
				_tfContext.setVisibility(true);
				_tfContext.setText(_rootContext.getRootLabel());
			}
		}
		
		public void onSelectEnvironment(CATDialog iSource, CATNotification iNotification, object iData)
		{
			string selectedEnvironment = _cbEnvironment.getSelection();
			// Null previous criteria means nothing is restored, so the new type's table starts
			// empty. The count panel is hidden because any shown count is now stale.
			PPRRestoreCriteria restoredCriteria = new PPRRestoreCriteria(_adapter, null, _rootContext, true);
			try
			{
				setTypeListFor(selectedEnvironment, restoredCriteria);
			}
			catch (CATPPRAccessError e)
			{
				CATDocumentManager.getDocumentManager(iSource).errorBox(e, "PPRNUIQuery", CATErrorBox.ERROR);
			}
			_wpfCount.setVisibility(false);
		}
		
		public void onSelectType(CATDialog iSource, CATNotification iNotification, object iData)
		{
			string selectedEnvironment = _cbEnvironment.getSelection();
			string selectedType = _cbType.getSelection();
			// Same as the environment handler, but only the attribute table is rebuilt.
			PPRRestoreCriteria restoredCriteria = new PPRRestoreCriteria(_adapter, null, _rootContext, true);
			try
			{
				setAttributeListFor(selectedEnvironment, selectedType, restoredCriteria);
			}
			catch (CATPPRAccessError e)
			{
				CATDocumentManager.getDocumentManager(iSource).errorBox(e, "PPRNUIQuery", CATErrorBox.ERROR);
			}
			_wpfCount.setVisibility(false);
		}
		
		public void onCellChangedNotification(CATDialog iSource, CATNotification iNotification, object iData)
		{
			// Any cell edit makes a shown count stale, so the count panel is hidden.
			_wpfCount.setVisibility(false);
		}
		
		public bool onCancelButton()
		{
			return true;
		}
		
		/// <summary>
		/// Validation: an environment, then a type, then at least one condition left after
		/// optimize. The first failing check shows an info box and returns false. The criteria are
		/// built before the checks run.
		/// </summary>
		public bool onNextButton()
		{
			bool result = true;
			string selectedEnvironment = _cbEnvironment.getSelection();
			string selectedType = _cbType.getSelection();
			PPRCriteria criteria = getPPRCriteria();
			criteria.optimize();
			if (selectedEnvironment == null)
			{
				CATPPRWidgetError envError = new CATPPRWidgetError("PPRNUIQuery", "no_env_error");
				CATDocumentManager.getDocumentManager(_cbEnvironment).errorBox(envError, "PPRNUIQuery", CATErrorBox.INFO);
				result = false;
			}
			else if (selectedType == null)
			{
				CATPPRWidgetError typeError = new CATPPRWidgetError("PPRNUIQuery", "no_type_error");
				CATDocumentManager.getDocumentManager(_cbType).errorBox(typeError, "PPRNUIQuery", CATErrorBox.INFO);
				result = false;
			}
			else if (criteria.getNumConditions() == 0)
			{
				CATPPRWidgetError conditionError = new CATPPRWidgetError("PPRNUIQuery", "no_condition_error");
				CATDocumentManager.getDocumentManager(_frameAttributes).errorBox(conditionError, "PPRNUIQuery", CATErrorBox.INFO);
				result = false;
			}
			return result;
		}
		
		public bool onPreviousButton()
		{
			return true;
		}
		
		/// <summary>
		/// Registers the current criteria under this widget's ID, then stacks the persistency form
		/// with slash-separated properties, e.g. "Action=Save/AdapterID=A/QueryType=4/RegisterId="
		/// followed by the encoded widget ID.
		/// </summary>
		public void onButtonSave(CATDialog iSource, CATNotification iNotification, object iData)
		{
			PPRPersistencyQueryController.register(getWidgetID(), getPPRCriteria());
			java.lang.StringBuffer props = new java.lang.StringBuffer("");
			props.append("Action=Save");
			props.append(new java.lang.StringBuffer().append("/AdapterID=").append(_adapter).ToString());
			props.append(new java.lang.StringBuffer().append("/QueryType=").append(4).ToString());
			props.append(new java.lang.StringBuffer().append("/RegisterId=").append(EncodeDecodeString.encode(getWidgetID())).ToString());
			CATDocumentManager.getDocumentManager(_btSave).stack("PPRPersistencyQueryForm", props.ToString());
		}
		
		/// <summary>
		/// Counts only when validation passes. The -1 sentinel survives an access error and shows
		/// "Count Failed."; e.g. a count of 12 for type "Part" shows "12 object(s) found matching
		/// Part." with the default text.
		/// </summary>
		public void onButtonCount(CATDialog iSource, CATNotification iNotification, object iData)
		{
			if (onNextButton())
			{
				int count = -1;
				try
				{
					count = PPRRestoreCriteria.getQueryObjectsCount(iSource.getSession(), _adapter, getPPRCriteria());
				}
				catch (CATPPRAccessError e)
				{
					CATDocumentManager.getDocumentManager(iSource).errorBox(e, "PPRNUIQuery", CATErrorBox.ERROR);
				}
				_wpfCount.setVisibility(true);
				if (count == -1)
				{
					_lblCount.setTitle(_lblCount.getNLS("ResKO", "Count Failed."));
				}
				else
				{
					object[] arguments = new object[] { java.lang.Integer.toString(count), _cbType.getSelection() };
					_lblCount.setTitle(MessageFormat.format(_lblCount.getNLS("ResOK", "{0} object(s) found matching {1}."), arguments));
				}
			}
		}
		
		/// <summary>
		/// Renders the flag as "true" or "false".
		/// </summary>
		public string getPersistable()
		{
			return new java.lang.StringBuffer().append("").append(_isPersistable).ToString();
		}
		
		public void setPersistable(string isPersistable)
		{
			// Boolean.valueOf gives true only for "true" in any letter case; null or any other
			// text gives false.
			_isPersistable = java.lang.Boolean.valueOf(isPersistable).booleanValue();
		}
		
		public string getTypeFilter()
		{
			return _typeFilter;
		}
		
		public void setTypeFilter(string typeFilter)
		{
			_typeFilter = typeFilter;
		}
		
		public string getCountVisible()
		{
			return new java.lang.StringBuffer().append("").append(_isCountVisible).ToString();
		}
		
		public void setCountVisible(string isCountVisible)
		{
			_isCountVisible = java.lang.Boolean.valueOf(isCountVisible).booleanValue();
		}
	}
}
