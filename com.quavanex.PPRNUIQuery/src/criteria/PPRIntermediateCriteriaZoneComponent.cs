using System;
using System.Text;
using System.Collections;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsymonitor;
using com.quavanex.PPRNBbase.attributes;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBbase.interfaces.implementation;
using com.quavanex.PPRNBbase.query;
using com.quavanex.PPRNBbase.utils;
using com.quavanex.pprgenericws;
using com.quavanex.PPRNBregistry.action.interfaces;
using com.quavanex.PPRNBregistry.dialog;
using com.quavanex.PPRNBregistry.adapter;
using com.quavanex.PPRNPEWS.process.form.interfaces;
using com.quavanex.PPRNUIQuery.criteria;
using com.quavanex.PPRNUIQuery.persistency;

namespace com.quavanex.PPRNUIQuery.criteria
{
	/// <summary>
	/// This is the component implementation of the
	/// widget PPRIntermediateCriteriaForm
	/// </summary>	
	public class PPRIntermediateCriteriaZoneComponent : PPRWidgetDialog, ValidateFormItf
	{
				

		/// <summary>
		/// Main frame that contains all widget items
		/// </summary>
		public CATFrame _frame;

		/// <summary>
		/// Combo box that list all pdmrel environments
		/// </summary>
		public CATComboBox _cbEnvironment;

		/// <summary>
		/// Combo box that list all types
		/// </summary>
		public CATComboBox _cbType;

		/// <summary>
		/// Combo box that list all attributes
		/// </summary>
		public CATComboBox _cbAttribute;

		/// <summary>
		/// Combo box that list all operators
		/// </summary>
		public CATComboBox _cbOperator;

		/// <summary>
		/// This frame contains all widgets for operands
		/// </summary>
		public CATFrame _frameOperand;

		/// <summary>
		/// This table contains all criteria that had been entered
		/// </summary>
		public CATTable _tableCriteria;
		
		/// <summary>
		/// Combo box that list all operators
		/// </summary>
		public CATComboBox _cbMultiOperator;

		/// <summary>
		/// This is the name of the contextual objecy criteria
		/// </summary>
		public CATLabel _lblContext;

		/// <summary>
		/// Contains the name of the contextual object
		/// </summary>
		public CATTextField _tfContext;

		/// <summary>
		/// Button to count the mworkspaces objects matching current criteria
		/// </summary>
		public CATButton _btCount;

		/// <summary>
		/// Button to save criteria
		/// </summary>
		public CATButton _btSave;		

		/// <summary>
		/// This frame contains label for count
		/// </summary>
		public CATWebPartFrame _wpfCount;

		/// <summary>
		/// This label displays the number of objects found
		/// </summary>
		public CATLabel _lblCount;

		/// <summary>
		///  Session ID of the adapter
		/// </summary>
		private String				_adapter;

		/// <summary>
		/// This attribute will become true if the widget has already been initialized
		/// </summary>
		private bool _hasBeenInit = false;

		/// <summary>
		/// Model of the table widget
		/// </summary>
		private PPRCriteriaTableModel	_tableModel = null;

		/// <summary>
		/// Criteria corresponding to the current state of the widget
		/// </summary>
		private PPRCriteria				_previousCriteria = null;

		/// <summary>
		/// Root context
		/// </summary>
		private PPRCriteriaContext		_rootContext = null;
		
		/// <summary>
		/// Whether we can save criteria
		/// </summary>
		private bool _isPersistable = true;

		/// <summary>
		/// Filter for the available types
		/// </summary>
		private String _typeFilter = null;
		
		/// <summary>
		/// Whether we can count objects
		/// </summary>
		private bool _isCountVisible = true;

		/// <summary>
		/// View used to render and read the operand editor
		/// </summary>
		private PPRAttributesCriteriaView _attrView = null;
		
		/// <summary>
		/// Default constructor
		/// </summary>
		public PPRIntermediateCriteriaZoneComponent()
		{
		}
		
