// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string m_Name = "";
		[NonSerialized] internal bool destroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object exists) { return exists != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
		// As Unity writes an object: its name and its type.
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// Removed at the end of the frame (OnDisable on its behaviours first).
		public static void Destroy(Object obj)
		{
			if (obj != null && !Engine.doomed.Contains(obj)) Engine.doomed.Add(obj);
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject g in Engine.objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			return found.ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, false, default(Vector3), default(Quaternion)); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, true, position, rotation); }

		// Deep copy of the whole hierarchy of the original's object: every component with its fields
		// (through base classes, except [NonSerialized] ones, which keep the constructor's value);
		// references into the copied hierarchy point at the copies, arrays and [Serializable] classes
		// (and lists) are copied, other references kept. Then Awake/OnEnable on the copy's active behaviours.
		static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			GameObject root = original as GameObject ?? ((Component)original).gameObject;
			// The map gives one shared copy to every field that referenced the same [Serializable]
			// object. Unity's serializer keeps no such shared references and gives each field its
			// own copy.
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> made = new List<Component>();
			GameObject copy = CloneObject(root, map, made);
			copy.name = root.name + "(Clone)";
			foreach (Component c in made) CopyFields(map[c], c, map);
			for (int i = 0; i < made.Count; i++) made[i] = (Component)map[made[i]];
			copy.transform.localPosition = place ? position : root.transform.position;
			copy.transform.localRotation = place ? rotation : root.transform.rotation;
			foreach (Component c in made)
				if (c is MonoBehaviour b) b.Sync();
			return (Object)map[original];
		}

		static GameObject CloneObject(GameObject src, Dictionary<object, object> map, List<Component> made)
		{
			GameObject g = new GameObject(src.name);
			g.m_ActiveSelf = src.m_ActiveSelf;
			map[src] = g;
			foreach (Component c in src.components)
			{
				if (c.destroyed) continue;
				Component n = c is Transform ? g.transform : (Component)Activator.CreateInstance(c.GetType(), true);
				if (!(c is Transform)) g.Attach(n);
				map[c] = n;
				made.Add(c);
			}
			foreach (Transform child in src.transform.children)
			{
				if (child.destroyed) continue;
				GameObject k = CloneObject(child.gameObject, map, made);
				k.transform.m_Parent = g.transform;
				g.transform.children.Add(k.transform);
			}
			return g;
		}

		static void CopyFields(object dst, object src, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (map.TryGetValue(v, out object mapped)) return mapped;
			// Each referenced Material is replaced by a new one carrying only its color, so the
			// clone can be recoloured alone; Unity's Instantiate leaves such fields pointing at
			// the same Material.
			if (v is Material m) return map[v] = new Material { color = m.color };
			if (v is Object) return v;
			Type t = v.GetType();
			if (t.IsArray)
			{
				Array a = (Array)((Array)v).Clone();
				map[v] = a;
				if (a.Rank == 1 && !t.GetElementType().IsPrimitive)
					for (int i = 0; i < a.Length; i++) a.SetValue(CopyValue(a.GetValue(i), map), i);
				return a;
			}
			if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
				&& (t.Assembly != typeof(object).Assembly || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
			{
				object c = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
					? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
				map[v] = c;
				CopyFields(c, v, map);
				return c;
			}
			return v;
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool m_ActiveSelf = true;
		[NonSerialized] Transform m_Transform;

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			Attach(m_Transform);
			Engine.objects.Add(this);
		}

		internal void Attach(Component c)
		{
			c.m_GameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b) Engine.behaviours.Add(b);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_Transform; } }
		public bool active { get { return m_ActiveSelf; } set { SetActive(value); } }
		public bool activeSelf { get { return m_ActiveSelf; } }
		// The legacy rule the game's scripts were written for: an object's own flag alone says whether it
		// runs and shows, whatever its parents' flags. Prefabs (Engine.MakePrefab) never run.
		public bool activeInHierarchy { get { return m_ActiveSelf && !IsPrefab; } }
		internal bool prefab;
		bool IsPrefab { get { return prefab || (transform.parent != null && transform.parent.gameObject.IsPrefab); } }

		public void SetActive(bool value) { ChangeActivity(this, () => m_ActiveSelf = value); }

		public void SetActiveRecursively(bool state) { ChangeActivity(this, () => SetAll(this, state)); }

		static void SetAll(GameObject g, bool state)
		{
			g.m_ActiveSelf = state;
			foreach (Transform t in g.transform.children) SetAll(t.gameObject, state);
		}

		// Runs a change that may turn objects of the subtree on or off, then brings their
		// behaviours up to date (Awake/OnEnable or OnDisable).
		internal static void ChangeActivity(GameObject root, Action change)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			Collect(root, list);
			change();
			foreach (MonoBehaviour b in list) b.Sync();
		}

		static void Collect(GameObject g, List<MonoBehaviour> list)
		{
			foreach (Component c in g.components)
				if (c is MonoBehaviour b) list.Add(b);
			foreach (Transform t in g.transform.children) Collect(t.gameObject, list);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is MonoBehaviour b) b.Sync();
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (!c.destroyed && c is T t) return t;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (!c.destroyed && c is T t) list.Add(t);
			return list.ToArray();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			InChildren(this, includeInactive, list);
			return list.ToArray();
		}

		static void InChildren<T>(GameObject g, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !g.activeInHierarchy) return;
			list.AddRange(g.GetComponents<T>());
			foreach (Transform t in g.transform.children) InChildren(t.gameObject, includeInactive, list);
		}

		// Calls the method on every behaviour of the object that has it (any visibility); a method
		// returning IEnumerator is started as a coroutine on its behaviour.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour b && !b.destroyed) Engine.Send(b, methodName, value, true);
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				m_Enabled = value;
				if (this is MonoBehaviour b) b.Sync();
			}
		}
	}

	public enum Space { World }

	public class Transform : Component, IEnumerable
	{
		Vector3 m_LocalPosition;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;
		[NonSerialized] internal Transform m_Parent;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		public Transform parent { get { return m_Parent; } set { SetParent(value); } }

		public void SetParent(Transform parent)
		{
			Vector3 p = position, s = lossyScale;
			Quaternion r = rotation;
			GameObject.ChangeActivity(gameObject, () =>
			{
				if (m_Parent != null) m_Parent.children.Remove(this);
				m_Parent = parent;
				if (parent != null) parent.children.Add(this);
			});
			position = p;
			rotation = r;
			Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
			localScale = new Vector3(ps.x == 0 ? 0 : s.x / ps.x, ps.y == 0 ? 0 : s.y / ps.y, ps.z == 0 ? 0 : s.z / ps.z);
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		// Follows a "a/b/c" path of direct children by name; inactive children are found too.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
					if (!c.destroyed && c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
		public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value.x, value.y, value.z); } }

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : m_Parent.rotation.inverse * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
		public Vector3 lossyScale { get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }
		public Vector3 right { get { return rotation.Rotate(new Vector3(1, 0, 0)); } }
		public Vector3 up { get { return rotation.Rotate(new Vector3(0, 1, 0)); } }
		public Vector3 forward { get { return rotation.Rotate(new Vector3(0, 0, 1)); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			p = m_LocalRotation.Rotate(Vector3.Scale(m_LocalScale, p)) + m_LocalPosition;
			return m_Parent == null ? p : m_Parent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (m_Parent != null) p = m_Parent.InverseTransformPoint(p);
			p = m_LocalRotation.inverse.Rotate(p - m_LocalPosition);
			return new Vector3(m_LocalScale.x == 0 ? 0 : p.x / m_LocalScale.x, m_LocalScale.y == 0 ? 0 : p.y / m_LocalScale.y, m_LocalScale.z == 0 ? 0 : p.z / m_LocalScale.z);
		}

		// Turns the forward axis towards the point, keeping the up axis in the vertical plane.
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = (worldPosition - position).normalized;
			if (d == Vector3.zero) return;
			rotation = Quaternion.Euler(-(float)Math.Asin(Mathf.Clamp(d.y, -1, 1)) * Mathf.Rad2Deg, (float)Math.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
		}

		/// <summary>
		/// relativeTo is ignored, which matches Unity only for Space.World, the one value defined
		/// in this stub; Unity's Space also has Self.
		/// </summary>
		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
			rotation = q * rotation;
		}
	}
}
