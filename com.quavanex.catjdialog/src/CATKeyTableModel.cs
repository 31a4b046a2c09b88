using System;
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog
{
    /// <summary>
    /// Critical base class to describe a unordered table model. Each item of the
    /// tree is manipulated only by a unique key. There is no hierarchy between
    /// items.
    /// 
    /// To implement a working key table, your model needs to redefine three methods :
    /// - getColumnCount to give the number of columns of the table,
    /// - getColumnTitle to give the title of each column,
    /// - getKeyCount to give the number of elements (rows) of the table,
    /// - getKeys to give the list of all the elements (rows) of the table,
    /// - getCell to give the content of an element (row) from its key and a column.
    /// </summary>
    public abstract class CATKeyTableModel : CATCallbackSource, CATRequestListener
    {
        /// <summary>Align to the left a column</summary>
        public const int ALIGN_LEFT     = 0;

        /// <summary>Align to the middle a column</summary>
        public const int ALIGN_CENTER   = 1;

        /// <summary>Align to the right a column</summary>
        public const int ALIGN_RIGHT    = 2;


        /// <summary>One cell of the table contains a String.</summary>
        public const int tSTRING        = 0;

        /// <summary>One cell of the table contains an image via its filename with getImage.</summary>
        public const int tIMAGE         = 1;

        /// <summary>One cell of the table contains an editable check (on/off) button.</summary>
        public const int tCHECK         = 2;

        /// <summary>One cell of the table contains an hyperlink via its URI with getLink.</summary>
        public const int tLINK          = 4;

        /// <summary>One cell of the table contains an editable radio (on/off) button.</summary>
        public const int tRADIO         = 8;

        /// <summary>One cell of the table contains an editable string.</summary>
        public const int tEDITABLE      = 16;

        /// <summary>One cell of the table contains a check (off/undefined/on) button</summary>
        public const int tCHECK3STATE   = 32;

        /// <summary>One cell of the table contains a ActionLink.</summary>
        public const int tACTIONLINK   = 64;

        /// <summary>Describes the undefined state of a tCHECK3STATE cell in its unchecked mode.</summary>
        public const int STATE3_UNCHECKED    = 0;

        /// <summary>Describes the undefined state of a tCHECK3STATE cell in its checked mode.</summary>
        public const int STATE3_CHECKED     = 1;

        /// <summary>Describes the undefined state of a tCHECK3STATE cell.</summary>
        public const int STATE3_UNDEFINED	 = 2;


        /// <summary>Tag for the link's target</summary>
        public const int LINKTARGET_CURRENTFRAME = 0;

        /// <summary>Tag for the link's target</summary>
        public const int LINKTARGET_TOPFRAME = 1;

        /// <summary>Tag for the link's target</summary>
        public const int LINKTARGET_PARENTFRAME = 2;

        /// <summary>Tag for the link's target</summary>
        public const int LINKTARGET_NEWWINDOW = 3;

        /// <summary>Tag for the link's target</summary>
        public const int LINKTARGET_NAMEDFRAME = 4;

        /// <summary>Tag for the cell truncation policy <br> Displays the cell truncated, including a truncation indicator. When the user positions the pointer over the cell, a popup window displays the entire contents of the cell.</summary>
        public const int TRUNCATE_CELL_POPUP_POLICY = 0;

        /// <summary>Tag for the cell truncation policy <br> Displays the cell truncated, including a truncation indicator. When the user positions the pointer over the row containing the truncated cell, a popup window displays the entire contents of the cell. The rest of the row is empty.</summary>
        public const int TRUNCATE_ROW_POPUP_POLICY = 1;

        /// <summary>Tag for the cell truncation policy <br> Displays the cell contents on two lines, by wrapping. Use this policy with caution because it makes the table hard to read if all cells' contents exceed one line.</summary>
        public const int WRAP_POLICY = 2;

        /// <summary>Tag for the cell truncation policy <br> The default behaviour is WRAP_POLICY. The AUTO_TRUNCATE_POLICY makes it possible to trunctate the cell automatically with truncation option :
        /// - If a cell has a preferred width in the description section of CATKeyTableModel and notification of this CATKeyTableModel is sent to the CATTable, the truncation mode reverts to TRUNCATE_ROW_POPUP_POLICY for cells with width equal to 0 and the AUTO_TRUNCATE_POLICY idle for cells with a width > 0.
        /// - If no width has been defined or the notification of this CATKeyTableModel is not sent to the CATTable, AUTO_TRUNCATE_POLICY is equal to WRAP_POLICY by default.
        /// This tag is used only when set by getCellTruncatePolicy and controlled from the table behavior.
        /// getColumnWidth(column) corresponds to the expected fixed width.</summary>
        public const int TRUNCATE_USER_POLICY = 5;

        #region CATKeyTableModel
        /// <summary>Give to the CATTable behavior the number of columns of the table<be>
        /// When redefining this method, you should also redefine the three following
        /// ones : getKeyCount, getCell and getColumnTitle.</summary>
        /// <returns>number of columns of the table</returns>
        public abstract int getColumnCount ();

        /// <summary>Give to the CATTable behavior the title of the column #iColumn. These
        /// titles are not events the data are sorted on.</summary>
        /// <param name="iColumn">column index</param>
        /// <returns>title of the column #iColumn</returns>
        public abstract String getColumnTitle (int iColumn);
        #endregion
        #region Methods from CATKeyTableModel
        /// <summary>Give to the CATTable behavior the number of elements of the table</summary>
        /// <returns>number of elements of the table</returns>
        public abstract int getKeyCount ();

        /// <summary>Give to the CATTable behavior the key of each element of the table.<br>
        /// These keys describe the unique identifier of each element.
        /// So, they have to be unique.<br>
        /// When getKeyCount return a positive number, this method is called
        /// as many times as needed to get all the element's keys of the table. The
        /// first available key of the CATTable has this zero value as offset.
        /// The key of the element defined at the place#offset will be the content of
        /// the oKeys[0]. 	oKeys.length will also define how many elements will be asked
        /// for this time.<br>
        /// When updating the visible keys of the table (after redimensionning the
        /// table, for instance), this method is also called to update these keys.<pre>
        /// public void getKeys(int iOffset, String[] oKeys) {
        ///   for (int i = 0; i < oKeys.length; i++)
        ///     oKeys[i] = "KEY" + (iOffset++);
        /// }</pre>
        ///
        /// @param iOffset location where the CATTable beginning at 0. First portion
        /// of the list to return.
        /// @param oKeys symbol used to define the visible keys. The size of the vector
        /// defines the requested keys. Zero length will ignore the function.</summary>
        /// <param name="iOffset">Location where the CATTable beginning at 0. First portion of the list to return.</param>
        /// <param name="oKeys">Symbol used to define the visible keys. The size of the vector defines the requested keys. Zero length will ignore the function.</param>
        public abstract void getKeys(int iOffset, System.String[] oKeys);

        /// <summary>Give to the CATTable behavior the content of the place (iKey,
        /// iColumn) of the table.<br>
        /// This method is critical because without redefining it, the table will be
        /// empty. In addition, when attaching this model to a table, getCell is called
        /// as many times as lines x columns of the table until we get all the contents
        /// of the visible cells are updated. <pre>
        /// public void getCell (String iKey, int iColumn) {
        ///   return iKey + " - " + poor of ideas;
        /// }</pre>
        ///
        /// So on the second and third lines of your table, for instance,
        /// getCell("KEY1", 0) will be called first, getCell("KEY1", 1) will follow...
        ///
        /// Note that on this version of CATJDialog, there is no synchronization with
        /// the behavior. So if you modify or add any element in the table, you need
        /// to flush the control on this table and then redraw it as described in
        /// CATJDialog users guide.
        ///
        /// @param iKey string provided by getKeys to address an element of the table.
        /// @param iColumn index of the column's cell we want to get the content.
        /// @return the content of the table at the cell (iKey, iColumn)</summary>
        /// <param name="iKey">String provided by getKeys to address an element of the table.</param>
        /// <param name="iColumn">Index of the column's cell we want to get the content.</param>
        /// <returns>The content of the table at the cell (iKey, iColumn).</returns>
        public abstract System.String getCell(System.String iKey, int iColumn);

        /// <summary>Refreshes the control's content.</summary>
        public virtual void refreshContent()
            { sendNotification(CATPrivate._refreshContent); }

		/// <summary>
        /// Gives the preferred width of column iColumn.<br>
        /// Valid only if redefined.
		/// </summary>
		/// <param name="iColumn">Column number.</param>
        /// <returns>int The preferred width (percentage).</returns>
		public virtual int getColumnWidth(int iColumn)
			{return 0;}

        /// <summary>Indicates if the data inside one column is able to be sorted and
        /// refreshed.</summary>
        /// <param name="iColumn">index of the column where the sort is possible</param>
        /// <returns>false no sorting available for this column<br>true sorting possible for this column</returns>
        public virtual bool isColumnSortable (int iColumn)
            { return false; }

		/// <summary>
		/// Indicates if the filter is enabled for a given column.
		/// </summary>
		/// <param name="iColumn">Column index.</param>
		/// <returns>True enables filtering for this column.</returns>
        public virtual bool isColumnFilterable(int iColumn)
            { return false;}

		/// <summary>
		/// Returns the advanced filter editor when available.
		/// </summary>
		/// <param name="iColumn">Column index.</param>
		/// <returns>The class definition string.</returns>
        public virtual String getAdvancedFilterEditor(int iColumn)
            {return null;}

        /// <summary>Table behavior asks to this table model to get the alignment of
        /// each column if the controller is enabled to control this alignment.</summary>
        /// <param name="iColumn">Column index.</param>
        /// <returns>One of the possibilities among ALIGN_LEFT ALIGN_CENTER ALIGN_RIGHT</returns>
        public virtual int getColumnAlignment (int iColumn)
            { return ALIGN_LEFT; }

        /// <summary>Gives the type of element of the table to know what to display.</summary>
        /// <param name="iKey">unique id of the element</param>
        /// <param name="iColumn">index of the cell</param>
        /// <returns>tSTRING if this cell contains a string<br>tIMAGE if this cell contains an image<br>tCHECK  if this cell contains a check button<br>tLINK if this cell contains a hyperlink<br>tRADIO if this cell contains a radio button<br>tEDITABLE if this cell contains an editable string</returns>
        public virtual int getType (String iKey, int iColumn)
            { return tSTRING; }

        /// <summary>Gives the indentation level of the item to display.</summary>
        /// <param name="iKey">unique id of the element</param>
        /// <param name="iColumn">index of the cell</param>
        /// <returns>0 or a positive decimal integer to describe the indentation level</returns>
        public virtual int getLevel (String iKey, int iColumn)
            { return 0; }

        /// <summary>Gives the enable state of an item.</summary>
        /// <param name="iKey">unique id of the element</param>
        /// <param name="iColumn">index of the cell</param>
        /// <returns>true if enable<br>false if disable</returns>
        public virtual bool getEnable (String iKey, int iColumn)
            { return true; }

        /// <summary>Gives the on/off state of check and radio buttons.</summary>
        /// <param name="iKey">unique id of the element</param>
        /// <param name="iColumn">index of the cell</param>
        /// <returns>true if the state is on<br>false if the state is off</returns>
        public virtual bool getState (String iKey, int iColumn)
            { return false; }

        /// <summary>Gives the on/off/undefined state of check and radio buttons. If you
        /// redefine getState, this method is never called except on UNIX platform. If
        /// you don't redefine getState, the return value uses the STATE3_* tags.</summary>
        /// <param name="iKey">Unique id of the element.</param>
        /// <param name="iColumn">Index of the cell.</param>
        /// <returns>STATE3_UNCHECKED if the state is unchecked - STATE3_CHECKED if the state is checked - STATE3_UNDEFINED if the state is undefined.</returns>
        public virtual int get3State (String iKey, int iColumn)
            { return STATE3_UNCHECKED; }

        /// <summary>Gives the image of this cell.</summary>
        /// <param name="iKey">unique id of the element</param>
        /// <param name="iColumn">index of the cell</param>
        /// <returns>null when nothing<br>The filename defines the image that will be associated with the cell</returns>
        public virtual String getImage (String iKey, int iColumn)
            { return null; }

        /// <summary>Gives the tooltip of this cell, tooltip being the textual equivalent for the non-textual contents of the cell.
		/// <br>Often used for the image contents of the cell. So the alternate string can describe the content of the cell for tLINK or tACTIONLINK.</summary>
        /// <param name="iKey">unique id of the element</param>
        /// <param name="iColumn">index of the cell</param>
        /// <returns>null when nothing<br>a String that defines the tooltip that will be associated with the cell</returns>
        public virtual String getTooltip (String iKey, int iColumn)
            { return null; }

        /// <summary>Gives the tooltip of the image of this cell.</summary>
        /// <param name="iKey">unique id of the element</param>
        /// <param name="iColumn">index of the cell</param>
        /// <returns>null when nothing<br>The tooltip that will be associated with the image of the cell</returns>
        public virtual String getImageTooltip (String iKey, int iColumn)
            { return null; }

        /// <summary>Gives the URI link of this cell.</summary>
        /// <param name="iKey">unique id of the element</param>
        /// <param name="iColumn">index of the cell</param>
        /// <returns>null when nothing<br>The URI describes the hyperlink that will be associated with the cell</returns>
        public virtual String getLink (String iKey, int iColumn)
            { return null; }

        /// <summary>Gives the target of a link as defined by the LINKTARGET_* tags.</summary>
        /// <param name="iKey">unique id of the element</param>
        /// <param name="iCol">index of the cell</param>
        /// <returns>LINKTARGET_CURRENTFRAME: replaces the current frame <br>LINKTARGET_TOPFRAME: full body of the current browser window <br>LINKTARGET_PARENTFRAME: immediate parent of current frame <br>LINKTARGET_NEWWINDOW: new window <br>LINKTARGET_NAMEDFRAME: named frame</returns>
        public virtual int getLinkTarget(String iKey, int iCol)
            { return LINKTARGET_CURRENTFRAME; }

        /// <summary>Gives the name of a named frame for a link defined with LINKTARGET_NAMEDFRAME.</summary>
        /// <param name="iKey">unique id of the element</param>
        /// <param name="iCol">index of the cell</param>
        /// <returns>The name of the frame defined for this cell which uses a named target</returns>
        public virtual String getLinkTargetFrame(String iKey, int iCol)
            { return "_blank"; }

        /// <summary>Sets a new editable cell content</summary>
        /// <param name="iKey">unique id of the element</param>
        /// <param name="iCol">index of the cell</param>
        /// <param name="iText">the new cell content</param>
        public virtual void setCell(String iKey, int iCol, String iText)
            {}

        /// <summary>Let you know a user is starting to handle this table. If this table
        /// isn't resource greedy, ignore it.</summary>
        /// <param name="iSession">session where this function is called</param>
        [Obsolete()]
        public virtual void start (CATSession iSession)
            {}

        /// <summary>Let you know a user stops handling this table. If this application
        /// is persistant and the table not attached, you can free some memory.</summary>
        /// <param name="iSession">session where this function is called</param>
        [Obsolete()]
        public virtual void stop (CATSession iSession)
            {}
        #endregion

        /// <summary>Informations are about to be needed later. Add the current object
        /// to the listen request notification. Off course, you are not forced to user
        /// this function but important informations want to be accessed via this
        /// method.</summary>
        /// <param name="iSession">session where this function is called</param>
        [Obsolete()]
		public virtual void activate (CATSession iSession)
			{ iSession.addRequestListener(this); }

        /// <summary>Gets the repository used by the table to store settings of the user of the application.</summary>
        /// <param name="iTable">the table behavior calling this User Hook function</param>
        /// <returns>null (by default) no save of the user settings will be done<br>the repository used by the table to save the user settings</returns>
        public virtual String getTablePrefsRepository(CATTable iTable)
            { return null; }

        /// <summary>Gets the truncation policy applied by the behavior of the table for every cell which width is set to 0 by giveNewDimension.<br>
        /// If the policy is AUTO_TRUNCATE_POLICY and the valuesChanged was sent to the table (usable only with the unordered or key table model) the truncatePolicy depends upon the fixed width of the cells in the row :
        /// - 0 the truncatePolicy is TRUNCATE_ROW_POPUP_POLICY,
        /// - a preferred length > 0 the truncatePolicy is AUTO_TRUNCATE
        /// When the policy in AUTO_TRUNCATE_POLICY and the valuesChanged is not sent to the table or the preferred length null the truncatePolicy stays as WRAP_POLICY.
        /// Setting a width to 0 means that the width is not known in advance, and the table will have to compute it at each display time.
        ///
        /// @param iTable the table behavior calling this User Hook function
        /// @return TRUNCATE_CELL_POPUP_POLICY: Displays the cell truncated, including a truncation indicator. When the user positions the pointer over the cell, a popup window displays the entire contents of the cell.
        /// @return TRUNCATE_ROW_POPUP_POLICY: this tag is the default behaviour. Displays the cell truncated, including a truncation indicator. When the user positions the pointer over the row containing the truncated cell, a popup window displays the entire contents of the cell. The rest of the row is empty.
        /// @return WRAP_POLICY: Displays the cell contents on two lines, by wrapping. Use this policy with caution because it makes the table hard to read if all cells' contents exceed one line.
        /// @return AUTO_TRUNCATE_POLICY: This tag is used to control the truncation of the cell if a preferred width is specified on the table description and the cell width set to 0.
        /// </summary>
        /// <param name="iTable">the table behavior calling this User Hook function</param>
        /// <returns>TRUNCATE_CELL_POPUP_POLICY: Displays the cell truncated, including a truncation indicator. When the user positions the pointer over the cell, a popup window displays the entire contents of the cell.
        /// TRUNCATE_ROW_POPUP_POLICY: this tag is the default behaviour. Displays the cell truncated, including a truncation indicator. When the user positions the pointer over the row containing the truncated cell, a popup window displays the entire contents of the cell. The rest of the row is empty.
        /// WRAP_POLICY: Displays the cell contents on two lines, by wrapping. Use this policy with caution because it makes the table hard to read if all cells' contents exceed one line.
        /// AUTO_TRUNCATE_POLICY: This tag is used to control the truncation of the cell if a preferred width is specified on the table description and the cell width set to 0.</returns>
        public virtual int getCellTruncatePolicy(CATTable iTable)
            {return TRUNCATE_USER_POLICY;}


        /// <summary>Gets the data about the truncation of the columns if any.
        /// This method is called when the display of the table is updated, and in particular when the dialog edition is finished.<br>
        /// To allow truncation on a column, each element of the array <i>iColumns</i> must be an index of the selected column to be truncated.
        /// Otherwise no column will be truncated contrary to limit to the maximum size the previous implementation (before V5R5) was doing.</summary>
        /// <param name="iTable">the table behavior calling this User Hook function</param>
        /// <param name="iColumns">Array of columns to be truncated to contain each element equals to a selected column to be truncated or element set to CATUndefined.INT to synonym a non truncated column by default</param>
        public virtual void giveDisplayedColumns(CATTable iTable, int[] iColumns)
            {}

        /// <summary>Tests if the table can be exported as a list via this KeyTableModel or no.
        /// @return true a CATClipBoard containing a CATMIMETypeList is written to the CATClipBoard when the user clicks on the extract icon in the table
        /// @return false no data are written to the CATClipBoard</summary>
        public virtual bool isListExportable()
            {return false;}

        /// <summary>Gives the duration of the last query that filled the model.</summary>
        /// <returns>The duration in milliseconds, or -1 when unknown.</returns>
        public virtual long getQueryDuration()
            { return -1; }

        /// <summary>Tells whether the cell shows a live name (a person).</summary>
        /// <param name="iKey">unique id of the element</param>
        /// <param name="iColumn">index of the cell</param>
        /// <returns>false by default</returns>
        public virtual bool isALiveName(String iKey, int iColumn)
            { return false; }

        /// <summary>Gives the rendering type of the cell.</summary>
        /// <param name="iKey">unique id of the element</param>
        /// <param name="iColumn">index of the cell</param>
        /// <returns>0 by default</returns>
        public virtual int getRenderType(String iKey, int iColumn)
            { return 0; }

        /// <summary>Gives the type of the values of a column.</summary>
        /// <param name="iColumn">index of the column</param>
        /// <returns>0 by default</returns>
        public virtual int getValueType(int iColumn)
            { return 0; }

        /// <summary>Gives the value of the cell (iKey, iColumn).</summary>
        /// <param name="iKey">unique id of the element</param>
        /// <param name="iColumn">index of the cell</param>
        /// <returns>the cell text by default</returns>
        public virtual Object getValue(String iKey, int iColumn)
            { return getCell(iKey, iColumn); }

        /// <summary>Gives the contextual menu of the cell (iKey, iColumn).</summary>
        /// <param name="iKey">unique id of the element</param>
        /// <param name="iColumn">index of the cell</param>
        /// <returns>null when the cell has no menu</returns>
        public virtual CATMenuModel getContextualMenu(String iKey, int iColumn)
            { return null; }
    }
}
