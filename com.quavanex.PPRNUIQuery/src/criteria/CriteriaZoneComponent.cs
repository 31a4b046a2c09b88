/*
 * Presents a search form with environment and type combo boxes, a search text field and an
 * optional root context, and turns their values into a query criteria. Activation hides the form
 * and asks AdapterServices to initialize the adapter, which calls back by method name. On success
 * the form is shown and filled from any criteria stored earlier through setPersistentID or
 * setSelectExpression; on failure an error is shown and the widget closes. getPPRCriteria reads
 * the current fields for the select expression, the Save button and the Count button, while
 * environment and type changes refresh the type list and hide a stale count.
 */
namespace com.quavanex.PPRNUIQuery.criteria
{
   using com.quavanex.catjdialog;
   using com.quavanex.PPRNPEWS.process.form.interfaces;
   using com.quavanex.PPRNBregistry.dialog;
   using com.quavanex.pprgenericws;
   using com.quavanex.PPRNBbase.query;
   using com.quavanex.catjsystem;
   using com.quavanex.catjsystem.catjsymonitor;
   using com.quavanex.PPRNBregistry.action.interfaces;
   using com.quavanex.PPRNBregistry.adapter;
   using com.quavanex.PPRNBbase.exception;
   using java.io;
   public class CriteriaZoneComponent  : com.quavanex.PPRNBregistry.dialog.PPRWidgetDialog, com.quavanex.PPRNPEWS.process.form.interfaces.ValidateFormItf
   {
      public com.quavanex.catjdialog.CATFrame _frame;
      public com.quavanex.catjdialog.CATComboBox _cbEnvironment;
      public com.quavanex.catjdialog.CATComboBox _cbType;
      public com.quavanex.catjdialog.CATTextField _tfCriteria;
      public com.quavanex.catjdialog.CATLabel _lblContext;
      public com.quavanex.catjdialog.CATTextField _tfContext;
      public com.quavanex.catjdialog.CATButton _btCount;
      public com.quavanex.catjdialog.CATButton _btSave;
      public com.quavanex.catjdialog.CATWebPartFrame _wpfCount;
      public com.quavanex.catjdialog.CATLabel _lblCount;
      
      /// <summary>
      /// Single adapter ID: sent for initialization in activate, stamped on every criteria built
      /// from the fields, and passed to the count and save actions.
      /// </summary>
      private System.String _adapter;
      /// <summary>
      /// Criteria to show in the fields when the panel is initialized; it is read only in
      /// initSearchPanel after adapter initialization, so a value set after that callback is not
      /// shown until the panel is initialized again.
      /// </summary>
      private com.quavanex.PPRNBbase.query.PPRCriteria _previousCriteria;
      /// <summary>
      /// When non-null, each criteria built by getPPRCriteria gets a context with this root, and
      /// the context label and field are shown.
      /// </summary>
      private com.quavanex.PPRNBbase.query.PPRCriteriaContext _rootContext;
      /// <summary>
      /// Visibility of the Save button, applied only in initSearchPanel.
      /// </summary>
      private bool _isPersistable;
      /// <summary>
      /// Passed unchanged, null included, to every type-list lookup.
      /// </summary>
      private System.String _typeFilter;
      /// <summary>
      /// Visibility of the Count button, applied only in initSearchPanel.
      /// </summary>
      private bool _isCountVisible;
      
