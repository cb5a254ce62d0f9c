// Stand-in for NGUI: widgets draw nothing; a label keeps its text, a panel and the root mark a place.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UIPanel : MonoBehaviour
{
}

public class UIRoot : MonoBehaviour
{
}

public static class NGUITools
{
	public static GameObject AddChild (GameObject parent, GameObject prefab)
	{
		GameObject wkChild = Object.Instantiate (prefab) as GameObject;
		wkChild.transform.parent = parent.transform;
		return wkChild;
	}
}
