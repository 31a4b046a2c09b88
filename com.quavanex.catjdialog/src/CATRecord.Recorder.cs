namespace com.quavanex.catjdialog
{
    using com.quavanex.catjsystem;
    using com.quavanex.catjsystem.catjsyscriptengine;
    using System;
    using System.Collections;
    using System.IO;
    using System.Reflection;
    using System.Text;

	/// <summary>
	/// Writes the ODT script that CATReplay runs back, one statement a line:
	///   var tableVar = LoadTable("odt_Data.tbl");
	///   ActivateCommand("Root0", "cmd", "doc");
	///   ((com.quavanex.catjdialog.CATDialogBox) GetWidget("/Root0/cmd/box"))._internalClickOK(GetEventsList(), args...);
	///   FlushEvents();
	///   ((com.quavanex.catjdialog.CATTable) GetWidget("/Root0/cmd/table"))._internalFireCommand(args...);
	///   Check(((com.quavanex.catjdialog.CATTextField) GetWidget("/Root0/cmd/text")).getText(), "value");
	///   CheckCommand("/Root0", "cmd", "doc");
	/// C# statements for the host's interpreter, where a call Name(...) stands for the replay's
	/// SCRIPT_Name(...). The tables are .properties files written beside the script.
	/// </summary>
	public partial class CATRecord
	{
		/// <summary>
		/// Starts a new script at iOdtPath. The session environment values "externalizeWidgetPaths",
		/// "externalizeData" and "treeEventsWithPath" ("true") switch the options on.
		/// </summary>
		public CATRecord(System.String iOdtPath, CATSession iSession)
		{
			_file = new FileInfo(iOdtPath);
			_inputDir = _file.Directory;
			_inputDir.Create();
			File.WriteAllText(_file.FullName, "");
			_scriptWriter = new CATScriptWriter();
			_externalizeWidgetPaths = getFlag(iSession, "externalizeWidgetPaths");
			_externalizeData = getFlag(iSession, "externalizeData");
			_treeEventsWithPath = getFlag(iSession, "treeEventsWithPath");
		}

		private static bool getFlag(CATSession iSession, System.String iName)
		{
			return "true".Equals(iSession.getEnv().getValue(iName, "false"), StringComparison.OrdinalIgnoreCase);
		}

		/// <summary> Records a user event on a widget, then the flush that ends it. </summary>
		public virtual void addEvent(CATDialog iDialog, System.String iOperation, System.Object[] iArgs)
		{
			System.String args = serializeArgs(iArgs, replayParameters(iDialog, iOperation, iArgs.Length + 1), 1);
			writeLine(widget(iDialog) + "._internal" + iOperation + "(GetEventsList()" + (args.Length > 0 ? ", " + args : "") + ");");
			writeLine("FlushEvents();");
		}

		/// <summary> Records a direct widget call (no notification list). </summary>
		public virtual void recordWidgetCall(CATDialog iDialog, System.String iOperation, System.Object[] iArgs)
		{
			writeLine(widget(iDialog) + "._internal" + iOperation + "(" + serializeArgs(iArgs, replayParameters(iDialog, iOperation, iArgs.Length), 0) + ");");
		}

		/// <summary> Records a check that the widget's property still has this value; values other than
		/// strings, numbers and booleans are compared by their text. </summary>
		public virtual void recordWidgetCheck(CATDialog iDialog, System.String iProperty, System.Object iValue)
		{
			bool text = iValue != null && !(iValue is System.String || iValue is java.lang.Integer || iValue is java.lang.Boolean);
			writeLine("Check(" + widget(iDialog) + ".get" + iProperty + "()" + (text ? "?.ToString()" : "") + ", "
				+ (text ? CATScriptWriter.serialize(iValue.ToString()) : serializeArg(iValue, null)) + ");");
		}

		public virtual void recordActivate(CATDocumentManager iManager, System.String iCommand, System.String iDocument)
		{
			// Replay finds top windows by name; a nested manager is reached by its path.
			if (iManager.getParent() == null)
				writeLine("ActivateCommand(" + CATScriptWriter.serialize(iManager.getName()) + ", " + CATScriptWriter.serialize(iCommand) + ", " + CATScriptWriter.serialize(iDocument) + ");");
			else
				writeLine(widget(iManager) + "._internalDoActivate(false, " + CATScriptWriter.serialize(iCommand) + ", " + CATScriptWriter.serialize(iDocument) + ");");
		}

		public virtual void recordCheckCommand(CATDocumentManager iManager, System.String iCommand, System.String iDocument)
		{
			writeLine("CheckCommand(" + serializeArg(getPath(iManager), null) + ", " + CATScriptWriter.serialize(iCommand) + ", " + CATScriptWriter.serialize(iDocument) + ");");
		}

		// The widget cast to its class, so that the script can call its _internal methods.
		private System.String widget(CATDialog iDialog)
		{
			return "((" + typeName(iDialog.GetType()) + ") GetWidget(" + serializeArg(getPath(iDialog), null) + "))";
		}

		private static System.String typeName(Type iType)
		{
			return iType == typeof(System.String) ? "string" : iType == typeof(System.Object) ? "object" : iType.FullName.Replace('+', '.');
		}

		// The parameters of the replay method _internal<iOperation> that takes iCount arguments, or null.
		private static ParameterInfo[] replayParameters(CATDialog iDialog, System.String iOperation, int iCount)
		{
			foreach (MethodInfo m in iDialog.GetType().GetMethods())
				if (m.Name == "_internal" + iOperation && m.GetParameters().Length == iCount)
					return m.GetParameters();
			return null;
		}

		private System.String serializeArgs(System.Object[] iArgs, ParameterInfo[] iParams, int iFirst)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; iArgs != null && i < iArgs.Length; i++)
			{
				if (i > 0) sb.Append(", ");
				sb.Append(serializeArg(iArgs[i], iParams == null ? null : iParams[i + iFirst].ParameterType));
			}
			return sb.ToString();
		}

		// A value for a parameter of type iType (null: unknown): arrays (keys, criterias) become typed
		// array creations; Integer and Boolean stay Java objects where the parameter is not an int or bool.
		private System.String serializeArg(System.Object iArg, Type iType)
		{
			if (iArg is System.Object[])
			{
				Type element = (iType != null && iType.IsArray) ? iType.GetElementType() : typeof(System.Object);
				System.Object[] array = (System.Object[]) iArg;
				StringBuilder sb = new StringBuilder("new " + typeName(element) + "[] {");
				for (int i = 0; i < array.Length; i++)
					sb.Append(i > 0 ? ", " : "").Append(serializeArg(array[i], element));
				return sb.Append("}").ToString();
			}
			System.String s = _scriptWriter.serializeObj(iArg);
			if ((iArg is java.lang.Integer || iArg is java.lang.Boolean) && iType != null && !iType.IsPrimitive)
				return "new " + iArg.GetType().FullName + "(" + s + ")";
			return s;
		}

		private void writeLine(System.String iLine)
		{
			File.AppendAllText(_file.FullName, iLine + "\n");
		}

		/// <summary>
		/// One table per variable; the first use writes its LoadTable line into the script.
		/// </summary>
		private ExternalTable getExternalTable(System.String iVarName, System.String iFileName, System.String iTitle)
		{
			if (_varName2extTable == null)
				_varName2extTable = new Hashtable();
			ExternalTable table = (ExternalTable) _varName2extTable[iVarName];
			if (table == null)
			{
				table = new ExternalTable(this, getFreeVarName(iVarName), Path.Combine(_inputDir.FullName, iFileName), iTitle);
				_varName2extTable[iVarName] = table;
				writeLine("var " + table.getVarName() + " = LoadTable(" + CATScriptWriter.serialize(iFileName) + ");");
			}
			return table;
		}

        private partial class ExternalTable
		{
			public ExternalTable(CATRecord iRecord, System.String iVarName, System.String iFilePath, System.String iTitle)
			{
				_record = iRecord;
				_varName = iVarName;
				_entry2Value = new Hashtable();
				_value2Entry = new Hashtable();
				_output = new FileStream(iFilePath, FileMode.Create, FileAccess.Write, FileShare.Read);
				write("# " + iTitle);
			}

			/// <summary>
			/// Returns the entry under which iValue is stored, adding it on first use. An entry is
			/// named after iName, with 1, 2... added when that name already holds another value.
			/// </summary>
			public virtual System.String getEntry(System.String iName, System.String iValue)
			{
				System.String entry = (System.String) _value2Entry[iValue];
				if (entry != null)
					return entry;
				System.String root = normalizeVarName(iName == null ? "entry" : iName);
				entry = root;
				for (int i = 1; _entry2Value.ContainsKey(entry); i++)
					entry = root + i;
				_entry2Value[entry] = iValue;
				_value2Entry[iValue] = entry;
				write(escape(entry) + "=" + escape(iValue));
				return entry;
			}

			private void write(System.String iLine)
			{
				byte[] bytes = Encoding.ASCII.GetBytes(iLine + "\n");
				_output.Write(bytes, 0, bytes.Length);
				_output.Flush();
			}

			// .properties escapes; anything outside printable ASCII becomes \\uXXXX.
			private static System.String escape(System.String iText)
			{
				StringBuilder sb = new StringBuilder();
				foreach (char c in iText)
				{
					if (c == '\\' || c == ' ' || c == '=' || c == ':' || c == '#' || c == '!')
						sb.Append('\\').Append(c);
					else if (c < 0x20 || c > 0x7e)
						sb.Append("\\u").Append(((int) c).ToString("x4"));
					else
						sb.Append(c);
				}
				return sb.ToString();
			}
		}
	}
}
