/*
 * Holds a yes/no answer alongside a notification's description, stored with setReply and read back
 * with getReply.
 */
using System;
using cor = System.Diagnostics;
using VJNative = com.ms.vjsharp.lang;
using java.lang;
using java.io;
using java.util;
using java.util.zip;

namespace com.quavanex.catjdialog
{
	public class CATReplyNotification : CATNotification
	{
		public const int NO = 1;
		public const int YES = 2;
		/// <summary>
		/// Stays 0, which is neither NO nor YES, until setReply is called.
		/// </summary>
		private int _reply;

		public CATReplyNotification (System.String description) : base (description)
		{
		}

		public virtual int getReply ()
		{
			return _reply;
		}

		public virtual void setReply (int iReply)
		{
			_reply = iReply;
		}
	}
}
