using System;
using System.Runtime.CompilerServices;
using com.ms.vjsharp.lang;
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog
{
    /// <summary>
    /// <exnote>
    /// <p>
    /// This class provides a place holder in a dialog hierarchy for a
    /// 2 dimensions viewer.
    /// </p>
    /// </exnote>
    /// </summary>
    public class CAT2DViewer : CATViewer
    {    
        /// <summary>
        /// <exnote>
        /// 
        /// Creates a two-dimensional viewer.
        /// 
        /// </exnote>
        /// 
        /// <param name="iParent">
        /// The parent.
        /// </param>
        /// <param name="iName">
        /// The name.
        /// </param>
        /// </summary>
        public CAT2DViewer(CATDialog iParent, System.String iName)
            : base(iParent, iName)
        {
        }
    }
}
