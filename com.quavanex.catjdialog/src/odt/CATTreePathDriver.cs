/*
 * Translates between tree node keys or key paths and label paths, which name a node by the visible
 * labels along its branch. A label path has one segment per level, joined with '/' and starting
 * with the root's label. Each label is escaped and, when n earlier siblings carry the same label,
 * prefixed with "[n[". A key becomes a key path by walking father links, which requires the tree's
 * key-path model to wrap either a CATKeyTreeModelFatherEx or a tree model. Resolving a label path
 * walks down from the root, matching labels among children and counting ranks.
 */
namespace com.quavanex.catjdialog.odt
{

	using CATKeyPathTreeModel = com.quavanex.catjdialog.CATKeyPathTreeModel;
	using CATKeyTreeModel = com.quavanex.catjdialog.CATKeyTreeModel;
	using CATKeyTreeModelWrapper = com.quavanex.catjdialog.CATKeyTreeModelWrapper;
	using CATTree = com.quavanex.catjdialog.CATTree;
	using CATTreeModelWrapper = com.quavanex.catjdialog.CATTreeModelWrapper;
	using CATTreeNodeInfo = com.quavanex.catjdialog.CATTreeNodeInfo;
	using CATUtilities = com.quavanex.catjsystem.CATUtilities;

	/// <summary>
	/// A helper class that provides a 'path' RecordDriver for java objects
	/// that support the CATTree wrapper.
	/// <p>
	/// This driver requires that the wrapped tree use a CATKeyTreeModel model
	/// or a CATTreeModel model.
	/// <br>If the wrapped tree reports <pre>getDisplayRoot()==true</pre>, then
	/// this driver will use a path with a leading '/' (slash). Otherwise
	/// the record paths will not mention the root node.
	/// </summary>
	public class CATTreePathDriver : CATIKeyRecordDriver,CATIKeyPathRecordDriver
	{

	  /// <summary>
	  /// Bounds the father walk in getKeyPathFromKey: a key path longer than 32 entries throws,
	  /// which also stops a father chain that loops.
	  /// </summary>
	  private static int MAXDEPTH = 32;
	  private static char separatorChar = '/';
	  private static char indexChar = '[';
	  private static char specialChar = '%';

	  public virtual object[] getCriteriasFromKeys(string[] iArgs, CATDialog iDialog, string[] iKeys)
	  {
		string[] criterias = new string[iKeys.Length];
		for (int i = 0; i < iKeys.Length; i++)
		{
		  criterias[i] = getUniquePathToKey((CATTree) iDialog, iKeys[i]);
		  // Any key whose path cannot be built makes the whole result null rather than a partly
		  // filled array.
		  if (criterias[i] == null)
		  {
			return null;
		  }
		}
		return criterias;
	  }

	  public virtual string[] getKeysFromCriterias(string[] iArgs, CATDialog iDialog, object[] iCriterias)
	  {
		string[] keys = new string[iCriterias.Length];
		for (int i = 0; i < iCriterias.Length; i++)
		{
		  string[] kp = getKeyPathFromUniquePath((CATTree) iDialog, (string) iCriterias[i]);
		  if (kp == null || kp.Length == 0)
		  {
			return null;
		  }
		  // Only the last key of each resolved path, which is the node itself, is returned.
		  keys[i] = kp[kp.Length - 1];
		}
		return keys;
	  }

	  public virtual object[] getCriteriasFromKeyPaths(string[] iArgs, CATDialog iDialog, string[][] iKeyPaths)
	  {
		string[] criterias = new string[iKeyPaths.Length];
		for (int i = 0; i < iKeyPaths.Length; i++)
		{
		  criterias[i] = getUniquePathToKeyPath((CATTree) iDialog, iKeyPaths[i]);
		  if (criterias[i] == null)
		  {
			return null;
		  }
		}
		return criterias;
	  }

	  /// <summary>
	  /// Inverse of getCriteriasFromKeyPaths: each criteria path is resolved back to its full key
	  /// path.
	  /// </summary>
	  public virtual string[][] getKeyPathsFromCriterias(string[] iArgs, CATDialog iDialog, object[] iCriterias)
	  {
		string[][] keyPaths = new string[iCriterias.Length][];
		for (int i = 0; i < iCriterias.Length; i++)
		{
		  keyPaths[i] = getKeyPathFromUniquePath((CATTree) iDialog, (string) iCriterias[i]);
		  if (keyPaths[i] == null || keyPaths[i].Length == 0)
		  {
			return null;
		  }
		}
		return keyPaths;
	  }

	  private static string getUniquePathToKey(CATTree tree, string iKey)
	  {
		string[] kp = getKeyPathFromKey(tree, iKey);
		return (kp == null) ? null : getUniquePathToKeyPath(tree, kp);
	  }

