/*
 * A toolbar widget whose items come from a CATMenuModel, either set directly or resolved from a
 * model URL, laid out HORIZONTAL by default. Each activation goes through _internalActivate, which
 * reuses one shared command notification, stores the command in it, adds it to the given list and
 * records an "Activate" event when record support exists. The toolbar saves no state.
 */
namespace com.quavanex.catjdialog
{
	using System;
	using com.quavanex.catjsystem;
	
	public class CATToolbar:CATDialog
	{
		public const int VERTICAL = 0;
		public const int HORIZONTAL = 1;
		public CATToolbar(CATDialog iParent, System.String iName):base(iParent, iName)
		{
			_model = null;
			_commandNotification = new CATToolbarCommandNotification("Toolbar Command");
			_layout = HORIZONTAL;
		}
		public virtual void  setModelURL(System.String iModelURL)
		{
			_modelURL = iModelURL;
			
			System.Object model = CATPrivate.instanciateModelFromUrl(_modelURL, this);
			
			// When the URL cannot be resolved, or resolves to something other than a CATMenuModel,
			// a warning is printed and the stored URL is cleared, while the current model stays as
			// it was.
			if (model == null)
			{
				System.Console.WriteLine("Warning: could not instanciate model URL [" + iModelURL + "].");
				_modelURL = null;
				return ;
			}
			
			if (model is CATMenuModel)
			{
				setModel((CATMenuModel) model);
				return ;
			}
			
			System.Console.WriteLine("Warning: model URL [" + iModelURL + "] not a CATMenuModel.");
			_modelURL = null;
		}
		public virtual System.String getModelURL()
		{
			return _modelURL;
		}
		public virtual CATToolbarCommandNotification getCommandNotification()
		{
			return _commandNotification;
		}
		public virtual int getLayout()
		{
			return _layout;
		}
		public virtual void  setLayout(int iLayout)
		{
			_layout = iLayout;
		}
		public virtual CATMenuModel getModel()
		{
			return _model;
		}
		public virtual void  setModel(CATMenuModel iModel)
		{
			_model = iModel;
		}
		public virtual bool _internalActivate(CATNotificationList iNotifications, System.String iCommand)
		{
			if (iNotifications != null)
			{
				// The same notification instance is reused, so each activation overwrites the
				// command left by the previous one.
				_commandNotification.set(iCommand);
				iNotifications.add(this, _commandNotification);
				if (getRecordSupport() != null)
					getRecordSupport().addEvent(this, "Activate", new System.Object[]{iCommand});
			}
			// The result is true even without a list, in which case nothing is notified or
			// recorded.
			return true;
		}
		public override System.Object saveState()
		{
			return null;
		}
		public override void  restoreState(System.Object iState)
		{
		}
		private CATMenuModel _model;
		private System.String _modelURL;
		private CATToolbarCommandNotification _commandNotification;
		private int _layout;
	}
}
