/*
 * Renders a business-object form as a dialog with a role combo box and a hidden project combo box,
 * and answers the Environment and Project attributes from the current selections.
 * getRepresentation instantiates the dialog and then calls lookupTextFields, which walks the
 * widget tree and stores the combos and labels in fields; after that the role combo is filled from
 * the web service engine. getEnvironment and getProject read those fields, so both return null
 * until the dialog has been built. newInstance creates further forms that share this form's
 * description, context and father.
 */
using System;
using com.ms.vjsharp.lang;
using com.quavanex.BOInterfaces.BODataInterfaces;
using com.quavanex.BOInterfaces.BODataInterfaces.context;
using com.quavanex.BOInterfaces.BODataInterfaces.type;
using com.quavanex.BOInterfaces.exception;
using com.quavanex.catjwsinfra.catjurlni;
using com.quavanex.defaultkit.BOEngineImpl;
using com.quavanex.defaultkit.BOEngineImpl.method;
using com.quavanex.defaultkit.BOEngineImpl.type;
using com.quavanex.pprbregistry;
using java.lang;
using java.util;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsymonitor;
using com.quavanex.catjsystem.catcharstream;
using com.quavanex.PPRNBregistry.services.register;
using com.quavanex.PPRNBregistry.controler;
using com.quavanex.PPRNPEWS.wscontroler;
using GC = com.quavanex.catjdialog.GC;
namespace com.quavanex.PPRNPEWS.process.form
{	
	public class EnvironmentForm : DefaultBOForm, BORenderer
	{
		private static CATIMonitor _trace = CATMonitorManager.getMonitor("com.quavanex.PPRNPEWS.form.EnvironmentForm");
		
		/// <summary>
		/// These four fields are set by lookupTextFields from widgets found by name, and stay null
		/// until getRepresentation has run. A later rendering overwrites only the fields whose
		/// widgets it finds again.
		/// </summary>
		private CATLabel _label_welcome;
		private CATComboBox _comboRole;
		private CATLabel _labelProject;
		private CATComboBox _comboProject;
		
		public EnvironmentForm(BOuid b_uid, System.String b_name):base(b_uid, b_name)
		{
		}
		
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;com/quavanex/BOInterfaces/exception/BOException;")]
		public override BOObject newInstance(BOUserExeContext ctx, BOuid uid, System.String name)
		{
			// A null uid gets a fresh DefaultBOuid, so the new form always has an identifier.
			EnvironmentForm form = null;
			if (uid != null)
				form = new EnvironmentForm(uid, name);
			else 
				form = new EnvironmentForm(new DefaultBOuid(), name);
			try
			{
				form.setDescription(getDescription());
				// With a caller context, the new form takes its context, father and instance
				// number from it; ctx must then be a DefaultBOUserExeContext, or the cast throws.
				// Without one, it falls back to this form's _context and gets no instance number.
				if (ctx != null)
				{
					form.setContext(ctx);
					form.setFather(ctx, getFather(ctx));
					form.instanciate = ((DefaultBOUserExeContext) ctx).getNewInstanceNumber(getBOuid(), getFather(ctx));
				}
				else
				{
					form.setContext(_context);
					form.setFather(_context, getFather(_context));
				}
			}
			catch (BOException e)
			{
				// A BOException from any setter is printed and turns into a null result, so
				// callers must test for null rather than catch.
				e.printStackTrace();
				return null;
			}
			return form;
		}
		public System.String getEnvironment()
		{
            if (_comboRole != null)
                return _comboRole.getSelection();
            else
                return null;
		}
		public System.String getProject()
		{
            // The project combo counts only while it is visible. getRepresentation hides it, so
            // after rendering this returns null unless something shows the combo again.
            if (_comboProject != null && _comboProject.getVisibility())
                return _comboProject.getSelection();
            else
                return null;
		}
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;com/quavanex/BOInterfaces/exception/BOException;")]
		public override System.Object getAttributeValue(BOuid uuid)
		{
			if (_trace.isTracing(CATIMonitor.TextTracing)) _trace.traceText("getAttributeValue[EnvironmentForm]=" + (uuid != null ? uuid.getAsString() : null));
			if (uuid == null || uuid.getAsString() == null) return null;

			// The two tag names are matched exactly and case-sensitively. Every other id, such as
			// the Adapter id read by getRepresentation, goes to the base lookup.
			if (uuid.getAsString().Equals("Environment"))
				return getEnvironment();										// Specialize result for tag attributes
			else if (uuid.getAsString().Equals("Project"))
				return getProject();

			return base.getAttributeValue(uuid);


		}

		public int getType()
		{
			return 3;
		}
		public System.String getRepresentation(){
		      return "";
		}	  
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public bool isExtendedRendererClass()
		{
			return true;
		}
		public override BORenderer getRenderer()
		{
			return this;
		}
		public override bool isRepTypeSupported(System.String type)
		{
			return "JDIALOG_DESCRIPTION".Equals((System.Object) type);
		}

		/// <summary>
		/// Builds the PPREnvironmentForm dialog in the frame (given alone or in a Hashtable under CATFrame) and fills the
		/// role combo with the ids of the environments the engine lists for the form's Adapter attribute. The service
		/// lists no projects, so the project combo and its label are hidden.
		/// </summary>
		public override System.Object getRepresentation(System.String type, System.Object frame)
		{
			// The frame arrives either bare or inside a Hashtable under the key CATFrame. A
			// Hashtable without that key leaves cat_frame null.
			CATFrame cat_frame = (CATFrame) (frame is Hashtable ? ((Hashtable) frame).get("CATFrame") : frame);
			if ("JDIALOG_DESCRIPTION".Equals(type))
			{
				CATDialog dialog = cat_frame.instanciate("PPREnvironmentForm", "PPREnvironmentForm");
				cat_frame.setConstraints(dialog, new GC(0, 0, 1, 1, GC.TOP, GC.NOFILL));
				// This call must come before the combos are used, since it is what assigns them.
				// If the dialog lacks a widget named ComboRole, LabelProject or ComboProject, the
				// calls below fail on a null field.
				lookupTextFields(dialog);
				PPRWServiceEngine engine = (PPRWServiceEngine) PPREngineControler.getPPRWSEngine();
				_comboRole.setItems(engine.getEnvironmentList(cat_frame.getSession(), (System.String) getAttributeValue(new DefaultBOuid("Adapter"))).getIds());
				_labelProject.setVisibility(false);
				_comboProject.setVisibility(false);
			}
			return cat_frame;
		}

		private void  lookupTextFields(CATDialog iDialog)
		{
			// Depth-first walk: combo boxes and labels are matched by exact name and not searched
			// further. Every other child is searched recursively, so widgets nested in containers
			// are found too.
			Enumeration children = iDialog.getChildren();
			if (children != null)
			while (children.hasMoreElements())
			{
				CATDialog child = (CATDialog) children.nextElement();
				if (child is CATComboBox)
				{
					if (child.getName().Equals("ComboRole"))
						_comboRole = (CATComboBox) child;
					else if (child.getName().Equals("ComboProject"))
						_comboProject = (CATComboBox) child;
				}
				else if (child is CATLabel)
				{
					if (child.getName().Equals("LabelWelcome"))
						_label_welcome = (CATLabel) child;
					else if (child.getName().Equals("LabelProject"))
						_labelProject = (CATLabel) child;
				}
				else
					lookupTextFields(child);
			}
		}
		[com.ms.vjsharp.cor.JavaFlags(4227076)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public System.Object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}
}
