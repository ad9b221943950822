using UnityEngine;

/// <summary>
/// Extension methods for Transform.
/// </summary>
public static class TransformExtend {
	/// <summary>
	/// 获取transform到父亲的路径 比如 main/left_botton/label
	/// </summary>
	/// <param name="t"></param>
	/// <returns></returns>
	public static string GetTransformPathOfParent(this Transform t)
	{
		string path = t.name;
		while (t.parent != null && t.parent.parent != null)
		{
			t = t.parent;
			path = t.name + "/" + path;
		}
		return path;
	}
}
