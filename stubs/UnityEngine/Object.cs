// Stand-in for the Unity engine: Object, the base of engine objects (name, fake null after
// Destroy, Instantiate cloning as Unity's serializer does, Destroy at the end of the frame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int mNextId;
		readonly int mId = ++mNextId;
		string mName = string.Empty;
		internal bool mDestroyed;

		public virtual string name { get { return mName; } set { mName = value; } }

		public int GetInstanceID() { return mId; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.mDestroyed; }

		/// <summary>A destroyed Object equals null.</summary>
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		public override bool Equals(object other) { return (other == null || other is Object) && this == (Object)other; }

		public override int GetHashCode() { return mId; }

		/// <summary>Clones a GameObject (or a component's GameObject) with its children and components.</summary>
		public static Object Instantiate(Object original) { return Clone(original, null, Quaternion.identity); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

		/// <summary>Destroys at the end of this frame (a GameObject with its children and components).</summary>
		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		/// <summary>Destroys once t seconds have passed.</summary>
		public static void Destroy(Object obj, float t) { if (!ReferenceEquals(obj, null)) EngineHost.Destroy(obj, t); }

		internal static void DestroyNow(Object o)
		{
			if (IsNull(o)) return;
			GameObject go = o as GameObject;
			Component c = o as Component;
			// In this stub, destroying a Transform component leaves it in place with no message,
			// whereas Unity reports an error.
			if (go != null) go.DestroyTree();
			else if (c != null) { if (!(c is Transform)) { c.gameObject.mComponents.Remove(c); EngineHost.Forget(c); } }
			else o.mDestroyed = true;
		}

		static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			// In this stub, an Object that is neither a GameObject nor a Component fails this
			// cast, and a null original throws here. Unity also clones assets such as materials
			// and reports a null original with an ArgumentException.
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var from = new List<Component>();
			var to = new List<Component>();
			GameObject copy = CloneTree(source, null, map, from, to);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation; }
			for (int i = 0; i < from.Count; i++) CopyState(from[i], to[i], map);
			foreach (Component c in to) EngineHost.Wake(c);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> from, List<Component> to)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.mActive = source.mActive;
			go.transform.SetParent(parent);
			go.transform.CopyLocal(source.transform);
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.mComponents)
			{
				if (c is Transform) continue;
				Component d = go.Attach(c.GetType());
				map[c] = d;
				from.Add(c);
				to.Add(d);
			}
			foreach (Transform child in source.transform) CloneTree(child.gameObject, go.transform, map, from, to);
			return go;
		}

		// Scripts: enabled plus what Unity serializes. Engine components: all their own state.
		static void CopyState(Component s, Component d, Dictionary<Object, Object> map)
		{
			if (s is MonoBehaviour)
			{
				((Behaviour)d).mEnabled = ((Behaviour)s).mEnabled;
				CopyFields(s, d, typeof(MonoBehaviour), map, 0);
				return;
			}
			for (Type t = s.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					object v = f.GetValue(s);
					Object o = v as Object;
					Object n;
					f.SetValue(d, o != null && map.TryGetValue(o, out n) ? n : v);
				}
			d.OnEngineClone();
		}

		// Public and [SerializeField] fields of serializable types, up to (not including) stop.
		static void CopyFields(object s, object d, Type stop, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = d.GetType(); t != stop && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && Serialized(f.FieldType))
						f.SetValue(d, Copy(f.GetValue(s), f.FieldType, map, depth));
		}

		static bool Serialized(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && Plain(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Plain(t.GetGenericArguments()[0]);
			return Plain(t);
		}

		static bool Plain(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsValueType && t.Namespace == "UnityEngine") return true;
			return !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false)
				&& (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		// Unity's serializer: references into the clone re-pointed, arrays, lists and [Serializable]
		// classes copied deep; null strings, arrays, lists and classes come back empty.
		static object Copy(object v, Type t, Dictionary<Object, Object> map, int depth)
		{
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) { Object n; return map.TryGetValue(o, out n) ? n : o; }
			if (t.IsArray)
			{
				Array a = (Array)v;
				Array r = Array.CreateInstance(t.GetElementType(), a == null ? 0 : a.Length);
				for (int i = 0; i < r.Length; i++) r.SetValue(Copy(a.GetValue(i), t.GetElementType(), map, depth), i);
				return r;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(t);
				if (v != null) foreach (object e in (IList)v) l.Add(Copy(e, t.GetGenericArguments()[0], map, depth));
				return l;
			}
			if (t == typeof(string)) return v ?? string.Empty;
			if (t.IsValueType || typeof(Object).IsAssignableFrom(t)) return v;
			if (depth > 7) return null;
			object c = Activator.CreateInstance(t, true);
			if (v != null) CopyFields(v, c, typeof(object), map, depth + 1);
			return c;
		}
	}
}
