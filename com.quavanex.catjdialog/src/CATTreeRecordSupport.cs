/*
 * Turns a tree node's session key into a path of labels from the root and back, so a node can be
 * found again by its labels. Each label is encoded with CATUtilities.encode using '%' and a table
 * covering '%', '/' and '['. Levels are joined with '/', root first. A label gets a "[n[" prefix
 * when n earlier siblings share it, so "Parts/[1[Bolt" means the second child labelled Bolt under
 * the root Parts. getKeyFromUniquePath walks that path down, and circularTest prints a round trip
 * to show whether both agree.
 */
using System;
using com.ms.vjsharp.lang;
using static com.ms.vjsharp.lang.StringImpl;
namespace  com.quavanex.catjdialog
{
    using com.quavanex.catjsystem;
    using java.util;
    public class CATTreeRecordSupport
    {
	/// <summary>
	/// Deepest path built; more levels make getUniquePathToKey give up with null, which also stops
	/// it on a father chain that loops.
	/// </summary>
	private static int _maxDepth = 32;
	private static char separatorChar = '/';
	private static char indexChar = '[';
	private static char specialChar = '%';
	private static char[][] encoderTab = new char[][] { new char[] { '%', '0' }, new char[] { '/', '1' }, new char[] { '[', '2' } };

public static void circularTest(CATTree tree,String iKey)
	  {
		java.lang.System.@out.println("CATTreeRecordSupport - CircularTest");
		java.lang.System.@out.println(" --> in key: ["+iKey+"]");
		String path = getUniquePathToKey(tree,iKey);
		java.lang.System.@out.println(" --> path: ["+path+"]");
		String foundKey = getKeyFromUniquePath(tree,path);
		java.lang.System.@out.println(" --> out key: ["+foundKey+"]");
		java.lang.System.@out.println(" --> equals: ["+(equals(iKey,foundKey) ? "true" : "false")+"]");
	  }

public static String getUniquePathToKey(CATTree tree,String iKey)
	  {
		int depth;
		String result = null;
		String key = iKey;
		CATKeyPathTreeModel model = tree.getKeyPathModel();
		// Only these models can name a node's father: a key model with the father extension, or an
		// object model wrapper.
		if (model is CATKeyTreeModelWrapper)
		  {
			CATKeyTreeModel keyTreeModel = ((CATKeyTreeModelWrapper)model).getKeyTreeModel();
			if (!(keyTreeModel is CATKeyTreeModelFatherEx)) return null;
		  }
		else if (!(model is CATTreeModelWrapper)) return null;
		depth = 0;
		String fatherKey;
		CATTreeNodeInfo info = model.getNodeInfo(tree,new string[]{iKey},false);
		// Climbs from the node to the root, prepending one encoded label per level until a node
		// has no father key.
		while (key!=null)
		  {
			String label = info.getLabel();
			fatherKey = null;
			if (model is CATKeyTreeModelWrapper)
			  {
				CATKeyTreeModel keyTreeModel = ((CATKeyTreeModelWrapper)model).getKeyTreeModel();
				fatherKey = ((CATKeyTreeModelFatherEx)keyTreeModel).getFatherKey(key);
			  }
			else if (model is CATTreeModelWrapper)
			  {
				CATTreeModelWrapper wrapper = (CATTreeModelWrapper)model;
				fatherKey = wrapper.node2Key(wrapper.getTreeModel().getFather(wrapper.key2Node(key)));
			  }
			// The father's info is fetched with its children and is reused as the next level's
			// info.
			CATTreeNodeInfo fatherInfo = (fatherKey==null)?null:model.getNodeInfo(tree,new string[]{fatherKey},true);
			int index = 0;
			string[] children = (fatherInfo!=null)?fatherInfo.getChildrenKeys():null;
			// Counts siblings before this node with the same label; the root, having no father,
			// keeps index 0.
			if (children!=null&&(children.Length>0))
			  {
				bool found = false;
				for (int j=0;j<children.Length;j++)
				  {
					if (equals(children[j],key)) {found = true;break;}
					CATTreeNodeInfo childInfo = model.getNodeInfo(tree,new string[]{children[j]},false);
					if (equals(childInfo.getLabel(),label)) index++;
				  }
				// If the node is not among its father's children, the index drops to 0 rather than
				// keeping a partial count.
				if (!found) index = 0;
			  }
			String colKey = CATUtilities.encode(specialChar,encoderTab,label);
			if (index!=0) colKey = "" + indexChar + index + indexChar + colKey;
			if (result==null) result = colKey;
			else result = colKey + separatorChar + result;
			depth++;
			// Checked after each level, so 32 levels pass and a 33rd fails.
			if (depth>_maxDepth)
			  {
				java.lang.System.@out.println("CATTreeRecordSupport.getUniquePathToKey("+iKey+") failed: maxdepth reached");
				return null;
			  }
			key = fatherKey;
			info = fatherInfo;
		  }
		return result;
	  }

public static String getKeyFromUniquePath(CATTree tree,String path)
	  {
		String result = null;
		String separator = separatorChar + "";
		// StringTokenizer skips empty tokens, so repeated or outer separators add no levels, and
		// an empty path returns null.
		StringTokenizer st = new StringTokenizer(path,separator);
		CATKeyPathTreeModel model = tree.getKeyPathModel();
		while (st.hasMoreTokens())
		  {
			String label     = st.nextToken();
			String realLabel = null;
			int index = 0;
			// Reads the digits between the first '[' and the next one as the index; for "[12[Bolt"
			// the index is 12 and the label is "Bolt".
			if ((length(label)>0)&&(charAt(label,0)==indexChar))
			  {
				for (int i=1;i<length(label);i++)
				  {
					if ((i<length(label))&&(charAt(label,i)!=indexChar))
					  index = index * 10 + (charAt(label,i)-(int)'0');
					else
					  {
						i++;
						if (i<length(label)) realLabel = substring(label,i);
						else realLabel = "";
						break;
					  }
				  }
			  }
			else realLabel = label;
			String decodedLabel = CATUtilities.decode(specialChar,encoderTab,realLabel);
			if (result==null)
			  {
				// The first token must match the root's label, otherwise there is no key.
				result = model.getRootKey(tree);
				CATTreeNodeInfo info = model.getNodeInfo(tree,new string[]{result},false);
				if (!equals(info.getLabel(),decodedLabel)) return null;
			  }
			else
			  {
				CATTreeNodeInfo info = model.getNodeInfo(tree,new string[]{result},true);
				string[] children = info.getChildrenKeys();
				if ((children==null)||(children.Length==0)) return null;
				int idx = 0;
				string target = null;
				for (int i=0;i<children.Length;i++)
				  {
					CATTreeNodeInfo childInfo = model.getNodeInfo(tree,new string[]{children[i]},false);
					if (equals(childInfo.getLabel(),decodedLabel))
					  {
						// Takes the index-th child with a matching label, counting from 0, which
						// is the same count getUniquePathToKey wrote.
						if (idx==index)
						  {
							target = children[i];
							break;
						  }
						idx++;
					  }
				  }
				if (target==null) return null;
				result = target;
			  }
		  }
		return result;
	  }

public virtual Object MemberwiseClone()
{
	ObjectImpl.clone(this);
	return base.MemberwiseClone();
}

public override string ToString()
{return ObjectImpl.jloToString(this);}

}
}
