using com.quavanex.catjsystem ;

using java.util ;

namespace com.quavanex.enovcollaborativeworkspace.enovcwsutils
{
  public class ENOVParamManager 
  {

    //--------------------------------------------------------------------------------------
    private static CATTrace _trace = new CATTrace("ENOVParamManager");
    //--------------------------------------------------------------------------------------

  /**
   * Builds a String from the passed Vector.
   * @param args a Vector of object
   * @return a String built with the different elements contained in the list
   *  The different args are separated by '&'
   *  eg:
   *  use makeString(makeVector(myArgs))
   */
    public static string makeString(Vector args)
       {
       // An empty Vector gives "", which makeVector turns back into an empty Vector.
       string result = "" ;

       for(int i=0;i<args.size();i++)
         {
         if(i==0)
           {
           // The first element takes no leading separator; later ones are prefixed with '&', so
           // {"a","b","c"} becomes "a&b&c".
           result = args.elementAt(0).ToString() ;
           }
         else
           {
           result = result + "&" + args.elementAt(i) ;
           }
         }

       return(result) ;
       }

  /**
   * Build a list from a string.
   * @param args string to parse
   * use makeString(makeVector(myArgs))
   *  to get the same string in a different order for example.
   */
    public static Vector makeVector(string args)
       {
       // Runs of '&' count as one separator and empty tokens are dropped, so "a&&b" and "a&b" both
       // give {"a","b"}; an element that itself held '&' comes back split.
       StringTokenizer stok = new StringTokenizer(args,"&") ;
       Vector           argv = new Vector() ;

       while(stok.hasMoreTokens())
         {
         argv.addElement(stok.nextElement()) ;
         }

       return(argv) ;
       }

  }
}
