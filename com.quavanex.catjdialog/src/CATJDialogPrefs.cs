using System;
namespace com.quavanex.catjdialog
{
	using CATSetting = com.quavanex.catjsystem.CATSetting;
	using CATMsgCatalog = com.quavanex.catjsystem.CATMsgCatalog;
	using CATSession = com.quavanex.catjsystem.CATSession;
	using com.quavanex.catjsystem.catjsysetting;
	
	using java.util;

	/// <summary>
    /// Static utility class that gives accessors and modifiers to user settings
    /// that are defined through CAA Settings.
    /// </summary>
	public class CATJDialogPrefs
	{
		
		/* JDialog CATSetting repository */
		private static System.String JDialogPrefsRepository = "Tools.Options.JDialog";
		
		// //////////////////////////////
		// ASK BOX
		// //////////////////////////////

		public const int REPLY_UNK = 0;
		public const int REPLY_NO = 1;
		public const int REPLY_YES = 2;
		
		// //////////////////////////////
		// TOOLBAR PREFS
		// //////////////////////////////
		
		public const bool TOOLBAR_POLICY_ON = true;
		
		/// <summary>
		/// Policies run from 0 to NB_TOOLBAR_POLICIES - 1. The value also forms the
		/// 'ToolbarPolicy.&lt;n&gt;.Title' NLS key.
		/// </summary>
		public const int TOOLBAR_ICON_ONLY = 0;
		public const int TOOLBAR_TEXT_ONLY = 1;
		public const int TOOLBAR_ICON_TEXTRIGHT = 2;
		public const int TOOLBAR_ICON_TEXTBOTTOM = 3;
		public const int NB_TOOLBAR_POLICIES = 4;
		
		/// <summary>
		/// These defaults apply when nothing is stored or the setting cannot be read: icons only
		/// for toolbars, and icon with text below for table toolbars.
		/// </summary>
		private static int _defaultToolbarPolicy = TOOLBAR_ICON_ONLY;
		private static int _defaultTableToolbarPolicy = TOOLBAR_ICON_TEXTBOTTOM;
		
		// //////////////////////////////
		// TABLE PREFS
		// //////////////////////////////
		
		public const int TRUNCATE_CELL_POPUP_POLICY = 0;
		/// <summary>
		/// Truncate policies run from 0 to NB_TRUNCATE_POLICIES - 1. The value also forms the
		/// 'TruncPolicy.&lt;n&gt;.Title' NLS key.
		/// </summary>
		public const int TRUNCATE_ROW_POPUP_POLICY = 1;
		public const int WRAP_POLICY = 2;
		public const int NB_TRUNCATE_POLICIES = 3;
		
		/// <summary>
		/// This is the lower bound for a stored table height; getMinimumHeight and setMinimumHeight
		/// both raise smaller values to 3.
		/// </summary>
		private const int TABLE_MIN_ROWS = 3;
		
		
		/// <summary>
		/// Tables default to WRAP_POLICY when nothing is stored.
		/// </summary>
		private static int _defaultTableTruncPolicy = WRAP_POLICY;
		
		// //////////////////////////////
		// STATIC METHODS
		// //////////////////////////////

		
		/// <summary>Forces the modified settings to be saved.
		/// </summary>
		/// <param name="iSetting">the current user settings.
		/// </param>
		/// <returns> true if the settings are saved, false otherwise.
		///</returns>
		public static bool save(CATSetting iSetting)
		{
			// A null setting and a failed repository save both give false; the exception is not
			// passed on.
			if (iSetting == null)
				return false;
			
			try
			{
				iSetting.saveRepo(JDialogPrefsRepository);
			}
			catch (com.quavanex.catjsystem.catjsysetting.CATSettingException se)
			{
				return false;
			}
			
			return true;
		}
		
		// //////////////////////////////
		// INTERNALS
		// //////////////////////////////
		
