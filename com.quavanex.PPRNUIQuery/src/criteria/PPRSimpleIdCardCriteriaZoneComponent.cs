/*
 * Builds a simple query form: the user picks an environment, then a type, then fills attribute
 * fields, and the widget turns this into a query-type-6 criteria whose conditions use "=" and are
 * joined with "AND", optionally scoped by a root context. Setup is lazy: the first activate hides
 * the panel and asks AdapterServices to initialise the adapter, which calls back
 * onAfterInitAdaptersOK to fill the combos from any previous criteria, or onAfterInitAdaptersKO to
 * report and close. Combo handlers cascade: environment refills types, and type refills
 * attributes. Next and count validate the inputs, and save hands the criteria to the persistency
 * form.
 */
using System;
using System.IO;
using System.Collections;
using com.ms.vjsharp.cor.abcCom;
using com.ms.vjsharp.lang.abcVjsharpLang;
using com.ms.vjsharp.cor;
using java.lang;
using java.util;
using java.io;
using java.text;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBbase.query;
using com.quavanex.PPRNBbase.utils;
using com.quavanex.PPRNBregistry.action.interfaces;
using com.quavanex.PPRNBregistry.query.interfaces;
using com.quavanex.PPRNBregistry.query;
using com.quavanex.PPRNBregistry.dialog;
using com.quavanex.PPRNBregistry.adapter;
using com.quavanex.PPRNUIQuery.persistency;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsymonitor;
using com.quavanex.catjsystem.catjsyxmlapp;
using com.quavanex.pprgenericws;
using com.quavanex.PPRNPEWS.process.interfaces;
using com.quavanex.PPRNPEWS.process.form.interfaces;
namespace com.quavanex.PPRNUIQuery.criteria
{
  /// <summary>
  /// Registers ValidateFormItf for the Java interop layer; onCancelButton, onNextButton and
  /// onPreviousButton return true to let the form go on, and onNextButton returns false when
  /// validation fails.
  /// </summary>
  [JavaInterfaces("1;com/quavanex/PPRNPEWS/process/form/interfaces/ValidateFormItf;")]
  public class PPRSimpleIdCardCriteriaZoneComponent : PPRWidgetDialog, ValidateFormItf
  {
    /// <summary>
    /// These public widget fields are not assigned in this class, yet they are read from activate
    /// onward.
    /// </summary>
    public CATFrame _frame;
    public CATComboBox _cbEnvironment;
    public CATComboBox _cbType;
    public CATWebPartFrame _wpfAttributes;
    public CATFrame _frameAttributes;
    public CATLabel _lblContext;
    public CATTextField _tfContext;
    public CATButton _btCount;
    public CATButton _btSave;
    public CATWebPartFrame _wpfCount;
    public CATLabel _lblCount;
    /// <summary>
    /// Set by setAdapterID, passed to every restore, criteria and count call; activate initialises
    /// just this one adapter.
    /// </summary>
    private String _adapter;
    /// <summary>
    /// Ensures that adapter initialisation and creation of the attribute view run once per
    /// instance.
    /// </summary>
    private bool _hasBeenInit;
    /// <summary>
    /// Criteria to restore into the controls, set by setPersistentID or setSelectExpression; only
    /// initSearchPanel reads it, so it has effect only if set before adapter initialisation
    /// succeeds.
    /// </summary>
    private PPRCriteria _previousCriteria;
    /// <summary>
    /// When non-null, getPPRCriteria adds a context built from its root, and the context label and
    /// field are shown.
    /// </summary>
    private PPRCriteriaContext _rootContext;
    /// <summary>
    /// Controls the save button's visibility; parsed from a string by setPersistable.
    /// </summary>
    private bool _isPersistable;
    /// <summary>
    /// Passed to getTypeList to narrow the type combo; null by default.
    /// </summary>
    private String _typeFilter;
    /// <summary>
    /// Controls the count button's visibility; parsed from a string by setCountVisible.
    /// </summary>
    private bool _isCountVisible;
    /// <summary>
    /// Created in activate; getPPRCriteria and setAttributeListFor use it, so they depend on
    /// activate having run.
    /// </summary>
    private PPRAttributesCriteriaView _attrView;
    /**
    * Constructeur 
    **/
    public PPRSimpleIdCardCriteriaZoneComponent()
    {
      // Uses the same defaults as the widget constructor, but without a parent, trace, or license
      // check.
      this._adapter = null;
      this._hasBeenInit = false;
      this._previousCriteria = null;
      this._rootContext = null;
      this._isPersistable = true;
      this._typeFilter = null;
      this._isCountVisible = true;
      this._attrView = null;
    }

