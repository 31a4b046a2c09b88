/*
 * Feeds a key table from a paged query. Column layout comes from attribute definitions and rows
 * from query objects, both fetched through a query result model found for the adapter ID. All
 * three are cached as session volatile properties under the table path plus a name, so they
 * outlive calls on this instance and are seen by any model on the same table path. The table asks
 * for getKeyCount first, which caches the row count in _keyCount and can fall back to a full
 * query. It then asks getKeys, which fetches and caches a result range. getValue and getCell
 * finally read attribute values from the cached results by each column's internal attribute name.
 * A query built while the table has a last sort gets that column added as a sort on a copy of the
 * criteria.
 */
using System;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsymonitor;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBbase.query;
using com.quavanex.PPRNUIQuery.criteria;
using com.ms.vjsharp.cor;
namespace com.quavanex.PPRNUIQuery.result
{
	[JavaInterfaces("1;com/quavanex/catjdialog/CATKeyTableModelTypeExCollab;")]
	public class PPRQueryTableResultWSModel : CATKeyTableModel, CATKeyTableModelTypeExCollab
	{
		private static CATIMonitor _trace = CATJSyMonitorServices.getCATIMonitor("PPRQueryTableResultWSModel");

		private CATTable _table;
		private String _adapter;
		/// <summary>
		/// May be null, in which case environment and type are null, no attribute definitions are
		/// fetched and no query runs.
		/// </summary>
		private PPRCriteria _criteria;
		/// <summary>
		/// -1 means the row count is not known yet; any other value is returned as is by
		/// getQueryObjectsCount.
		/// </summary>
		private int _keyCount;
		public PPRQueryTableResultWSModel(CATTable table, String adapterID, PPRCriteria criteria)
		{
			_table = null;
			_adapter = null;
			_criteria = null;
			_keyCount = -1;
			_table = table;
			_adapter = adapterID;
			_criteria = criteria;
		}

		/// <summary>
		/// @return the table
		/// </summary>
		public CATTable getTable()
		{
			return _table;
		}

		/// <summary>
		/// @return the adapter
		/// </summary>
		public String getAdapter()
		{
			return _adapter;
		}

		/// <summary>
		/// @return the environment
		/// </summary>
		public String getEnvironment()
		{
			return _criteria != null ? _criteria.getEnvironment() : null;
		}

		/// <summary>
		/// @return the type
		/// </summary>
		public String getTypeName()
		{
			return _criteria != null ? _criteria.getTypeName() : null;
		}

		/// <summary>
		/// @see com.quavanex.catjdialog.CATTableModel#initModel()
		/// </summary>
		public void initModel()
		{
			if (_trace.isTracing(CATIMonitor.TextTracing))
				_trace.traceText("initModel");
		}

		/// <summary>
		/// Keys are the table path, a dot and the name, e.g. a table at path T reads "Results"
		/// under "T.Results", so tables with different paths do not collide within one session.
		/// </summary>
		private Object getVolatileProperty(String iName)
		{
			// Cle unique 
			return _table.getSession().getVolatileProperty(_table.getPath() + '.' + iName);
		}

		private void setVolatileProperty(String iName, Object iValue)
		{
			// Cle unique 
			_table.getSession().setVolatileProperty(_table.getPath() + '.' + iName, iValue);
		}

		private void removeVolatileProperty(String iName)
		{
			_table.getSession().removeVolatileProperty(_table.getPath() + '.' + iName);
		}

		/// <summary>
		/// @see com.quavanex.catjdialog.CATTableModel#RemoveModel()
		/// </summary>
		public void clearModel()
		{
		}

		/// <summary>
		/// Cached under "AttrDef". When an access error occurs, the error box is shown once and the
		/// string "KO" is stored. Later calls then find a non-null value that is not a definition
		/// and return null without querying again or repeating the error.
		/// </summary>
		private PPRAttributesDefinitionIF getAttributesDefinition()
		{
			PPRAttributesDefinitionIF ret = null;
			Object cachedValue = this.getVolatileProperty("AttrDef");
			if (cachedValue == null)
			{
				if (_trace.isTracing(CATIMonitor.TextTracing))
					_trace.traceText("PPRQueryTableResultWSModel.getAttributesDefinition");

				PPRQueryResultModelIF model = getQueryResultModel();
				if (model != null && _criteria != null)
				{
					try
					{
						ret = model.getAttributesDefinition(_table.getSession(), _criteria.getEnvironment(), _criteria.getTypeName(), "READ");
					}
					catch (CATPPRAccessError err)
					{
						CATDocumentManager.getDocumentManager(_table).errorBox(err, "PPRNUIQuery", CATErrorBox.ERROR);
						setVolatileProperty("AttrDef", "KO");
					}
					if (ret != null)
						this.setVolatileProperty("AttrDef", ret);
				}
			}
			else if (cachedValue is PPRAttributesDefinitionIF)
				ret = (PPRAttributesDefinitionIF)cachedValue;
			return ret;
		}

