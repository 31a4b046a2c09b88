using System;

using com.quavanex.BOInterfaces.BODataInterfaces;
using com.quavanex.BOInterfaces.BODataInterfaces.type;
using com.quavanex.BOInterfaces.BODataInterfaces.context;
using com.quavanex.BOInterfaces.exception;

using com.quavanex.catjdialog;
using GC = com.quavanex.catjdialog.GC;

using com.quavanex.defaultkit.BOEngineImpl;
using com.quavanex.defaultkit.BOEngineImpl.type;

using com.quavanex.PPRNPEWS.process.form.interfaces;

using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsymonitor;

using com.quavanex.PPRNBregistry.dialog;

using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBbase.exception;

namespace com.quavanex.PPRNPEWS.process.form
{
    /// <summary>
    /// Form whose dialog comes from a description file at render time; next, cancel and previous
    /// are passed to that dialog only when it implements ValidateFormItf, otherwise they return
    /// true.
    /// </summary>
    public class JDialogRendererForm : DefaultBOForm, BORenderer
    {

        public static string COMPONENT_NAME = "com.quavanex.PPRNPEWS.form.JDialogRendererForm";
        private static CATIMonitor _trace = CATMonitorManager.getMonitor(COMPONENT_NAME);
        public string xmlFile;
        public java.util.Hashtable wigdetproperties;
        public CATDialog form;
        public JDialogRendererForm(BOuid b_uid, string b_name) : base(b_uid, b_name)
        {
            xmlFile = null;
            wigdetproperties = null;
            this.form = null;
        }
        public override bool isInterfaceSupported(string package_interface)
        {
            // Before getRepresentation has built the dialog, no interface is reported as
            // supported.
            if (this.form == null)
                return false;
            if (package_interface != null && package_interface.Equals("com.quavanex.BOInterfaces.BODataInterfaces.BOCheckFormItf"))
            {
                // The check interface is claimed only when the built dialog can validate its own
                // buttons.
                return this.form is com.quavanex.PPRNPEWS.process.form.interfaces.ValidateFormItf;
            }
            return false;
        }
        public override bool onNext()
        {
            if (this.form is com.quavanex.PPRNPEWS.process.form.interfaces.ValidateFormItf)
                return ((com.quavanex.PPRNPEWS.process.form.interfaces.ValidateFormItf)this.form).onNextButton();
            return true;
        }
        public override bool onCancel()
        {
            if (this.form is com.quavanex.PPRNPEWS.process.form.interfaces.ValidateFormItf)
                return ((com.quavanex.PPRNPEWS.process.form.interfaces.ValidateFormItf)this.form).onCancelButton();
            return true;
        }
        public override bool onPrevious()
        {
            if (this.form is com.quavanex.PPRNPEWS.process.form.interfaces.ValidateFormItf)
                return ((com.quavanex.PPRNPEWS.process.form.interfaces.ValidateFormItf)this.form).onPreviousButton();
            return true;
        }
        public override BOObject newInstance(BOUserExeContext ctx, BOuid uid, string name)
        {
            // A copy gets a fresh uid when none is given and shares this form's description and
            // father; the xml file, widget properties and dialog are not copied.
            JDialogRendererForm me = null;
            if (uid != null)
                me = new JDialogRendererForm(uid, name);
            else
                me = new JDialogRendererForm(new DefaultBOuid(), name);

            try
            {
                me.setDescription(this.getDescription());
                if (ctx != null)
                {
                    me.setContext(ctx);
                    me.setFather(ctx, this.getFather(ctx));
                    // The instance number is asked of the context for this template's uid and
                    // father, so the cast assumes the context is a DefaultBOUserExeContext.
                    me.instanciate = ((DefaultBOUserExeContext)ctx).getNewInstanceNumber(this.getBOuid(),
                        this.getFather(ctx));
                }
                else
                {
                    me.setContext(_context);
                    me.setFather(_context, this.getFather(_context));
                }
                return me;
            }
            catch (BOException e)
            {
                e.printStackTrace();
            }
            // Reached only when setting description, context or father throws; the caller then
            // gets null.
            return null;
        }
        public override void setAttributeValue(BOUserExeContext ctx, BOuid uuid, object val)
        {
            if (uuid != null && val != null)
            {
                _trace.traceText(">>>JDialogRendererForm<< setAttributeValue uuid=" + uuid.getAsString());
                // The attribute named XMLDlgFile picks the description file; every other attribute
                // is kept by name and later applied to the built dialog.
                if (uuid.getAsString().Equals("XMLDlgFile"))
                    xmlFile = (string)val;
                else
                {
                    if (wigdetproperties == null)
                        wigdetproperties = new java.util.Hashtable();
                    if (val != null)
                        wigdetproperties.put(uuid.getAsString(), val);
                }
            }
        }

        public int getType()
        {
            return 3;
        }
        public string getRepresentation()
        {
            return "";
        }
        public System.Boolean isExtendedRendererClass()
        {
            return true;
        }
        public override BORenderer getRenderer()
        {
            return this;
        }

        public override bool isRepTypeSupported(string type)
        {
            return "JDIALOG_DESCRIPTION".Equals(type);
        }
        /// <summary>
        /// The frame may come alone or inside a Hashtable under the key CATFrame; the Hashtable
        /// form also lets the built dialog be handed back.
        /// </summary>
        public override object getRepresentation(string type, object frame)
        {
            CATFrame cat_frame = null;
            java.util.Hashtable hash = null;
            if (frame is java.util.Hashtable)
            {
                hash = (java.util.Hashtable)frame;
                cat_frame = (CATFrame)hash.get("CATFrame");
            }
            else if (frame is CATFrame)
                cat_frame = (CATFrame)frame;
            if ("JDIALOG_DESCRIPTION".Equals(type))
            {
                // Without a description file no dialog is built and form keeps its previous value.
                if (xmlFile != null)
                {
                    this.form = cat_frame.instanciate(xmlFile, xmlFile);
                    if (wigdetproperties != null)
                    {
                        java.util.Enumeration enu = wigdetproperties.keys();
                        string key;
                        while (enu.hasMoreElements())
                        {
                            key = (string)enu.nextElement();
                            // Widget settings are applied in Hashtable key order, which is not
                            // defined, so two settings on the same widget must not depend on each
                            // other.
                            setProperty(this.form, key, wigdetproperties.get(key));
                        }
                    }


                    // Activation runs after all settings are applied, so the dialog sees its final
                    // values.
                    if (this.form is PPRActivateIF)
                        ((PPRActivateIF)this.form).activate();

                    if (this.form is PPRWidgetDialog && hash != null)
                        hash.put("PPRWidgetDialog", this.form);
                }
                // Placed at cell 0,0 spanning one cell.
                if (form != null)
                    cat_frame.setConstraints(form, new GC(0, 0, 1, 1, 5, 3));
            }
            return cat_frame;
        }


        /// <summary>Internal method for cloning object field by field.
        /// </summary>
        public System.Object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        } //Clone


        /// <summary>Returns a string that represents the current object.
        /// </summary>
        public override System.String ToString()
        {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        } //ToString



    }
}
