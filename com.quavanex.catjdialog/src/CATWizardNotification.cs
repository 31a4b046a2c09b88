namespace com.quavanex.catjdialog
{
	/// <summary>
	/// Notification sent by a wizard's Previous, Next and Cancel steps.
	/// </summary>
	public class CATWizardNotification : CATNotification
	{
		public CATWizardNotification() : base("Wizard Notification")
		{
		}
	}
}
