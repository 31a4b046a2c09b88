/*
 * Keeps its documents in a work area child, which the constructor creates and which is later found
 * again by the name WorkArea. Activation adds a persistent entry to that area, and both stacking
 * overloads set a transient one. Unstacking always returns false, and record state is not written.
 */
using System;
using System.Runtime.CompilerServices;
using com.quavanex.catjsystem;
using com.ms.vjsharp.cor;
using java.lang;

namespace com.quavanex.catjdialog
{
	[JavaInterfaces(new System.String[] { "1;com/quavanex/catjdialog/CATIMultiViewedDocMgr;" })]
	public class CATPortal : CATDocumentManager, CATIMultiViewedDocMgr
	{
		private System.String _title;

		public CATPortal(CATDialog iParent, System.String iName)
			: base(iParent, iName)
		{
			new CATWorkArea(this, "WorkArea");
		}

		public virtual CATDialog getHeader()
		{
			return getChild("Header");
		}

		public virtual CATWorkArea getWorkArea()
		{
			return (CATWorkArea)getChild("WorkArea");
		}

		// Probes Starter0, Starter1 and so on until a name is missing. With Starter0, Starter1 and
		// Starter3 present, the result is 2.
		public virtual int countStarterAreas()
		{
			int i = 0;
			while (true)
			{
				CATDialog dialog = getChild("Starter" + i);
				if (dialog == null)
					break;
				i++;
			}
			return i;
		}

		public virtual CATDialog getStarterArea(int iArea)
		{
			return getChild("Starter" + iArea);
		}

		[JavaFlags(4)]
		public override bool isChildDisplayed(CATDialog iChild)
		{
			return true;
		}

		[JavaFlags(4)]
		public override bool displayChild(CATDialog iChild)
		{
			// Showing a child means asking the parent to display this portal. A portal with no
			// parent reports success.
			if (getParent() == null)
				return true;
			return getParent().displayChild(this);
		}

		override
		public CATDialog _internalDoActivate(bool iRecord, System.String iCommand, System.String iDocument)
		{
			CATWorkArea workarea = getWorkArea();
			return workarea.addPersistent(iCommand, iDocument);
		}

		[JavaFlags(4)]
		override
		public CATDialog _internalDoStack(bool iCheck, System.String iCommand, System.String iDocument)
		{
			CATWorkArea workarea = getWorkArea();
			return workarea.setTransient(iCommand, iDocument);
		}

		[JavaFlags(4)]
		override
		public CATDialog _internalDoStack(bool iCheck, bool iInStacker, java.lang.Class iClass, System.String iDocument, System.String iCommandName)
		{
			CATWorkArea workarea = getWorkArea();
			return workarea.setTransient(iClass, iDocument);
		}

		[JavaFlags(4)]
		override
		public bool _internalDoUnstack(bool iCheck)
		{
			return false;
		}

		public override void _internalRecordState(CATRecord iRecord, bool iRecursive)
		{
		}

		public virtual bool allowsViews()
		{
			return true;
		}

		public virtual System.String getTitle()
		{
			// A title from setTitle takes precedence. Otherwise the title comes from getNLS with
			// the key Title and this dialog's name.
			if (_title == null)
				return getNLS("Title", getName());
			return _title;
		}

		public virtual void setTitle(System.String iTitle)
		{
			_title = iTitle;
		}
	}
}