		/// <summary>Returns an int property from the JDialog repository.
		/// </summary>
		private static int getInt(CATSetting iSetting, System.String iPath, int iDflt)
		{
			// Any read problem, including a null setting, yields the caller's default, so callers
			// never see CATSettingException.
			if (iSetting == null)
				return iDflt;
			
			try
			{
				return iSetting.getInt(JDialogPrefsRepository, iPath, iDflt);
			}
			catch (com.quavanex.catjsystem.catjsysetting.CATSettingException se)
			{
				return iDflt;
			}
		}
		/// <summary>Sets an int property from the JDialog repository.
		/// </summary>
		private static bool setInt(CATSetting iSetting, System.String iPath, int iVal)
		{
			// Returns false rather than throwing when the setting is null or the write fails.
			if (iSetting == null)
				return false;
			
			try
			{
				iSetting.setInt(JDialogPrefsRepository, iPath, iVal, 0);
			}
			catch (com.quavanex.catjsystem.catjsysetting.CATSettingException se)
			{
				return false;
			}
			
			return true;
		}
		// //////////////////////////////
		// MODIFIER/ACCESSORS
		// //////////////////////////////
		
		// ASK BOX
		
		/// <summary>Returns the default reply for a repository.
		/// </summary>
		/// <param name="iSetting">the current user settings.
		/// </param>
		/// <param name="iRepository">the repository nam.
		/// </param>
		/// <returns>the stored reply, or REPLY_UNK.
		///</returns>
		public static int getDefaultReply(CATSetting iSetting, System.String iRepository)
		{
			if (iRepository != null && iSetting != null)
			{
				try
				{
					return iSetting.getInt(JDialogPrefsRepository, "AskBox." + iRepository + ".Relpy", REPLY_UNK);
				}
				catch (com.quavanex.catjsystem.catjsysetting.CATSettingException se)
				{
				}
			}
			return REPLY_UNK;
		}

		/// <summary>Sets the default reply for a repository.
		/// </summary>
		public static bool setDefaultReply(CATSetting iSetting, System.String iRepository, int iReply)
		{
			return iRepository != null && setInt(iSetting, "AskBox." + iRepository + ".Relpy", iReply);
		}
		
		
		// TOOLBAR PREFERENCES
		
		/// <summary>Returns the toolbar display policy
		/// (cf. ICON_TEXTBOTTOM...).
		/// </summary>
		/// <param name="iSetting">the current user settings.
		/// </param>
		/// <returns>the a toolbar display policy.
		///</returns>
		public static int getToolbarDisplayPolicy(CATSetting iSetting)
		{
			return getInt(iSetting, "Toolbar.Policy", _defaultToolbarPolicy);
		}
		
		/// <summary>Sets the toolbar display policy
		/// (cf. ICON_TEXTBOTTOM...).
		/// </summary>
		/// <param name="iSetting">the current user settings.
		/// </param>
		/// <param name="iPolicy">a toolbar display policy.
		/// </param>
		/// <returns>true if the policy was set correctly.
		///</returns>
		public static bool setToolbarDisplayPolicy(CATSetting iSetting, int iPolicy)
		{
			// The policy is stored as given; it is not checked against NB_TOOLBAR_POLICIES.
			return setInt(iSetting, "Toolbar.Policy", iPolicy);
		}
		
		
		/// <summary>Returns the toolbar display policy for tables.
		/// (cf. ICON_TEXTBOTTOM...).
		/// </summary>
		/// <param name="iSetting">the current user settings.
		/// </param>
		/// <returns>the a toolbar display policy.
		///</returns>
		public static int getTableToolbarDisplayPolicy(CATSetting iSetting)
		{
			return getInt(iSetting, "TableToolbar.Policy", _defaultTableToolbarPolicy);
		}
		
		/// <summary>Sets the toolbar display policy for tables
		/// (cf. ICON_TEXTBOTTOM...).
		/// </summary>
		/// <param name="iSetting">the current user settings.
		/// </param>
		/// <param name="iPolicy">a toolbar display policy.
		/// </param>
		/// <returns>true if the policy was set correctly.
		///</returns>
		public static bool setTableToolbarDisplayPolicy(CATSetting iSetting, int iPolicy)
		{
			return setInt(iSetting, "TableToolbar.Policy", iPolicy);
		}
		
