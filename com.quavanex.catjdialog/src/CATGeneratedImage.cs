using System;
namespace com.quavanex.catjdialog
{
	using java.util;
	
	/// <summary>The CATGeneratedImage class creates an image dynamically generated.
	/// </summary>
	public class CATGeneratedImage : CATDialog
	{
		private System.String _servlet;
		private System.String _title;
		private System.String _id;
		/// <summary>
		/// Width and height have no range check; any int given to the setters is kept as is.
		/// </summary>
		private int _width;
		private int _height;
		
		/// <summary>
		/// By default there is no servlet, title or image ID, and the image is 50 by 50.
		/// </summary>
		public CATGeneratedImage(CATDialog iParent, System.String iName):base(iParent, iName)
		{
			_servlet = null;
			_title = null;
			_id = null;
			_width = 50;
			_height = 50;
		}
		/// <summary>Returns the associated servlet name.
		/// </summary>
		/// <returns> a string representing the name of the servlet associated.
		/// </returns>
		public virtual System.String getServlet()
		{
			return _servlet;
		}
		/// <summary>Set the associated servlet name.
		/// </summary>
		/// <param name="iServlet">a string representing the associated servlet.
		///</param>
		public virtual void  setServlet(System.String iServlet)
		{
			_servlet = iServlet;
		}
		/// <summary>Returns the image status.
		/// </summary>
		/// <returns>a string representing the current title of the image.
		/// </returns>
		public virtual System.String getTitle()
		{
			
			// An explicit title wins. With none set, the NLS 'Title' key is used, falling back to
			// the control name, so setTitle(null) returns to this fallback.
			if (_title == null)
				return getNLS("Title", getName());
			else
				return _title;
		}
		/// <summary>Set the image title.
		/// </summary>
		/// <param name="iTitle">a string representing the new image title.
		///</param>
		public virtual void  setTitle(System.String iTitle)
		{
			_title = iTitle;
		}
		/// <summary>Get the associated image ID.
		/// </summary>
		/// <returns>a string representing the image id.
		/// </returns>
		public virtual System.String getImageID()
		{
			return _id;
		}
		/// <summary>Set the associated image ID.
		/// </summary>
		/// <param name="iID">a string representing the image id.
		///</param>
		public virtual void  setImageID(System.String iID)
		{
			_id = iID;
		}
		/// <summary>Return the associated image width.
		/// </summary>
		/// <returns> an integer representing the image width.
		/// </returns>
		public virtual int getWidth()
		{
			return _width;
		}
		/// <summary>Sets the associated image width.
		/// </summary>
		/// <param name="iWidth">an integer representing the  image width.
		///</param>
		public virtual void  setWidth(int iWidth)
		{
			_width = iWidth;
		}
		/// <summary>Return the associated image height.
		/// </summary>
		/// <returns>an integer representing the image height.
		/// </returns>
		public virtual int getHeight()
		{
			return _height;
		}
		/// <summary>Sets the associated image height.
		/// </summary>
		/// <param name="iHeight">an integer representing the image height.
		///</param>
		public virtual void  setHeight(int iHeight)
		{
			_height = iHeight;
		}
		
		//PRIVATE
		/// <summary>Wrapper for saving state. For internal use only.
		/// </summary>
		public override System.Object saveState()
		{
			// No state is saved here: servlet, title, image ID and size are not carried over by
			// saveState or restoreState.
			return null;
		}
		/// <summary>Wrapper for restoring state. For internal use only.
		/// </summary>
		/// <param name="iState">this value is ignored.
		///</param>
		public override void  restoreState(System.Object iState)
		{
		}
	}
}
