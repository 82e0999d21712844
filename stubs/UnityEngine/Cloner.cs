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
			var source = original is Component c ? c.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			bool wasLoading = Engine.loading;
			Engine.loading = true;
			var copy = CopyTree(source, null, map);
			foreach (var pair in map.ToArray())
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, from.GetType(), map);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.localPosition = position.Value;
			if (rotation.HasValue) copy.transform.localRotation = rotation.Value;
			Engine.loading = wasLoading;
			if (!wasLoading) Engine.AwakeTree(copy);
			return map[original];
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

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			switch (value) {
			case null: return null;
			case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
			case Array array:
				var newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) newArray.SetValue(CopyValue(array.GetValue(i), map), i);
				return newArray;
			case IList list when value.GetType().IsGenericType:
				var newList = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list) newList.Add(CopyValue(item, map));
				return newList;
			}
			var type = value.GetType();
			if (type.IsClass && type != typeof(string) && type.IsSerializable) {
				var copy = Activator.CreateInstance(type, true);
				CopyFields(value, copy, type, map);
				return copy;
			}
			return value;
		}
	}
}