		/// <summary>Returns the NLS name of a toolbar policy.
		/// </summary>
		/// <param name="iPolicy">a toolbar display policy.
		/// </param>
		/// <returns>the toolbar policy NLS name.
		///</returns>
		public static System.String getToolbarPolicyNls(int iPolicy, CATSession iSession)
		{
			// iSession must not be null. Example: policy 2 looks up 'ToolbarPolicy.2.Title' in the
			// 'JDialogPrefs' catalog.
			return iSession.getMessageCatalog().get("JDialogPrefs", "ToolbarPolicy." + iPolicy + ".Title");
		}
		
		
		// TABLE PREFERENCES
		
		/// <summary>Returns the default cell truncate policy.
		/// </summary>
		/// <param name="iSetting">the current user settings.
		/// </param>
		/// <returns>the default cell truncate policy
		///</returns>
		public static int getCellTruncatePolicy(CATSetting iSetting)
		{
			return getInt(iSetting, "Table.TruncPolicy", _defaultTableTruncPolicy);
		}
		
		/// <summary>Sets the default cell truncate policy.
		/// </summary>
		/// <param name="iSetting">the current user settings.
		/// </param>
		/// <param name="iPolicy">the policy to set
		/// </param>
		/// <returns>true if the policy was set correctly.
		///</returns>
		public static bool setCellTruncatePolicy(CATSetting iSetting, int iPolicy)
		{
			// The policy is stored as given, with no check against NB_TRUNCATE_POLICIES.
			return setInt(iSetting, "Table.TruncPolicy", iPolicy);
		}
		
		/// <summary>Returns the NLS name of a truncate policy.
		/// </summary>
		/// <param name="iPolicy">a cell truncate policy.
		/// </param>
		/// <returns>the truncate policy NLS name.
		///</returns>
		public static System.String getCellTruncatePolicyNls(int iPolicy, CATSession iSession)
		{
			return iSession.getMessageCatalog().get("JDialogPrefs", "TruncPolicy." + iPolicy + ".Title");
		}
		
		
		/// <summary>Resets to default value the preferences of a CATTable.
		/// </summary>
		/// <param name="iSetting">the current user settings.
		/// </param>
		/// <param name="iTable">the CATTable to consider.
		/// </param>
		/// <param name="iModel">the model of the table.
		/// </param>
		/// <returns>true when the reset operation succussed.
		///</returns>
		public static bool resetTablePrefs(CATSetting iSetting, CATTable iTable, CATKeyTableModel iModel)
		{
			// Tables without a repository prefix can never have stored preferences, since every
			// setter refuses them, so there is nothing to reset.
			System.String repo = getRepoPrefix(iTable, iModel);
			if (repo == null || iSetting == null)
				return false;
			
			try
			{
				CATSetting.CATAttribute[] attrs = iSetting.getAttributes(JDialogPrefsRepository);
				// No attributes in the repository means there is nothing to reset, which counts as
				// success.
				if (attrs == null)
					return true;
				
				for (int i = 0; i < attrs.Length; i++)
				{
					// The trailing dot limits matching to this table: prefix 'A' removes
					// 'Table.A.W.0' but not 'Table.AB.W.0'. This covers column order, visibility,
					// widths and height. Nothing here calls save.
					if (attrs[i]._name.StartsWith("Table." + repo + "."))
						iSetting.delete(JDialogPrefsRepository, attrs[i]._name, attrs[i]._type);
				}
			}
			catch (com.quavanex.catjsystem.catjsysetting.CATSettingException ignored)
			{
				return false;
			}
			
			return true;
		}
		
		
		
