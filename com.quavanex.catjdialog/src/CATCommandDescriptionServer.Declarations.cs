/*
 * Reads the command declaration files of each install folder into the server's tables of commands,
 * option nodes, portal tools and portal inits. init splits the install path on ';' and hands each
 * .XMLCommands file to readDeclarations, with the file name without extension as the component
 * name. readDeclarations sorts each child element by its tag. Command and Option entries share
 * _name2Command, so an entry read later replaces an earlier one with the same name.
 */
using System;
using java.util;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyxmlapp;

namespace com.quavanex.catjdialog
{

/**
 * Reads the declaration files resources/command/<Component>.XMLCommands of each install folder:
 *   <Commands>
 *     <Command Name="" CommandName="" Option="" HelpUri="" Groups="a,b" Properties="k=v,k2"/>
 *     <Option Name="" Path="Cat/Sub" CommandName="" HelpUri="" Icon="" Admin="true"/>
 *     <PortalTool Name="" Index="" Class="" Groups=""/>
 *     <PortalInit Name="" Class="" Groups=""/>
 *   </Commands>
 */
public partial class CATCommandDescriptionServer
{

private void init(String iInstallPath)
{
  _installPath = iInstallPath;
  StringTokenizer folders = new StringTokenizer(iInstallPath,";");
  while (folders.hasMoreTokens())
  {
    String dir = System.IO.Path.Combine(folders.nextToken(),"resources","command");
    // A folder without resources/command is skipped silently.
    if (!System.IO.Directory.Exists(dir)) continue;
    String[] files = System.IO.Directory.GetFiles(dir,"*.XMLCommands");
    // Sorting fixes the reading order within a folder, because GetFiles gives no order; a later
    // file overrides same-named entries of an earlier one.
    Array.Sort(files,StringComparer.Ordinal);
    foreach (String file in files)
      readDeclarations(System.IO.Path.GetFileNameWithoutExtension(file),CATXMLNode.createNode(new java.io.File(file)));
  }
}

private void readDeclarations(String iComponent,CATXMLNode iRoot)
{
  Enumeration e = ((CATXmlDefaultNode)iRoot).getChildren();
  while (e.hasMoreElements())
  {
    CATXMLNode node = (CATXMLNode)e.nextElement();
    String tag  = ((CATXmlDefaultNode)node).getTag();
    String name = node.getAttr("Name",null);
    // Elements with any other tag are ignored.
    if (tag.Equals("Command"))
    {
      CommandInfo info = new CommandInfo();
      info._component   = iComponent;
      info._commandname = node.getAttr("CommandName",null);
      info._option      = node.getAttr("Option",null);
      info._helpUri     = node.getAttr("HelpUri",null);
      info._groups      = getList(node.getAttr("Groups",null));
      info.setProperties(node.getAttr("Properties",null));
      _name2Command.put(name,info);
    }
    else if (tag.Equals("Option"))
    {
      // Path falls back to Name: Name="Display" with no Path gives category path "Display".
      String path = node.getAttr("Path",name);
      OptionInfo info = _rootOptionNode.createChild(path,iComponent);
      info._helpUri      = node.getAttr("HelpUri",null);
      info._commandname  = node.getAttr("CommandName",null);
      info._icon         = node.getAttr("Icon",null);
      // Only the exact lowercase text "true" sets admin; "True" gives false.
      info._admin        = "true".Equals(node.getAttr("Admin","false"));
      info._categoryPath = path;
      _name2Command.put(name,info);
      _name2Path.put(name,path);
    }
    else if (tag.Equals("PortalTool"))
    {
      ToolProvider tool = new ToolProvider(this);
      tool._index   = node.getAttr("Index",null);
      tool._groups  = getList(node.getAttr("Groups",null));
      // The class is instantiated while the file is read, so it needs a public no-argument
      // constructor and must implement CATIMenuManager for the cast to succeed.
      tool._manager = (CATIMenuManager)java.lang.Class.forName(node.getAttr("Class",null)).newInstance();
      _name2PortalTool.put(name,tool);
    }
    else if (tag.Equals("PortalInit"))
    {
      PortalInit init = new PortalInit(this);
      init._groups   = getList(node.getAttr("Groups",null));
      init._listener = (CATIPortalLifeCycleListener)java.lang.Class.forName(node.getAttr("Class",null)).newInstance();
      _name2PortalInit.put(name,init);
    }
  }
}

}
}
