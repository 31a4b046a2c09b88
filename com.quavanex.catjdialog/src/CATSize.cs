/*
 * A mutable pair of width and height. The copy constructor treats a null source as 0 by 0.
 */
using System;

namespace com.quavanex.catjdialog
{
	public class CATSize
	{
		public int w;
		public int h;

		public CATSize(int w, int h)
		{
			this.w = 0;
			this.h = 0;
			this.w = w;
			this.h = h;
		}

		public CATSize(CATSize @ref)
		{
			this.w = 0;
			this.h = 0;
			if (@ref != null)
			{
				w = @ref.w;
				h = @ref.h;
			}
			else
			{
				w = 0;
				h = 0;
			}
		}

		public override System.String ToString()
		{
			return "CATSize(" + w + "," + h + ")";
		}
	}
}
