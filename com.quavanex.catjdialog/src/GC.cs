/*
 * A layout constraint value holding x, y, w and h, an alignment code and a justify code. All six
 * are public fields set once by the constructor. ToString lists all six values in field order.
 */
namespace com.quavanex.catjdialog {
    public class GC
     {
      public int _x , _y , _w , _h , _align , _justify;

    /// <summary>
    /// LEFT 1, RIGHT 2, TOP 4 and BOTTOM 8 are distinct bits and CENTER 0 sets none; FILL, FILLH,
    /// FILLV and NOFILL reuse the values 3, 1, 2 and 0.
    /// </summary>
    public const int BOTTOM = 8;
    public const int CENTER = 0;
    public const int LEFT = 1;
    public const int RIGHT = 2;
    public const int TOP = 4;
    public const int FILL = 3;
    public const int FILLH = 1;
    public const int FILLV = 2;
    public const int NOFILL = 0;

    public GC ( int iX , int iY , int iW , int iH , int iAlign , int iJustify )
     {
      _x = iX;
      _y = iY;
      _w = iW;
      _h = iH;
      _align = iAlign;
      _justify = iJustify;
     }

  public override string ToString ()
     {
	return new java.lang.StringBuffer ().append( "GC(" )
           .append( this._x ).append( "," )
           .append( this._y ).append( "," )
           .append( this._w ).append( "," )
           .append( this._h ).append( " aling=" )
           .append( this._align ).append( " justify=" )
           .append( this._justify ).append( ")" ).ToString ();
     }
}
}
