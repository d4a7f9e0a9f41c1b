// Plays the Inspector: what a scene or a prefab holds in a component's serialized fields. A field the
// host left unset gets what Unity's serializer gives (an empty string, a new [Serializable] object,
// an empty list) or, for a UnityEngine.Object type, a blank object named after the field: a child
// GameObject (with the field's component) or a blank asset. Arrays and lists of objects are sized
// to the count the code implies (Lengths), else to the highest constant index the game's code reads
// from them (IL scan), else to one element.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Example
{
	static class Inspector
	{
		const int DefaultLength = 1;

		// Arrays whose length the code implies without indexing them by a constant: the character
		// slots (numbered 1..3), a team's players and records (a room holds 6, two teams), a ranking
		// page's rows (_rankPerPage), a gift's items (a product row holds five).
		static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>
		{
			{ "CharMenuController._listSlot", 3 },
			{ "NetworkLobbyMenuController._redPlayers", 3 },
			{ "NetworkLobbyMenuController._bluePlayers", 3 },
			{ "DeathMatchResultMenuController._redPlayerRecords", 3 },
			{ "DeathMatchResultMenuController._bluePlayerRecords", 3 },
			{ "RoomListMenuController._rankingRank", 5 },
			{ "RoomListMenuController._rankingName", 5 },
			{ "RoomListMenuController._rankingScore", 5 },
			{ "RoomListMenuController._rankingKillDeath", 5 },
			{ "UnlimitedTowerMenuController._rankingRank", 6 },
			{ "UnlimitedTowerMenuController._rankingName", 6 },
			{ "UnlimitedTowerMenuController._rankingFloor", 6 },
			{ "UnlimitedTowerMenuController._rankingScore", 6 },
			{ "OpGiftNoticeDialog._itemObjs", 5 },
		};
		const int MaxDepth = 4;

		static readonly Assembly Game = typeof(MenuManager).Assembly;
		static Dictionary<FieldInfo, int> _indexed;

		// Children the game finds by name under an object made for a field ("Type.field", or the field's
		// component type) -> child name and its component (or none). The code reads them with
		// UnityUtil.FindChild / Transform.Find.
		static readonly Dictionary<string, KeyValuePair<string, Type>[]> Children = new Dictionary<string, KeyValuePair<string, Type>[]>
		{
			{ "CharMenuController._listSlot", Kids("Btn_Add", typeof(UIButton), "Btn_Delete", typeof(UIButton), "Text_Lv", typeof(SpriteText), "img_active", null) },
			{ "CharCreateMenuController._btnAssasin", Kids("img_active", null) },
			{ "CharCreateMenuController._btnArcher", Kids("img_active", null) },
			{ "SinglePlayMenuController._stageButtonParent", Numbered("Btn_Stage", 40, typeof(UIButton)) },
			{ "RoomListMenuController._rankingRewards", Kids("UI_Price", typeof(PriceController)) },
			{ "UnlimitedTowerMenuController._rankingRewards", Kids("UI_Price", typeof(PriceController)) },
			{ "MenuManager._btnChatting", Kids("UI_NewAnim", null) },
			{ "SkillMenuController._btnTabActive", Kids("UI_NewAnim", null) },
			{ "SkillMenuController._btnTabPassive", Kids("UI_NewAnim", null) },
			{ "SkillMenuController._btnTabRelocation", Kids("UI_NewAnim", null) },
			{ "SkillMenuController._panelActive", Kids("UI_Emphas_Circle", null) },
			{ "SkillMenuController._panelPassive", Kids("UI_Emphas_Circle", null) },
			{ "SkillMenuController._panelRelocation", Kids("UI_Emphas_Circle", null) },
			{ "UIRootController._noticeMessage", Kids("control_text", typeof(SpriteText)) },
			{ "PriceController", Kids("img_unit", typeof(UIButton)) },
		};

		// Fields a scene leaves empty where the code checks for null: a level's defence target (a
		// level without one has no object to defend); and those the scene's builder sets itself (the
		// chat panel's button is the menu's).
		static readonly HashSet<string> Unset = new HashSet<string> { "TorchLevelConfig._defaultTarget", "ChatController._btnChatting" };

		// Components the scene puts beside a field's own one, which the code looks up on that object.
		static readonly Dictionary<string, Type[]> Components = new Dictionary<string, Type[]>
		{
			{ "MenuManager._chatDialog", new Type[] { typeof(ChatController), typeof(MessageManager) } },
			{ "ChatController._btnRecentChatMessage", new Type[] { typeof(RecentChatMessageController) } },
			{ "UIRootController._noticeMessage", new Type[] { typeof(UIButton) } },
			{ "UIRootController._pcNamePrefab", new Type[] { typeof(SpriteText) } },
			{ "UIRootController._popupTextPrefab", new Type[] { typeof(SpriteText) } },
			{ "InvenMenuController._invenItemPrefab", new Type[] { typeof(UIRadioBtn), typeof(InvenItemController) } },
			{ "InvenMenuController._shopItemPrefab", new Type[] { typeof(UIListItemContainer), typeof(ShopItemController) } },
			{ "TorchPCLocalController._moveDestIndicator", new Type[] { typeof(ParticleEmitter) } },
			{ "TorchCharacterController._leftWeapon", new Type[] { typeof(MeshRenderer) } },
			{ "TorchCharacterController._rightWeapon", new Type[] { typeof(MeshRenderer) } },
			{ "JoystickController._joystickDir", new Type[] { typeof(SimpleSprite) } },
		};

		static KeyValuePair<string, Type>[] Numbered(string prefix, int count, Type type)
		{
			KeyValuePair<string, Type>[] kids = new KeyValuePair<string, Type>[count];
			for (int i = 0; i < count; i++)
			{
				kids[i] = new KeyValuePair<string, Type>(prefix + (i + 1), type);
			}
			return kids;
		}

		static KeyValuePair<string, Type>[] Kids(params object[] pairs)
		{
			KeyValuePair<string, Type>[] kids = new KeyValuePair<string, Type>[pairs.Length / 2];
			for (int i = 0; i < kids.Length; i++)
			{
				kids[i] = new KeyValuePair<string, Type>((string)pairs[2 * i], (Type)pairs[2 * i + 1]);
			}
			return kids;
		}

		// Adds a component as the editor does: EZ GUI's sprites and controls, and the sprite sheet
		// animations (SpriteAnimHandler, which plays on its renderer), come with their MeshRenderer.
		public static Component AddComponent(GameObject go, Type type)
		{
			if ((typeof(SpriteRoot).IsAssignableFrom(type) || type == typeof(SpriteAnimHandler)) && go.GetComponent<MeshRenderer>() == null)
			{
				go.AddComponent(typeof(MeshRenderer));
			}
			return go.AddComponent(type);
		}

		// Adds a component of type to go and fills its unset fields.
		public static Component Add(GameObject go, Type type)
		{
			Component c = AddComponent(go, type);
			Fill(c);
			return c;
		}

		public static void Fill(Component c)
		{
			List<KeyValuePair<GameObject, GameObject>> outer = _pending;
			_pending = new List<KeyValuePair<GameObject, GameObject>>();
			try
			{
				Fill(c, 0);
				WireAll(_pending);
			}
			finally
			{
				_pending = outer;
			}
		}

		// blank buttons made by the current Fill, with the object whose handlers they may call
		static List<KeyValuePair<GameObject, GameObject>> _pending = new List<KeyValuePair<GameObject, GameObject>>();

		static void Fill(Component c, int depth)
		{
			FillObject(c, c.GetType(), c.gameObject, depth);
		}

		static void FillObject(object target, Type type, GameObject owner, int depth)
		{
			foreach (FieldInfo f in SerializedFields(type))
			{
				if (Unset.Contains(f.DeclaringType.Name + "." + f.Name))
				{
					continue;
				}
				object value = f.GetValue(target);
				object filled = FillValue(value, f.FieldType, f, owner, f.Name, depth);
				if (!ReferenceEquals(filled, value))
				{
					f.SetValue(target, filled);
				}
			}
		}

		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t.Assembly == Game; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false)) || HasAttribute(f, "SerializeField");
					if (serialized && !f.IsInitOnly && !f.IsLiteral && !HasAttribute(f, "HideInInspector"))
					{
						yield return f;
					}
				}
			}
		}

		static bool HasAttribute(FieldInfo f, string name)
		{
			foreach (object a in f.GetCustomAttributes(false))
			{
				if (a.GetType().Name == name || a.GetType().Name == name + "Attribute")
				{
					return true;
				}
			}
			return false;
		}

		static object FillValue(object value, Type type, FieldInfo f, GameObject owner, string name, int depth)
		{
			if (typeof(Object).IsAssignableFrom(type))
			{
				if (!ReferenceEquals(value, null))
				{
					return value;
				}
				return Blank(type, f, owner, name, depth);
			}
			if (type == typeof(string))
			{
				return value ?? "";
			}
			if (type.IsArray && type.GetArrayRank() == 1)
			{
				Type e = type.GetElementType();
				Array array = (Array)value;
				if (array == null)
				{
					array = Array.CreateInstance(e, Fillable(e) ? Length(f) : 0);
				}
				for (int i = 0; i < array.Length; i++)
				{
					array.SetValue(FillValue(array.GetValue(i), e, f, owner, name + "[" + i + "]", depth), i);
				}
				return array;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type e = type.GetGenericArguments()[0];
				IList list = (IList)value;
				if (list == null)
				{
					list = (IList)Activator.CreateInstance(type);
					if (Fillable(e))
					{
						for (int i = 0; i < Length(f); i++)
						{
							list.Add(e.IsValueType ? Activator.CreateInstance(e) : null);
						}
					}
				}
				for (int i = 0; i < list.Count; i++)
				{
					list[i] = FillValue(list[i], e, f, owner, name + "[" + i + "]", depth);
				}
				return list;
			}
			if (IsSerializableClass(type) && depth < MaxDepth)
			{
				if (value == null)
				{
					value = Activator.CreateInstance(type, true);
				}
				FillObject(value, type, Panel(value, type, f, owner, name, depth), depth + 1);
				return value;
			}
			return value;
		}

		// A group with a _panel object (a help page) holds its controls under it, so showing and hiding
		// the panel shows and hides them: the panel is made first, named after the group.
		static GameObject Panel(object group, Type type, FieldInfo f, GameObject owner, string name, int depth)
		{
			FieldInfo panel = type.GetField("_panel");
			if (panel == null || panel.FieldType != typeof(GameObject))
			{
				return owner;
			}
			if (panel.GetValue(group) == null)
			{
				panel.SetValue(group, Blank(typeof(GameObject), f, owner, name, depth));
			}
			return (GameObject)panel.GetValue(group);
		}

		static bool Fillable(Type e)
		{
			return typeof(Object).IsAssignableFrom(e) || IsSerializableClass(e);
		}

		static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
				&& t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
		}

		// A blank object for a field: a child GameObject named after it (with the field's component), or
		// a blank asset (Material, TextAsset, AudioClip, ...).
		static Object Blank(Type type, FieldInfo f, GameObject owner, string name, int depth)
		{
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				if (type.IsAbstract || depth >= MaxDepth)
				{
					return null;
				}
				GameObject go = new GameObject(name);
				go.transform.parent = owner.transform;
				string key = f.DeclaringType.Name + "." + f.Name;
				Component made = null;
				List<Component> added = new List<Component>();
				if (type != typeof(GameObject) && type != typeof(Transform))
				{
					made = AddComponent(go, type);
					added.Add(made);
				}
				Type[] extra;
				if (Components.TryGetValue(key, out extra))
				{
					foreach (Type x in extra)
					{
						added.Add(AddComponent(go, x));
					}
				}
				if (type == typeof(GameObject) && extra == null && LooksLikeButton(name))
				{
					added.Add(AddComponent(go, typeof(UIButton)));
				}
				AddChildren(go, key, type, depth);
				foreach (Component c in added)
				{
					if (c.GetType().Assembly == Game)
					{
						Fill(c, depth + 1);
					}
				}
				_pending.Add(new KeyValuePair<GameObject, GameObject>(go, owner));
				if (type == typeof(GameObject))
				{
					return go;
				}
				if (type == typeof(Transform))
				{
					return go.transform;
				}
				return made;
			}
			ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (type.IsAbstract || ctor == null)
			{
				return null;
			}
			Object asset = (Object)ctor.Invoke(null);
			asset.name = name;
			return asset;
		}

		// The named children the code finds under an object made for field key (or for its component type).
		static void AddChildren(GameObject go, string key, Type type, int depth)
		{
			KeyValuePair<string, Type>[] kids;
			if (!Children.TryGetValue(key, out kids) && !Children.TryGetValue(type.Name, out kids))
			{
				return;
			}
			foreach (KeyValuePair<string, Type> kid in kids)
			{
				GameObject k = new GameObject(kid.Key);
				k.transform.parent = go.transform;
				if (kid.Value != null)
				{
					AddChildren(k, "", kid.Value, depth + 1);
					Fill(AddComponent(k, kid.Value), depth + 1);
				}
			}
		}

		static bool LooksLikeButton(string name)
		{
			string n = name.ToLowerInvariant();
			return n.Contains("btn") || n.Contains("button");
		}

		// A blank button calls the owner's handler that its name points at (as the prefab's
		// methodToInvoke would): the On* method sharing the most words with the field name, if only one
		// does; on a tie, handlers another button already calls drop out.
		static void WireAll(List<KeyValuePair<GameObject, GameObject>> buttons)
		{
			HashSet<string> used = new HashSet<string>();
			for (int pass = 0; pass < 2; pass++)
			{
				// each button's best handler; a handler best for several buttons goes to the one whose name
				// matches it best (_btnReadyOrStart rather than a player's _btnReady), to none on a tie
				Dictionary<string, int> claims = new Dictionary<string, int>();
				Dictionary<string, int> top = new Dictionary<string, int>();
				List<Choice> choices = new List<Choice>();
				foreach (KeyValuePair<GameObject, GameObject> b in buttons)
				{
					Choice c = Best(b.Key, b.Value, used, pass == 1);
					if (c != null)
					{
						choices.Add(c);
						int n;
						if (!top.TryGetValue(c.Key, out n) || c.Score > n)
						{
							top[c.Key] = c.Score;
							claims[c.Key] = 1;
						}
						else if (c.Score == n)
						{
							claims[c.Key]++;
						}
					}
				}
				foreach (Choice c in choices)
				{
					if (c.Score == top[c.Key] && claims[c.Key] == 1)
					{
						c.Button.scriptWithMethodToInvoke = c.Script;
						c.Button.methodToInvoke = c.Method;
						used.Add(c.Key);
					}
				}
			}
		}

		class Choice
		{
			public UIButton Button;
			public MonoBehaviour Script;
			public string Method;
			public string Key;
			public int Score;
		}

		static Choice Best(GameObject go, GameObject owner, HashSet<string> used, bool skipUsed)
		{
			UIButton button = go.GetComponent<UIButton>();
			if (button == null || button.scriptWithMethodToInvoke != null)
			{
				return null;
			}
			string[] words = Words(go.name);
			MonoBehaviour bestScript = null;
			string best = null;
			int bestScore = 0;
			bool tie = false;
			foreach (MonoBehaviour script in owner.GetComponentsInChildren<MonoBehaviour>())
			{
				if (script.gameObject != owner || script.GetType().Assembly != Game)
				{
					continue;
				}
				foreach (MethodInfo m in Handlers(script.GetType()))
				{
					string key = System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(script) + ":" + m.Name;
					if (skipUsed && used.Contains(key))
					{
						continue;
					}
					int score = 0;
					string[] mw = Words(m.Name);
					foreach (string w in words)
					{
						foreach (string x in mw)
						{
							if (Similar(w, x))
							{
								score += 2;
								break;
							}
						}
					}
					if (score == 0)
					{
						continue;
					}
					score -= mw.Length;
					if (best == null || score > bestScore)
					{
						best = m.Name;
						bestScript = script;
						bestScore = score;
						tie = false;
					}
					else if (score == bestScore && m.Name != best)
					{
						tie = true;
					}
				}
			}
			if (best == null || tie)
			{
				return null;
			}
			Choice choice = new Choice();
			choice.Button = button;
			choice.Script = bestScript;
			choice.Method = best;
			choice.Key = System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(bestScript) + ":" + best;
			choice.Score = bestScore;
			return choice;
		}

		static IEnumerable<MethodInfo> Handlers(Type type)
		{
			for (Type t = type; t != null && t.Assembly == Game; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name.StartsWith("On") && m.GetParameters().Length == 0 && !IsMessage(m.Name))
					{
						yield return m;
					}
				}
			}
		}

		static bool IsMessage(string name)
		{
			return name == "OnEnable" || name == "OnDisable" || name == "OnDestroy" || name == "OnApplicationQuit" || name == "OnGUI" || name == "OnMenuBack";
		}

		// Lower-case words of a field or method name, without the "_", "On", "btn"/"button" parts.
		static string[] Words(string name)
		{
			List<string> words = new List<string>();
			string cur = "";
			foreach (char ch in name)
			{
				if (!char.IsLetter(ch) || char.IsUpper(ch))
				{
					if (cur.Length > 0)
					{
						words.Add(cur.ToLowerInvariant());
					}
					cur = char.IsLetter(ch) ? ch.ToString() : "";
				}
				else
				{
					cur += ch;
				}
			}
			if (cur.Length > 0)
			{
				words.Add(cur.ToLowerInvariant());
			}
			words.RemoveAll(w => w == "on" || w == "btn" || w == "button");
			return words.ToArray();
		}

		// Equal, or sharing a four-letter start (the code spells "Assasin" and "Assassin").
		static bool Similar(string a, string b)
		{
			if (a == b)
			{
				return true;
			}
			int n = 0;
			while (n < a.Length && n < b.Length && a[n] == b[n])
			{
				n++;
			}
			return n >= 4;
		}

		// --- array sizes ---

		static int Length(FieldInfo f)
		{
			if (_indexed == null)
			{
				_indexed = ScanConstantIndices();
			}
			int n;
			if (Lengths.TryGetValue(f.DeclaringType.Name + "." + f.Name, out n))
			{
				return n;
			}
			return _indexed.TryGetValue(f, out n) ? Math.Max(n, DefaultLength) : DefaultLength;
		}

		// For each field holding an array or a List: 1 + the highest constant index the game's code reads
		// (ldfld f; ldc.i4 k; ldelem / get_Item).
		static Dictionary<FieldInfo, int> ScanConstantIndices()
		{
			Dictionary<short, OpCode> codes = new Dictionary<short, OpCode>();
			foreach (FieldInfo fi in typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				OpCode op = (OpCode)fi.GetValue(null);
				codes[op.Value] = op;
			}
			Dictionary<FieldInfo, int> found = new Dictionary<FieldInfo, int>();
			Type[] types;
			try
			{
				types = Game.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				types = e.Types;
			}
			foreach (Type t in types)
			{
				if (t == null)
				{
					continue;
				}
				foreach (MethodBase m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					ScanMethod(m, codes, found);
				}
			}
			return found;
		}

		static void ScanMethod(MethodBase m, Dictionary<short, OpCode> codes, Dictionary<FieldInfo, int> found)
		{
			MethodBody body;
			try
			{
				body = m.GetMethodBody();
			}
			catch (Exception)
			{
				return;
			}
			if (body == null)
			{
				return;
			}
			byte[] il = body.GetILAsByteArray();
			List<KeyValuePair<OpCode, long>> ops = new List<KeyValuePair<OpCode, long>>();
			int pos = 0;
			while (pos < il.Length)
			{
				short value = il[pos] == 0xFE && pos + 1 < il.Length ? (short)(0xFE00 | il[pos + 1]) : il[pos];
				OpCode op;
				if (!codes.TryGetValue(value, out op))
				{
					return;
				}
				pos += op.Size;
				long arg = 0;
				int size = OperandSize(op, il, pos);
				for (int i = 0; i < Math.Min(size, 8); i++)
				{
					arg |= (long)il[pos + i] << (8 * i);
				}
				if (op.OperandType == OperandType.ShortInlineI)
				{
					arg = (sbyte)il[pos];
				}
				pos += size;
				ops.Add(new KeyValuePair<OpCode, long>(op, arg));
			}
			for (int i = 0; i + 2 < ops.Count; i++)
			{
				if (ops[i].Key != OpCodes.Ldfld)
				{
					continue;
				}
				int k = ConstantOf(ops[i + 1]);
				if (k < 0 || !ReadsElement(ops[i + 2], m.Module))
				{
					continue;
				}
				FieldInfo f;
				try
				{
					f = m.Module.ResolveField((int)ops[i].Value, m.DeclaringType.IsGenericType ? m.DeclaringType.GetGenericArguments() : null, null);
				}
				catch (Exception)
				{
					continue;
				}
				int n;
				found.TryGetValue(f, out n);
				found[f] = Math.Max(n, k + 1);
			}
		}

		static int OperandSize(OpCode op, byte[] il, int pos)
		{
			switch (op.OperandType)
			{
				case OperandType.InlineNone: return 0;
				case OperandType.ShortInlineBrTarget:
				case OperandType.ShortInlineI:
				case OperandType.ShortInlineVar: return 1;
				case OperandType.InlineVar: return 2;
				case OperandType.InlineI8:
				case OperandType.InlineR: return 8;
				case OperandType.InlineSwitch: return 4 + 4 * BitConverter.ToInt32(il, pos);
				default: return 4;
			}
		}

		static int ConstantOf(KeyValuePair<OpCode, long> op)
		{
			short v = op.Key.Value;
			if (v >= OpCodes.Ldc_I4_0.Value && v <= OpCodes.Ldc_I4_8.Value)
			{
				return v - OpCodes.Ldc_I4_0.Value;
			}
			if (op.Key == OpCodes.Ldc_I4_S || op.Key == OpCodes.Ldc_I4)
			{
				return (int)op.Value;
			}
			return -1;
		}

		static bool ReadsElement(KeyValuePair<OpCode, long> op, Module module)
		{
			if (op.Key.Name.StartsWith("ldelem"))
			{
				return true;
			}
			if (op.Key == OpCodes.Callvirt || op.Key == OpCodes.Call)
			{
				try
				{
					MethodBase called = module.ResolveMethod((int)op.Value);
					return called.Name == "get_Item";
				}
				catch (Exception)
				{
					return false;
				}
			}
			return false;
		}
	}
}