		/// <summary>Gets the "repository" prefix for a couple iTable/iModel to retrieve
		/// preferences in CATSettings.
		/// </summary>
        private static System.String getRepoPrefix(CATTable iTable, CATKeyTableModel iModel)
        {
            // iModel must not be null. A null prefix marks the table as not customizable.
            return iModel.getTablePrefsRepository(iTable);
		}
		
		/// <summary>Returns the columns order, including non-displayed columns. This array always
		/// contains all columns as returned by the model.
		/// <p/>This is the 'setting' method.
		/// @see getDisplayedColsOrder(CATSetting, CATTable, CATKeyTableModel)
		/// </summary>
		/// <param name="iSetting">the current user settings.
		/// </param>
		/// <param name="iModel">the CATTable model.
		/// </param>
		/// <returns>an array of column indexes. The returned indexes value are lesser than the
		/// 'columnCount' of the model.
		///</returns>
		public static int[] getAllColsOrder(CATSetting iSetting, CATTable iTable, CATKeyTableModel iModel)
		{
			int colCount = iModel.getColumnCount();
            int[] cellsOrder = new int[colCount];

			System.String repoPrefix = getRepoPrefix(iTable, iModel);
			if (repoPrefix != null && iSetting != null)
			{
				try
				{
					// The order is stored as comma-separated model indexes, for example '2,0,1'.
					System.String val = iSetting.getString(JDialogPrefsRepository, "Table." + repoPrefix + ".CellsOrder", null);
					if (val != null)
					{
						StringTokenizer toks = new StringTokenizer(val, ",");
						int counter = 0;
						bool[] used = new bool[colCount];
						while (toks.hasMoreTokens())
						{
							System.String s = toks.nextToken();
							// Indexes at or past the model's column count are dropped, so a model
							// that lost columns still reads its old order. Example: a stored '1,0'
							// with 3 columns gives 1, 0, 2.
							int col = java.lang.Integer.parseInt(s);
							
							// don't add if col not in the model or already placed
							if (col < colCount && !used[col])
							{
								used[col] = true;
								cellsOrder[counter++] = col;
							}
						}
						// fill with the remaining columns in model order (a stored '2' with 3 columns gives 2, 0, 1)
						for (int i = 0; i < colCount; i++)
							if (!used[i])
								cellsOrder[counter++] = i;
						
						return cellsOrder;
					}
				}
				catch (com.quavanex.catjsystem.catjsysetting.CATSettingException se)
				{
				}
			}
			
			// default order
			for (int i = 0; i < colCount; i++)
				cellsOrder[i] = i;
			
			return cellsOrder;
		}
		
		/// <summary>Shift map of columns (either displayed or not) by one so that column sustains reordination of columns.
		/// </summary>
		public static bool shiftCol(CATSetting iSetting, CATTable iTable, CATKeyTableModel iModel, int iDisplayedColumnIndex, bool iLeft)
		{
			if (iSetting == null)
				return false;
			
			System.String repoPrefix = getRepoPrefix(iTable, iModel);
			if (repoPrefix != null)
			{
				int[] allColsOrder = getAllColsOrder(iSetting, iTable, iModel);
				// iDisplayedColumnIndex indexes the full order array, which includes hidden
				// columns. It must be at least 1 when moving left and below the last index when
				// moving right.
				int colModelIdx = allColsOrder[iDisplayedColumnIndex];
				if (iLeft)
				{
					allColsOrder[iDisplayedColumnIndex] = allColsOrder[iDisplayedColumnIndex - 1];
					allColsOrder[iDisplayedColumnIndex - 1] = colModelIdx;
				}
				else
				{
					allColsOrder[iDisplayedColumnIndex] = allColsOrder[iDisplayedColumnIndex + 1];
					allColsOrder[iDisplayedColumnIndex + 1] = colModelIdx;
				}
				
				// The whole order is rewritten: order 0,1,2 with index 1 moved left is stored as
				// '1,0,2'.
				System.Text.StringBuilder buf = new System.Text.StringBuilder();
				for (int i = 0; i < allColsOrder.Length; i++)
				{
					if (i > 0)
						buf.Append(",");
					buf.Append(System.Convert.ToString(allColsOrder[i]));
				}
				
				try
				{
					// Only CATSettingException is caught; the method then returns false.
					iSetting.setString(JDialogPrefsRepository, "Table." + repoPrefix + ".CellsOrder", buf.ToString(), 0);
					return true;
				}
				catch (com.quavanex.catjsystem.catjsysetting.CATSettingException se)
				{
				}
			}
			return false;
		}
		