      /// <summary>
      /// Sets the same defaults as the widget constructor but has no parent, no form name and no
      /// license check.
      /// </summary>
      public CriteriaZoneComponent()
      {
         this._adapter = null;
         this._previousCriteria = null;
         this._rootContext = null;
         this._isPersistable = true;
         this._typeFilter = null;
         this._isCountVisible = true;
         if (com.quavanex.PPRNUIQuery.criteria.PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
            com.quavanex.PPRNUIQuery.criteria.PPRRestoreCriteria._trace.traceText("CriteriaZoneComponent simple controler");
      }
      
      /// <summary>
      /// Builds the widget on the "SimpleCriteriaForm" form, sets defaults (no adapter, no root
      /// context, Save and Count shown) and then checks a product license on the parent.
      /// </summary>
      public CriteriaZoneComponent(com.quavanex.catjdialog.CATDialog iParent, System.String iName) : 
              base(iParent, iName, "SimpleCriteriaForm")
      {
         
         this._adapter = null;
         this._previousCriteria = null;
         this._rootContext = null;
         this._isPersistable = true;
         this._typeFilter = null;
         this._isCountVisible = true;
         if (com.quavanex.PPRNUIQuery.criteria.PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
            com.quavanex.PPRNUIQuery.criteria.PPRRestoreCriteria._trace.traceText("CriteriaZoneComponent Constructed as a widget");
         iParent.checkProductLicense("W3N.prd");
      }
      
      public override void activate()
      {
         if (com.quavanex.PPRNUIQuery.criteria.PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
            com.quavanex.PPRNUIQuery.criteria.PPRRestoreCriteria._trace.traceText(("activate CriteriaZoneComponent adapter" + this._adapter));
         // The form stays hidden until the adapter is ready, so the user cannot edit or count
         // against an uninitialized adapter.
         this.setSearchPanelVisibility(false);
         // The array holds exactly one entry, even when no adapter ID was set.
         System.String[] adapters = new System.String[] {this._adapter
   };
         com.quavanex.PPRNBregistry.adapter.AdapterServices adapterServices = new com.quavanex.PPRNBregistry.adapter.AdapterServices();
         // The callbacks are given by method name, so renaming onAfterInitAdaptersOK or
         // onAfterInitAdaptersKO breaks the link without a compile error.
         adapterServices.checkAndInitAdapters(this, adapters, "onAfterInitAdaptersOK", "onAfterInitAdaptersKO");
      }
      
      public void setSearchPanelVisibility(bool iVisibility)
      {
         this._frame.setVisibility(iVisibility);
      }
      
      /**
      * Callback si les adapters ont pu etre initialises
      * @param adapters la liste des adapters 
      */
      public void onAfterInitAdaptersOK(System.String[] adapters)
      {
         // The fields are filled only now that the adapter is known to be usable.
         this.setSearchPanelVisibility(true);
         this.initSearchPanel();
      }
      
      /**
      * Traitement, si les adapters ne peuvent pas etre initialises
      * @param adapters la liste des adapters
      * @param iError
      */
      public void onAfterInitAdaptersKO(System.String[] adapters, com.quavanex.PPRNBbase.exception.CATPPRCtrlError iError)
      {
         // With a null error nothing is shown, but the widget is still closed below.
         if ((iError != null))
         {
            com.quavanex.PPRNBbase.exception.CATPPRWidgetError widgetError = new com.quavanex.PPRNBbase.exception.CATPPRWidgetError(iError, "PPRNUIQuery", "check_error");
            // The first adapter name becomes message parameter 1 when the list is non-empty.
            if (((adapters != null) && (adapters.Length > 0)))
               widgetError.setParameter(1, adapters[0]);
            com.quavanex.catjdialog.CATDocumentManager.getDocumentManager(this._cbEnvironment).errorBox(widgetError, "PPRNUIQuery", CATErrorBox.ERROR);
         }
         // Closing happens on every failure path, with or without an error box.
         this.processCloseNotification(this._cbEnvironment.getSession());
      }
      
      public System.String getCtrlName()
      {
         return "Criteriazone";
      }
      
      public void setAdapterID(System.String adapterID)
      {
         if (com.quavanex.PPRNUIQuery.criteria.PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
            com.quavanex.PPRNUIQuery.criteria.PPRRestoreCriteria._trace.traceText(("CriteriaZoneComponent setAdapterID" + adapterID));
         this._adapter = adapterID;
      }
      
      public System.String getAdapterID()
      {
         return this._adapter;
      }
      
      public void setPersistentID(System.String persistentId)
      {
         if (com.quavanex.PPRNUIQuery.criteria.PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
            com.quavanex.PPRNUIQuery.criteria.PPRRestoreCriteria._trace.traceText((("CriteriaZoneComponent setPersistentID(" + persistentId) + ")"));
         // A null ID is ignored, and a lookup that finds nothing keeps any criteria set earlier;
         // the frame's session is used, so the frame must already exist.
         if ((persistentId != null))
         {
            com.quavanex.PPRNBbase.query.PPRCriteria restoredCriteria = com.quavanex.PPRNUIQuery.criteria.PPRRestoreCriteria.getCriteriaFromPersistentID(this._frame.getSession(), persistentId);
            if ((restoredCriteria != null))
               this._previousCriteria = restoredCriteria;
         }
      }
      
      public System.String getPersistentID()
      {
         return null;
      }
      
      public com.quavanex.pprgenericws.SelectExpression getSelectExpression()
      {
         // Serializes the current field values, not the restored criteria, so the result reflects
         // what the user has typed.
         com.quavanex.PPRNBbase.query.PPRCriteria current = this.getPPRCriteria();
         if (com.quavanex.PPRNUIQuery.criteria.PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
            com.quavanex.PPRNUIQuery.criteria.PPRRestoreCriteria._trace.traceText(("getSelectExpression : " + current));
         return new com.quavanex.pprgenericws.SelectExpression(com.quavanex.PPRNBbase.query.PPRCriteria.getXmlApplication().getXml(current, false));
      }
      
      public com.quavanex.PPRNBbase.query.PPRCriteria getPPRCriteria()
      {
         // Combo selections may be null when nothing is selected; they are copied as is, and only
         // onNextButton rejects them. The search text is trimmed, so "  pump " becomes "pump".
         System.String environment = this._cbEnvironment.getSelection();
         System.String typeName = this._cbType.getSelection();
         System.String criteriaValue = com.ms.vjsharp.lang.StringImpl.trim(this._tfCriteria.getText());
         com.quavanex.PPRNBbase.query.PPRCriteria current = new com.quavanex.PPRNBbase.query.PPRCriteria(1);
         current.setAdapter(this._adapter);
         current.setEnvironment(environment);
         current.setTypeName(typeName);
         current.setSearchString(criteriaValue);
         if ((this._rootContext != null))
         {
            // A new context is built from the root string rather than adding the stored instance.
            com.quavanex.PPRNBbase.query.PPRCriteriaContext context = new com.quavanex.PPRNBbase.query.PPRCriteriaContext(this._rootContext.getRoot());
            current.addContext(context);
         }
         return current;
      }
      
      /**
      * Return les actions do widget
      * @return the supported actions by the widget
      */
      public com.quavanex.PPRNBregistry.action.interfaces.ActionDescription[] getSupportedActions()
      {
         return null;
      }
      
      public void setSelectExpression(com.quavanex.pprgenericws.SelectExpression selectExpression)
      {
         // A null expression leaves the previous criteria unchanged; otherwise its XML value is
         // parsed to replace it.
         if ((selectExpression != null))
            this._previousCriteria = com.quavanex.PPRNBbase.query.PPRCriteria.readCriteria(new java.io.StringReader(selectExpression.getValue()));
      }
      
      public System.String getRootContext()
      {
         // Returns the root string, not the label shown in the context field.
         return ((this._rootContext != null) ? this._rootContext.getRoot() : null);
      }
      
      public void setRootContext(System.String rootContext)
      {
         if (com.quavanex.PPRNUIQuery.criteria.PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
            com.quavanex.PPRNUIQuery.criteria.PPRRestoreCriteria._trace.traceText(("CriteriaZoneComponent setRootContext" + rootContext));
         // Null clears the context; label and field visibility are updated at once, even before
         // the panel is initialized.
         this._rootContext = ((rootContext != null) ? new com.quavanex.PPRNBbase.query.PPRCriteriaContext(rootContext) : null);
         this.displayRootContext();
      }

      private void initSearchPanel()
      {
         if (com.quavanex.PPRNUIQuery.criteria.PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
            com.quavanex.PPRNUIQuery.criteria.PPRRestoreCriteria._trace.traceText(("initSearchPanel " + this._previousCriteria));
         // The restore helper combines the adapter, the criteria to restore and the root context,
         // and supplies both the combo contents and the values to select.
         com.quavanex.PPRNUIQuery.criteria.PPRRestoreCriteria restoredCriteria = new com.quavanex.PPRNUIQuery.criteria.PPRRestoreCriteria(this._adapter, this._previousCriteria, this._rootContext, true);
         this.setRestoreCriteria(restoredCriteria);
         // Button visibility is applied here only, so setPersistable and setCountVisible must run
         // before initialization to take effect.
         this._btSave.setVisibility(this._isPersistable);
         this._btCount.setVisibility(this._isCountVisible);
         // Any earlier count result is hidden.
         this._wpfCount.setVisibility(false);
      }
      
      /**
      * Fill widget fields with the criteria restored
      */
      private void setRestoreCriteria(PPRRestoreCriteria restoredCriteria)
      {
         // Environment comes first because the type list depends on the selected environment; an
         // access error in any step skips the later ones, so a failing environment lookup also
         // leaves the text and root context unrestored.
         try
         {
            this.setEnvironmentList(restoredCriteria);
            this.setTextCriteria(restoredCriteria);
            this.setRootContext(restoredCriteria);
         }
         catch (CATPPRAccessError e)
         {
            com.quavanex.catjdialog.CATDocumentManager.getDocumentManager(this._frame).errorBox(e, "PPRNUIQuery", CATErrorBox.ERROR);
         }
      }
      
      /// <exception cref="com.quavanex.PPRNBbase.exception.CATPPRAccessError">
      /// </exception>
      private void setEnvironmentList(PPRRestoreCriteria restoredCriteria)
      {
         // The combo is filled and the restored environment preselected; the selection it returns,
         // not the restored name, drives the type list.
         com.quavanex.PPRNBbase.interfaces.PPRNLSStringArrayIF environmentList = restoredCriteria.getEnvironmentList(this._cbEnvironment.getSession());
         System.String environmentName = restoredCriteria.getEnvironment();
         System.String selectedEnvironment = restoredCriteria.processComboBox(this._cbEnvironment, environmentList, environmentName);
         this.setTypeListFor(selectedEnvironment, restoredCriteria);
      }
      
      /// <exception cref="com.quavanex.PPRNBbase.exception.CATPPRAccessError">
      /// </exception>
      private void setTypeListFor(System.String selectedEnvironment, PPRRestoreCriteria restoredCriteria)
      {
         if (com.quavanex.PPRNUIQuery.criteria.PPRRestoreCriteria._trace.isTracing(CATIMonitor.TextTracing))
            com.quavanex.PPRNUIQuery.criteria.PPRRestoreCriteria._trace.traceText((("CriteriaZoneComponent.setTypeListFor(" + selectedEnvironment) + ")"));
         // The type list depends on both the environment and the filter, so it is reloaded on
         // every environment change.
         com.quavanex.PPRNBbase.interfaces.PPRNLSStringArrayIF typeList = restoredCriteria.getTypeList(this._cbType.getSession(), selectedEnvironment, this._typeFilter);
         System.String typeName = restoredCriteria.getTypeName();
         restoredCriteria.processComboBox(this._cbType, typeList, typeName);
      }
      
      private void setTextCriteria(PPRRestoreCriteria restoredCriteria)
      {
         System.String textCriteria = restoredCriteria.getSearchString();
         // The text is set only when the restore succeeded and gave a value; otherwise the field
         // keeps its current text.
         if ((restoredCriteria.isRestoreSuccessfull() && (textCriteria != null)))
            this._tfCriteria.setText(textCriteria);
      }
      
      private void setRootContext(PPRRestoreCriteria restoredCriteria)
      {
         // Replaces the root context with the one carried by the restore helper; a null one hides
         // the context controls.
         this._rootContext = restoredCriteria.getRootContext();
         this.displayRootContext();
      }
      
      private void displayRootContext()
      {
         // Label and field are always shown or hidden together, and the field shows the root's
         // label rather than its root string.
         if ((this._rootContext == null))
         {
            this._lblContext.setVisibility(false);
            this._tfContext.setVisibility(false);
         }
         else
         {
            this._lblContext.setVisibility(true);
            this._tfContext.setVisibility(true);
            this._tfContext.setText(this._rootContext.getRootLabel());
         }
      }
      
      /**
      * Callback pour initialiser la liste de type des objets a rechercher
      * @param iSource le composant qui a notifie
      * @param iNotification la notification
      * @param iData des data
      */
      public void onSelectEnvironment(com.quavanex.catjdialog.CATDialog iSource, com.quavanex.catjdialog.CATNotification iNotification, System.Object iData)
      {
         System.String selectedEnvironment = this._cbEnvironment.getSelection();
         // No previous criteria is passed, so the type list is rebuilt for the new environment
         // alone, not from a stored criteria.
         com.quavanex.PPRNUIQuery.criteria.PPRRestoreCriteria restoreCriteria = new com.quavanex.PPRNUIQuery.criteria.PPRRestoreCriteria(this._adapter, null, this._rootContext, true);
         try
         {
            this.setTypeListFor(selectedEnvironment, restoreCriteria);
         }
         catch (CATPPRAccessError e)
         {
            com.quavanex.catjdialog.CATDocumentManager.getDocumentManager(iSource).errorBox(e, "PPRNUIQuery", CATErrorBox.ERROR);
         }
         // A displayed count belongs to the previous environment, so it is hidden even when the
         // type reload fails.
         this._wpfCount.setVisibility(false);
      }
      
      /**
      * Callback pour vider le compteur dans le cas ou on change le type
      * @param iSource le composant qui a notifie
      * @param iNotification la notification
      * @param iData des data
      */
      public void onSelectType(com.quavanex.catjdialog.CATDialog iSource, com.quavanex.catjdialog.CATNotification iNotification, System.Object iData)
      {
         // Any count shown belongs to the old type, so it is hidden.
         this._wpfCount.setVisibility(false);
      }
      
      /**
      * Callback valeur "true" pour annuler p?age.
      * @return true
      */
      public bool onCancelButton()
      {
         return true;
      }
      
      public bool onNextButton()
      {
         bool result = true;
         System.String selectedEnvironment = this._cbEnvironment.getSelection();
         System.String selectedType = this._cbType.getSelection();
         System.String criteriaValue = com.ms.vjsharp.lang.StringImpl.trim(this._tfCriteria.getText());
         // Checks run in the order environment, type, text, and only the first failure is reported
         // in an info box anchored on that control; with no environment and empty text, only the
         // environment message appears.
         if ((selectedEnvironment == null))
         {
            com.quavanex.PPRNBbase.exception.CATPPRWidgetError error = new com.quavanex.PPRNBbase.exception.CATPPRWidgetError("PPRNUIQuery", "no_env_error");
            com.quavanex.catjdialog.CATDocumentManager.getDocumentManager(this._cbEnvironment).errorBox(error, "PPRNUIQuery", CATErrorBox.INFO);
            result = false;
         }
         else if ((selectedType == null))
         {
            com.quavanex.PPRNBbase.exception.CATPPRWidgetError error = new com.quavanex.PPRNBbase.exception.CATPPRWidgetError("PPRNUIQuery", "no_type_error");
            com.quavanex.catjdialog.CATDocumentManager.getDocumentManager(this._cbType).errorBox(error, "PPRNUIQuery", CATErrorBox.INFO);
            result = false;
         }
         else if ((com.ms.vjsharp.lang.StringImpl.length(criteriaValue) == 0))
         {
            com.quavanex.PPRNBbase.exception.CATPPRWidgetError error = new com.quavanex.PPRNBbase.exception.CATPPRWidgetError("PPRNUIQuery", "no_criteria_error");
            com.quavanex.catjdialog.CATDocumentManager.getDocumentManager(this._tfCriteria).errorBox(error, "PPRNUIQuery", CATErrorBox.INFO);
            result = false;
         }
         return result;
      }

      public bool onPreviousButton()
      {
         return true;
      }
      
      /**
      * Enregistre le CATPPRCriteria dans le registre des crit?es persistants
      * @param iSource le composant qui a notifie
      * @param iNotification la notification
      * @param iData des data
      */
      public void onButtonSave(com.quavanex.catjdialog.CATDialog iSource, com.quavanex.catjdialog.CATNotification iNotification, System.Object iData)
      {
         // The criteria is registered under the widget ID before the persistency form is stacked,
         // so that registration is already in place when the form opens.
         com.quavanex.PPRNUIQuery.persistency.PPRPersistencyQueryController.register(this.getWidgetID(), this.getPPRCriteria());
         // Properties form a slash-separated key=value string such as
         // "Action=Save/AdapterID=.../QueryType=1/RegisterId=..."; the widget ID is encoded and is
         // the same ID used for the registration above.
         java.lang.StringBuffer props = new java.lang.StringBuffer("");
         props.append("Action=Save");
         props.append(("/AdapterID=" + this._adapter));
         props.append(("/QueryType=" + 1));
         props.append(("/RegisterId=" + com.quavanex.PPRNBbase.utils.EncodeDecodeString.encode(this.getWidgetID())));
         com.quavanex.catjdialog.CATDocumentManager.getDocumentManager(this._btSave).stack("PPRPersistencyQueryForm", props.ToString());
      }

      /**
      * Callback sur le bouton compter
      * @param iSource le composant qui a notifie
      * @param iNotification la notification
      * @param iData des data
      */
      public void onButtonCount(com.quavanex.catjdialog.CATDialog iSource, com.quavanex.catjdialog.CATNotification iNotification, System.Object iData)
      {
         // Counting reuses the Next validation, which shows its own info box and skips the count
         // when a field is missing.
         if (this.onNextButton())
         {
            // -1 marks failure, whether the access error was caught or the count call itself
            // returned -1; the count frame is shown in both cases.
            int count = -1;
            try
            {
               count = com.quavanex.PPRNUIQuery.criteria.PPRRestoreCriteria.getQueryObjectsCount(iSource.getSession(), this._adapter, this.getPPRCriteria());
            }
            catch (CATPPRAccessError e)
            {
               com.quavanex.catjdialog.CATDocumentManager.getDocumentManager(iSource).errorBox(e, "PPRNUIQuery", CATErrorBox.ERROR);
            }
            this._wpfCount.setVisibility(true);
            if ((count == -1))
               this._lblCount.setTitle(this._lblCount.getNLS("ResKO", "Count Failed."));
            else
            {
               System.Object[] args = new System.Object[] {java.lang.Integer.toString(count), com.ms.vjsharp.lang.StringImpl.trim(this._tfCriteria.getText())
   };
               // With the default pattern, a count of 12 for the text "pump" shows "12 object(s)
               // found matching pump."; the text is read again from the field at this point.
               this._lblCount.setTitle(java.text.MessageFormat.format(this._lblCount.getNLS("ResOK", "{0} object(s) found matching {1}."), args));
            }
         }
      }

      public System.String getPersistable()
      {
         // Exposed as a string property, "true" or "false".
         return _isPersistable ? "true" : "false";
      }
      
      public void setPersistable(System.String isPersistable)
      {
         // Java Boolean.valueOf is true only for "true" in any letter case; null or any other text
         // makes the widget non-persistable.
         this._isPersistable = java.lang.Boolean.valueOf(isPersistable).booleanValue();
      }
      
      public System.String getTypeFilter()
      {
         return this._typeFilter;
      }
      
      public void setTypeFilter(System.String typeFilter)
      {
         this._typeFilter = typeFilter;
      }
      
      public System.String getCountVisible()
      {
         return _isCountVisible ? "true" : "false";
      }
      
      public void setCountVisible(System.String isCountVisible)
      {
         // Same parsing as setPersistable: anything but a case-insensitive "true" hides the Count
         // button.
         this._isCountVisible = java.lang.Boolean.valueOf(isCountVisible).booleanValue();
      }
   }
}
