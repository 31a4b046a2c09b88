/*
 * A toolbar notification carrying one command string, which is null until set and is overwritten
 * by each later set call.
 */
namespace com.quavanex.catjdialog
{
	using System;
	
	public class CATToolbarCommandNotification:CATNotification
	{
		public CATToolbarCommandNotification(System.String description):base(description)
		{
			_command = null;
		}
		public virtual System.String getCommand()
		{
			return _command;
		}
		public virtual void  set(System.String iCommand)
		{
			_command = iCommand;
		}
		private System.String _command;
	}
}