		/// <summary>Returns true if the column is displayed. True is the default and non user-modified
		/// value.<p/>This is the 'setting' method.
		/// </summary>
		public static bool isDisplayedCol(CATSetting iSetting, CATTable iTable, CATKeyTableModel iModel, int iColumn)
		{
			System.String repoPrefix = getRepoPrefix(iTable, iModel);
			if (repoPrefix != null && iSetting != null)
			{
				try
				{
					// The key uses the model column index. A column with no stored entry counts as
					// displayed.
					return iSetting.getBoolean(JDialogPrefsRepository, "Table." + repoPrefix + ".D." + System.Convert.ToString(iColumn), true);
				}
				catch (com.quavanex.catjsystem.catjsysetting.CATSettingException se)
				{
				}
			}
			return true;
		}
		/// <summary>Sets the column as displayed or not.<p/>This is the 'setting' method.
		/// </summary>
		public static bool setDisplayedCol(CATSetting iSetting, CATTable iTable, CATKeyTableModel iModel, int iColumn, bool iDisplayed)
		{
			if (iSetting == null)
				return false;
			
			System.String repoPrefix = getRepoPrefix(iTable, iModel);
			if (repoPrefix != null)
			{
				try
				{
					iSetting.setBoolean(JDialogPrefsRepository, "Table." + repoPrefix + ".D." + System.Convert.ToString(iColumn), iDisplayed, 0);
					return true;
				}
				catch (com.quavanex.catjsystem.catjsysetting.CATSettingException se)
				{
				}
			}
			return false;
		}
		
		/// <summary>Returns the ordered list of displayed columns.<p/>This is the 'setting' method.
		/// <p/>Example:
		/// Model has 3 columns: 0, 1, 2
		/// User defines the order: 1, 2, 0
		/// User hides col 2
		/// method getDisplayedColsOrder will return: 1, 0
		/// Note that the returned array size is 2
		/// @see getAllColsOrder(CATSetting, CATTable, CATKeyTableModel)
		/// </summary>
		/// <param name="iModel">the CATTable model.
		/// </param>
		/// <returns>the displayed columns order (index of columns as defined by the model).
		///</returns>
		public static int[] getDisplayedColsOrder(CATSetting iSetting, CATTable iTable, CATKeyTableModel iModel)
		{
			// The result keeps the user's column order and only drops hidden columns.
			int[] cellsOrder = getAllColsOrder(iSetting, iTable, iModel);
			
			// build list of non-hidden cols
			int[] displayedCols = new int[cellsOrder.Length];
			int counter = 0;
			for (int i = 0; i < cellsOrder.Length; i++)
			{
				// Visibility is checked by model index, with one settings read per column.
				if (isDisplayedCol(iSetting, iTable, iModel, cellsOrder[i]))
					displayedCols[counter++] = cellsOrder[i];
			}
			// optimize memory space and returns right sized array
			if (counter == cellsOrder.Length) // no white space
				return displayedCols;
			else
			{
				// white spaces, cannot return "displayedCols" since its size is the number of columnss
                int[] resizedCols = new int[counter];
				// Only reached when some column is hidden; otherwise the working array itself is
				// returned.
				java.lang.System.arraycopy(displayedCols, 0, resizedCols, 0, counter);
				return resizedCols;
			}
		}
		
