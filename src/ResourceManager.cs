/*
 * A thin wrapper over Resources.Load, which returns null when no asset exists at the path.
 */
using UnityEngine;

public static class ResourceManager
{
	public static Object Load(string path)
	{
		return Resources.Load(path);
	}
}
