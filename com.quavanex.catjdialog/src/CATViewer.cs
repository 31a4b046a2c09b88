namespace com.quavanex.catjdialog {
    /// <summary>
    /// Holds one pending action for the client and the viewer descriptors that onViewerUpdate
    /// receives as text.
    /// </summary>
    public class CATViewer : CATDialog
     {
      private CATViewerAction action;
	private CATViewerDescriptor[] descriptors;
	private CATViewerDescriptor[] descriptors3D;
	private CATViewerDescriptor[] descriptors2D;
      private CATViewerDescriptor currentDescriptor;
	private string[] docs3DLoaded;
	private string[] docs2DLoaded;
      private bool is3Dready;
      private bool is2Dready;
      private int lastModelType;

    public const int CATVIEWER_TYPE_3D = 1;
    public const int CATVIEWER_TYPE_2D = 2;

    public CATViewer ( CATDialog iParent , string iName ) : base ( iParent , iName )
     {
      this.descriptors = null;
      this.descriptors3D = null;
      this.descriptors2D = null;
      this.currentDescriptor = null;
      this.is3Dready = false;
      this.is2Dready = false;
      this.lastModelType = 0;
      // The callback is keyed by getUUID, which is the session ID, so every viewer in the same
      // session registers under the same key.
      CATHookup hookup = CATHookup.getHookup ( com.quavanex.catjsystem.CATSession.getCurrentSession () );
      hookup.addCallback ( new CATViewerNotification ( null , this.getUUID () ) , this , "onViewerUpdate" , null );
     }

    /**
     * Load specified model in new 3D or 2D viewer depending on the viewer type
     *
     * @param model Path or URL of the model
     *
     * @param viewerType CATVIEWER_TYPE_3D or CATVIEWER_TYPE_2D
     *
     * @return void
     *
     * @exception CATViewerException: unhandled viewer type
     */
    public virtual void load ( string model , int viewerType )
     {
      // An unknown type throws before lastModelType changes, so getViewerType keeps its previous
      // value.
      switch ( viewerType )
       {
      case CATVIEWER_TYPE_3D:
	openInNew3DViewer ( new string [ 1 ] { model } );
       break;
      case CATVIEWER_TYPE_2D:
	openInNew2DViewer ( new string [ 1 ] { model } );
       break;
      default:
       throw new com.quavanex.catjdialog.CATViewerException ( "Invalid Viewer Type" );
       }
      this.lastModelType = viewerType;
     }

    /**
     * @return int
    */
    public virtual int getViewerType () {
	  return lastModelType;
    }

    /**
     *
     * Change the list of documents shown in new 3D viewer.
     * Restart the viewer specified by getUUID() with a new list of documents.
     *
     * @param model Array of path names to the .cat files (.CATSupport .CATPart .CATDrawing .CATProduct .CATPrd .CATMfg .catxd)
     *
     * @return void
     */
    public virtual void openInNew3DViewerAndExecuteScripts ( string[] iDocs , string[] scripts )
     {
      // The caller's array is stored as is, so later changes to iDocs also change the loaded list.
      this.is3Dready = true;
	this.docs3DLoaded = iDocs;
      // Mode 0 opens 3D, 1 opens 2D and 2 adds to a viewer. A later call replaces an action that
      // getAction has not yet taken.
      this.action = new CATViewerAction ( iDocs , scripts , CATViewerAction.OPEN_IN_3D );
       sendNotification(com.quavanex.catjdialog.CATPrivate._refreshUrl);
        return;
     }

    /**
     *
     * Change the list of documents shown in new 3D viewer.
     * Restart the viewer specified by getUUID() with a new list of documents.
     *
     * @param model Array of path names to the .cat files (.CATSupport .CATPart .CATDrawing .CATProduct .CATPrd .CATMfg .catxd)
     *
     * @return void
     */
    public virtual void openInNew3DViewer ( string [ ] iDocs )
     {
      openInNew3DViewerAndExecuteScripts ( iDocs , null );
     }

    /**
     *
     * Change the list of documents shown in new 2D viewer.
     * Restart the viewer specified by getUUID() with a new list of documents.
     *
     * @param model Array of path names to the .cat files (.CATDrawing)
     *
     * @return void
     */
    public virtual void openInNew2DViewerAndExecuteScripts ( string[] iDocs , string[] scripts )
     {
      this.is2Dready = true;
	this.docs2DLoaded = iDocs;
      this.action = new CATViewerAction ( iDocs , scripts , CATViewerAction.OPEN_IN_2D );
       sendNotification(com.quavanex.catjdialog.CATPrivate._refreshUrl);
      return;
     }

    /**
     *
     * Change the list of documents shown in new 2D viewer.
     * Restart the viewer specified by getUUID() with a new list of documents.
     *
     * @param model Array of path names to the .cat files (.CATDrawing)
     *
     * @return void
     */
    public virtual void openInNew2DViewer ( string[] iDocs )
     {
      openInNew2DViewerAndExecuteScripts ( iDocs , null );
     }

    /**
     *
     * Add a list of documents in the list of loaded documents of a the viewer specified
     * by iViewerID. This is done via a command.
     *
     * @iDocs Array of path names to the .cat files (.CATSupport .CATPart .CATDrawing .CATProduct .CATPrd .CATMfg .catxd)
     *
     * @iViewerID ID of the targeted viewer, i.e. corresponding to its viewer descriptor.
     *
     * @return void
     */
    public virtual void addInViewer(string[] iDocs, string iViewerID)
     {
	//MAJ list des docs loadés en fonction du type de viewer
	if(this is CAT3DViewer) {
		//On commence à garder l'ancien tableau de noms
		int resultSize =  docs3DLoaded.Length + iDocs.Length;
		// docs3DLoaded must already be set by an open or setURL call. The list is chosen by
		// runtime type, not by iViewerID. Example: 2 loaded plus 1 new gives 3 entries, with the
		// new one at index 2.
		string [] result = new string [ resultSize ];
		//On copie l'ancienne liste des docs loadés dans le viewer
		java.lang.System.arraycopy( docs3DLoaded , 0 , result , 0  , docs3DLoaded.Length );
		//on complete le nouveau tableau de noms avec la liste des nouveaux documents qu'on va loader
		for ( int i = 0 ; i < iDocs.Length ; i++)
			result[docs3DLoaded.Length + i] = iDocs[i];
		docs3DLoaded = result;
	} else {
		//On commence à garder l'ancien tableau de noms
		int resultSize =  docs2DLoaded.Length + iDocs.Length;
		// docs2DLoaded must already be set. Any viewer that is not a CAT3DViewer lands here.
		string [] result = new string [ resultSize ];
		//On copie l'ancienne liste des docs loadés dans le viewer
		java.lang.System.arraycopy( docs2DLoaded , 0 , result , 0  , docs2DLoaded.Length );
		//on complete le nouveau tableau de noms avec la liste des nouveaux documents qu'on va loader
		for ( int i = 0 ; i < iDocs.Length ; i++)
			result[docs2DLoaded.Length + i] = iDocs[i];
		docs2DLoaded = result;
	}

      // Only the new documents go into the action, tagged with the target viewer ID.
      this.action = new CATViewerAction ( iDocs , null, CATViewerAction.ADD_IN , iViewerID);
       sendNotification(com.quavanex.catjdialog.CATPrivate._refreshUrl);
        return;
     }

    /**
     * @return CATViewerDescriptor[]
     */
    public virtual CATViewerDescriptor [ ] getDescriptors ()
     {
	  return descriptors;
     }

    /**
     * @return CATViewerDescriptor[]
     */
    public virtual CATViewerDescriptor [ ] getDescriptors3D ()
     {
	  return descriptors3D;
     }

    /**
     * @return CATViewerDescriptor[]
     */
    public virtual CATViewerDescriptor [ ] getDescriptors2D ()
     {
	  return descriptors2D;
     }

    /**
     * @return CATViewerDescriptor
     */
    public virtual CATViewerDescriptor getCurrentDescriptor ()
     {
	  return currentDescriptor;
     }

    /**
     * @return CATViewerAction
     */
    public virtual CATViewerAction getAction ()
     {
      // The action is handed out once. A second call returns null until another load or add.
      CATViewerAction pending = this.action;
      this.action = null;
      return pending;
     }

    /**
     * Returns the identifier of the current session.
     * This value is used in the addDocument calls to specify client's documents hook.
     *
     * @return string
     */
    public virtual string getUUID ( )
     {
	  // This is per session, not per viewer; two viewers in one session return the same value.
	  return com.quavanex.catjsystem.CATSession.getCurrentSession ().getID ();
     }

    /**
     * Returns true if viewer is ready to receive async openInNew3DViewer call
     *
     * @return boolean
     */
    public virtual bool isReadyFor3D ()
     {
	  return is3Dready;
     }

    /**
     * Returns true if viewer is ready to receive async openInNew2DViewer call
     *
     * @return boolean
     */
    public virtual bool isReadyFor2D ()
     {
	  return is2Dready;
     }

    /**
     * @deprecated
     *
    */
    [System.Obsolete]
    public virtual CATDialog getProperty () {
	  java.lang.System.@out.println ("NCT - CATViewer::getProperty - DEPRECATED");
	  return getChild( "Property");
    }
    /**
     * @deprecated
     *
    */
    [System.Obsolete]
    public virtual string getURL () {
	  java.lang.System.@out.println("NCT - CATViewer::getURL - DEPRECATED");
	  // Null until descriptors of the matching type arrive, then an empty string.
	  return (this is CAT3DViewer )
                ? ( ( this.descriptors3D == null )
                       ? null
                       :  "")
                : ( ( this.descriptors2D == null )
                       ? null
                       : "");
    }

    /**
     * @deprecated
     *
    */
    [System.Obsolete]
    public virtual void setURL(string iURL) {
	  java.lang.System.@out.println ("NCT - CATViewer::setURL - DEPRECATED");
	  string[] array = new string [ 1 ] { iURL };
	  if ( this is CAT3DViewer )
        {
	   this.docs3DLoaded = array;
         openInNew3DViewer ( array );
        }
       else
        {
	   this.docs2DLoaded = array;
         openInNew2DViewer ( array );
        }
    }

    /**
     * @deprecated
     *
    */
    [System.Obsolete]
    public virtual void setDocuments ( string[] iDocs ) {
	  java.lang.System.@out.println ("NCT - CATViewer::setDocuments - DEPRECATED");
    }
    
    /**
     * Returns the list of documents in the viewer associated with this getUUID().
     * 
     * @return Array of names of loaded documents (.CATSupport .CATPart .CATDrawing .CATProduct) 
     */
    public virtual string[] getDocuments () {
	  return (this is CAT3DViewer )
	       ? this.docs3DLoaded
	       : this.docs2DLoaded;
    }

    /**
     * @deprecated
     *
    */
    [System.Obsolete]
    public virtual void addDocument ( string iDoc ) {
	
     java.lang.System.@out.println ( "NCT - CATViewer::addDocument - DEPRECATED" );
	//Some tests are done to call the addInViewer function with the corresponding descriptor.
	string[] docs = new string [ 1 ] { iDoc };
      if ( this is CAT3DViewer )
        {
	   // The first descriptor of the matching type is the target. Without descriptors, the session
	   // ID is used as the viewer ID.
	   if (descriptors3D != null)
           {
	      addInViewer ( docs , descriptors3D[0].getViewerID() );
	    return;
           }
        }
       else
        {
	   if (descriptors2D != null) {
	      addInViewer ( docs , descriptors2D[0].getViewerID() );
	    return;
           }
        }
      addInViewer ( docs , (this.getUUID ()));
    }

    /**
     * @deprecated
     *
     * @return double
     */
    [System.Obsolete]
    public virtual double getWebID () {
	  java.lang.System.@out.println ( "NCT - CATViewer::getWebID - DEPRECATED" );
	  return 0;
    }

    /**
     * @param CATDialog iDialog
     * @param CATNotification iNotification
     * @param Object iData
     * @return void
     */
    public virtual void onViewerUpdate(CATDialog iDialog, CATNotification iNotification, object iData) {
        int i;
        java.lang.System.@out.println ( "!!! onViewerUpdate" );
	  // Payload: four lines per descriptor, namely id, url, type and current flag, each ending in
	  // '\n'. Example: "a\nu\n3D\ncurrent\nb\nv\n2D\n\n" has 8 newlines, which gives 2
	  // descriptors.
	  if ( iNotification is CATViewerNotification )
        {
         CATViewerNotification cvn = (CATViewerNotification) iNotification;
	   string data = (string) cvn.getObject ();
	   if ( data != null )
          {
           // Any non-null payload drops all earlier descriptors, even one that yields none.
           this.descriptors = null;    
		   this.descriptors3D = null;
		   this.descriptors2D = null;
           this.currentDescriptor = null;
		   int nbcnt3D = 0;
		   int nbcnt2D = 0;
           //Counting \n occurences, four for each viewer descriptor..
           int nbocc = 0;
           for ( i=0 ; i < data.Length ; i++ ) if ( ( data[ i ] ) == '\n' ) nbocc++; 
		   // Integer division drops incomplete records; 9 newlines still give 2 descriptors.
		   nbocc/=4;
           if ( nbocc > 0 ) 
            {
              CATViewerDescriptor[] result = new CATViewerDescriptor [ nbocc ];
              for ( i = 0 ; i < nbocc ; i ++ ) 
               {
                int p = data.IndexOf( '\n' ) ;
                if ( p == -1 ) return;
                string id = data.Substring( 0 , p );
                data = data.Substring( p + 1 );
                p = data.IndexOf ( '\n' );
                if ( p == -1 ) return;
                string url = data.Substring( 0 , p );
                data = data.Substring( p + 1 );
                p = data.IndexOf( '\n' );
                if ( p == -1 ) return;
                string strType = data.Substring( 0 , p );
                data = data.Substring( p + 1 );
                int type = 0;
                // Any type text other than "3D" is counted as 2D (type 1).
                if ( strType.Equals( "3D" ) )
                 {
			 type = CATViewerDescriptor.TYPE_3D;
			 nbcnt3D++;
		   }
                 else
                  {
			 type = CATViewerDescriptor.TYPE_2D;
			 nbcnt2D++;
		   }
                p = data.IndexOf( '\n' );
                if ( p == -1 ) return;
                string currentType = data.Substring( 0 , p );
                data = data.Substring( p + 1 );
                bool current;
                if ( currentType.Equals( "current" ) ) current = true;
                 else current = false;
                // If several records are marked "current", the last one wins.
                result[i] = new CATViewerDescriptor ( url , id , type , current );
                //remember the current descriptor
                if ( current ) currentDescriptor = result[i];
               }

             // Arrays exist only for types present, so getDescriptors3D or getDescriptors2D stays
             // null when none of that type arrived. The counts size them exactly for the split
             // below.
             if ( nbcnt3D > 0 ) descriptors3D = new com.quavanex.catjdialog.CATViewerDescriptor[ nbcnt3D ] ;  
		   if ( nbcnt2D > 0 ) descriptors2D = new com.quavanex.catjdialog.CATViewerDescriptor[ nbcnt2D ] ;  
		   int i3D = 0;
		   int i2D = 0 ;
		   for (i = 0; i < result.Length ; ++i)
		    {
                    //we know result is 3d or 2d..
		      if ( result[i].getType() == CATViewerDescriptor.TYPE_3D)
               {
				descriptors3D[i3D] = result[i]; 
				i3D++;
			   }
                     else
                      {
				descriptors2D[i2D] = result[i]; 
				i2D++;
			   }
              }

             
             // All records are kept in payload order. An early return above leaves this and both
             // split arrays null.
             descriptors = result;
            }
           return;
          }
        }
	  return;
     }
  }
}