	  private static string[] getKeyPathFromKey(CATTree tree, string iKey)
	  {
		CATKeyPathTreeModel fullKpTreeModel = tree.getKeyPathModel();
		// A key model must also answer father queries, or the call throws. A model that is neither
		// wrapper yields null, and getUniquePathToKey passes that null on.
		if (fullKpTreeModel is CATKeyTreeModelWrapper)
		{
		  CATKeyTreeModel keyTreeModel = ((CATKeyTreeModelWrapper) fullKpTreeModel).getKeyTreeModel();
		  if (!(keyTreeModel is CATKeyTreeModelFatherEx))
		  {
			throw new java.lang.Exception("CATTreePathDriver: Tree " + tree + " does not support 'Path' RecordDriver (model is a CATKeyTreeModel and does not implement CATKeyTreeModelFatherEx).");
		  }
		}
		else if (!(fullKpTreeModel is CATTreeModelWrapper))
		{
		  return null;
		}

		int depth = 0;
		string key = iKey;
		java.util.Vector path = new java.util.Vector();
		// Each key is inserted at the front, so the path ends up root first. For key c whose
		// father is b, whose father is the root a, the result is [a, b, c]. The walk ends when the
		// father key comes back null.
		while (key != null)
		{
		  depth++;
		  if (depth > MAXDEPTH)
		  {
			throw new java.lang.Exception("CATTreePathDriver: failed to get path from key '" + iKey + "': maxdepth reached");
		  }

		  path.insertElementAt(key, 0);

		  string fatherKey = null;
		  if (fullKpTreeModel is CATKeyTreeModelWrapper)
		  {
			CATKeyTreeModel keyTreeModel = ((CATKeyTreeModelWrapper) fullKpTreeModel).getKeyTreeModel();
			fatherKey = ((CATKeyTreeModelFatherEx) keyTreeModel).getFatherKey(key);
		  }
		  else if (fullKpTreeModel is CATTreeModelWrapper)
		  {
			CATTreeModelWrapper treeModel = (CATTreeModelWrapper) fullKpTreeModel;
			fatherKey = treeModel.node2Key(treeModel.getTreeModel().getFather(treeModel.key2Node(key)));
		  }
		  key = fatherKey;
		}
		string[] kp;
		kp = new string[path.size()];
		path.copyInto(kp);
		return kp;
	  }

	  private static string getUniquePathToKeyPath(CATTree tree, string[] kp)
	  {
		CATKeyPathTreeModel fullKpTreeModel = tree.getKeyPathModel();
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Builds one segment per prefix of the key path. i is the prefix length, so segment i
		// names node kp[i-1].
		for (int i = 1; i <= kp.Length; i++)
		{
		  // Get the path instances (in order to get the label)
		  string[] instancesKp;
		  instancesKp = new string[i];
		  java.lang.System.arraycopy(kp, 0, instancesKp, 0, i);
		  CATTreeNodeInfo nodeInfo = fullKpTreeModel.getNodeInfo(tree, instancesKp, false);
		  string label = nodeInfo.getLabel();
		  // Counts the earlier siblings that carry the same label, as CATTreeRecordSupport does; a
		  // node not found among its father's children gets no index.
		  int index = 0;
		  // The root segment gets no separator and always index 0.
		  if (i > 1)
		  {
			sb.Append(separatorChar);
			string[] fatherKp = new string[i - 1];
			java.lang.System.arraycopy(kp, 0, fatherKp, 0, i - 1);
			string[] children = fullKpTreeModel.getNodeInfo(tree, fatherKp, true).getChildrenKeys();
			bool found = false;
			for (int j = 0; children != null && j < children.Length; j++)
			{
			  if (children[j].Equals(kp[i - 1])) {found = true; break;}
			  // instancesKp is reused: its last slot is overwritten with each earlier sibling to
			  // fetch that sibling's label. For example, children [x, y, b], where x and the node
			  // b are both labelled Item, give index 1, written as [1[ followed by the encoded
			  // Item.
			  instancesKp[i - 1] = children[j];
			  if (fullKpTreeModel.getNodeInfo(tree, instancesKp, false).getLabel().Equals(label)) index++;
			}
			if (!found) index = 0;
		  }
		  sb.Append(encodeLabel(label, index));
		}
		return sb.ToString();
	  }

