using System;
namespace com.quavanex.catjdialog
{
	using CATIActionBroker = com.quavanex.catjdialog.action.CATIActionBroker;
	using CATLicensingError = com.quavanex.catjsystem.CATLicensingError;
	using com.quavanex.catjsystem.catjsylm;

	/// <summary>Services for CATDialog objects.
	/// </summary>
	public class CATJDialogServices
	{
		/// <summary>
		/// These are the entry kinds for the iTypes argument of checkLicenses. They are compared
		/// with ==, so combining them with | matches none of them (1 | 2 = 3).
		/// </summary>
		public const int FRAMEWORK_TYPE = 0;
		
		public const int PRODUCT_TYPE = 1;
		
		public const int SOLUTION_TYPE = 2;
		
		/// <summary>Verifies that from can open iNames according to License that are
		/// granted. To do this for Product type, the command must be launched
		/// under PPR Context. The code of this method uses the iTypes param
		/// this way :
		/// <ul>
		/// <li>iTypes[i] = FRAMEWORK_TYPE the name iNames[i] must be a framework
		/// else check continues with the next iNames[i+1]
		/// <li>iTypes[i] = PRODUCT_TYPE | SOLUTION_TYPE the name iNames[i]
		/// must be a GRANTED product and launched
        /// under PPR Context else check continues with the next iNames[i+1] 
        /// </ul> 
        /// <p> 
		/// You can define a check like this : Framework check AND (ProductA OR
		/// ProductB) : you can call : checkLicenses(from,
		/// {"Framework","ProductA","ProductB"},
		/// {FRAMEWORK_TYPE,PRODUCT_TYPE,PRODUCT_TYPE})
		/// or
		/// checkLicenses(from, {"Framework","ProductA"},
		/// {FRAMEWORK_TYPE,PRODUCT_TYPE})
		/// or
		/// checkLicenses(from, {"Framework","ProductB"},
		/// {FRAMEWORK_TYPE,PRODUCT_TYPE})
		/// <br>
		/// You can also do some requests as : Framework check AND ProductA : you
		/// can call : checkLicenses(from, {"Framework","ProductA"}, {
		/// FRAMEWORK_TYPE, PRODUCT_TYPE }) or checkLicenses(from, { "Framework",
		/// "Framework" }, { FRAMEWORK_TYPE, FRAMEWORK_TYPE })
		/// @param from the caller of this method. If the caller is in Product Ppr Mode,
		/// the context must be positionned before this call. 
        /// </summary> 
        /// <exception cref="CATLicensingError">gets thrown when the licensing verification fails.</exception>
		public static void  checkLicenses(CATDialog iFrom, System.String[] iNames, int[] iTypes)
		{
			// A null caller fails the check at once, before the license system is queried.
			if (iFrom == null)
				throw new CATLicensingError();

            // Retrieve the license management system in the session
            //
            CATLM lm = com.quavanex.catjsystem.CATLicenseServer.getLM(iFrom.getSession());

            // Retrieve the license management context
            //
            CATLMContext context = com.quavanex.catjsystem.CATLicenseServer.getContext(iFrom.getSession());
            
            // Check array lengths
            //
            if (iNames.Length != iTypes.Length)
                java.lang.System.err.println("iNames and iTypes have not the same number of elements");

            
            // Check if LM is up
            //
            if (lm == null)
                throw new CATLicensingError();
            
            // Entries are tried in order, and the first authorized one returns, so a single
            // granted framework or product is enough. A length mismatch is only printed: extra
            // types are skipped by the iNames.Length guard, and extra names are never checked.
            for (int i = 0; i < iTypes.Length; i++)
			{
                if (iTypes[i] == FRAMEWORK_TYPE && iNames.Length > i)
                {
                    // Check if the framework is granted
                    //
                    if (lm.isFrameworkAuthorized(context, iNames[i], 2))
                        return;
                }  
				// PRODUCT_TYPE and SOLUTION_TYPE are checked the same way; any other type value is
				// skipped.
				if (iTypes[i] == PRODUCT_TYPE || iTypes[i] == SOLUTION_TYPE )
				{
                    // Check product license 
                    //
                    if (iNames.Length > i && lm.isProductAuthorized(context, iNames[i]))
                        return;
				}	
			}
			
			// This is reached when no entry is authorized, including when both arrays are empty.
			throw new CATLicensingError();
		}


		/// <summary>Returns the call back source for a dialog.
		/// </summary>
		/// <param name="iDialog">the CATDialog to consider.
		/// </param>
		/// <returns> a CATCallbackSource object.
		///</returns>
		// Internal
		public static CATCallbackSource getPageHookup(CATDialog iDialog)
		{
			return CATPrivate.getPageHookup(iDialog);
		}
		/// <summary>Returns the action broker for a dialog.
		/// </summary>
		/// <param name="iDialog">the CATDialog to consider.
		/// </param>
		/// <returns> a CATIActionBroker object.
		///</returns>
		public static CATIActionBroker getActionBroker(CATDialog iDialog)
		{
			return CATPrivate.getActionBroker(iDialog);
		}
	}
}
