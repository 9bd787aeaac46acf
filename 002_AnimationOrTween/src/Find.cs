/*
 * Searches a Unity GameObject's transform hierarchy. FindChildObject finds a descendant by name,
 * IsChildObject tests whether one object lies anywhere beneath another, and FindParentObject
 * climbs to the nearest ancestor whose name contains a key. Each FindChildComponent helper runs
 * the name search and then asks the found object for one component type, so they all share its
 * search order and its null results. Both downward searches check a node's direct children first,
 * and only then recurse into each child's subtree in child order.
 */
using UnityEngine;

// Child Find
// ==================================================================================

public class Find
{
	// Find
	// =======================================================
	public static GameObject FindChildObject(GameObject parent, string objName)
	{
		// A null parent logs a warning and yields null. Recursive calls always pass a real child,
		// so only the outer caller can reach this.
		if(null == parent)
		{
			Debug.LogWarning("Find.FindChildObject() - error - if(null == parent)");
			return null;
		}
		
		Transform rTr = parent.transform;
		
		// First Search
		for(int i = 0; i < rTr.GetChildCount(); ++ i)
		{
			Transform rChTr = rTr.GetChild(i);
			
			// CompareTo is culture-aware, so 0 means the names compare equal under the current
			// culture.
			if(0 == rChTr.name.CompareTo(objName))
				return rChTr.gameObject;
		}
		
		// First Search Fail. Go DeepSearch
		for(int i = 0; i < rTr.GetChildCount(); ++ i)
		{
			Transform rChTr = rTr.GetChild(i);
			
			// Second Search - Child Transform DeepSearch
			if(0 < rChTr.GetChildCount())
			{
				GameObject pSearch = FindChildObject(rChTr.gameObject, objName);
				if(null != pSearch)
					return pSearch;
			}
		}
		
		// Third Search Fail
		return null;
	}

	public static bool IsChildObject(GameObject parent, GameObject child)
	{
		if(null == parent)
		{
			Debug.LogWarning("Find.FindChildObject() - error - if(null == parent)");
			return false;
		}
		
		Transform rTr = parent.transform;
		
		// First Search
		for(int i = 0; i < rTr.GetChildCount(); ++ i)
		{
			Transform rChTr = rTr.GetChild(i);
			
			if(rChTr.gameObject == child)
				return true;
		}
		
		// First Search Fail. Go DeepSearch
		for(int i = 0; i < rTr.GetChildCount(); ++ i)
		{
			Transform rChTr = rTr.GetChild(i);
			
			// Second Search - Child Transform DeepSearch
			if(0 < rChTr.GetChildCount() && IsChildObject(rChTr.gameObject, child))
				return true;
		}
		
		// Third Search Fail
		return false;
	}

	public static Component FindChildComponent(GameObject parent, string objName, System.Type type)
	{
		GameObject pObj = FindChildObject(parent, objName);

		// Null when no descendant has the name; otherwise GetComponent gives null if the object
		// lacks that type.
		if(null == pObj)
			return null;
		
		return pObj.GetComponent(type);
	}

	public static UIWidget FindChildComponentWidget(GameObject parent, string objName)
	{
		GameObject pObj = FindChildObject(parent, objName);
		
		if(null == pObj)
			return null;
		
		return (UIWidget)pObj.GetComponent(typeof(UIWidget));
	}

	public static UILabel FindChildComponentLabel(GameObject parent, string objName)
	{
		GameObject pObj = FindChildObject(parent, objName);
		
		if(null == pObj)
			return null;
		
		return (UILabel)pObj.GetComponent(typeof(UILabel));
	}

	public static UISlider FindChildComponentSlider(GameObject parent, string objName)
	{
		GameObject pObj = FindChildObject(parent, objName);
		
		if(null == pObj)
			return null;
		
		return (UISlider)pObj.GetComponent(typeof(UISlider));
	}

	public static SpringPanel FindChildComponentSpringPanel(GameObject parent, string objName)
	{
		GameObject pObj = FindChildObject(parent, objName);
		
		if(null == pObj)
			return null;
		
		return (SpringPanel)pObj.GetComponent(typeof(SpringPanel));
	}

	public static UISprite FindChildComponentSprite(GameObject parent, string objName)
	{
		GameObject pObj = FindChildObject(parent, objName);
		
		if(null == pObj)
			return null;
		
		return (UISprite)pObj.GetComponent(typeof(UISprite));
	}

	public static UIFilledSprite FindChildComponentFilledSprite(GameObject parent, string objName)
	{
		GameObject pObj = FindChildObject(parent, objName);
		
		if(null == pObj)
			return null;
		
		return (UIFilledSprite)pObj.GetComponent(typeof(UIFilledSprite));
	}

	public static UIInput FindChildComponentInput(GameObject parent, string objName)
	{
		GameObject pObj = FindChildObject(parent, objName);
		
		if(null == pObj)
			return null;
		
		return (UIInput)pObj.GetComponent(typeof(UIInput));
	}

	public static UITable FindChildComponentTable(GameObject parent, string objName)
	{
		GameObject pObj = FindChildObject(parent, objName);
		
		if(null == pObj)
			return null;
		
		return (UITable)pObj.GetComponent(typeof(UITable));
	}

	public static UIHTable FindChildComponentHTable(GameObject parent, string objName)
	{
		GameObject pObj = FindChildObject(parent, objName);
		
		if(null == pObj)
			return null;

		return (UIHTable)pObj.GetComponent(typeof(UIHTable));
	}

	public static GameObject FindParentObject(GameObject child, string containkey)
	{
		// Starts at the direct parent, so child itself is never matched, and child must not be
		// null. Contains is a case-sensitive substring test, so "Panel" matches an ancestor named
		// "MainPanel". The nearest matching ancestor is returned, or null once the root is passed.
		Transform trParent = child.transform.parent;
		while(null != trParent)
		{
			if(trParent.name.Contains(containkey))
				return trParent.gameObject;

			trParent = trParent.parent;
		}
		return null;
	}
	// =======================================================
}
// ==================================================================================
