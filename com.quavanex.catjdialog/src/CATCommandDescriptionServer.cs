using System;
using java.util;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyenv;
using com.quavanex.catjsystem.catjsymonitor;

namespace com.quavanex.catjdialog
{

/**
 * Service that contains the command description. 
 */
public partial class CATCommandDescriptionServer : CATServer
{

  /// <summary>
  /// Entries in _name2Command are either CommandInfo or OptionInfo, so every reader tests the type
  /// before casting.
  /// </summary>
  private static CATIMonitor    _trace = CATJSyMonitorServices.getCATIMonitor("CATCommandDescriptionServer");
  private Hashtable             _name2Command;
  private Hashtable             _name2Path;
  private Hashtable             _name2PortalTool;
  private Hashtable             _name2PortalInit;
  private OptionInfo            _rootOptionNode;
  private String                _installPath;

/**
 * Builds an empty description service.
 */
public CATCommandDescriptionServer()
{
  _name2Command    = new Hashtable();
  _name2Path       = new Hashtable();
  _name2PortalTool = new Hashtable();
  _name2PortalInit = new Hashtable();
  _rootOptionNode  = new OptionInfo();
}

/**
 * Initialize this service.
 */
public override void init(CATEnvironment iEnv)
{
  _trace.traceText("CATCommandDescriptionServer.init()");
  
  // Without an install path the service stays empty, so lookups return null, false or empty
  // arrays.
  String installPath = iEnv.getValue("CATInstallPath",null);
  if (installPath==null)
  {
    _trace.traceText("Error: INSTALLPATH is null. Could not initialize service.");
    return;
  }

  init(installPath);
}


/**
 * Builds a list from a comma-separated list
 */
private static String[] getList(String iComaSepList)
{
  // A null list gives null. Empty items are dropped, so "a,,b" gives two entries and "" gives a
  // zero-length array. Spaces around items are kept.
  if (iComaSepList==null) return null;
  StringTokenizer st = new StringTokenizer(iComaSepList,",");
  String[] coms = new String[st.countTokens()];
  for (int i=0;st.hasMoreTokens();i++)
    coms[i] = st.nextToken();
  return coms;
}


/**
 * Returns the ids of the declared portal tools for a session.
 */
public virtual String[] getPortalToolIDs (CATSession iSession,Hashtable iGroups)
{
  Vector v = new Vector();
  Enumeration e = _name2PortalTool.keys();
  while (e.hasMoreElements())
  {
    String id = (String)e.nextElement();
    ToolProvider prov = (ToolProvider)_name2PortalTool.get(id);
    // A null on either side means no filtering. Otherwise the tool is kept if any of its groups is
    // a key in iGroups.
    if ((iGroups==null)||(prov._groups==null))
      v.addElement(id);
    else
    {
      for (int i=0;i<prov._groups.Length;i++)
        if (iGroups.get(prov._groups[i])!=null)
        {
          v.addElement(id);
          // Stops after the first matching group so the id is added only once.
          break;
        }
    }
  }
  String[] result = new String[v.size()];
  v.copyInto(result);
  return result;
}



/**
 * Returns a portal tool.
 */
public virtual CATIMenuManager getPortalTool (CATSession iSession,String iID)
{
  // iID must be one of the ids returned by getPortalToolIDs.
  ToolProvider result = (ToolProvider)_name2PortalTool.get(iID);
  return result._manager;
}

/**
 * Returns a portal tool index.
 */
public virtual String getPortalToolIndex (CATSession iSession,String iID)
{
  if (iID==null) return null;
  Object result = _name2PortalTool.get(iID);
  if ((result==null)||(result is OptionInfo))
    return null;
  return ((ToolProvider)result)._index;
}


/**
 * Returns the ids of the declared portal init for a session.
 */
public virtual String[] getPortalInitIDs (CATSession iSession,Hashtable iGroups)
{
  Vector v = new Vector();
  Enumeration e = _name2PortalInit.keys();
  while (e.hasMoreElements())
  {
    String id = (String)e.nextElement();
    PortalInit prov = (PortalInit)_name2PortalInit.get(id);
    // Same group rule as getPortalToolIDs: a null on either side keeps the entry, otherwise one
    // matching group is enough.
    if ((iGroups==null)||(prov._groups==null))
      v.addElement(id);
    else
    {
      for (int i=0;i<prov._groups.Length;i++)
        if (iGroups.get(prov._groups[i])!=null)
        {
          v.addElement(id);
          break;
        }
    }
  }
  String[] result = new String[v.size()];
  v.copyInto(result);
  return result;
}

/**
 * Returns a portal listener.
 */
public virtual CATIPortalLifeCycleListener getPortalInit (CATSession iSession,String iID)
{
  // iID must be one of the ids returned by getPortalInitIDs.
  PortalInit result = (PortalInit)_name2PortalInit.get(iID);
  return result._listener;
}

/**
 * Gets the help URL for command help.
 *
 * @return The help URL or <code>null</code> if there is no help for this command.
 */
public virtual String getHelpURL(CATSession iSession,String iCommandName)
{
  if (iCommandName==null) return null;
  String cathelpurl = iSession.getEnv().getValue("CATHelpURL",null);
  if (cathelpurl==null) return null;
  Object commandO = _name2Command.get(iCommandName);
  // Dans le cas ou on aurait registry x create xmldialog sans fichier declarationn et sans interface python.
  if (commandO==null) return null;
  // Options and commands share the table, and both carry a help URI.
  String comHelpUri = !(commandO is CommandInfo) ?((OptionInfo)commandO)._helpUri:((CommandInfo)commandO)._helpUri;
  if (comHelpUri==null) return null;
  String locale = CATCodePageV5Map.getLanguage(iSession.getLocale());
  // A slash is inserted only where one is missing. Base "h", language "L" and URI "x.htm" give
  // "h/L/x.htm", and base "h/" gives the same result.
  return cathelpurl +(!cathelpurl.EndsWith("/")?"/":"")+ locale+(!comHelpUri.StartsWith("/")?"/":"")+comHelpUri;
}

/**
 * Gets the option in which the command appaears.
 * @return The option dialog name.
 */
public virtual String getOption(CATSession iSession,String iCommandName)
{
  if (iCommandName==null) return null;
  Object commandO = _name2Command.get(iCommandName);
  if ((commandO==null) || (commandO is OptionInfo)) 
    return null;
  return ((CommandInfo)commandO)._option;
}

/**
 * Gets the XMLDialog name of the command executed by the Command server if the 
 * command is an XMLDialog command.
 * @return The XMLDialog name.
 */
public virtual String getXMLDlgName(CATSession iSession,String iCommandName)
{
  if (iCommandName==null) return null;
  Object commandO = _name2Command.get(iCommandName);
  if ((commandO==null) || (commandO is OptionInfo)) 
    return null;
  // A declared command name overrides the key. Otherwise the key itself is the dialog name.
  if (((CommandInfo)commandO)._commandname!=null)
    return ((CommandInfo)commandO)._commandname;
  return iCommandName;
}


/**
 * Gets a custom property from a declaration. 
 * @param iCommandName The command name.
 * @param iProperty The preoperty name.
 * @return The property value. Null if not specified in the declaration file.
 */
public virtual String getCommandProperty(CATSession iSession,String iCommandName,String iProperty)
{
  if (iCommandName==null) return null;
  Object commandO = _name2Command.get(iCommandName);
  if ((commandO==null) || (commandO is OptionInfo)) 
    return null;
  return ((CommandInfo)commandO).getProperty(iProperty);
}


/**
 * Gets the names of the declared commands for this session.
 */
public virtual String[] getAllCommandsWithInfo(CATSession iSession,Hashtable iGroups)
{
  Vector v = new Vector();
  Enumeration e = _name2Command.keys();
  while (e.hasMoreElements())
  {
    String commandName = (String)e.nextElement();
    Object commandO    = _name2Command.get(commandName);

    // Only command entries are listed. Option entries in the same table are skipped.
    if (commandO is CommandInfo)
    {
      CommandInfo command = (CommandInfo)commandO;
      if ((iGroups==null)||(command._groups==null))
        v.addElement(commandName);
      else
      {
          for (int i=0;i<command._groups.Length;i++)
          if (iGroups.get(command._groups[i])!=null)
          {
            v.addElement(commandName);
            break;
          }
      }
    }
  }
  String[] result = new String[v.size()];
  v.copyInto(result);
  return result;
}
     


/**
 * Returns <code>true</code> if this option is administrative.
 * @param iSession The session from which the call is made.
 * @param iOptionName The option full name.
 */
public virtual bool isOptionAdmin(CATSession iSession,String iOptionName)
{
  if (iOptionName==null) return false;
  Object commandO = _name2Command.get(iOptionName);
  if ((commandO==null) || (! (commandO is OptionInfo))) 
    return false;
  return ((OptionInfo)commandO)._admin;
}


/**
 * Returns <code>true</code> if an option node has children.
 * @param iSession The session from which the call is made.
 * @param iOptionPath The root path for children lookup in node _children.
 * @see OptionInfo#_children
 */
public virtual bool hasChildren(CATSession iSession,String iOptionPath)
{
  // get root node
  OptionInfo    node = _rootOptionNode;
  // get the node referenced by the option path
  if (iOptionPath!=null) node = _rootOptionNode.getNode(iOptionPath);
  // A null path means the root. A path that matches no node counts as having no children.
  if (node==null) return false;
  
  if (node._children==null) return false;
  return node.hasChildren();
}


/**
 * Returns the definition of a category.
 * @param iSession The session from which the call is made.
 * @param iOptionPath The root path for children lookup in node _children.
 * @see OptionInfo#_children
 */
public virtual OptionInfo getOptions(CATSession iSession,String iOptionPath)
{
  // get the node referenced by the option path
  if (iOptionPath!=null) 
    return _rootOptionNode.getNode(iOptionPath);
  else
    return _rootOptionNode;
}



/**
 * handles a name in a path. Ex: If in the node A/B/C, the node "A" is
 * called "Tools",  then method getNameInPath("A/B/C","Tools") will
 * return <code>A/B/C</code>.
 * @param iSession the session.
 * @param iName the name for which we want the node name in the path.
 */
public virtual String getPathFromName(CATSession iSession,String iName)
{
  // When the table exists, an unmapped name yields null, not iName.
  String    result = iName;
  if (_name2Path!=null)
    result = (String)_name2Path.get(iName);
  return result;
}



/**
 * Returns the children <code>OptionInfo</code> nodes of a path.
 * @param iSession The session from which the call is made.
 * @param iOptionPath The root path for children lookup in node _children.
 * @param iAdmin set to <code>true</code> to get even the administrative options.
 * @see OptionInfo#_children
 */
public virtual OptionInfo[] getChildOptions(CATSession iSession,String iOptionPath,bool iAdmin)
{
  // get root node
  OptionInfo    node = _rootOptionNode;
  // get the node referenced by the option path
  if (iOptionPath!=null) node = _rootOptionNode.getNode(iOptionPath);
  // Returns null both for an unknown path and for a node without children. A node whose child list
  // is empty gives a zero-length array.
  if (node==null) return null;
  // If there is no children return null 
  if (node._children==null) return null;
  
  Vector children = node._children;
  // Filtering builds a new vector, so the tree's own child list is never modified.
  if (iAdmin==false)
  {
    // remove administrative children
    Vector newChildren = new Vector();
    for (int i=0;i<children.size();i++)
      if (((OptionInfo)children.elementAt(i))._admin==false)
        newChildren.addElement(children.elementAt(i));
    children = newChildren;
  }
  /* Build the children array */
  OptionInfo[]      result = new OptionInfo[children.size()];
  children.copyInto(result);
  return result;
}


/**
 * Returns a category localized label from category path.
 * @param iSession The session from which the call is made.
 * @param iPath The category path.
 */
public virtual String getCategoryLabel(CATSession iSession,String iPath)
{
  if (iPath==null) return null;
  OptionInfo    node = _rootOptionNode.getNode(iPath);
  if (node==null) return null;
  
  /* get category name = last node in the path */
  StringTokenizer st = new StringTokenizer(iPath,"/");
  // Keeps the last path token as the category name, so "A/B/C" gives "C" and "A/B/" gives "B".
  String catName = iPath;
  while (st.hasMoreElements())
    catName = st.nextToken();

  /* get NLS */
  for (int i=0;i<node._components.size();i++)
  {
    // Components are tried in the order they declared the node. The first catalog that defines
    // "Category.<name>" wins, and the raw name is the fallback.
    String label = iSession.getMessageCatalog().get((String)node._components.elementAt(i),"Category."+catName);
    if (label!=null) return label;
  }
  return catName;
}



/** 
 * Return a category localized label from option name and category path.
 * @param iSession The session from which the call is made.
 * @param iOptionName The option full name
 * @param iCategoryName The category simple name.
 */
public virtual String getCategoryLabel(CATSession iSession,String iOptionName,String iCategoryName)
{
  if (iOptionName==null) return null;
  Object commandO = _name2Command.get(iOptionName);
  // Only option entries carry components, so a command name gives null.
  if ((commandO==null) || (commandO is CommandInfo)) 
    return null;
  /* get NLS */
  for (int i=0;i<((OptionInfo)commandO)._components.size();i++)
  {
    String label = iSession.getMessageCatalog().get((String)((OptionInfo)commandO)._components.elementAt(i),"Category."+iCategoryName);
    if (label!=null) return label;
  }
  return iCategoryName;
}



/**
 * Returns localized "Options" label.
 */
public virtual String getOptionLabel(CATSession iSession)
{
  return iSession.getMessageCatalog().get("CATCommandDesc","Options");
}


/**
 * Returns localized "Help" label.
 */
public virtual String getHelpLabel(CATSession iSession)
{
  return iSession.getMessageCatalog().get("CATCommandDesc","Help");
}

/**
 * Returns the info file name for a command.
 */
private String getInfoFileName(String iCommandName)
{
  Object commandO = _name2Command.get(iCommandName);
  if (commandO==null) return null;
  if (commandO is OptionInfo) return null;
  return ((CommandInfo)commandO)._component;
}


private String getCommandMessage(String iCommandName,
                                 String iLocale,
                                 String iMessage,
                                 String iDefault)
{
  String               result     = null;
  // A catalog is built for each call with the requested locale.
  CATMessageCatalog    catalog    = new CATMessageCatalog(_installPath,iLocale);
  String               catalogId  = getInfoFileName(iCommandName);
  // Lookup order: key "<command>.<message>" in the command's component catalog, then key
  // "<message>" in a catalog named after the command, then iDefault.
  if (catalogId!=null)
    result = catalog.get(catalogId,iCommandName+"."+iMessage);
  if (result==null)
    result = catalog.get(iCommandName,iMessage);
  if (result==null)
    result = iDefault;
  return result;
}


/**
 * Returns the title message of a command from its name.
 */
public virtual String getCommandTitle(String iCommandName,String iLocale,String iDefault)
{
  return getCommandMessage(iCommandName,iLocale,"Title",iDefault);
}

/**
 * Returns the short help message of a command from its name.
 */
public virtual String getCommandShortHelp(String iCommandName,String iLocale,String iDefault)
{
  return getCommandMessage(iCommandName,iLocale,"ShortHelp",iDefault);
}

/**
 * Returns the long help message of a command from its name.
 */
public virtual String getCommandLongHelp(String iCommandName,String iLocale,String iDefault)
{
  return getCommandMessage(iCommandName,iLocale,"LongHelp",iDefault);
}

/**
 * Returns the keywords message of a command from its name.
 */
public virtual String getCommandKeyWords(String iCommandName,String iLocale,String iDefault)
{
  return getCommandMessage(iCommandName,iLocale,"KeyWords",iDefault);
}

