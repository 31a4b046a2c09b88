/*
 * Holds a rectangle as public integer fields x, y, w and h set by the constructor, and prints them
 * as CATRect(x,y,w,h).
 */
namespace com.quavanex.catjdialog
{
    using System;

    public class CATRect
	{
		public int x;
		public int y;
		public int w;
		public int h;
		public CATRect(int x, int y, int w, int h)
		{
			this.x = 0;
			this.y = 0;
			this.w = 0;
			this.h = 0;
			
			this.x = x;
			this.y = y;
			this.w = w;
			this.h = h;
			
			return;
		}

		public override System.String ToString()
		{
			return "CATRect(" + x + "," + y + "," + w + "," + h + ")";
		}
	}
}
