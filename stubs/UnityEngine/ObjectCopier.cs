// Stands in for Unity's serialization as Instantiate uses it: a clone's component fields are copied from the
// original, references into the cloned hierarchy are pointed at the clone's objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class ObjectCopier
	{
		static readonly Dictionary<Type, List<FieldInfo>> _fields = new Dictionary<Type, List<FieldInfo>>();

		internal static Object CopyAsset(Object original)
		{
			Object copy = original.CloneShallow();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		internal static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(from.GetType()))
			{
				f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
			}
		}

		// Public fields of the game's classes, all fields of the stand-ins' own classes, as Unity would
		// serialize them: no delegates, dictionaries or other unserializable values.
		static List<FieldInfo> Fields(Type type)
		{
			List<FieldInfo> list;
			if (_fields.TryGetValue(type, out list))
			{
				return list;
			}
			list = new List<FieldInfo>();
			bool ownAssembly = type.Assembly == typeof(Object).Assembly;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private fields of the game's classes are skipped even when marked
					// SerializeField, which Unity would copy.
					if ((f.IsPublic || ownAssembly) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && Serializable(f.FieldType))
					{
						list.Add(f);
					}
				}
			}
			if (typeof(Behaviour).IsAssignableFrom(type))
			{
				list.Add(typeof(Behaviour).GetField("_enabled", BindingFlags.Instance | BindingFlags.NonPublic));
			}
			_fields[type] = list;
			return list;
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
			{
				return true;
			}
			if (t.IsArray)
			{
				return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				return Serializable(t.GetGenericArguments()[0]);
			}
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsPointer)
			{
				return false;
			}
			return t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || depth > 7)
			{
				return null;
			}
			Object o = v as Object;
			if ((object)o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string)
			{
				return v;
			}
			Array a = v as Array;
			if (a != null)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				}
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v)
				{
					copy.Add(CopyValue(item, map, depth + 1));
				}
				return copy;
			}
			if (t.IsValueType && t.Assembly == typeof(Object).Assembly)
			{
				return v;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) || t.IsValueType)
			{
				object copy = t.IsValueType ? v : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
				{
					foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
					}
				}
				return copy;
			}
			return v;
		}
	}
}
