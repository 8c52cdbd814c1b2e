using UnityEngine;
using System.Collections.Generic;

public static class TransformDeepChildExtension
{
	/// <summary>
	/// The descendant of that name at any depth, the shallowest first; null when there is none.
	/// </summary>
	public static Transform FindDeepChild(this Transform aParent, string aName)
	{
		Queue<Transform> queue = new Queue<Transform>();
		queue.Enqueue(aParent);
		while (queue.Count > 0)
		{
			Transform t = queue.Dequeue();
			for (int i = 0; i < t.childCount; i++)
			{
				Transform child = t.GetChild(i);
				if (child.name == aName) return child;
				queue.Enqueue(child);
			}
		}
		return null;
	}
}
