using System;
using System.Runtime.CompilerServices;
using com.ms.vjsharp.lang;
using java.util;
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog
{
	/**
	 * Handles a set of dialog children that are displayed according to a
	 * card layout model.
	 *
	 * @see #setCurrentCard
	 * @see #getCurrentCard
	 */
	public class CATCardContainer : CATDialog
	{
		private static CATNotification _currentCardChanged = new CATNotification("CurrentCardChanged");

		private CATDialog _current;

		/**
		 * Constructs a CATCardContainer.
		 *
		 * @param iName
		 *            the name of the cardContainer
		 */
		public CATCardContainer(CATDialog iParent, System.String iName) : base(iParent,iName)
		{
			_current = null;
		}

		/**
		 * Sets the current card from its name
		 * @param iCard
		 *            the name of the card to show
		 * @see #getCurrentCard
		 */
		public virtual void setCurrentCard(System.String iCard)
		{
			// An unknown name sets _current to null; the next getCurrentCard then falls back to
			// the first child.
			CATDialog card = getChild(iCard);
			if (card == _current)
				return;
			_current = card;

			// The notification is sent once _current has changed, so listeners see the new card.
			sendNotification(getCurrentCardChangedNotification());
		}

		/**
		 * Returns the name of the current card
		 * @return  The name of the current displayed card.
		 * @see #setCurrentCard
		 */
		public virtual System.String getCurrentCard()
		{
			if (_current == null)
			{
				// With no current card, the first child is chosen and remembered as current.
				Enumeration items = getChildren();

				if (items != null)
				{
					if (items.hasMoreElements())
						_current = (CATDialog)items.nextElement();
				}
			}

			return ((_current != null) ? _current.getName() : null);
		}

		/**
		 * Returns the notification sent when the current card changed event occurs.
		 * @return  The current card changed notification of the card container.
		 * @see UserDialog#sendNotification
		 */
		public virtual CATNotification getCurrentCardChangedNotification()
		{
			return _currentCardChanged;
		}

		/**
		 * @see CATDialog#saveState
		 */
		public override Object saveState()
		{
			// Card selection is not saved or restored.
			return null;
		}

		/**
		 * @see CATDialog#restoreState
		 */
		public override void restoreState(Object iState)
		{
		}
	}
}
