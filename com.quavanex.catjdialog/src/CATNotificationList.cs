/*
 * Queues pairs of a callback source and a notification in insertion order, and flush later
 * delivers each notification through its own source. Each entry is a two-element array holding the
 * source at index 0 and the notification at index 1, which the index getters read back.
 */
using System;
using System.Runtime.CompilerServices;
using com.quavanex.catjsystem;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.quavanex.catjdialog
{
	public class CATNotificationList
	{
		private java.util.Vector _list;

		public virtual void add(CATCallbackSource source, CATNotification notification)
		{
			_list.addElement(new System.Object[] { source, notification });
		}

		public virtual CATNotification getNotification(int i)
		{
			System.Object[] info = ((System.Object[])_list.elementAt(i));
			return (CATNotification)info[1];
		}

		public virtual CATCallbackSource getSource(int i)
		{
			System.Object[] info = ((System.Object[])_list.elementAt(i));
			return (CATCallbackSource)info[0];
		}

		public virtual int size()
		{
			return _list.size();
		}

		public virtual void flush()
		{
			// Each entry is removed before it is sent. A notification added during a send is then
			// delivered later by this same loop, and an entry whose send throws is not retried.
			while (_list.size() > 0)
			{
				System.Object[] info = ((System.Object[])_list.firstElement());
				_list.removeElementAt(0);
				((CATCallbackSource)info[0]).sendNotification((CATNotification)info[1]);
			}
		}

		public CATNotificationList()
		{
			{
				_list = new java.util.Vector();
			}
		}

		[JavaFlags(4227077)]
		[JavaThrownExceptions(new System.String[] { "1;java/lang/CloneNotSupportedException;" })]
		public virtual System.Object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(4227073)]
		public override System.String ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}
}