		/// <summary>
		/// Widget constructor
		/// </summary>
		/// <param name="iParent">Parent dialog</param>
		/// <param name="iName">Name of the dialog</param>
		public PPRIntermediateCriteriaZoneComponent(CATDialog iParent, String iName) : base(iParent, iName, "PPRIntermediateCriteriaForm")
		{
			if (PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
				PPRRestoreCriteria._trace.traceText("PPRIntermediateCriteriaForm Constructed as a widget");

			
			// The license is checked in the constructor, before any widget is initialized.
			iParent.checkProductLicense("W3N.prd");
			
			// Initialization is deferred to the first activate call.
			_hasBeenInit = false;
		}

		/// <summary>
		/// Activate the widget: initializes it on first call
		/// </summary>
		public override void activate()
		{
			if (PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
				PPRRestoreCriteria._trace.traceText("activate PPRIntermediateCriteriaForm adapter"+ _adapter );
			
			// activate can run more than once, so everything below is done only on the first call;
			// later calls only trace.
			if (!_hasBeenInit)
			{
				_hasBeenInit = true;
				
				// The panel stays hidden until the adapter check ends; onAfterInitAdaptersOK shows
				// it, and on failure it is never shown.
				setSearchPanelVisibility(false);

				// Instanciate attribute view
				_attrView = new PPRAttributesCriteriaView();
				
				// Instanciate the model from the table
				_tableModel = new PPRCriteriaTableModel(_tableCriteria);
				
				// Note, this action should be done before setting contextual menu for the resource.
				_tableCriteria.setKeyModel(_tableModel);
				
				// Setting contextual menu
				_tableCriteria.setToolbar(_tableModel.getContextualMenu(null, -1));
				
				// Check if adapter is initialized and inits its resources
				AdapterServices adapterServices = new AdapterServices();
				
				// Only the single adapter of this widget is checked, so the callbacks receive at
				// most one entry.
				string[] adapters = new string[]{_adapter};				
				// The callbacks are passed by name as strings, so renaming onAfterInitAdaptersOK
				// or onAfterInitAdaptersKO breaks this call without a compile error.
				adapterServices.checkAndInitAdapters(this, adapters, "onAfterInitAdaptersOK", "onAfterInitAdaptersKO");
			}
		}

		/// <summary>
		/// Method that shows or hides search panel as specified by iVisibility
		/// </summary>
		/// <param name="iVisibility">true to show search panel, else false to hide search panel</param>
		public void setSearchPanelVisibility(bool iVisibility)
		{
			// Only the main frame is toggled; the widgets inside it keep their own visibility.
			_frame.setVisibility(iVisibility);
		}
		
		/// <summary>
		/// Method called after initAdapters has been called and return true.
		/// When, you overide it, you call showSearchPanel(true) to show the search panel in your overload,
		/// if you don't overide it, it'll display it automaticaly.
		/// </summary>
		/// <param name="adapters">an array of adapters where initAdapters return true for initSession</param>
		
		public void onAfterInitAdaptersOK(string[] adapters)
		{
			// The panel is made visible before it is filled.
			setSearchPanelVisibility(true);
			initSearchPanel();
		}
		
		/// <summary>
		/// Method called after initAdapters has been called and return false.
		/// </summary>
		/// <param name="adapters">an array of adapters where initAdapters return false for initSession</param>
		/// <param name="e">represent the error.</param>		
		public void onAfterInitAdaptersKO(string[] adapters, CATPPRCtrlError e)
		{
			if(e != null)
			{
				CATPPRWidgetError widgetError = new CATPPRWidgetError(e,"PPRNUIQuery","check_error");
				// The adapter name is set as error parameter 1 only when the callback passed at
				// least one adapter.
				if(adapters != null && adapters.Length >0 )
				{
					widgetError.setParameter(1, adapters[0]);
				}
				CATDocumentManager.getDocumentManager(_cbEnvironment).errorBox(widgetError,"PPRNUIQuery",CATErrorBox.ERROR);
			}
			
			// The widget is closed whether or not an error was given, so a failed adapter check
			// always ends the dialog.
			processCloseNotification(_cbEnvironment.getSession());
		}

		/// <summary>
		/// Get name of the widget
		/// </summary>
		/// <returns></returns>
		public string getCtrlName()
		{
			// This fixed name identifies the control.
			return "Criteriazone";
		}

		/// <summary>
		/// Sets the adapterID
		/// </summary>
		/// <param name="adapterID"></param>	
		public void setAdapterID(String adapterID)
		{
			if (PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
				PPRRestoreCriteria._trace.traceText("PPRIntermediateCriteriaForm setAdapterID="+adapterID );
			
			_adapter = adapterID;
		}

		/// <summary>
		/// Gets the adapterID
		/// </summary>
		public String getAdapterID()
		{
			return _adapter;
		}

		/// <summary>
		/// Sets the persistentID.
		/// Used for refresh action to save criteria in persistency
		/// which has been registered by widget
		/// </summary>
		/// <param name="persistentId"></param>
		public void setPersistentID(String persistentId)
		{
			if (PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
				PPRRestoreCriteria._trace.traceText("PPRIntermediateCriteriaForm setPersistentID(" + persistentId+ ")");

			if (persistentId != null)
			{
				// If no criteria are stored under this ID, any criteria already held are kept
				// rather than cleared.
				PPRCriteria	memCrit = PPRRestoreCriteria.getCriteriaFromPersistentID(_frame.getSession(), persistentId);
				if(memCrit != null)
					_previousCriteria = memCrit;
			}
		}

		/// <summary>
		/// Gets the persistentID.
		/// Used for edit action from summary persistency to
		/// work on previous criteria
		/// </summary>
		public String getPersistentID()
		{
			// This always returns null, whatever was passed to setPersistentID.
			return null;
		}

		/// <summary>
		/// Get current Select expression used for next action
		/// </summary>
		/// <returns></returns>
		public SelectExpression getSelectExpression()
		{
			PPRCriteria criteria = getPPRCriteria();

			if (PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
				PPRRestoreCriteria._trace.traceText("getSelectExpression : " + criteria);
			
			return new SelectExpression(PPRCriteria.getXmlApplication().getXml(criteria, false));
		}

		/// <summary>
		/// Get current PPRCriteria
		/// </summary>
		/// <returns></returns>
		public PPRCriteria getPPRCriteria()
		{
			String selectedEnv = _cbEnvironment.getSelection();
			String selectedType = _cbType.getSelection();
			PPRCriteria criteria = _tableModel.getCriteria().cloneCriteria();
			criteria.optimize();
			criteria.setAdapter(_adapter);
			criteria.setEnvironment(selectedEnv);
			criteria.setTypeName(_cbType.getSelection());
			criteria.setMultiOperator(_cbMultiOperator.getSelection());
			
			// The root is copied into a new context object, so the widget's own _rootContext is
			// not added to the returned criteria.
			if (_rootContext != null)
			{
				PPRCriteriaContext newRootContext = new PPRCriteriaContext(_rootContext.getRoot());
				criteria.addContext(newRootContext);
			}
			
			return criteria;
		}

		/// <summary>
		/// Get list of supported actions
		/// </summary>
		/// <returns></returns>
		public ActionDescription[] getSupportedActions()
		{
			return null;
		}

		/// <summary>
		/// Set current Select expression => current state
		/// </summary>
		/// <param name="selectExpression"></param>
		public void setSelectExpression(SelectExpression selectExpression)
		{
			// A null expression leaves the previously held criteria unchanged.
			if (selectExpression != null)
				_previousCriteria = PPRCriteria.readCriteria(new java.io.StringReader(selectExpression.getValue()));
		}
		
		/// <summary>
		/// Get root context
		/// </summary>
		/// <returns></returns>
		public String getRootContext()
		{
			// Returns the root string only, or null when there is no root context.
			return _rootContext != null ? _rootContext.getRoot() : null;
		}

		/// <summary>
		/// Set new root context
		/// </summary>
		/// <param name="rootContext"></param>
		public void setRootContext(String rootContext)
		{
			// Passing null removes the root context and hides the context label and text field.
			_rootContext = rootContext != null ? new PPRCriteriaContext(rootContext) : null;
			
			displayRootContext();
		}
		/// <summary>
		/// Init widget with defaults values and previous criteria
		/// </summary>
		private void initSearchPanel()
		{
			if (PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
				PPRRestoreCriteria._trace.traceText("initSearchPanel "+_previousCriteria);

			/*
			 * Restore criteria
			 */
			PPRRestoreCriteria restoredCriteria = new PPRRestoreCriteria(_adapter, _previousCriteria, _rootContext, true);
			// The lists are rebuilt before the button visibility is set; an access error here is
			// reported, and the buttons are still set.
			setRestoreCriteria(restoredCriteria);
			
			/*
			 * Manage visibility of buttons
			 */
			_btSave.setVisibility(_isPersistable);
			_btCount.setVisibility(_isCountVisible);
			_wpfCount.setVisibility(false);
		}
		
		/// <summary>
		/// This method initialize the frame with restore criteria
		/// </summary>
		/// <param name="restoredCriteria"></param>
		private void setRestoreCriteria(PPRRestoreCriteria restoredCriteria)
		{
			try
			{
				// Environment first, because it cascades into types, attributes, operators,
				// operand editor and conditions. If it throws, the root context is not restored.
				setEnvironmentList(restoredCriteria);
				setRootContext(restoredCriteria);
			}
			catch (CATPPRAccessError e)
			{
				CATDocumentManager.getDocumentManager(_frame).errorBox(e, "PPRNUIQuery", CATErrorBox.ERROR);
			}
		}

		/// <summary>
		/// set the environment list & initialize it
		/// </summary>
		/// <param name="restoredCriteria"></param>
		
		private void setEnvironmentList(PPRRestoreCriteria restoredCriteria) //throws CATPPRAccessError
		{
			PPRNLSStringArrayIF environmentList = restoredCriteria.getEnvironmentList(_cbEnvironment.getSession());
			
			String restoredEnv = restoredCriteria.getEnvironment();
			String selectedEnvironment = restoredCriteria.processComboBox(_cbEnvironment, environmentList, restoredEnv);
			
			// Each level is filled from the selection the level above has just made, so the order
			// of these calls must not change.
			setTypeListFor(selectedEnvironment, restoredCriteria);
		}

		/// <summary>
		/// Set and initialize the type list
		/// </summary>
		/// <param name="selectedEnvironment"></param>
		/// <param name="restoredCriteria"></param>
		
		private void setTypeListFor(String selectedEnvironment, PPRRestoreCriteria restoredCriteria) //throws CATPPRAccessError
		{
			if (PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
				PPRRestoreCriteria._trace.traceText("setTypeListFor selectedEnvironment:"+ selectedEnvironment);
			
			PPRNLSStringArrayIF typeList = restoredCriteria.getTypeList(_cbType.getSession(), selectedEnvironment, _typeFilter);
			
			String restoredType = restoredCriteria.getTypeName();
			String selectedType = restoredCriteria.processComboBox(_cbType, typeList, restoredType);
			
			// Attributes are set before the conditions, so the operand editor exists before the
			// table is filled.
			setAttributeListFor(selectedEnvironment, selectedType, restoredCriteria);
			setConditionList(selectedEnvironment, selectedType, restoredCriteria);
		}
		
		/// <summary>
		/// Set attribute Lis
		/// </summary>
		/// <param name="selectedEnvironment"></param>
		/// <param name="selectedType"></param>
		/// <param name="restoredCriteria"></param>
		
		private void setAttributeListFor(String selectedEnvironment, String selectedType, PPRRestoreCriteria restoredCriteria) //throws CATPPRAccessError
		{
			if (PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
				PPRRestoreCriteria._trace.traceText("setAttributeListFor selectedType:"+selectedType);
			
			PPRAttributesDefinitionIF attrDef = restoredCriteria.getAttributesDefinition(_cbAttribute.getSession(),
			                                                                             selectedEnvironment,
			                                                                             selectedType, "QUERY");
			
			ArrayList attributeList = new ArrayList();
			if (attrDef != null)
			{
				int numAttributes = attrDef.getAttributesCount();
				for (int numAttribute = 0; numAttribute < numAttributes; numAttribute++)
				{
					attributeList.Add(attrDef.getAttributeName(numAttribute));
				}
			}
		
			// The names are copied into a typed array for processComboBox; with no definition, the
			// array is empty and the combo gets no attributes.
			PPRNLSStringIF[] attributes = new PPRNLSStringIF[attributeList.Count];
			attributeList.CopyTo(attributes);
			
			// No attribute is restored from criteria; the choice is left to processComboBox with a
			// null restored value.
			String restoredAttribute = restoredCriteria.processComboBox(_cbAttribute, attributes, null);
			
			setOperatorListFor(selectedEnvironment, selectedType, restoredAttribute, restoredCriteria, null, null);
		}

		/// <summary>
		/// Set operator of the selected attribute
		/// </summary>
		/// <param name="selectedEnvironment"></param>
		/// <param name="selectedType"></param>
		/// <param name="selectedAttribute"></param>
		/// <param name="restoredCriteria"></param>
		/// <param name="restoredOperator"></param>
		/// <param name="restoredOperand"></param>
		
		private void setOperatorListFor(
			String selectedEnvironment, String selectedType, String selectedAttribute, PPRRestoreCriteria restoredCriteria,
			String restoredOperator, String restoredOperand) //throws CATPPRAccessError
		{
			if (PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
				PPRRestoreCriteria._trace.traceText("setOperatorListFor selectedAttribute:"+selectedAttribute);
			
			PPRNLSStringArrayIF	operators = null;
			
			PPRAttributesDefinitionIF attrDef = restoredCriteria.getAttributesDefinition(_cbOperator.getSession(),
			                                                                             selectedEnvironment,
			                                                                             selectedType, "QUERY");
			// -1 marks "no attribute" (none selected, no definition, or name not found); operators
			// then stay null and -1 goes on to the operand editor.
			int	numSelectedAttribute = -1;
			if (selectedAttribute != null && attrDef != null)
			{
				numSelectedAttribute = PPRAttributes.getAttributeIndex(attrDef, selectedAttribute);
				if (numSelectedAttribute != -1)
					operators = attrDef.getAttributeOperators(numSelectedAttribute);
			}
			
			// A null operator list is passed as is when no attribute is resolved.
			restoredCriteria.processComboBox(_cbOperator, operators, restoredOperator);
			
			setOperandEditor(selectedEnvironment, selectedType, numSelectedAttribute, restoredOperand, restoredCriteria);
		}

		/// <summary>
		/// Clear all by removing all children widgets in frame
		/// </summary>		
		private void clearFrame()
		{
			java.util.Enumeration children = _frameOperand.getChildren();
			if (children != null)
			{
				while (children.hasMoreElements())
				{
					CATDialog child = (CATDialog)children.nextElement();
					child.requestDestruction();
				}
			}
		}

		/// <summary>
		/// Sets the attribute's operand editor for a given attribute (by its index)
		/// </summary>
		/// <param name="selectedEnvironment"></param>
		/// <param name="selectedType"></param>
		/// <param name="numSelectedAttribute"></param>
		/// <param name="restoredOperand"></param>
		/// <param name="restoredCriteria"></param>		
		private void setOperandEditor(String selectedEnvironment, String selectedType, int numSelectedAttribute, String restoredOperand,
		                              PPRRestoreCriteria restoredCriteria) //throws CATPPRAccessError
		{
			PPRAttributesDefinitionIF attrDef = restoredCriteria.getAttributesDefinition(_cbOperator.getSession(), selectedEnvironment,
			                                                                             selectedType, "QUERY");
			
			// Old editor widgets are destroyed before rendering, so the editor of a previous
			// attribute never stays. When restore did not succeed, the frame is left empty.
			clearFrame(); //frame operand clearing
			if (restoredCriteria.isRestoreSuccessfull())
				_attrView.renderInFrame(_frameOperand, attrDef, numSelectedAttribute, restoredOperand);
		}

		/// <summary>
		/// Current conditions
		/// </summary>
		/// <param name="selectedEnvironment"></param>
		/// <param name="selectedType"></param>
		/// <param name="restoredCriteria"></param>
		private void setConditionList(String selectedEnvironment, String selectedType, PPRRestoreCriteria restoredCriteria) //throws CATPPRAccessError
		{
			PPRCriteria criteria = restoredCriteria.getCriteria();
			
			_tableModel.setCriteriaFor(_adapter, selectedEnvironment, selectedType,
			                           restoredCriteria);
			
			// The AND/OR combo is filled after the table, from the same restored criteria.
			setMultiOperatorFor(restoredCriteria);
		}

		/// <summary>
		/// Set multi operator
		/// </summary>
		/// <param name="restoredCriteria"></param>		
		private void setMultiOperatorFor(PPRRestoreCriteria restoredCriteria)
		{
			// The stored values are always "AND" or "OR"; only the shown labels are localized, and
			// the second getNLS argument is the fallback text.
			PPRNLSStringIF[] listMultiOperators =
				new PPRNLSStringIF[] {
				                     	new PPRNLSString("AND", _cbMultiOperator.getNLS("And", "AND")),
				                     	new PPRNLSString("OR", _cbMultiOperator.getNLS("Or", "OR"))
				};
			
			String restoredMultiOperator = restoredCriteria.getMultiOperator();
			restoredCriteria.processComboBox(_cbMultiOperator, listMultiOperators, restoredMultiOperator);
		}

		/// <summary>
		/// Set root context i. e. criteria's the restored root context
		/// </summary>
		/// <param name="restoredCriteria"></param>
		private void setRootContext(PPRRestoreCriteria restoredCriteria)
		{
			_rootContext = restoredCriteria.getRootContext();
			// Keeps the label and text field in step with the restored root context, including
			// hiding them when it is null.
			displayRootContext();
		}
		
		/// <summary>
		/// Update the display of the root context (if any)
		/// </summary>
		private void displayRootContext()
		{
			// With no root context, both context widgets are hidden, so no stale label stays on
			// screen.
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
		
		/// <summary>
		/// Set the selected environment
		/// </summary>
		///	<param name="iSource">
		/// combo box
		///	</param>
		///	<param name="iNotification">
		/// description
		///	</param>
		///	<param name="iData">
		/// description
		///	</param>
		public void onSelectEnvironment( CATDialog iSource,  CATNotification iNotification,  Object iData)
		{
			String selectedEnvironment = _cbEnvironment.getSelection();
			// Null criteria means nothing is restored; the lists are rebuilt from scratch for the
			// new environment.
			PPRRestoreCriteria restoredCriteria = new PPRRestoreCriteria(_adapter, null, _rootContext, true);
			try
			{
				setTypeListFor(selectedEnvironment, restoredCriteria);
			}
			catch (CATPPRAccessError e)
			{
				CATDocumentManager.getDocumentManager(iSource).errorBox(e, "PPRNUIQuery", CATErrorBox.ERROR);
			}
			// Conditions belong to the former environment, so they are dropped even when
			// rebuilding the lists fails.
			_tableModel.removeAllConditions();
			// A shown count would no longer match the criteria, so it is hidden.
			_wpfCount.setVisibility(false); //hide count before count action...
		}

		/// <summary>
		/// Set the selected type
		/// </summary>
		///	<param name="iSource">
		/// combo box
		///	</param>
		///	<param name="iNotification">
		/// description
		///	</param>
		///	<param name="iData">
		/// description
		///	</param>
		public void onSelectType(CATDialog iSource, CATNotification iNotification, Object iData)
		{
			String selectedEnvironment = _cbEnvironment.getSelection();
			String selectedType = _cbType.getSelection();
			PPRRestoreCriteria restoredCriteria = new PPRRestoreCriteria(_adapter, null, _rootContext, true);
			try
			{
				setAttributeListFor(selectedEnvironment, selectedType, restoredCriteria);
				setConditionList(selectedEnvironment, selectedType, restoredCriteria);
			}
			catch (CATPPRAccessError e)
			{
				CATDocumentManager.getDocumentManager(iSource).errorBox(e, "PPRNUIQuery", CATErrorBox.ERROR);
			}
			// Conditions refer to attributes of the former type, so they are cleared, also after
			// an error.
			_tableModel.removeAllConditions();
			_wpfCount.setVisibility(false); //hide count before count action...
		}
		
		/// <summary>
		/// Set the selected attribute
		/// </summary>
		///	<param name="iSource">
		/// combo box
		///	</param>
		///	<param name="iNotification">
		/// description
		///	</param>
		///	<param name="iData">
		/// description
		///	</param>
		public void onSelectAttribute( CATDialog iSource,  CATNotification iNotification,  Object iData)
		{
			String selectedEnvironment = _cbEnvironment.getSelection();
			String selectedType = _cbType.getSelection();
			String selectedAttribute = _cbAttribute.getSelection();
			
			PPRRestoreCriteria restoredCriteria = new PPRRestoreCriteria(_adapter, null, _rootContext, true);
			try
			{
				PPRAttributesDefinitionIF attDef = restoredCriteria.getAttributesDefinition(iSource.getSession(),
				                                                                            selectedEnvironment,
				                                                                            selectedType, "QUERY");
				setOperatorListFor(selectedEnvironment, selectedType, selectedAttribute, restoredCriteria, null, null);
			}
			catch (CATPPRAccessError e)
			{
				CATDocumentManager.getDocumentManager(iSource).errorBox(e, "PPRNUIQuery", CATErrorBox.ERROR);
			}
		}
		
		/// <summary>
		/// Perform action for add or update condition
		/// </summary>
		///	<param name="iDialog">
		/// table
		///	</param>
		///	<param name="iNotification">
		/// Notification description
		///	</param>
		///	<param name="iData">
		/// description
		///	</param>
		public void onCommandOnCondition(CATDialog iDialog, CATNotification iNotification, Object iData)
		{
			// The cast assumes a menu notification; any other notification type throws
			// InvalidCastException.
			String cmd = ((CATMenuNotification) iNotification).getCommand();
			if (PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
				PPRRestoreCriteria._trace.traceText("onCommandOnCondition : " + cmd);
			
			// Commands other than "Remove" and "RemoveAll" are ignored.
			if (cmd.Equals("Remove"))
			{
				_tableModel.removeSelectedCondition();
				// The table is refreshed after each removal so the display follows the model.
				_tableModel.refreshContent();
			}
			else if (cmd.Equals("RemoveAll"))
			{
				_tableModel.removeAllConditions();
				_tableModel.refreshContent();
			}
		}
		
		/// <summary>
		/// startAction editing fort the selected condition
		/// </summary>
		/// <param name="iDialog"> table</param>
		/// <param name="iNotification">Notification description</param>
		/// <param name="iData">description</param>
		public void onActionOnCondition(CATDialog iDialog, CATNotification iNotification, Object iData)
		{
			editCondition();
		}
		
		/// <summary>
		/// startAction editing for the selected condition
		/// </summary>
		private void editCondition()
		{
			// With no selected row, editing does nothing.
			PPRCriteriaCondition	condition = _tableModel.getSelectedCondition();
			if (condition != null)
			{
				// The last argument is false here, unlike the selection handlers, which pass true.
				PPRRestoreCriteria restoredCriteria = new PPRRestoreCriteria(_adapter, null, _rootContext, false);
				
				String selectedEnvironment = _cbEnvironment.getSelection();
				String selectedType = _cbType.getSelection();
				String selectedAttribute = restoredCriteria.processComboBox(_cbAttribute, (PPRNLSStringIF[])null, condition.getAttributeName());
				try
				{
					PPRAttributesDefinitionIF attDef = restoredCriteria.getAttributesDefinition(_frame.getSession(),
					                                                                            selectedEnvironment,
					                                                                            selectedType, "QUERY");
					// The condition's operator and operand are passed as restored values, so the
					// operator combo and operand editor show the selected condition.
					setOperatorListFor(selectedEnvironment, selectedType, selectedAttribute, restoredCriteria, condition.getOperator(), condition.getOperand());
				}
				catch (CATPPRAccessError e)
				{
					CATDocumentManager.getDocumentManager(_frame).errorBox(e, "PPRNUIQuery", CATErrorBox.ERROR);
				}
			}
		}
		
		/// <summary>
		/// Called when user wants to add a new condition or update the selected one
		/// </summary>
		private void updateCondition(bool isNew) //throws CATPPRAccessError
		{
			PPRRestoreCriteria restoredCriteria = new PPRRestoreCriteria(_adapter, null, _rootContext, false); //don't need real criteria here...
			
			String env = _cbEnvironment.getSelection();
			String type = _cbType.getSelection();
			String attName = _cbAttribute.getSelection();
			PPRAttributesDefinitionIF attrDef = restoredCriteria.getAttributesDefinition(_frameOperand.getSession(), env, type, "QUERY");
			int numAttribute = PPRAttributes.getAttributeIndex(attrDef, attName);

			String candidateOperator = _cbOperator.getSelection();
			
			// The operand is read from the editor before the row check, so an access error can
			// come up even when the update then returns early.
			String candidateOperand = PPRCriteriaServices.convertAttributeValueToString(_attrView.getEditedAttributeValue(_frameOperand, attrDef, numAttribute));

			String[] selectedRows = _tableCriteria.getSelectedKeys();
			
			// An update with no selected row returns silently; an add needs no selection.
			if (!isNew && (selectedRows == null || selectedRows.Length == 0))
				return;
			
			// Checks run in order attribute, operator, operand, and only the first failure is
			// shown; nothing is added or changed when one fails.
			if (attName == null)
			{
				CATPPRWidgetError	err = new CATPPRWidgetError("PPRNUIQuery", "no_attribute_error");
				CATDocumentManager.getDocumentManager(_cbAttribute).errorBox(err, "PPRNUIQuery", CATErrorBox.INFO);
			}
			else if (candidateOperator == null)
			{
				CATPPRWidgetError	err = new CATPPRWidgetError("PPRNUIQuery", "no_operator_error");
				CATDocumentManager.getDocumentManager(_cbOperator).errorBox(err, "PPRNUIQuery", CATErrorBox.INFO);
			}
			else if (candidateOperand.Length == 0)
			{
				CATPPRWidgetError	err = new CATPPRWidgetError("PPRNUIQuery", "no_operand_error");
				CATDocumentManager.getDocumentManager(_frameOperand).errorBox(err, "PPRNUIQuery", CATErrorBox.INFO);
			}
			else
			{
				if (isNew)
					_tableModel.addCondition(attName, candidateOperator, candidateOperand);
				else
					_tableModel.updateCondition(attName, candidateOperator, candidateOperand);
				
				_tableModel.refreshContent();
				// Any change to the conditions makes a shown count stale.
				_wpfCount.setVisibility(false); //hide count after add action...
			}
		}
		
		/// <summary>
		/// Button add action
		/// Add selected condition in the list
		/// </summary>
		/// <param name="iSource"></param>
		/// <param name="iNotification"></param>
		/// <param name="iData"></param>
		public void onButtonAdd(CATDialog iSource, CATNotification iNotification, Object iData)
		{
			try
			{
				updateCondition(true);
			}
			catch (CATPPRAccessError e)
			{
				CATDocumentManager.getDocumentManager(iSource).errorBox(e, "PPRNUIQuery", CATErrorBox.ERROR);
			}
		}
		
		/// <summary>
		/// Button update action
		/// Update selected condition in the list
		/// </summary>
		///	<param name="iSource">
		/// button
		///	</param>
		///	<param name="iNotification">
		/// description
		///	</param>
		///	<param name="iData">
		/// description
		///	</param>
		public void onButtonUpdate(CATDialog iSource, CATNotification iNotification, Object iData)
		{
			try
			{
				updateCondition(false);
			}
			catch (CATPPRAccessError e)
			{
				CATDocumentManager.getDocumentManager(iSource).errorBox(e, "PPRNUIQuery", CATErrorBox.ERROR);
			}
		}
		
		/// <summary>
		/// Method that called when the user clicks on the Cancel button of the control
		/// </summary>
		/// <returns>boolean to indicate a possible action on a returning false value</returns>
		public bool onCancelButton()
		{
			return true;
		}
		
		/// <summary>
		/// Method that called when the user clicks on the next button of the control
		/// </summary>
		/// <returns>boolean to indicate a possible action on returning a false value</returns>
		public bool onNextButton()
		{
			// Validation order is environment, type, then at least one condition; only the first
			// failure is reported.
			bool status = true;
			
			String env = _cbEnvironment.getSelection();
			String type = _cbType.getSelection();
			PPRCriteria criteria = _tableModel.getCriteria();
			// The count of conditions is taken after optimize, so it is the optimized criteria
			// that must hold at least one condition.
			criteria.optimize();
			if (env == null)
			{
				CATPPRWidgetError	err = new CATPPRWidgetError("PPRNUIQuery", "no_env_error");
				CATDocumentManager.getDocumentManager(_cbEnvironment).errorBox(err, "PPRNUIQuery", CATErrorBox.INFO);
				status = false;
			}
			else if (type == null)
			{
				CATPPRWidgetError	err = new CATPPRWidgetError("PPRNUIQuery", "no_type_error");
				CATDocumentManager.getDocumentManager(_cbType).errorBox(err, "PPRNUIQuery", CATErrorBox.INFO);
				status = false;
			}
			else if (criteria.getNumConditions() == 0)
			{
				CATPPRWidgetError	err = new CATPPRWidgetError("PPRNUIQuery", "no_condition_error");
				CATDocumentManager.getDocumentManager(_tableCriteria).errorBox(err, "PPRNUIQuery", CATErrorBox.INFO);
				status = false;
			}
			return status;
		}
		
		/// <summary>
		/// Method that called when the user clicks on the previousFinished button of the control
		/// </summary>
		/// <returns>boolean to indicate a possible action on returning a false value</returns>
		public bool onPreviousButton()
		{
			return true;
		}

		/// <summary>
		/// Button save action
		/// Save criteria in a persistency
		/// </summary>
		///	<param name="iSource">
		/// button
		///	</param>
		///	<param name="iNotification">
		/// description
		///	</param>
		/// <param name="iData">
		/// description</param>
		public void onButtonSave(CATDialog iSource, CATNotification iNotification, Object iData)
		{
			// The criteria are registered under the widget ID before the save form is stacked, so
			// that form can find them through RegisterId.
			PPRPersistencyQueryController.register(getWidgetID(), getPPRCriteria());

			StringBuilder args = new StringBuilder("");
				args.Append("Action=Save");
				args.Append("/AdapterID=" + _adapter );
				args.Append("/QueryType=" + 2);
				// The ID is encoded because "/" and "=" separate the arguments in this string.
				args.Append("/RegisterId=" + EncodeDecodeString.encode(getWidgetID()));
			
			CATDocumentManager.getDocumentManager(_btSave).stack("PPRPersistencyQueryForm", args.ToString());
		}
		
		/// <summary>
		/// Button count action
		/// Count the objects matching the criteria
		/// </summary>
		///	<param name="iSource">
		/// button
		///	</param>
		///	<param name="iNotification">
		/// description
		///	</param>
		///	<param name="iData">
		/// description
		///	</param>
		public void onButtonCount(CATDialog iSource, CATNotification iNotification, Object iData)
		{
			// Count reuses the Next validation, so the same error boxes appear and nothing is
			// counted when it fails.
			if (onNextButton())
			{
				// -1 marks failure. After an access error, the error box is shown and the label
				// still shows the failure text.
				int number = -1;
				
				try
				{
					number = PPRRestoreCriteria.getQueryObjectsCount(iSource.getSession(), _adapter, getPPRCriteria());
				}
				catch (CATPPRAccessError e)
				{
					CATDocumentManager.getDocumentManager(iSource).errorBox(e, "PPRNUIQuery", CATErrorBox.ERROR);
				}
				
				// Update WPF visibility
				_wpfCount.setVisibility(true);
				
				// Update display
				if (number == -1)
				{
					_lblCount.setTitle(_lblCount.getNLS("ResKO", "Count Failed."));
				}
				else
				{
					Object[] msgparams = new Object[] { Convert.ToString(number), _cbType.getSelection() };
					_lblCount.setTitle(
						java.text.MessageFormat.format(_lblCount.getNLS("ResOK", "{0} object(s) found matching {1}."), msgparams));
				}
			}
		}

		/// <summary>
		/// Get XML description of persistable property
		/// </summary>
		/// <returns></returns>
		public String getPersistable()
		{
			// Always "true" or "false", the form setPersistable reads back.
			return "" + (_isPersistable ? "true" : "false");
		}
		
		/// <summary>
		/// Reads XML description of persistable property and sets it
		/// </summary>
		/// <param name="isPersistable"></param>
		public void setPersistable(String isPersistable)
		{
			// Comparison ignores case; null or any other text turns saving off.
			_isPersistable = String.Equals(isPersistable, "true", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Get XML description of type filter
		/// </summary>
		/// <returns>The type filter</returns>
		public String getTypeFilter()
		{
			return _typeFilter;
		}
		
		/// <summary>
		/// Reads XML description of type filter and sets it
		/// </summary>
		/// <param name="typeFilter">The type filter</param>
		public void setTypeFilter(String typeFilter)
		{
			// The filter is read only when the type list is built, so a change takes effect at the
			// next environment selection or initialization.
			_typeFilter = typeFilter;
		}
		
		/// <summary>
		/// Get XML description of count visibility
		/// </summary>
		/// <returns></returns>
		public String getCountVisible()
		{
			return "" + (_isCountVisible ? "true" : "false");
		}
		
		/// <summary>
		/// Reads XML description of count visibility and sets it
		/// </summary>
		/// <param name="isCountVisible"></param>
		public void setCountVisible(String isCountVisible)
		{
			// Comparison ignores case; null or any other text hides the count button at the next
			// initialization.
			_isCountVisible = String.Equals(isCountVisible, "true", StringComparison.OrdinalIgnoreCase);
		}
	}
}
