// Stand-in for the Prime31 plug-ins' logging helper (Prime31.Utils): logs an object, a list as its items.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			IEnumerable items = obj as IEnumerable;
			if (items == null || obj is string)
			{
				Debug.Log(obj == null ? "null" : obj.ToString());
				return;
			}
			List<string> parts = new List<string>();
			foreach (object item in items)
				parts.Add(item == null ? "null" : item.ToString());
			Debug.Log("[" + string.Join(", ", parts) + "]");
		}
	}
}
