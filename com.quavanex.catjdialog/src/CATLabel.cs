using System;
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog
{
	/// <summary>
	/// This object describes one presentation element.
	/// The behaviour of this element is defined in the name attribute of the ui Label tag of the configuration file.
	/// When instantiated in a dialog, its presentation is defined by the text contents of the IHM_Table_*.CATNls file (IHM not translatable)
	/// or the IHM_Context_*.CATNls file corresponding to the current workbench.
	/// The label allows to put emphasis hierarchy. There are up to three levels in this emphasis hierarchy.
	/// <br><b>Recommended Use</b>: <br> Use a CATLabel to create text in an interface.
	/// </br>
	/// </summary>
	public class CATLabel : CATLeafElement
	{
        /// <summary>
        /// Emphasis level, documented as 0, 1 or 2; setLevel does not check the range.
        /// </summary>
        private int    _level;
        private String _title;
        /// <summary>
        /// Separate from _title because initFromXML sets _title to an empty string while marking
        /// the title absent.
        /// </summary>
        private bool   _hasTitle;
        private String _image;
        private bool   _hasImage;
        private String _tooltip;

        /// <summary>
        /// Creates a CATLabel element to be inserted in the dialog frame hierarchy.
		/// CATLabels are mainly used to represent the title of another element.
        /// </summary>
        /// <param name="iDialog">
        /// The container's document.<br>
        /// The parent widget of your element.
        /// </param>
        /// <param name="iName">The element's unique name</param>
        public CATLabel(CATDialog iDialog, String iName) : this (iDialog, iName, 0)
		    {}

        /// <summary>
        /// Creates a CATLabel element to be inserted in the dialog frame hierarchy.
        /// </summary>
        /// <param name="iDialog">
        /// The container's document<br>
        /// The parent widget of your element.
        /// </param>
        /// <param name="iName">The element's unique name</param>
		public CATLabel(CATDialog iDialog, String iName, int iLevel) : base (iDialog, iName)
            {
                // The fields are reset, then _level and _tooltip are overwritten below; only the
                // final values matter.
                _level   = 0;
                _title   = null;
                _hasTitle = false;
                _image   = null;
                _hasImage = false;
                _tooltip = null;
                _level   = iLevel; 
                // The tooltip defaults to the NLS "Tooltip" entry, or an empty string when none
                // exists.
                _tooltip = getNLS("Tooltip", ""); 
            }

		/// <summary>
		/// Gets the CATLabel title.
		/// </summary>
		/// <returns>The text to display.</returns>
        public virtual String getTitle()
            { return _title; }

		/// <summary>
		/// Sets the CATLabel title.
		/// </summary>
        /// <param name="iTitle">The text to display.</param>
        public virtual void setTitle(String iTitle)
            {
                // A null title clears it, and notifies only if a title was previously set, so
                // repeated nulls send nothing.
                if (iTitle == null)
                {
                    if (_hasTitle)    
                    {
                        _hasTitle = false;
                        _title = null;
                        sendNotification(CATPrivate._refreshTitle);
                    } 
                } 
                else if (_title==null || iTitle.CompareTo(_title)!=0)
                {
                    _hasTitle = true;
                    _title   = iTitle;
                    sendNotification(CATPrivate._refreshTitle);
                }
            }

        /// <summary>
        /// Gets the CATLabel title.
        /// </summary>
        /// <returns>Returns <code>true</code> if a title has been defined for this CATLabel.</returns>
        public virtual bool hasTitle()
            {return _hasTitle;}

		/// <summary>
		/// Gets the CATLabel presentation level
		/// </summary>
        /// <returns>0, 1 or 2, 2 being the highest level</returns>
        public virtual int getLevel()
            {return _level;}

		/// <summary>
		/// Sets the CATLabel presentation level.
		/// </summary>
        /// <param name="iLevel">0, 1 or 2, 2 being the highest level</param>
        public virtual void setLevel(int iLevel)
            {_level = iLevel;}

		/// <summary>
		/// Gets the image file name of the CATLabel.
		/// </summary>
        /// <returns>Image file name.</returns>
        public virtual String getImage()
            {return _image;}

		/// <summary>
		/// Sets the image file name of the CATLabel.
		/// </summary>
        /// <param name="iImage">Image file name.</param>
        public virtual void setImage(String iImage)
            {
                // Same pattern as setTitle: null clears and notifies once, and an equal name is
                // ignored.
                if (iImage == null)
                {
                    if (_hasImage)    
                    {
                        _hasImage = false;
                        _image = null;
                        sendNotification(CATPrivate._refreshImage);
                    } 
                } 
                else if (_image == null || iImage.CompareTo(_image)!=0)
                {
                    _image    = iImage;
                    _hasImage = true;
                    sendNotification(CATPrivate._refreshImage);
                }
            }

        /// <summary>
        /// Gets the CATLabel image of the CATLabel.
        /// </summary>
        /// <returns>Returns <code>true</code> if an image file name has been defined.</returns>
        public virtual bool hasImage()
            {return _hasImage;}

		/// <summary>
		/// Gets the tooltip of the CATLabel (Obsolete).
		/// </summary>
        /// <returns>null if no tooltip defined<br>tooltip as is defined in NLS if any</returns>
        public virtual String getTooltip()
            {return _tooltip;}

        /// <summary>sets the tooltip of the CATLabel (Obsolete).</summary>
        /// <param name="iTooltip">tooltip as is defined in NLS if any</param>
        public virtual void setTooltip(String iTooltip)
            {_tooltip = iTooltip;}

        /// <summary>Gets the value of attributes contained in this node and all the
        /// subnodes.</summary>
        /// <param name="iNode">a reference on the reference node</param>
        public override void initFromXML(CATXMLNode iNode)
            {
                base.initFromXML(iNode);
                // The attribute defaults to "true" and is compared case-insensitively, so a label
                // shows a title unless it is disabled explicitly.
                _hasTitle = (iNode.getAttr("hasText", "true").ToLower().Equals("true"));
                if (_hasTitle)
                {
                    // A title already set in code before initFromXML is kept; otherwise the NLS
                    // "Title" entry is used, falling back to the element name.
                    if (_title == null)
                        _title = getNLS("Title", getName());
                }
                else
				    _title = "";

                // Unlike the title, the image is off unless the attribute is present and equal to
                // "true".
                _hasImage = (iNode.getAttr("hasImage", "false").ToLower().Equals("true"));
                if (_hasImage)
                {
                    if (_image == null)
                        _image = getNLS("Image", getName());
                }
                else
				    _image = "";
            }

        /// <summary>
        /// Saved as strings: level, title, image, tooltip. The _hasTitle and _hasImage flags are
        /// not included.
        /// </summary>
        public override System.Object saveState()
        {
            System.String[] result = new System.String[4];
            result[0] = _level+"";
            result[1] = _title;
            result[2] = _image;
            result[3] = _tooltip;
            return result;
        }
    }
}