  /**
   * Description of a single command.
   */
  public class CommandInfo
  {
    /** help URI for this command */
    public String     _helpUri;
    /** command name */
    public String     _commandname;
    /** component name */
    public String     _component;
    /** option name */
    public String     _option;
    /** list of 0 or more groups */
    public String[]   _groups;
    /** list of additionnal properties */
    public Hashtable  _properties;
    /** List of properties */
    public virtual void setProperties(String iPpties)
    {
      // A null string keeps any earlier table. Otherwise the table is replaced.
      if (iPpties==null) return;
      _properties = new Hashtable();
      StringTokenizer   st = new StringTokenizer(iPpties,",");
      while (st.hasMoreTokens())
      {
        String prop = st.nextToken();
        // Only the first '=' splits, and keys are lower-cased while values keep their case.
        // "Icon=a=b,Hidden" gives icon -> "a=b" and hidden -> "".
        int  index = prop.IndexOf('=');
        if (index<0)
          _properties.put(prop.ToLower(),"");
        else
          _properties.put(prop.Substring(0,index).ToLower(),
                          prop.Substring(index+1));
      }
    }
    public virtual String getProperty(String iName)
    {
      if (_properties==null) return null;
      // Lower-cases the name to match the keys stored by setProperties, so lookup ignores case.
      return (String)_properties.get(iName.ToLower());
    }
    public override String ToString()
    {
      String result = "CommandInfo[";
      result += "component='"+_component+"' ";
      if (_helpUri!=null) result += "help='"+_helpUri+"' ";
      if (_option!=null) result += "option='"+_option+"' ";
      if (_properties!=null) result += "properties='"+_properties+"' ";
      if (_groups!=null) result += "nbgroups='"+_groups.Length+"' ";
      result += "]";
      return result;
    }
  } // CommandInfo