	  private static string[] getKeyPathFromUniquePath(CATTree tree, string path)
	  {
		CATKeyPathTreeModel fullKpTreeModel = tree.getKeyPathModel();
		// StringTokenizer skips empty tokens, so a leading '/' or doubled slashes add no segments.
		// A path with no tokens throws.
		java.util.StringTokenizer st = new java.util.StringTokenizer(path, "" + separatorChar);
		if (!st.hasMoreTokens())
		{
		  throw new java.lang.Exception("CATTreePathDriver: empty path!");
		}

		System.Text.StringBuilder sbCheck = new System.Text.StringBuilder();
		LabelAndIndex segment = decodeLabel(st.nextToken());

		// Process root
		string[] keyPath;
		// The first segment always stands for the root key, whatever its label. A mismatch only
		// prints a warning, and only when the tree displays its root.
		string[] keyArray = new string[1];
		keyArray[0] = fullKpTreeModel.getRootKey(tree);
		keyPath = keyArray;
		// The last argument to getNodeInfo is true where children keys are read next, which here
		// means only when more segments follow.
		CATTreeNodeInfo nodeInfo = fullKpTreeModel.getNodeInfo(tree, keyPath, st.hasMoreTokens());
		if (tree.getDisplayRoot() && !nodeInfo.getLabel().Equals(segment._label))
		{
		  if (tree.getReplaySupport() != null)
		  {
			tree.getReplaySupport().printTrace("Warning: first recorded node (" + segment._label + ") doesn't match actual root label (" + nodeInfo.getLabel() + ")");
		  }
		  else
		  {
			java.lang.System.@out.println("Warning: first recorded node (" + segment._label + ") doesn't match actual root label (" + nodeInfo.getLabel() + ")");
		  }
		}

		sbCheck.Append(segment._label);

		while (st.hasMoreTokens())
		{

		  segment = decodeLabel(st.nextToken());
		  string[] children = nodeInfo.getChildrenKeys();
		  if (children == null || children.Length == 0)
		  {
			throw new java.lang.Exception("CATTreePathDriver: the current node (" + sbCheck.ToString() + ") has no child.");
		  }
		  // rank counts, in order, the children that carry the wanted label, and the child whose
		  // rank equals the decoded index is taken. For example, [1[Item picks the second child
		  // labelled Item.
		  int rank = 0;
		  string[] nextKeyArray = new string[keyPath.Length + 1];
		  java.lang.System.arraycopy(keyPath, 0, nextKeyArray, 0, keyPath.Length);
		  // Cleared so that, after the scan, null means no child matched, and the code below
		  // throws.
		  keyPath = null;
		  for (int l = 0; l < children.Length; l++)
		  {
			nextKeyArray[nextKeyArray.Length - 1] = children[l];
			CATTreeNodeInfo child = fullKpTreeModel.getNodeInfo(tree, nextKeyArray, false);
			if (child.getLabel().Equals(segment._label))
			{
			  if (rank == segment._index)
			  {
				keyPath = nextKeyArray;
				sbCheck.Append(separatorChar);
				sbCheck.Append(segment._label);
				if (st.hasMoreTokens())
				{
				  nodeInfo = fullKpTreeModel.getNodeInfo(tree, keyPath, true);
				}
				break;
			  }
			  else
			  {
				rank++;
			  }
			}
		  }
		  if (keyPath == null)
		  {
			throw new java.lang.Exception("CATTreePathDriver: child '" + segment._label + "' was not found among '" + sbCheck.ToString() + "' children");
		  }
		}

		return keyPath;
	  }

	  private static string encodeLabel(string label, int index)
	  {
		// The label is escaped with encoderTab and specialChar before any index prefix is added.
		// Index 0 adds no prefix, so the first of several equally labelled siblings appears as its
		// bare encoded label.
		string indexAndEncodedLabel = CATUtilities.encode(specialChar, encoderTab, label);
		if (index != 0)
		{
		  indexAndEncodedLabel = "" + indexChar + index + indexChar + indexAndEncodedLabel;
		}
		return indexAndEncodedLabel;
	  }

	  private static LabelAndIndex decodeLabel(string indexAndEncodedLabel)
	  {
		LabelAndIndex result = new LabelAndIndex();
		string encodedLabel = null;
		// A leading '[' starts a decimal index that is read up to the next '[', and i++ then steps
		// past that closing bracket. "[12[Bolt" gives index 12 and encoded label Bolt, while "[3["
		// alone gives an empty label. Without the prefix the index stays 0.
		if (indexAndEncodedLabel.Length > 0 && indexAndEncodedLabel[0] == indexChar)
		{
		  int i = 1;
		  for (; i < indexAndEncodedLabel.Length; i++)
		  {
			char ch = indexAndEncodedLabel[i];
			if (ch == indexChar)
			{
			  break;
			}
			result._index = result._index * 10 + ch - '0';
		  }
		  i++;
		  if (i < indexAndEncodedLabel.Length)
		  {
			encodedLabel = indexAndEncodedLabel.Substring(i);
		  }
		  else
		  {
			encodedLabel = "";
		  }
		}
		else
		{
		  encodedLabel = indexAndEncodedLabel;
		}
		result._label = CATUtilities.decode(specialChar, encoderTab, encodedLabel);
		return result;
	  }


	  /// <summary>
	  /// Pairs each reserved character ('%', '/' and '[') with a code character. encodeLabel and
	  /// decodeLabel pass this table to CATUtilities together with specialChar.
	  /// </summary>
	  private static char[][] encoderTab = new char[][]{new char[]{specialChar, '0'}, new char[]{separatorChar, '1'}, new char[]{indexChar, '2'}};

	  /// <summary>
	  /// One decoded path segment; _index is 0 when the segment had no prefix.
	  /// </summary>
	  private class LabelAndIndex
	  {
		internal string _label;
		internal int _index = 0;
	  }

	  public CATTreePathDriver() : base()
	  {
	  }
	}
}