		/// <summary>Returns the width of a column. This value overrides the one defined by the model.
		/// <p/>This is the 'setting' method.
		/// </summary>
		public static int getColWidth(CATSetting iSetting, CATTable iTable, CATKeyTableModel iModel, int iColumn)
		{
			System.String repoPrefix = getRepoPrefix(iTable, iModel);
			if (repoPrefix != null && iSetting != null)
			{
				try
				{
					// Int32.MinValue marks "not stored", and the model width is used then, so a
					// width of exactly Int32.MinValue cannot be kept.
					int w = iSetting.getInt(JDialogPrefsRepository, "Table." + repoPrefix + ".W." + System.Convert.ToString(iColumn), System.Int32.MinValue);
					if (w != System.Int32.MinValue)
						return w;
				}
				catch (com.quavanex.catjsystem.catjsysetting.CATSettingException se)
				{
				}
			}
			return iModel.getColumnWidth(iColumn);
		}
		/// <summary>Sets the width of a column.<p/>This is the 'setting' method.
		/// </summary>
		public static bool setColWidth(CATSetting iSetting, CATTable iTable, CATKeyTableModel iModel, int iColumn, int iWidth)
		{
			if (iSetting == null)
				return false;
			
			System.String repoPrefix = getRepoPrefix(iTable, iModel);
			if (repoPrefix != null)
			{
				try
				{
					iSetting.setInt(JDialogPrefsRepository, "Table." + repoPrefix + ".W." + System.Convert.ToString(iColumn), iWidth, 0);
					return true;
				}
				catch (com.quavanex.catjsystem.catjsysetting.CATSettingException se)
				{
				}
			}
			return false;
		}

		
		/// <summary>Returns the height of a table. This value overrides the one defined by the model.
		/// <p/>This is the 'setting' method.
		/// </summary>
		public static int getMinimumHeight(com.quavanex.catjsystem.CATSetting iSetting, CATTable iTable, CATKeyTableModel iModel)
		{
			System.String repoPrefix = getRepoPrefix(iTable, iModel);
			if (repoPrefix != null && iSetting != null)
			{
				try
				{
					int height = iSetting.getInt(JDialogPrefsRepository, "Table." + repoPrefix + ".H", System.Int32.MinValue);
					if (height != System.Int32.MinValue)
					{
						// Stored heights below 3 read back as 3. An unset height falls through to
						// the table's own height, which is not raised.
						if (height < TABLE_MIN_ROWS)
							return TABLE_MIN_ROWS;
						else
							return height;
					}
				}
				catch (com.quavanex.catjsystem.catjsysetting.CATSettingException se)
				{
				}
			}
			return iTable.getHeight();
		}
		/// <summary>Sets the minimum height of a table.<p/>This is the 'setting' method.
		/// </summary>
		public static bool setMinimumHeight(com.quavanex.catjsystem.CATSetting iSetting, CATTable iTable, CATKeyTableModel iModel, int iHeight)
		{
			if (iSetting == null)
				return false;
			// The height is clamped before storing: a requested height of 1 is saved as 3.
			if (iHeight < TABLE_MIN_ROWS)
				iHeight = TABLE_MIN_ROWS;
			
			System.String repoPrefix = getRepoPrefix(iTable, iModel);
			if (repoPrefix != null)
			{
				try
				{
					iSetting.setInt(JDialogPrefsRepository, "Table." + repoPrefix + ".H", iHeight, 0);
					return true;
				}
				catch (com.quavanex.catjsystem.catjsysetting.CATSettingException se)
				{
				}
			}
			return false;
		}

		
		/// <summary>Not published method wrapper.
		/// </summary>
		public static bool isCustomizable(CATTable iTable, CATKeyTableModel iModel)
		{
			// A table is customizable exactly when the model supplies a preferences repository
			// prefix.
			return (getRepoPrefix(iTable, iModel) != null?true:false);
		}
		/// <summary>Not published method wrapper.
		/// </summary>
		public static bool isExportable(CATTable iTable, CATKeyTableModel iModel)
		{
			return iModel.isListExportable();
		}
	}
}