		/// <summary>
		/// @see com.quavanex.catjdialog.CATKeyTableModel#getKeys(int, String[])
		/// </summary>
		public override void getKeys(int iOffset, String[] oKeys)
		{
			if (_trace.isTracing(CATIMonitor.TextTracing))
				_trace.traceText("PPRQueryTableResultWSModel.getKeys length=" + oKeys.Length);

			// The range is inclusive: an offset of 20 with 10 slots asks for objects 20 through
			// 29.
			PPRQueryObjectsIF results = getQueryObjects(iOffset, iOffset + oKeys.Length - 1);
			if (results != null)
			{
				if (_trace.isTracing(CATIMonitor.TextTracing))
				{
					_trace.traceText("PPRQueryTableResultWSModel.getKeys results.getObjectsCount()=" + results.getObjectsCount());
					if (results.getObjectsCount() < oKeys.Length)
						_trace.traceText("WARNING ! PPRQueryTableResultWSModel.getKeys results.getObjectsCount() < keys.length (" + results.getObjectsCount() + "<" + oKeys.Length + ")");
				}
				// Slots beyond the returned count, and slots whose object ID is null, are left as
				// the caller passed them. Results are read from index 0.
				int minLength = Math.Min(oKeys.Length, results.getObjectsCount());
				String key = null;
				for (int i = 0; i < minLength; i++)
				{
					key = results.getObjectID(i);
					if (key != null)
					{
						oKeys[i] = key;
					}
				}
			}
		}

		/// <summary>
		/// @see com.quavanex.catjdialog.CATTableModel#stop(com.quavanex.catjsystem.CATSession)
		/// </summary>
		public override void stop(CATSession iSession)
		{
			if (_trace.isTracing(CATIMonitor.TextTracing))
				_trace.traceText("PPRQueryTableResultWSModel.stop");
			base.stop(iSession);
		}

		private PPRQueryObjectsIF getQueryObjects()
		{
			return (PPRQueryObjectsIF)this.getVolatileProperty("Results");
		}

		private PPRQueryObjectsIF getQueryObjects(int startRange, int endRange)
		{
			if (_trace.isTracing(CATIMonitor.TextTracing))
				_trace.traceText("PPRQueryTableResultWSModel.getQueryObjects");

			// Once a result set is cached, it is returned for any later range, so the range only
			// matters on the first fetch.
			PPRQueryObjectsIF results = (PPRQueryObjectsIF)this.getVolatileProperty("Results");
			if (results != null)
			{
				if (_trace.isTracing(CATIMonitor.TextTracing))
					_trace.traceText("PPRQueryTableResultWSModel.getQueryObjects Already performed for the user request.");

				return results;
			}

			if (_criteria != null)
			{
				CATColumnSort sort = _table.getLastSort();

				// The sort is added to a copy so the stored criteria are not changed by sorting.
				PPRCriteria queryCriteria = _criteria.cloneCriteria();
				if (sort != null)
				{
					// sort._col is a column index, turned into the attribute's internal name,
					// which the query expects.
					String sortCol = this.getAttributeName(sort._col);
					if (_trace.isTracing(CATIMonitor.TextTracing))
						_trace.traceText("PPRQueryTableResultWSModel.processQueryObjects sort following :" + sortCol);
					queryCriteria.addSort(new PPRCriteriaSort(sortCol, sort._ascending));
				}

				PPRQueryResultModelIF model = this.getQueryResultModel();
				if (model != null)
				{
					try
					{
						results = model.getQueryObjects(_table.getSession(), queryCriteria, startRange, endRange);
					}
					catch (CATPPRAccessError err)
					{
						CATDocumentManager.getDocumentManager(_table).errorBox(err, "PPRNUIQuery", CATErrorBox.ERROR);
					}
					// A failed or empty fetch is not cached, so the next call tries the query
					// again.
					if (results != null)
					{
						this.setVolatileProperty("Results", results);
					}
				}
			}
			return results;
		}

		private PPRQueryResultModelIF getQueryResultModel()
		{
			// Instantiated once per session and table path from the adapter ID. A null model is
			// not stored, so creation is retried on later calls.
			PPRQueryResultModelIF model = (PPRQueryResultModelIF)this.getVolatileProperty("QryResultModel");
			if (model == null)
			{
				model = PPRRestoreCriteria.instanciateQueryResultModel(this.getTable().getSession(), _adapter);
				if (model != null)
					this.setVolatileProperty("QryResultModel", model);
			}
			return model;
		}

