namespace com.quavanex.catjdialog
{
    using com.quavanex.catjsystem;
    using com.quavanex.catjsystem.catjsyscriptengine;
    using System;
    using System.Collections;
    using System.IO;
    using System.Text;

	public partial class CATRecord
	{
		// Logs version.
		private static int _version;

		private System.IO.DirectoryInfo _inputDir;
		private FileInfo _file;
		private string _url;
		private CATScriptWriter _scriptWriter;

		private Hashtable _varName2extTable;
		private System.Collections.ArrayList _varnames;

		private bool _externalizeWidgetPaths;
		private bool _externalizeData;

		private bool _treeEventsWithPath;

		private int nbEvents;
		
		/// <summary>
		/// Cuts at the first dot, e.g. "run.v2.rec" gives "run".
		/// </summary>
		public virtual System.String getOdtName()
		{
			System.String name = _file.Name;
			int index = name.IndexOf('.');
            if (index >= 0) name = name.Substring(0, index);
			return name;
		}

		public virtual System.IO.DirectoryInfo getDataInputDir()
		{
			return _inputDir;
		}

		public virtual bool getRecordTreeEventsWithPath()
		{
			return _treeEventsWithPath;
		}

		///
		/// <summary> Utility for ODT integration </summary>
		/// <param name="iStr">The var name that needs to be normalized.
		/// </param>
		/// <returns> The varName normalized taking care to only use characters that are valid in java for var names.
		/// </returns>

		private static System.String normalizeVarName(System.String iStr)
		{
			// Each run of tab, newline, CR or space becomes one '_'. Leading blanks are dropped
			// and a trailing run leaves one '_', e.g. "  my  var \n" gives "my_var_".
			int length = iStr.Length;
			char[] chars = new char[length];
            iStr.CopyTo(0, chars, 0, length);
            StringBuilder buff = new StringBuilder(chars.Length);
			bool wasBlank = true;
			for (int i = 0; i < chars.Length; i++)
			{
				if (chars[i] == '\t' || chars[i] == '\n' || chars[i] == '\r' || chars[i] == ' ')
				{
					if (!wasBlank)
					{
						wasBlank = true;
						buff.Append('_');
					}
				}
				else
				{
					wasBlank = false;
					buff.Append(chars[i]);
				}
			}
			return buff.ToString();
		}

		///
		/// <summary> returns the path of the dialog
		/// </summary>
		/// <param name="iDialog">a CATJDialog
		/// </param>
		/// <returns> the path of the dialog as an oject that when transformed to a generated java expression with CATScriptEngine
		/// returns to the orignial path.
		/// </returns>

		public virtual System.Object getPath(CATDialog iDialog)
		{
			// When externalizing, the path goes into the dialog-path table keyed by the dialog
			// name. The returned object prints as "<tableVar>.get(<serialized entry>)".
			if (!_externalizeWidgetPaths)
				return iDialog.getPath();
            ExternalTable extTable = getExternalTable("dlgPaths", getOdtName() + "_DlgPaths.tbl", "Dialog Paths");
			System.String entry = extTable.getEntry(iDialog.getName(), iDialog.getPath());

			// Reuse CATScriptWriter.serialize to protect the result!
			return new SerializableObj(this, extTable.getVarName()+".get("+CATScriptWriter.serialize(entry)+")");
		}

		/// <summary>
		/// Every name returned is recorded, so a record never hands out the same name twice.
		/// Suffixes start at 1: "data", "data1", "data2".
		/// </summary>
		private System.String getFreeVarName(System.String iRoot)
		{
			// We maintain in _varnames the list of already used associated variable.

			if (_varnames == null)
				_varnames = new System.Collections.ArrayList(1);

			if (!_varnames.Contains(iRoot))
			{
				_varnames.Add(iRoot);
				return iRoot;
			}

			int i = 1;
			while (_varnames.Contains(iRoot + i))
			{
                i++;
			}

			_varnames.Add(iRoot + i);
			return iRoot + i;
		}

		///
		/// <summary> Externalizes a String.
		/// Returns either the itype/iData or the iData itself depending upon the "externalizeData" JDialog envvar.
		/// 
		/// Since the "results" ODT section have no constraints upon its contents, this information is recorded but
		/// ignored in the other scripts... (and the ODT format does not allow any further arg).
		/// </summary>
		/// <param name="iType">The type of the data from which iData is extracted from...
		/// </param>
        /// <param name="iData">The string that needs to be "externalized"... Creating a generated api identifier...
        /// </param>
        /// <param name="iRepository"> table name 
		/// </param>
		/// <returns> the new generated expression. This is either an external table entry (CATRecord.SerializableObj) or iData
		/// 
		/// </returns>

		public virtual System.Object extData(System.String iType, System.String iData, System.String iRepository)
		{
			// Returns iData unchanged when externalization is off.
			if (!_externalizeData)
				return iData;

			// The repository name is normalized for both the variable root and the file, e.g. "My
			// Table" gives "<odt>_My_Table.tbl". A null repository uses the shared "Data" table.
			ExternalTable extTable = (iRepository != null) ? getExternalTable(normalizeVarName(iRepository), getOdtName() + "_" + normalizeVarName(iRepository) + ".tbl", iRepository) : getExternalTable("data", getOdtName() + "_Data.tbl", "Data");

			System.String entry = extTable.getEntry(iType, iData);

			// Reuse CATScriptWriter.serialize to protect the result!
			return new SerializableObj(this, extTable.getVarName()+".get("+CATScriptWriter.serialize(entry)+")");
		}


		///
		/// <summary> toString method for CATRecord
		/// </summary>
		/// <returns> the CATRecord as a string
		/// </returns>

		public override System.String ToString()
		{
			return this.GetType().FullName + "@" + this.GetHashCode().ToString("x");
		}

        private partial class ExternalTable
		{
			private CATRecord _record;
			private System.String _varName;
			private System.IO.Stream _output;
			private Hashtable _entry2Value;
			private Hashtable _value2Entry;

			public virtual System.String getVarName()
			{
				return _varName;
			}

			public override System.String ToString()
			{
				return this.GetType().FullName + "@" + this.GetHashCode().ToString("x");
			}
		}

		// We store entry->value, and value->entry correspondances.
		// For each entry we have a list of already used var name since it should not be reused!
		
		/// <summary> Private class use to store CATRecord data. </summary>

        private class SerializableObj
		{
			private System.String _expression;
			private CATRecord _record;

			/// <summary>Serializable object constructor.  </summary>

			public SerializableObj(CATRecord iRecord, System.String iString)
			{
				this._record = iRecord;
				_expression = iString;
			}

			/// <summary> toString method for this object
			/// </summary>
			/// <returns> the string associated with this object
			/// </returns>

			public override System.String ToString()
			{
				return _expression;
			}
		}
	}
}
