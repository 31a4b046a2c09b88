/*
 * Reporting processor that writes a table dialog's rows as delimited text. The constructor picks
 * the format from the iswindows parameter: tab-separated with the default MIME type, or
 * comma-separated text/csv when the value is FALSE in any case. makeReport resolves the dialog
 * path through the session manager, then the root window named by its first segment, then the
 * table. If any step fails it writes only a trace message. Otherwise it writes a header and one
 * line per key, in the column order from the table's display preferences, with each value passed
 * through encode.
 */
using System;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsymonitor;
using com.quavanex.catjsystem.catjsyreporting;
using java.util;

namespace com.quavanex.catjdialog
{
	public class CATTableExport : CATIReportingProcessor
	{
		public CATTableExport(CATSession iSession, Hashtable iParameters)
			: base(iSession, iParameters)
		{
			System.String isWindows = (System.String)getParameters().get("iswindows");
			if (isWindows != null && System.String.Compare(isWindows, "FALSE", StringComparison.OrdinalIgnoreCase) == 0)
			{
				_mimetype = "text/csv";
				_sepChar = ',';
			}
		}

		public override System.String getReportMIMEType()
		{
			return _mimetype;
		}

		private System.String getDocMgrName(System.String iPath)
		{
			var tokenizer = new StringTokenizer(iPath, "/");
			if (tokenizer.hasMoreTokens())
			{
				return tokenizer.nextToken();
			}

			return null;
		}

		/// <summary>
		/// In comma mode a value containing a comma or a quote is wrapped in quotes, its quotes
		/// doubled; a null value becomes four spaces.
		/// </summary>
		private sbyte[] encode(System.String iString)
		{
			bool quoted = false;
			if (iString == null)
			{
				return toBytes("    ");
			}

			if (_sepChar == ',')
			{
				quoted = (iString.IndexOf(',') > -1 || iString.IndexOf('"') > -1);
			}

			var buffer = new System.Text.StringBuilder(iString.Length);
			if (quoted)
			{
				buffer.Append('"');
			}

			// In tab mode quotes pass through unchanged, so a"b stays a"b; in comma mode the same
			// value becomes "a""b".
			for (int i = 0; i < iString.Length; i++)
			{
				switch (iString[i])
				{
					case '\"':
						buffer.Append('"');
						if (quoted)
						{
							buffer.Append('"');
						}

						break;
					default:
						buffer.Append(iString[i]);
						break;
				}
			}

			if (quoted)
			{
				buffer.Append('"');
			}

			return toBytes(buffer.ToString());
		}

		/// <summary>
		/// Encodes with the process default encoding, then copies the bytes one for one into the
		/// signed array the output stream takes.
		/// </summary>
		private static sbyte[] toBytes(System.String iString)
		{
			byte[] bytes = System.Text.Encoding.Default.GetBytes(iString);
			sbyte[] result = new sbyte[bytes.Length];
			Buffer.BlockCopy(bytes, 0, result, 0, bytes.Length);
			return result;
		}

		public override void makeReport(java.io.OutputStream iOutput)
		{
			var dialogPath = (System.String)getParameters().get("dialog");
			if (dialogPath == null)
			{
				_trace.traceText("Error: no 'dialog' parameter.");
				return;
			}

			var sessionManager = CATSessionManager.getSessionManager(getSession());
			if (sessionManager == null)
			{
				_trace.traceText("Error: no JDialog session initiated.");
				return;
			}

			var rootName = getDocMgrName(dialogPath);
			if (rootName == null)
			{
				_trace.traceText("Error: 'dialog' parameter is invalid.");
				return;
			}

			var documentManager = sessionManager.getCommandWindow(rootName);
			if (documentManager == null)
			{
				_trace.traceText("Error: could not retreive root DocumentManager '" + rootName + "'.");
				return;
			}

			var dialog = documentManager.search(dialogPath);
			if (dialog == null)
			{
				_trace.traceText("Error: could not retreive dialog associated to '" + dialogPath + "'.");
				return;
			}

			if (!(dialog is CATTable))
			{
				_trace.traceText("Error: dialog " + dialog + " is not a CATTable.");
				return;
			}

			var table = (CATTable)dialog;
			var model = table.getKeyModel();
			var keyCount = model.getKeyCount();
			var keys = new System.String[keyCount];
			model.getKeys(0, keys);
			int[] columnOrder = null;
			int columnCount = 0;
			// Falls back to a fresh settings object built from the session environment, so a
			// column order can still be computed when the table has none.
			var settings = table._internalGetPrefsRepo();
			if (settings == null)
			{
				settings = new CATSetting(table.getSession().getEnv(), false);
			}

			// Only displayed columns are written, in display order; columnOrder maps each output
			// position to a model column index.
			columnOrder = CATJDialogPrefs.getDisplayedColsOrder(settings, table, model);
			columnCount = columnOrder.Length;

			for (int headerIndex = 0; headerIndex < columnCount; headerIndex++)
			{
				int column = columnOrder[headerIndex];
				var title = model.getColumnTitle(column);
				if (headerIndex > 0)
				{
					iOutput.write(_sepChar);
				}

				// Every header and cell gets a leading space before encoding. As a result, encode
				// never receives null here: a null title is written as a single space.
				title = " " + title;
				iOutput.write(encode(title));
			}

			// Lines end with a bare newline, not CR LF.
			iOutput.write('\n');
			for (int row = 0; row < keyCount; row++)
			{
				int cellIndex = 0;
				for (; cellIndex < columnCount; cellIndex++)
				{
					int column = columnOrder[cellIndex];
					if (cellIndex > 0)
					{
						iOutput.write(_sepChar);
					}

					System.String cell = " " + model.getCell(keys[row], column);
					// Tabs, newlines and carriage returns in cells become spaces so a value cannot
					// break the row or column layout. Titles are not filtered this way.
					cell = ReplaceSpecialChars(cell);
					iOutput.write(encode(cell));
				}

				iOutput.write('\n');
			}
		}

		private System.String ReplaceSpecialChars(System.String iStr)
		{
			for (int i = 0; i < _spChars.Length; i++)
			{
				iStr = iStr.Replace(_spChars[i], ' ');
			}
			return iStr;
		}

		private static CATIMonitor _trace = com.quavanex.catjsystem.catjsymonitor.CATJSyMonitorServices.getCATIMonitor("CATTableExport");
		private readonly char _tabSepChar = '\t';
		private readonly char _commaSepChar = ',';
		private readonly char _retChar = '\n';
		private readonly char _dbQuoteChar = '\"';
		private readonly char[] _spChars =
		{
			'\t', '\n', '\r'
		}
		;
		/// <summary>
		/// The defaults match tab mode; the constructor overrides both for comma mode.
		/// </summary>
		private System.String _mimetype = ("application/vnd.ms-excel");
		private char _sepChar = '\t';
	}
}