		private int getQueryObjectsCount()
		{
			if (_keyCount == -1)
			{
				if (_trace.isTracing(CATIMonitor.TextTracing))
					_trace.traceText("PPRQueryTableResultWSModel.getQueryObjectsCount");

				PPRQueryResultModelIF model = getQueryResultModel();
				if (model != null)
				{
					try
					{
						// If the model is missing, or the model returns -1, _keyCount stays -1 and
						// the fallback below runs. An access error instead sets it to 0 and skips
						// the fallback.
						_keyCount = model.getQueryObjectsCount(_table.getSession(), _criteria);
					}
					catch (CATPPRAccessError err)
					{
						_trace.traceException("PPRQueryTableResultWSModel.getQueryObjectsCount", err);
						System.Console.Error.WriteLine("PPRQueryTableResultWSModel.getQueryObjectsCount " + err.getMessage());
						CATDocumentManager.getDocumentManager(_table).errorBox(err, "PPRNUIQuery", CATErrorBox.ERROR);
						_keyCount = 0;
					}
				}
				if (_keyCount == -1)
				{
					if (_trace.isTracing(CATIMonitor.TextTracing))
						_trace.traceText("PPRQueryTableResultWSModel.getQueryObjectsCount not supported !");

					// An end of -1 with start 0 asks for the whole result. Its object count
					// becomes the row count, and the result is cached as "Results" for getKeys.
					PPRQueryObjectsIF results = getQueryObjects(0, -1);
					_keyCount = results != null ? results.getObjectsCount() : 0;
				}

			}
			return _keyCount;
		}

		/// <summary>
		/// @see com.quavanex.catjdialog.CATTableModel#getType()
		/// </summary>
		public override int getRenderType(String iKey, int iColumn)
		{
			return 0;
		}


		/// <summary>
		/// @see com.quavanex.catjdialog.CATTableModel#isALiveName(String, int)
		/// </summary>
		public override bool isALiveName(String iKey, int iColumn)
		{
			return getValueType(iColumn) == 11;
		}

		/// <summary>
		/// @see com.quavanex.catjdialog.CATKeyTableModel#getValueType(int)
		/// </summary>
		[JavaFlags(4)]
		public override int getValueType(int iColumn)
		{
			// Columns read as type 0 while no attribute definitions are available.
			int ret = 0;
			PPRAttributesDefinitionIF attDefs = getAttributesDefinition();
			if (attDefs != null)
				ret = attDefs.getAttributeType(iColumn);

			return ret;
		}

		private String getAttributeName(int iColumn)
		{
			String ret = null;
			PPRAttributesDefinitionIF attDefs = getAttributesDefinition();
			if (attDefs != null)
			{
				PPRNLSStringIF name = attDefs.getAttributeName(iColumn);
				ret = name != null ? name.getInternalName() : null;
			}
			return ret;
		}

		private String getAttributeAlias(int iColumn)
		{
			String ret = null;
			PPRAttributesDefinitionIF attDefs = getAttributesDefinition();

			if (attDefs != null)
			{
				PPRNLSStringIF name = attDefs.getAttributeName(iColumn);
				ret = name != null ? name.getNLSName(_table.getSession()) : null;
			}
			return ret;
		}

		[JavaFlags(4)]
		public override Object getValue(String iKey, int iColumn)
		{
			Object ret = null;
			// Only reads already-cached results and never triggers a query, so it returns null
			// until getKeys or the count fallback has stored "Results".
			PPRQueryObjectsIF results = getQueryObjects();
			if (results != null)
			{
				ret = results.getObjectAttributeValue(iKey, getAttributeName(iColumn));
			}
			return ret;
		}

		/// <summary>
		/// @see com.quavanex.catjdialog.CATKeyTableModel#getValue(String, int)
		/// </summary>
		public override String getCell(String iKey, int iColumn)
		{
			Object value = getValue(iKey, iColumn);
			// A missing value shows as an empty cell rather than "null".
			return value != null ? value.ToString() : "";
		}

		/// <summary>
		/// @see com.quavanex.catjdialog.CATTableModel#getColumnCount()
		/// </summary>
		public override int getColumnCount()
		{
			int ret = 0;
			PPRAttributesDefinitionIF attDefs = getAttributesDefinition();
			if (attDefs != null)
				ret = attDefs.getAttributesCount();
			return ret;
		}

		/// <summary>
		/// @see com.quavanex.catjdialog.CATTableModel#getValue(int)
		/// </summary>
		public override String getColumnTitle(int iColumn)
		{
			String ret = this.getAttributeAlias(iColumn);
			if (ret == null)
				ret = "Undefined";
			else
			{
				// Drops everything from the last '(' on, e.g. "Name (text)" becomes "Name " with
				// its trailing space kept. Aliases without '(' stay whole.
				int p = ret.LastIndexOf('(');
				if (p != -1)
					ret = ret.Substring(0, p);
			}
			return ret;
		}

		/// <summary>
		/// @see com.quavanex.catjdialog.CATKeyTableModel#getKeyCount()
		/// </summary>
		public override int getKeyCount()
		{
			return this.getQueryObjectsCount();
		}

		/// <summary>
		/// @see com.quavanex.catjdialog.CATTableModel#isColumnSortable(int)
		/// </summary>
		public override bool isColumnSortable(int iColumn)
		{
			return true;
		}
	}
}
