/*
 * Runtime error whose constructor fixes the component to "CATDialog" and passes the message class
 * and details through.
 */
using System;
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog
{

public class CATDialogError
  : CATRuntimeError
{
  public CATDialogError (String iMessageClass,String iMessageDetails)
   : base ("CATDialog",iMessageClass,iMessageDetails)
  { }
}

}