    public PPRSimpleIdCardCriteriaZoneComponent(CATDialog iParent, String iName)

  		: base (iParent, iName, "PPRSimpleIdCardCriteriaForm")
  	{
      this._adapter = null;
      this._hasBeenInit = false;
      this._previousCriteria = null;
      this._rootContext = null;
      this._isPersistable = true;
      this._typeFilter = null;
      this._isCountVisible = true;
      this._attrView = null;

      if (PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
        PPRRestoreCriteria._trace.traceText("PPRSimpleIdCardCriteriaForm Constructed as a widget");

      // Asks the parent to check the "W3N.prd" product license before the widget is used.
      iParent.checkProductLicense("W3N.prd");

      this._hasBeenInit = false;
  	}

    public override void activate()
    {
      if (PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
        PPRRestoreCriteria._trace.traceText("activate PPRSimpleIdCardCriteriaForm adapter" + this._adapter);

      // Only the first activation sets things up; later calls only trace.
      if (!_hasBeenInit)
      {
        this._hasBeenInit = true;

        // The panel stays hidden until the adapter reports success in onAfterInitAdaptersOK.
        this.setSearchPanelVisibility(false);

        this._attrView = new PPRAttributesCriteriaView();

        // Init queries and Search Admin from the selected Adapter name
        String[] adapterSet = new String[1] {this._adapter};
        // The callbacks are given by name as strings, so they must match the public methods
        // onAfterInitAdaptersOK and onAfterInitAdaptersKO exactly.
        AdapterServices adapterService = new AdapterServices();
        adapterService.checkAndInitAdapters(this, adapterSet, "onAfterInitAdaptersOK", "onAfterInitAdaptersKO");
      }
    }

    public void setSearchPanelVisibility(bool iVisibility)
    {
      this._frame.setVisibility(iVisibility);
    }

    public void onAfterInitAdaptersOK(String[] adapters)
    {
      // On success, the panel is shown before the combos and attribute fields are filled.
      this.setSearchPanelVisibility(true);
      this.initSearchPanel();
    }
    public void onAfterInitAdaptersKO(String[] adapters, CATPPRCtrlError error)
    {
      // A null error skips the message box but still closes the widget.
      if (error != null)
      {
        CATPPRWidgetError widgetError = new CATPPRWidgetError(error, "PPRNUIQuery", "check_error");
        // Parameter 1 of the message is the first adapter name, when one is given.
        if (adapters != null && adapters.Length > 0)
        	widgetError.setParameter(1, adapters[0]);
        CATDocumentManager.getDocumentManager(this._cbEnvironment).errorBox(widgetError, "PPRNUIQuery", CATErrorBox.ERROR);
      }

      // Every failure path ends by sending a close notification through the session.
      this.processCloseNotification(this._cbEnvironment.getSession());
    }

    public String getCtrlName()
    {
      return ("Criteriazone");
    }

    /**
     * Initialisation de l'adapter .
     *
     * @param adapterID L'id de l'adapter
     */
    public void setAdapterID(String adapterID)
    {
      if (PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
        PPRRestoreCriteria._trace.traceText("PPRSimpleIdCardCriteriaForm setAdapterID=" + adapterID);

      // Only stored; activate reads it, so it must be set before the first activation.
      this._adapter = adapterID;
    }

    public String getAdapterID()
    {
      return (this._adapter);
    }

    /**
     * Initialisation de l'id de persistence .
     *
     * @param persistentId L'id de persistence
     */
    public void setPersistentID(String persistentId)
    {
      if (PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
        PPRRestoreCriteria._trace.traceText("PPRSimpleIdCardCriteriaForm setPersistentID(" + persistentId + ")");
      // A null id is ignored, and an id that resolves to no criteria keeps the earlier value
      // instead of clearing it.
      if (persistentId != null)
      {
        PPRCriteria criteria = PPRRestoreCriteria.getCriteriaFromPersistentID(this._frame.getSession(), persistentId);
        if (criteria != null)
          this._previousCriteria = criteria;
      }
    }

    /**
     * Retourne l'id de persistence .
     * On retourne toujours null car restore persistence
     *
     * @return L'id de persistence
     */
    public String getPersistentID()
    {
      // Persisted criteria are restored into the controls, not reported back, so this is always
      // null.
      return null;
    }

    public SelectExpression getSelectExpression()
    {
      // Constitute the criteria from the inputs
      PPRCriteria criteria = this.getPPRCriteria();
      if (PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
        PPRRestoreCriteria._trace.traceText("getSelectExpression : " + criteria);

      // Serializes the freshly built criteria to XML and wraps the text; setSelectExpression reads
      // that text back.
      return new SelectExpression(PPRCriteria.getXmlApplication().getXml(criteria, false));
    }

    /// <summary>
    /// Builds a new criteria on every call from the current combo selections and the edited
    /// attribute fields; the 6 matches the QueryType sent by onButtonSave.
    /// </summary>
    public PPRCriteria getPPRCriteria()
    {
      // Get environment selection
      String selectedEnvironment = this._cbEnvironment.getSelection();
      // Get type selection
      String selectedType = this._cbType.getSelection();

      // Create criteria
      PPRCriteria ppriCriteria = new PPRCriteria(6);
      ppriCriteria.setAdapter(this._adapter);
      ppriCriteria.setEnvironment(selectedEnvironment);
      ppriCriteria.setTypeName(selectedType);

      // Get attributes definition for current selection
      PPRAttributesDefinitionIF attrsDefinition = null;
      try
      {
        // Definitions are fetched for "QUERY" usage for the current adapter, environment and type.
        attrsDefinition = PPRRestoreCriteria.getAttributesDefinition(this._frame.getSession(), this._adapter,
          selectedEnvironment, selectedType, "QUERY");

        // recup les valeurs des attributs à rechercher
        java.util.Hashtable attrs = this._attrView.getEditedAttributeValues(this._frameAttributes, attrsDefinition);
        // constituer la criteria
        PPRCriteriaServices.addPPRCriteriaConditions(ppriCriteria, attrs, "=");
      }
      catch (CATPPRAccessError cpae)
      {
        // After an access error the criteria keeps its adapter, environment and type but has no
        // conditions, so onNextButton then reports no_condition_error once both combos are set.
        java.lang.System.err.println("PPRSimpleIdCardCriteriaZoneComponent.getPPRCriteria " + cpae.getMessage());
        PPRRestoreCriteria._trace.traceException("PPRSimpleIdCardCriteriaZoneComponent.getPPRCriteria", cpae);
      }

      // All conditions must match together.
      ppriCriteria.setMultiOperator("AND");

      // For example, a root context with root "R" adds a new context whose root is "R".
      if (this._rootContext != null)
      {
        PPRCriteriaContext criteriaContext = new PPRCriteriaContext(this._rootContext.getRoot());
        ppriCriteria.addContext(criteriaContext);
      }
      return ppriCriteria;
    }

    public ActionDescription[] getSupportedActions()
    {
      // This widget offers no actions.
      return null;
    }

    public void setSelectExpression(SelectExpression selectExpression)
    {
      // A null expression leaves the previous criteria unchanged.
      if (selectExpression != null)
          this._previousCriteria = PPRCriteria.readCriteria(new java.io.StringReader(selectExpression.getValue()));
    }

    public String getRootContext()
    {
      // Returns the root string, or null when no context is set.
      return ((this._rootContext != null) ? this._rootContext.getRoot() : null);
    }

    public void setRootContext(String rootContext)
    {
      // A null value clears the context; the display is refreshed either way.
      this._rootContext = (rootContext != null) ? new PPRCriteriaContext(rootContext) : null;
      this.displayRootContext();
    }

    private void initSearchPanel()
    {
      if (PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
        PPRRestoreCriteria._trace.traceText("initSearchPanel " + this._previousCriteria);
      // Combines the adapter, any previous criteria, and the root context so that the combos and
      // fields can be seeded from them.
      PPRRestoreCriteria restoredCriteria = new PPRRestoreCriteria(this._adapter, this._previousCriteria, this._rootContext, true);
      this.setRestoreCriteria(restoredCriteria);

      // Enable save if persistable
      this._btSave.setVisibility(this._isPersistable);
      // Enable count if countVisible
      this._btCount.setVisibility(this._isCountVisible);
      // Hide count webPartFrame, button is visible
      this._wpfCount.setVisibility(false);
    }

    private void setRestoreCriteria(PPRRestoreCriteria restoredCriteria)
    {
      // If filling the environment list throws, the root-context step is skipped and the error is
      // shown in a box.
      try
      {
        // Get environment list
        this.setEnvironmentList(restoredCriteria);

        // Store ppriRootContext
        this.setRootContext(restoredCriteria);
      }
      catch (CATPPRAccessError caee)
      {
        CATDocumentManager.getDocumentManager(this._frame).errorBox(caee, "PPRNUIQuery", CATErrorBox.ERROR);
      }
    }

    [JavaThrownExceptions("1;com/quavanex/PPRNBbase/exception/CATPPRAccessError;")]
    private void setEnvironmentList(PPRRestoreCriteria restoredCriteria)
    {
      // processComboBox fills the combo and returns the environment that ends up selected, which
      // then drives the type list.
      PPRNLSStringArrayIF environmentList = restoredCriteria.getEnvironmentList(this._cbEnvironment.getSession());
      String envName = restoredCriteria.getEnvironment();
      String selectedEnv = restoredCriteria.processComboBox(this._cbEnvironment, environmentList, envName);

      this.setTypeListFor(selectedEnv, restoredCriteria);
    }

    [JavaThrownExceptions("1;com/quavanex/PPRNBbase/exception/CATPPRAccessError;")]
    private void setTypeListFor(String selectedEnvironment, PPRRestoreCriteria restoredCriteria)
    {
      if (PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
        PPRRestoreCriteria._trace.traceText("setTypeListFor selectedEnvironment:" + selectedEnvironment);
      // The type list depends on the selected environment and is narrowed by _typeFilter.
      PPRNLSStringArrayIF typeList = restoredCriteria.getTypeList(this._cbType.getSession(), selectedEnvironment, this._typeFilter);
      String typeName = restoredCriteria.getTypeName();
      String selectedType = restoredCriteria.processComboBox(this._cbType, typeList, typeName);

      // The type returned by processComboBox drives the attribute fields in turn.
      this.setAttributeListFor(selectedEnvironment, selectedType, restoredCriteria);
    }

    private void clearFrame()
    {
      // Every existing child of the attribute frame is destroyed so fields from the previous type
      // do not remain.
      Enumeration children = this._frameAttributes.getChildren();
      if (children != null)
      {
        while (children.hasMoreElements())
        {
          CATDialog child = (CATDialog)children.nextElement();
          child.requestDestruction();
        }
      }
    }

    [JavaThrownExceptions("1;com/quavanex/PPRNBbase/exception/CATPPRAccessError;")]
    private void setAttributeListFor(String selectedEnvironment, String selectedType, PPRRestoreCriteria restoredCriteria)
    {
      if (PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
        PPRRestoreCriteria._trace.traceText("setAttributeListFor selectedType:" + selectedType);

      // clear the display
      this.clearFrame();

      // When the restore object reports failure, the frame stays empty after being cleared.
      if (restoredCriteria.isRestoreSuccessfull())
      {
        // Get attributes definition for current selection
        PPRAttributesDefinitionIF attrsDefinition = restoredCriteria.getAttributesDefinition(this._frame.getSession(),
          selectedEnvironment, selectedType, "QUERY");

        // Renders one field set from the definitions, prefilled with the restored attribute
        // values.
        this._attrView.renderInFrame(this._frameAttributes, attrsDefinition, restoredCriteria.getAttributeValues());
      }
    }

    private void setRootContext(PPRRestoreCriteria restoredCriteria)
    {
      // Replaces any context set earlier through setRootContext(String) with the one held by the
      // restore object.
      this._rootContext = restoredCriteria.getRootContext();
      this.displayRootContext();
    }

    private void displayRootContext()
    {
      // With no context, both the label and the text field are hidden.
      if (this._rootContext == null)
      {
        this._lblContext.setVisibility(false);
        this._tfContext.setVisibility(false);
      }
      else
      {
        this._lblContext.setVisibility(true);
        this._tfContext.setVisibility(true);
        // The field shows the context's label, not its root string.
        this._tfContext.setText(this._rootContext.getRootLabel());
      }
    }

    public void onSelectEnvironment(CATDialog iSource, CATNotification iNotification, Object iData)
    {
      // Manage change environment
      String selectedEnvironment = this._cbEnvironment.getSelection();
      // Uses no previous criteria, so the types for the new environment are not seeded from saved
      // values; the current root context is kept.
      PPRRestoreCriteria restoredCriteria = new PPRRestoreCriteria(this._adapter, null, this._rootContext, true);
      try
      {
        this.setTypeListFor(selectedEnvironment, restoredCriteria);
      }
      catch (CATPPRAccessError caee)
      {
        CATDocumentManager.getDocumentManager(iSource).errorBox(caee, "PPRNUIQuery", CATErrorBox.ERROR);
      }

      // Hide count webPartFrame
      this._wpfCount.setVisibility(false);
    }

    public void onSelectType(CATDialog iSource, CATNotification iNotification, Object iData)
    {
      // Manage change type
      String selectedEnvironment = this._cbEnvironment.getSelection();
      String selectedType = this._cbType.getSelection();
      // Uses no previous criteria, so the fields for the new type are not seeded from saved
      // values.
      PPRRestoreCriteria restoredCriteria = new PPRRestoreCriteria(this._adapter, null, this._rootContext, true);
      try
      {
        this.setAttributeListFor(selectedEnvironment, selectedType, restoredCriteria);
      }
      catch (CATPPRAccessError caee)
      {
        CATDocumentManager.getDocumentManager(iSource).errorBox(caee, "PPRNUIQuery", CATErrorBox.ERROR);
      }

      // Hide count webPartFrame
      this._wpfCount.setVisibility(false);
    }

    public bool onCancelButton()
    {
      // Going back or cancelling is always allowed.
      return true;
    }

    public bool onNextButton()
    {
      bool ok = true;

      // Get environment selection
      String selectedEnvironment = this._cbEnvironment.getSelection();
      // Get type selection
      String selectedType = this._cbType.getSelection();

      // The criteria is built and optimized before the checks; the checks run in the order
      // environment, type, conditions, and only the first failure is shown as an INFO box.
      PPRCriteria ppriCriteria = this.getPPRCriteria();
      ppriCriteria.optimize();

      if (selectedEnvironment == null)
      {
        CATPPRWidgetError widgetError = new CATPPRWidgetError("PPRNUIQuery", "no_env_error");
        CATDocumentManager.getDocumentManager(this._cbEnvironment).errorBox(widgetError, "PPRNUIQuery", CATErrorBox.INFO);
        ok = false;
      }
      else if (selectedType == null)
      {
        CATPPRWidgetError widgetError = new CATPPRWidgetError("PPRNUIQuery", "no_type_error");
        CATDocumentManager.getDocumentManager(this._cbType).errorBox(widgetError, "PPRNUIQuery", CATErrorBox.INFO);
        ok = false;
      }
      else if (ppriCriteria.getNumConditions() == 0)
      {
        CATPPRWidgetError widgetError = new CATPPRWidgetError("PPRNUIQuery", "no_condition_error");
        CATDocumentManager.getDocumentManager(this._wpfAttributes).errorBox(widgetError, "PPRNUIQuery", CATErrorBox.INFO);
        ok = false;
      }

      return ok;
    }

    public bool onPreviousButton()
    {
      return true;
    }

    public void onButtonSave(CATDialog iSource, CATNotification iNotification, Object iData)
    {
      // Registers the criteria under the widget id so that the persistency form can find it
      // through RegisterId.
      PPRPersistencyQueryController.register(this.getWidgetID(), this.getPPRCriteria());

      // Builds, for example, "Action=Save/AdapterID=A/QueryType=6/RegisterId=" followed by the
      // encoded widget id.
      StringBuffer parameters = new StringBuffer("");
      parameters.append("Action=Save");
      parameters.append("/AdapterID=" + this._adapter);
      parameters.append("/QueryType=" + 6);
      parameters.append("/RegisterId=" + EncodeDecodeString.encode(this.getWidgetID()));

      // Opens the persistency form on top of this widget with those parameters.
      CATDocumentManager.getDocumentManager(this._btSave).stack("PPRPersistencyQueryForm", parameters.ToString());
    }

    public void onButtonCount(CATDialog iSource, CATNotification iNotification, Object iData)
    {
      // Validation may itself show an info box; a count is requested only for valid input, and the
      // criteria is built again for it.
      if (this.onNextButton())
      {
        // -1 marks failure: it stays -1 when an access error is caught.
        int count = -1;
        try
        {
          count = PPRRestoreCriteria.getQueryObjectsCount(iSource.getSession(), this._adapter, this.getPPRCriteria());
        }
        catch (CATPPRAccessError caee)
        {
          CATDocumentManager.getDocumentManager(iSource).errorBox(caee, "PPRNUIQuery", CATErrorBox.ERROR);
        }

        this._wpfCount.setVisibility(true);
        if (count == -1)
          this._lblCount.setTitle(this._lblCount.getNLS("ResKO", "Count Failed."));
        else
        {
          // For example, a count of 12 for type "T" shows "12 object(s) found matching T." with
          // the default text.
          Object[] messageArguments = new Object[2] {Integer.toString(count), this._cbType.getSelection()};
          this._lblCount.setTitle(MessageFormat.format(this._lblCount.getNLS("ResOK", "{0} object(s) found matching {1}."), messageArguments));
        }
      }
    }

    public String getPersistable()
    {
      // The flag is exposed as the string "true" or "false".
      return (this._isPersistable ? "true" : "false");
    }

    public void setPersistable(String isPersistable)
    {
      // Boolean.valueOf gives true only for "true" in any letter case; null or any other text
      // gives false.
      this._isPersistable = java.lang.Boolean.valueOf(isPersistable).booleanValue();
    }

    public String getTypeFilter()
    {
      return (this._typeFilter);
    }

    public void setTypeFilter(String typeFilter)
    {
      // Read only when the type list is fetched, so a change affects the next environment
      // selection or initialisation.
      this._typeFilter = typeFilter;
    }

    public String getCountVisible()
    {
      return (this._isCountVisible ? "true" : "false");
    }

    public void setCountVisible(String isCountVisible)
    {
      // Parsed the same way as setPersistable: anything but "true" in any case hides the count
      // button.
      this._isCountVisible = java.lang.Boolean.valueOf(isCountVisible).booleanValue();
    }
  }
}
