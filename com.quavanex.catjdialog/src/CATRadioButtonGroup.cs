/*
 * Tracks the one selected radio button of a group: setSelection turns the old button off, records
 * and turns on the new one, then sends the shared Selection notification.
 */
using System;
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog
{
    public class CATRadioButtonGroup : CATCallbackSource
    {
        //************************************
	    //	     Static      DATA
        //************************************
        private static CATNotification _selectionNotification = new CATNotification("Selection");

        //************************************
        //	     Private     DATA
        //************************************
        private String         _name;
        private CATRadioButton _selection;

        //************************************
        //	      Functions
        //************************************
        public virtual CATNotification getSelectionNotification()
            {return _selectionNotification;}

        /// <summary>
        /// Gets the selected radio button.
        /// </summary>
        /// <returns>The selected radio button.</returns>
        public virtual CATRadioButton getSelection()
            {return _selection;}

        /// <summary>Sets the selected radio button.</summary>
        /// <param name="iSelection">The selected radio button.</param>
        public virtual void setSelection(CATRadioButton iSelection)
        {
            // Re-selecting the current button, or passing null when none is selected, returns with
            // no notification.
            if (iSelection==_selection) // nothing is changed
                return;
            if (_selection != null) 
                _selection.setState(false);
            // The field is set before the new button's setState(true), because that call reaches
            // back into this group's setSelection when the button belongs to it; the check above
            // then stops the recursion.
            _selection = iSelection;
            // Passing null clears the selection and still notifies.
            if (_selection != null) 
                _selection.setState(true);
            sendNotification(_selectionNotification);
        }

        public virtual void setName(String name)
            {this._name = name;}

        public virtual String getName()
            {return _name;}

        public CATRadioButtonGroup()
        {
            _name      = null;
            _selection = null;
        }
    }
}
