using System;

namespace com.quavanex.catjdialog
{
    /// <summary>
    /// A single instance is reused: set() overwrites context and command before each dispatch.
    /// </summary>
    public class CATMenuNotification : CATNotification
    {
        //======================================
        //	     Private     DATA
        //======================================
        private System.Object _context;
        /// <summary>
        /// Null until set() is called.
        /// </summary>
        private String        _command;

        /// <summary>
        /// Constructor
        /// </summary>
        public CATMenuNotification(String description) : base(description)
        {
        }

        //======================================
        //	     Methods 
        //======================================

        /// <summary>
        /// Gets the string identifying the command that was used and
        /// sent in didSelect
        /// </summary>
        public virtual String getCommand()
            {return _command;}

        /// <summary>
        /// Gets the context that was used and sent in didSelect
        /// </summary>
        public virtual System.Object getContext()
            {return _context;}

        /// <summary>
        /// Sets the notification's arguments.
        /// </summary>
        /// <param name="iContext">Context. (Sent as user defined data in the notification).</param>
        /// <param name="iCommand">Command to be interpreted by the listener (usually in a switch...case statement)</param>
        public virtual void set(System.Object iContext, String iCommand)
        {
            // No copying: the caller's context object is stored by reference.
            _context = iContext;
            _command = iCommand;
        }
    }
}