  /**
   * Description of a single option.
   */
  public class OptionInfo
  {
    public Vector    _children;  // list of children Option
    public String    _catName;   // last token of path name
    public String    _helpUri;   // help URI for this option
    public String    _commandname; // alternate command name
    public Vector    _components; // enclosing components
    public String    _icon;      // icon name
    public bool      _admin;     // true if administrative option
    public String    _categoryPath;  // full category path

    /** Recursive (through the tree) create of a possibly new node by its path. */
    public virtual OptionInfo createChild(String iPath,String iComponent)
    {
      StringTokenizer  st = new StringTokenizer(iPath,"/");
      return createNode(st,iComponent);
    }
    /** Recursive (through the tree) create of a possibly new node by a StringTokenizer. */
    public virtual OptionInfo createNode(StringTokenizer iPath,String iComponent)
    {
      // An exhausted path returns this node, so an empty path returns the node the call started
      // from.
      if (iPath.hasMoreTokens()==false) return this;
      
      String nodeName = iPath.nextToken();
      if (_children==null) _children = new Vector();
      // Missing nodes along the path are created. Every node passed through records iComponent
      // once, so shared nodes collect all declaring components.
      OptionInfo      newNode = getChild(nodeName);
      if (newNode==null)
      {
        newNode = new OptionInfo();
        newNode._catName = nodeName;
        newNode._components = new Vector();
        newNode._components.addElement(iComponent);
        _children.addElement(newNode);
      }
      else if (newNode._components.contains(iComponent)==false)
        newNode._components.addElement(iComponent);
      return newNode.createNode(iPath,iComponent);
    }
    /** Recursive ghet node for path */
    public virtual OptionInfo getNode(String iPath)
    {
      StringTokenizer st = new StringTokenizer(iPath,"/");
      return getNode(st);
    }
    /** Recursive ghet node for string tokenizer */
    public virtual OptionInfo getNode(StringTokenizer iPath)
    {
      // An empty path resolves to this node. Any token without a matching child gives null.
      if (iPath.hasMoreTokens()==false) return this;
      String                     nodeName = iPath.nextToken();
      if (_children==null) return null;
      OptionInfo      child = getChild(nodeName);
      if (child==null) return null;
      return child.getNode(iPath);
    }
    /** Returns the child of simple name. */
    public virtual OptionInfo getChild(String iName)
    {
      if (_children==null) return null;
      for (int i=0;i<_children.size();i++)
        {
          OptionInfo child = (OptionInfo)_children.elementAt(i);
          // Names are compared case-sensitively, and the first match wins.
          if (child._catName.Equals(iName))
            return child;
        }
        return null;
    }

