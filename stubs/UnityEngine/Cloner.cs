// Stand-in for the Unity engine's Instantiate: copies an object, its children and components, with
// their serialized fields; references into the copied tree point at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			// Only a GameObject is accepted here; Unity also takes a component, copying its whole
			// object and returning the copied component.
			var source = (GameObject)original;
			var map = new Dictionary<Object, Object>();
			Engine.loading = true;
			var copy = CopyTree(source, null, map);
			foreach (var pair in map.ToArray())
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, from.GetType(), map);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.localPosition = position.Value;
			if (rotation.HasValue) copy.transform.localRotation = rotation.Value;
			Engine.loading = false;
			Engine.AwakeTree(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name);
			map[source] = go;
			map[source.transform] = go.transform;
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			go.SetActive(source.activeSelf);
			foreach (var c in source.components.Skip(1)) {
				var copy = go.AddComponentOnly(c.GetType());
				if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
				map[c] = copy;
			}
			foreach (var child in source.transform.children) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
		{
			for (var t = type; t != null && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f)) f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static bool Serialized(FieldInfo f)
		{
			return (f.IsPublic && !f.IsNotSerialized || f.IsDefined(typeof(SerializeField), true))
				&& !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType) && !typeof(IDictionary).IsAssignableFrom(f.FieldType);
		}

		/// <summary>A reference into the copied tree points at the copy; other values are kept.</summary>
		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			// Arrays, lists and other class objects are shared with the original, and references
			// held inside them are not remapped; Unity gives the copy its own copies and remaps
			// references within them.
			return value is Object o && map.TryGetValue(o, out var mapped) ? mapped : value;
		}
	}
}
