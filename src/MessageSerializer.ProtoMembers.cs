/*
 * Writes and reads message types as protobuf through ProtoWriter and ProtoReader by reflection,
 * with no generated code. GetMembers collects a type's [ProtoMember] fields and properties once,
 * sorts them by tag and caches them, and enums get cached wire-number maps built from [ProtoEnum].
 * Write emits each member in tag order: a List member gives one field per element, and any other
 * value is left out when it equals its default, unless it is required. Read loops over field
 * headers and matches each one to a member by tag. It appends list items, including packed runs,
 * sets the other members, and skips unknown tags. Nested messages on both sides go through
 * WriteObject or ReadObject, keyed by the model's GetKeyImpl.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class MessageSerializer
{
	private readonly Type[] knownTypes;

	/// <summary>
	/// One [ProtoMember] property or field of a message, with what is needed to write and read it.
	/// </summary>
	private class Member
	{
		public int tag;
		public DataFormat format;
		public bool required;
		public Type type;
		/// <summary>
		/// Element type when the member is exactly List&lt;T&gt;, otherwise null; arrays and other
		/// collections take the single-value path.
		/// </summary>
		public Type item;
		/// <summary>
		/// Value that Write compares against to omit a field; it stays null for reference types
		/// without a DefaultValue, so any non-null string is written.
		/// </summary>
		public object def;
		public PropertyInfo prop;
		public FieldInfo field;

		/// <summary>
		/// GetMembers sets exactly one of prop and field, so the other is null.
		/// </summary>
		public object Get(object obj)
		{
			return prop != null ? prop.GetValue(obj, null) : field.GetValue(obj);
		}

		public void Set(object obj, object value)
		{
			if (prop != null)
			{
				prop.SetValue(obj, value, null);
			}
			else
			{
				field.SetValue(obj, value);
			}
		}
	}

	/// <summary>
	/// Filled once per type and never cleared; locking it covers both the lookup and the build.
	/// </summary>
	private static Dictionary<Type, Member[]> _members = new Dictionary<Type, Member[]>();
	/// <summary>
	/// Both enum maps are guarded by locking this dictionary, WireToEnum included.
	/// </summary>
	private static Dictionary<Type, Dictionary<object, int>> _enumToWire = new Dictionary<Type, Dictionary<object, int>>();
	private static Dictionary<Type, Dictionary<int, object>> _wireToEnum = new Dictionary<Type, Dictionary<int, object>>();

	private static Member[] GetMembers(Type type)
	{
		lock (_members)
		{
			Member[] members;
			if (_members.TryGetValue(type, out members))
			{
				return members;
			}
			List<Member> list = new List<Member>();
			// Non-public instance members count too; static members are not searched.
			foreach (MemberInfo info in type.GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				ProtoMemberAttribute attr = (ProtoMemberAttribute)Attribute.GetCustomAttribute(info, typeof(ProtoMemberAttribute));
				if (attr == null || !(info is PropertyInfo || info is FieldInfo))
				{
					continue;
				}
				Member m = new Member();
				m.tag = attr.Tag;
				m.format = attr.DataFormat;
				m.required = attr.IsRequired;
				m.prop = info as PropertyInfo;
				m.field = info as FieldInfo;
				m.type = m.prop != null ? m.prop.PropertyType : m.field.FieldType;
				if (m.type.IsGenericType && m.type.GetGenericTypeDefinition() == typeof(List<>))
				{
					m.item = m.type.GetGenericArguments()[0];
				}
				DefaultValueAttribute defAttr = (DefaultValueAttribute)Attribute.GetCustomAttribute(info, typeof(DefaultValueAttribute));
				if (defAttr != null && defAttr.Value != null)
				{
					// The attribute value is converted to the member's type, so Equals in Write
					// can match: [DefaultValue(5)] on a uint gives 5u, while a boxed int 5 would
					// never equal a boxed uint 5.
					m.def = m.type.IsEnum ? Enum.ToObject(m.type, defAttr.Value) : Convert.ChangeType(defAttr.Value, m.type);
				}
				else if (m.type.IsValueType)
				{
					// Value types default to their zero value, so an int 0 or a false is not
					// written unless required.
					m.def = Activator.CreateInstance(m.type);
				}
				list.Add(m);
			}
			// Sorting by tag makes Write emit fields in ascending tag order.
			list.Sort(delegate(Member a, Member b) { return a.tag.CompareTo(b.tag); });
			members = list.ToArray();
			_members[type] = members;
			return members;
		}
	}

	/// <summary>
	/// Fills the wire maps of an enum from its [ProtoEnum] values. An enum without them is written
	/// as its own number.
	/// </summary>
	private static void MapEnum(Type type)
	{
		Dictionary<object, int> toWire = new Dictionary<object, int>();
		Dictionary<int, object> fromWire = new Dictionary<int, object>();
		foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Static))
		{
			ProtoEnumAttribute attr = (ProtoEnumAttribute)Attribute.GetCustomAttribute(f, typeof(ProtoEnumAttribute));
			if (attr == null)
			{
				continue;
			}
			object value = f.GetValue(null);
			// An explicit ProtoEnum value wins; otherwise the enum's own number is used, so a
			// member equal to 2 with Value = 7 goes on the wire as 7.
			int wire = attr.HasValue() ? attr.Value : Convert.ToInt32(value);
			toWire[value] = wire;
			// When two fields share a wire number, only one of them is kept for reading.
			fromWire[wire] = value;
		}
		_enumToWire[type] = toWire;
		_wireToEnum[type] = fromWire;
	}

	private static int EnumToWire(object value, ProtoWriter dest)
	{
		Type type = value.GetType();
		lock (_enumToWire)
		{
			if (!_enumToWire.ContainsKey(type))
			{
				MapEnum(type);
			}
			Dictionary<object, int> map = _enumToWire[type];
			int wire;
			if (map.TryGetValue(value, out wire))
			{
				return wire;
			}
			// A mapped enum rejects values it has no entry for; only an enum with no [ProtoEnum]
			// fields falls back to its raw number.
			if (map.Count > 0)
			{
				ProtoWriter.ThrowEnumException(dest, value);
			}
			return Convert.ToInt32(value);
		}
	}

	private static object WireToEnum(Type type, int wire, ProtoReader source)
	{
		lock (_enumToWire)
		{
			if (!_enumToWire.ContainsKey(type))
			{
				MapEnum(type);
			}
			Dictionary<int, object> map = _wireToEnum[type];
			object value;
			if (map.TryGetValue(wire, out value))
			{
				return value;
			}
			// As in EnumToWire, a wire number is only accepted unmapped when the enum has no map
			// at all.
			if (map.Count > 0)
			{
				source.ThrowEnumException(type, wire);
			}
			return Enum.ToObject(type, wire);
		}
	}

	/// <summary>
	/// Writes a message from its [ProtoMember] attributes, or an enum key as field 1.
	/// </summary>
	private static void Write<T>(T value, ProtoWriter dest)
	{
		if (typeof(T).IsEnum)
		{
			// A top-level enum is written as field 1, a varint.
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(EnumToWire(value, dest), dest);
			return;
		}
		foreach (Member m in GetMembers(typeof(T)))
		{
			object v = m.Get(value);
			// A null member writes nothing, so reading it back leaves whatever the new object
			// already holds.
			if (v == null)
			{
				continue;
			}
			if (m.item != null)
			{
				// Elements are written unpacked, each under its own header.
				foreach (object e in (IList)v)
				{
					WriteValue(m.tag, m.format, m.item, e, dest);
				}
			}
			else if (m.required || !v.Equals(m.def))
			{
				// A required member is written even when it equals its default.
				WriteValue(m.tag, m.format, m.type, v, dest);
			}
		}
	}

	/// <summary>
	/// ZigZag picks the signed varint, FixedSize picks 32 or 64 bits by width, and every other
	/// format uses a plain varint.
	/// </summary>
	private static WireType IntWireType(DataFormat format, bool wide)
	{
		if (format == DataFormat.ZigZag)
		{
			return WireType.SignedVariant;
		}
		if (format == DataFormat.FixedSize)
		{
			return wide ? WireType.Fixed64 : WireType.Fixed32;
		}
		return WireType.Variant;
	}

	private static void WriteValue(int tag, DataFormat format, Type type, object v, ProtoWriter dest)
	{
		if (type == typeof(string))
		{
			ProtoWriter.WriteFieldHeader(tag, WireType.String, dest);
			ProtoWriter.WriteString((string)v, dest);
		}
		else if (type == typeof(bool))
		{
			ProtoWriter.WriteFieldHeader(tag, WireType.Variant, dest);
			ProtoWriter.WriteBoolean((bool)v, dest);
		}
		else if (type == typeof(int))
		{
			ProtoWriter.WriteFieldHeader(tag, IntWireType(format, false), dest);
			ProtoWriter.WriteInt32((int)v, dest);
		}
		else if (type == typeof(uint))
		{
			ProtoWriter.WriteFieldHeader(tag, IntWireType(format, false), dest);
			ProtoWriter.WriteUInt32((uint)v, dest);
		}
		else if (type == typeof(long))
		{
			ProtoWriter.WriteFieldHeader(tag, IntWireType(format, true), dest);
			ProtoWriter.WriteInt64((long)v, dest);
		}
		else if (type == typeof(ulong))
		{
			ProtoWriter.WriteFieldHeader(tag, IntWireType(format, true), dest);
			ProtoWriter.WriteUInt64((ulong)v, dest);
		}
		else if (type == typeof(float))
		{
			// Float and double are always fixed-size, whatever the member's DataFormat says.
			ProtoWriter.WriteFieldHeader(tag, WireType.Fixed32, dest);
			ProtoWriter.WriteSingle((float)v, dest);
		}
		else if (type == typeof(double))
		{
			ProtoWriter.WriteFieldHeader(tag, WireType.Fixed64, dest);
			ProtoWriter.WriteDouble((double)v, dest);
		}
		else if (type.IsEnum)
		{
			ProtoWriter.WriteFieldHeader(tag, WireType.Variant, dest);
			ProtoWriter.WriteInt32(EnumToWire(v, dest), dest);
		}
		else
		{
			ProtoWriter.WriteFieldHeader(tag, WireType.String, dest);
			// Any other type is written as a length-delimited sub-message.
			ProtoWriter.WriteObject(v, ((MessageSerializer)dest.Model).GetKeyImpl(type), dest);
		}
	}

	/// <summary>
	/// Reads a message into value (a new one when null), or the value of an enum key. Unknown
	/// fields are skipped.
	/// </summary>
	private static T Read<T>(T value, ProtoReader source)
	{
		if (typeof(T).IsEnum)
		{
			// TypeModel reads the field 1 header of a top-level enum itself before it calls
			// Deserialize, so only the value is left here.
			return (T)WireToEnum(typeof(T), source.ReadInt32(), source);
		}
		object obj = value;
		if (obj == null)
		{
			// The message type needs a parameterless constructor here.
			obj = Activator.CreateInstance(typeof(T));
		}
		Member[] members = GetMembers(typeof(T));
		int num;
		// ReadFieldHeader returns 0 at the end of the message or sub-item, which ends the loop.
		while ((num = source.ReadFieldHeader()) > 0)
		{
			Member m = Array.Find(members, delegate(Member x) { return x.tag == num; });
			if (m == null)
			{
				source.SkipField();
			}
			else if (m.item != null)
			{
				// The list must already exist on the object (constructor or initializer), since
				// items are appended to it.
				IList list = (IList)m.Get(obj);
				// A length-delimited field on a primitive or enum list is a packed run; for
				// example, tag 3 carrying three varints adds three items.
				if (source.WireType == WireType.String && m.item != typeof(string) && (m.item.IsPrimitive || m.item.IsEnum))
				{
					SubItemToken token = ProtoReader.StartSubItem(source);
					// Packed elements use the element's own wire type: fixed for float and double,
					// otherwise chosen as in IntWireType.
					WireType packed = m.item == typeof(float) ? WireType.Fixed32 : m.item == typeof(double) ? WireType.Fixed64 : IntWireType(m.format, m.item == typeof(long) || m.item == typeof(ulong));
					while (ProtoReader.HasSubValue(packed, source))
					{
						list.Add(ReadValue(m.item, m.format, null, source));
					}
					ProtoReader.EndSubItem(token, source);
				}
				else
				{
					list.Add(ReadValue(m.item, m.format, null, source));
				}
			}
			else
			{
				// The current value is passed on so a nested message is merged into the existing
				// instance.
				m.Set(obj, ReadValue(m.type, m.format, m.Get(obj), source));
			}
		}
		return (T)obj;
	}

	private static object ReadValue(Type type, DataFormat format, object existing, ProtoReader source)
	{
		if (format == DataFormat.ZigZag)
		{
			// ZigZag tells the reader to decode the next integer as a signed varint.
			source.Hint(WireType.SignedVariant);
		}
		if (type == typeof(string))
		{
			return source.ReadString();
		}
		if (type == typeof(bool))
		{
			return source.ReadBoolean();
		}
		if (type == typeof(int))
		{
			return source.ReadInt32();
		}
		if (type == typeof(uint))
		{
			return source.ReadUInt32();
		}
		if (type == typeof(long))
		{
			return source.ReadInt64();
		}
		if (type == typeof(ulong))
		{
			return source.ReadUInt64();
		}
		if (type == typeof(float))
		{
			return source.ReadSingle();
		}
		if (type == typeof(double))
		{
			return source.ReadDouble();
		}
		if (type.IsEnum)
		{
			return WireToEnum(type, source.ReadInt32(), source);
		}
		return ProtoReader.ReadObject(existing, ((MessageSerializer)source.Model).GetKeyImpl(type), source);
	}
}