    /**
     * Returns <code>true</null> if we have some children to display.
     */
    public virtual bool hasChildren()
    {
      if ((_children!=null) && (_children.size()>0))
        return true;
      return false;
    }

    /**
     * Prints node content.
     */
    public override String ToString()
    {
      String    result = "OptionInfo[";
      result += "catName='"+_catName+"' ";
      if (_helpUri!=null) result += "help='"+_helpUri+"' ";
      if (_components.elementAt(0)!=null) result += "component='"+_components.elementAt(0)+"' ";
      if (_icon!=null) result += "icon='"+_icon+"' ";
      result += "admin='"+(_admin?"true":"false")+"' ";
      result += "]";
      return result;
    }
    
  } // OptionInfo
  
  /**
   * Object that contains all the stuff to handover to the portal. 
   */
  public class ToolProvider
  {
    public String[]             _groups;
    public String               _index;
    public CATIMenuManager      _manager;
    public ToolProvider(CATCommandDescriptionServer iServer) {}
  } // ToolProvider

  /**
   * Object that contains all the stuff to handover to the prp init. 
   */
  public class PortalInit
  {
    public String[]                   _groups;
    public CATIPortalLifeCycleListener _listener;
    public PortalInit(CATCommandDescriptionServer iServer) {}
  } // PortalInit
}

}
