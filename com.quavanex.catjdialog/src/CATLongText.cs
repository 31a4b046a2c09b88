/*
 * A CATLabel variant that never carries an image: both image getters report none, and setImage
 * raises an assertion through the session instead of storing the name.
 */
using System;

namespace com.quavanex.catjdialog
{
    /// <summary>
    /// Label that automatically Align Top Fill the Page space
    /// </summary>
    public class CATLongText : CATLabel
    {
        public CATLongText(CATDialog iDialog, String iName) : base (iDialog, iName)
            {}

        public CATLongText(CATDialog iDialog, String iName, int iLevel) : base(iDialog, iName, iLevel)
            {}

        public override String getImage()
            { return null; }

        public override bool hasImage()
            { return false; }

        /// <summary>
        /// Nothing is stored; the call only raises a session assertion.
        /// </summary>
        public override void setImage(String iImage)
            { getSession().Assert("CATLongText", "CATLongText.CATLongText", "It is no allowed to put image on Long Text component"); }
    }
}
