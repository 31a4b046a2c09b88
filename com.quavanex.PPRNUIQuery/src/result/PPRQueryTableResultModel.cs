/*
 * Adds a contextual menu to the paged query-result table model. The constructor builds one action
 * menu bound to the table. Each getContextualMenu call loads that menu with the table's current
 * selection, converted to UIDs, and returns it. The class also builds the table-preferences key
 * from the adapter, environment and type name, and holds helpers that turn cell values into dates
 * or strings. getContextualMenu relies on _menu, so it must be called only between construction
 * and clearModel, which nulls it.
 */
using System;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsymonitor;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBbase.query;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.action.model;
using com.quavanex.PPRNUIQuery.criteria;
using com.ms.vjsharp.cor;
namespace com.quavanex.PPRNUIQuery.result
{
	[JavaInterfaces("1;com/quavanex/catjdialog/CATKeyTableModelCtxMenuEx;")]
	public class PPRQueryTableResultModel : PPRQueryTableResultWSModel, CATKeyTableModelCtxMenuEx
	{
		private static CATIMonitor _trace = CATJSyMonitorServices.getCATIMonitor("PPRQueryTableResultModel");

		/// <summary>
		/// One menu instance, created in the constructor and reused by every getContextualMenu
		/// call; clearModel drops it.
		/// </summary>
		private ActionMenuModel _menu;

		public PPRQueryTableResultModel(CATTable table, String adapterID, PPRCriteria criteria)
			: base(table, adapterID, criteria)
		{

			_menu = null;

			// getTable() returns the table handed to the base constructor, so the menu acts on the
			// same table whose selection it later receives.
			_menu = new ActionMenuModel(this.getTable());
		}

		/// <summary>
		/// Fixes a leak problem
		/// </summary>
		/// <seealso cref= CATTableModel#RemoveModel() </seealso>
		public void clearModel()
		{
			// The base clearModel has an empty body, so the only cleanup here is dropping this
			// model's reference to the menu.
			base.clearModel();
			_menu = null;
		}

		/// <summary>
		/// @see com.quavanex.catjdialog.CATKeyTableModelCtxMenuEx#getContextualMenu(String, int)
		/// </summary>
		public override CATMenuModel getContextualMenu(String iKey, int iCol)
		{
			/// XL0244606
			/// 
			/// Context: 
			/// all setObjectUID (called only when component is snapshotted)
			/// 
			/// State:
			/// Bug
			/// 
			/// Problem encountered:
			/// Zero length table of PortalUID is being created
			/// Null is ignored - meaning no action executed.
			/// 
			/// Solution:
			/// If there is no seleted object then perform setObjectUID with an empty object table
			/// 
			String[] selectedKeys = this.getTable().getSelectedKeys();
			PortalUID[] selectedUids = null;
			// A null selection and an empty selection are treated alike.
			if ((selectedKeys == null) || (selectedKeys.Length == 0))
			{
				_menu.setObjectUID(this.getTable().getSession(), new PortalUID[0]);
			}
			else
			{
				// Each key maps to the UID at the same index, e.g. keys {"a","b"} give UIDs[0]
				// from "a" and UIDs[1] from "b".
				selectedUids = new PortalUID[selectedKeys.Length];
				for (int i = 0; i < selectedKeys.Length; i++)
					selectedUids[i] = PortalUIDServices.convertToUID(selectedKeys[i]);

				_menu.setObjectUID(this.getTable().getSession(), selectedUids);
			}

			// The same menu object is returned on every call, now carrying the selection just set.
			return _menu;
		}

		/// <summary>
		/// Dates pass through unchanged. Strings are parsed with the pattern
		/// year-month-day-hour.minute.second and logged as deprecated input. Unparseable strings
		/// and any other type, including null, give null.
		/// </summary>
		private java.util.Date getDateValue(Object value)
		{
			if (value is java.util.Date)
				return (java.util.Date)value;

			else if (value is String)
			{
				System.Console.Error.WriteLine("PPRQueryTableResultModel.getDateValue - Use java.util.Date !");
				try
				{
					java.text.SimpleDateFormat format = new java.text.SimpleDateFormat("yyyy-MM-dd-HH.mm.ss");
					return format.parse((String)value);
				}
				catch (java.text.ParseException e)
				{
					System.Console.Error.WriteLine("ParseException PPRQueryTableResultModel.getDateValue(" + value + ")");
					_trace.traceException("PPRQueryTableResultModel.getDateValue", e);
				}
			}

			return null;
		}

		/// <summary>
		/// Strings pass through as they are, other non-null values go through ToString(), and null
		/// stays null.
		/// </summary>
		private String getStringValue(Object value)
		{
			if (value is String)
				return (String)value;

			if (value != null)
				return value.ToString();

			return null;
		}

		public override String getTablePrefsRepository(CATTable iTable)
		{
			// Concatenates a fixed prefix with the adapter, environment and type name, e.g.
			// adapter "A", environment "E" and type "T" give "PPRQueryResultAET". Tables with the
			// same three values therefore share preferences, and iTable plays no part in the key.
			return new java.lang.StringBuffer().append("PPRQueryResult").append(this.getAdapter()).append(this.getEnvironment()).append(this.getTypeName()).ToString();
		}

		[InnerAttribute]
		[JavaFlags(33)]
		[JavaInterfaces("1;com/quavanex/catjdialog/CATMenuModel;")]
		public class InternalToolbarMenuModel : CATMenuModel
		{
			private PPRQueryTableResultModel _owner;

			/// <summary>
			/// The command ID serves as both the NLS key and the fallback label.
			/// </summary>
			public virtual String getItemLabel(String iCommandID, Object iContext)
			{
				return _owner.getTable().getNLS(iCommandID, iCommandID);
			}

			/// <summary>
			/// Always offers the single item "Edit", whatever command or context is passed.
			/// </summary>
			public virtual java.util.Enumeration getItems(String iCommandID, Object iContext)
			{
				java.util.Vector items = new java.util.Vector();
				items.addElement("Edit");
				return items.elements();
			}

			public virtual String getItemIcon(String iCommandID, Object iContext)
			{
				return null;
			}

			public virtual bool isCheckBox(String iCommandID, Object iContext)
			{
				return false;
			}

			public virtual bool isChecked(String iCommandID, Object iContext)
			{
				return false;
			}

			public virtual bool isSubMenu(String iCommandID, Object iContext)
			{
				return false;
			}

			public InternalToolbarMenuModel(PPRQueryTableResultModel owner)
				: base()
			{
				// The owner is kept so labels can be looked up through its table.
				_owner = owner;
			}
		}

	}
}
