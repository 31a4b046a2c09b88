namespace com.quavanex.catjdialog.catjdgworkplace
{
	using System;
	using System.Collections.Generic;
	
	/// <summary> A page area of a layout grid split into nested components. The area is cut into
	/// bands of rows (a vertical stack, align type 1) or else of columns (side by side, align type 0)
	/// wherever no application instance crosses the cut. When every band holds at most one instance
	/// the area lists those instances; an area that cannot be cut lists the instances covering it.
	/// </summary>
	public class CATComponent
	{
		private int _alignType;
		private CATAppInstanceProfile[] _appInstance;
		private CATComponent[] _childComponent;
		
		public virtual void init(int x1, int x2, int y1, int y2, CATGrid iGrid)
		{
			_alignType = 1;
			List<int[]> bands = cut(y1, y2, x1, x2, iGrid, true);
			if (bands.Count < 2)
			{
				_alignType = 0;
				bands = cut(x1, x2, y1, y2, iGrid, false);
			}
			List<CATAppInstanceProfile> apps = new List<CATAppInstanceProfile>();
			if (bands.Count < 2)
			{
				for (int y = y1; y <= y2; y++)
					for (int x = x1; x <= x2; x++)
						if (iGrid.getComponent(x, y) is CATAppInstanceProfile inst && !apps.Contains(inst))
							apps.Add(inst);
			}
			else
			{
				_childComponent = new CATComponent[bands.Count];
				bool single = true;
				for (int i = 0; i < bands.Count; i++)
				{
					CATComponent child = _childComponent[i] = new CATComponent();
					if (_alignType == 1)
						child.init(x1, x2, bands[i][0], bands[i][1], iGrid);
					else
						child.init(bands[i][0], bands[i][1], y1, y2, iGrid);
					single &= child._childComponent == null && (child._appInstance == null || child._appInstance.Length == 1);
					if (child._appInstance != null)
						apps.AddRange(child._appInstance);
				}
				if (!single)
					apps.Clear();
				else
					_childComponent = null;
			}
			if (apps.Count > 0)
				_appInstance = apps.ToArray();
		}
		
		/// <summary> Bands [first, last] of the lines a1..a2 (rows when iRows, else columns), cut
		/// after each line that no instance of the lines b1..b2 across shares with the next one.
		/// </summary>
		private static List<int[]> cut(int a1, int a2, int b1, int b2, CATGrid iGrid, bool iRows)
		{
			List<int[]> bands = new List<int[]>();
			int start = a1;
			for (int a = a1; a <= a2; a++)
			{
				bool free = true;
				for (int b = b1; b <= b2 && a < a2; b++)
				{
					Object o = iRows ? iGrid.getComponent(b, a) : iGrid.getComponent(a, b);
					free &= o == null || o != (iRows ? iGrid.getComponent(b, a + 1) : iGrid.getComponent(a + 1, b));
				}
				if (free)
				{
					bands.Add(new int[] { start, a });
					start = a + 1;
				}
			}
			return bands;
		}
		
		public virtual int getAlignType()
		{
			return _alignType;
		}
		
		public virtual CATAppInstanceProfile[] getAppInstance()
		{
			return _appInstance;
		}
		
		public virtual CATComponent[] getChildComponent()
		{
			return _childComponent;
		}
	}
}
