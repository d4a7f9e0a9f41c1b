// The player's typed commands: tap a button, type into a text field, show the screen's texts, run
// frames, send a device SDK callback, quit.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Example
{
	static class Commands
	{
		const string Help =
			"  tap <name>          tap the button named <name> (its object name or the end of its path, e.g.\n" +
			"                      _listSlot[1]/Btn_Add, a row's _shopItemPrefab(Clone)#2/_btnItem; or the handler\n" +
			"                      it calls, e.g. OnBtnOption)\n" +
			"  type <name> <text>  type <text> into the text field <name> and press Return\n" +
			"  texts               show the texts and buttons of the active screen\n" +
			"  frames <n>          let n frames run before the next command (30 a second)\n" +
			"  back                press the device's back key\n" +
			"  sdk <object> <method> [arg]  send a device SDK callback (UnitySendMessage) to a scene object\n" +
			"  quit                leave\n" +
			"The game runs on between commands; after tap, type, back and sdk the next command waits 10 frames.";

		static readonly Assembly Game = typeof(MenuManager).Assembly;

		// Frames the next command waits for, so this one's effects (Start, Destroy, scene loads) land.
		const int FramesPerAction = 10;

		// The frames the next command waits for; -1 to leave.
		public static int Run(string line)
		{
			if (line.Length == 0 || line.StartsWith("#"))
			{
				return 0;
			}
			int wait = 0;
			string[] parts = line.Split(new char[] { ' ' }, 2);
			string verb = parts[0];
			string rest = parts.Length > 1 ? parts[1].Trim() : "";
			try
			{
				switch (verb)
				{
					case "quit":
					case "exit":
						return -1;
					case "help":
						Console.WriteLine(Help);
						break;
					case "texts":
						ShowScreen();
						break;
					case "frames":
						int n;
						if (!int.TryParse(rest, out n) || n < 0)
						{
							Console.WriteLine("frames takes a number");
							break;
						}
						wait = n;
						break;
					case "tap":
						Tap(rest);
						wait = FramesPerAction;
						break;
					case "back":
						UnityHost.PressKey(KeyCode.Escape);
						wait = FramesPerAction;
						break;
					case "type":
						string[] args = rest.Split(new char[] { ' ' }, 2);
						TypeText(args[0], args.Length > 1 ? args[1] : "");
						wait = FramesPerAction;
						break;
					case "sdk":
						string[] a = rest.Split(new char[] { ' ' }, 3);
						if (a.Length < 2)
						{
							Console.WriteLine("sdk takes an object and a method");
							break;
						}
						SendSdk(a[0], a[1], a.Length > 2 ? a[2] : "");
						wait = FramesPerAction;
						break;
					default:
						Console.WriteLine("unknown command '" + verb + "'; type help");
						break;
				}
			}
			catch (Exception e)
			{
				Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				Console.WriteLine("the game threw " + inner.GetType().Name + ": " + inner.Message);
				Console.Error.WriteLine(inner.StackTrace);
			}
			return wait;
		}

		// --- the scene ---

		// Active: what the screen shows. Unity 3.5 keeps active per object, so a child made active under a
		// hidden parent (a popup under a closed dialog) is shown.
		static bool Shown(GameObject go)
		{
			return go.active;
		}

		static List<T> ShownObjects<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Object o in Object.FindObjectsOfType(typeof(T)))
			{
				T c = (T)o;
				if (Shown(c.gameObject))
				{
					list.Add(c);
				}
			}
			return list;
		}

		// Rows made from one prefab share their names: a name several children of a parent hold gets its
		// place among them ("_shopItemPrefab(Clone)#2").
		static string Path(Transform t)
		{
			string path = Numbered(t);
			for (Transform p = t.parent; p != null; p = p.parent)
			{
				path = Numbered(p) + "/" + path;
			}
			return path;
		}

		static string Numbered(Transform t)
		{
			if (t.parent == null)
			{
				return t.name;
			}
			int n = 0, index = 0;
			for (int i = 0; i < t.parent.childCount; i++)
			{
				Transform c = t.parent.GetChild(i);
				if (c.name == t.name)
				{
					n++;
				}
				if (c == t)
				{
					index = n;
				}
			}
			return n > 1 ? t.name + "#" + index : t.name;
		}

		// A button's name, from its numbered row if it lies in one ("_shopItemPrefab(Clone)#2/_btnItem").
		static string Tail(Transform t)
		{
			string path = Path(t);
			int i = path.LastIndexOf('#');
			return i < 0 ? t.name : path.Substring(path.LastIndexOf('/', i) + 1);
		}

		public static void ShowScreen()
		{
			StringBuilder sb = new StringBuilder();
			string menu = "";
			if (MenuManager.Instance != null)
			{
				Transform root = MenuManager.Instance.transform;
				for (int i = 0; i < root.childCount; i++)
				{
					Transform t = root.GetChild(i);
					if (t.gameObject.active && t.name.StartsWith("Menu_"))
					{
						menu = t.name.Substring(5).Replace("(Clone)", "");
					}
				}
			}
			sb.AppendLine("[scene " + Application.loadedLevelName + (menu.Length > 0 ? ", menu " + menu : "") + "]");
			foreach (SpriteText text in ShownObjects<SpriteText>())
			{
				if (!string.IsNullOrEmpty(text.Text))
				{
					Transform t = text.transform;
					// A control's own text sits on its "<name>_text" child.
					if (t.parent != null && t.parent.GetComponent<AutoSpriteControlBase>() != null && t.name == t.parent.name + "_text")
					{
						t = t.parent;
					}
					sb.AppendLine("  " + Path(t) + ": " + text.Text.Replace("\n", " | ").Replace("\r", ""));
				}
			}
			List<string> buttons = new List<string>();
			foreach (AutoSpriteControlBase c in ShownObjects<AutoSpriteControlBase>())
			{
				UIButton b = c as UIButton;
				string name = Tail(c.transform);
				if (b != null && b.scriptWithMethodToInvoke != null && b.methodToInvoke.Length > 0)
				{
					name += "(" + b.methodToInvoke + ")";
				}
				else if (c is UITextField)
				{
					name += "(text field)";
				}
				if (b != null && !b.controlIsEnabled)
				{
					name += "[disabled]";
				}
				buttons.Add(name);
			}
			sb.AppendLine("  buttons: " + string.Join(", ", buttons.ToArray()));
			Console.Write(sb.ToString());
		}

		// By its name, or by the end of its path ("_listSlot[1]/Btn_Add", "_shopItemPrefab(Clone)#2/_btnItem").
		static bool Named(Component c, string name)
		{
			return c.name == name || ("/" + Path(c.transform)).EndsWith("/" + name);
		}

		static void Touch(AutoSpriteControlBase c)
		{
			POINTER_INFO p = new POINTER_INFO();
			p.evt = POINTER_INFO.INPUT_EVENT.PRESS;
			c.OnInput(ref p);
			p = new POINTER_INFO();
			p.evt = POINTER_INFO.INPUT_EVENT.TAP;
			c.OnInput(ref p);
		}

		// The shown control named name (the newest if several: the screen on top), else the shown button
		// whose handler is name, else a shown script's handler name called as its button would call it.
		static void Tap(string name)
		{
			AutoSpriteControlBase found = null;
			foreach (AutoSpriteControlBase c in ShownObjects<AutoSpriteControlBase>())
			{
				if (Named(c, name))
				{
					found = c;
				}
			}
			if (found == null)
			{
				foreach (UIButton b in ShownObjects<UIButton>())
				{
					if (b.scriptWithMethodToInvoke != null && b.methodToInvoke == name)
					{
						found = b;
					}
				}
			}
			if (found != null)
			{
				UIButton button = found as UIButton;
				Console.WriteLine("tap " + Path(found.transform) + (button != null && !button.controlIsEnabled ? " (disabled: nothing happens)" : ""));
				Touch(found);
				return;
			}
			MonoBehaviour script = null;
			MethodInfo handler = null;
			foreach (MonoBehaviour b in ShownObjects<MonoBehaviour>())
			{
				if (b.GetType().Assembly != Game)
				{
					continue;
				}
				for (Type t = b.GetType(); t != null && t.Assembly == Game; t = t.BaseType)
				{
					MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
					if (m != null && name.StartsWith("On"))
					{
						script = b;
						handler = m;
						break;
					}
				}
			}
			if (handler == null)
			{
				Console.WriteLine("no button named '" + name + "' on the screen; type texts to see them");
				return;
			}
			Console.WriteLine("tap " + Path(script.transform) + " -> " + script.GetType().Name + "." + name);
			handler.Invoke(script, null);
		}

		static void TypeText(string name, string text)
		{
			UITextField field = null;
			foreach (UITextField f in ShownObjects<UITextField>())
			{
				if (Named(f, name))
				{
					field = f;
				}
			}
			if (field == null)
			{
				Console.WriteLine("no text field named '" + name + "' on the screen; type texts to see them");
				return;
			}
			Touch(field);
			field.Text = text;
			field.Commit();
			Console.WriteLine("typed '" + text + "' into " + Path(field.transform));
		}

		// What the native SDK does with UnitySendMessage(object, method, arg).
		public static void SendSdk(string objectName, string method, string arg)
		{
			GameObject go = GameObject.Find(objectName);
			if (go == null)
			{
				Console.WriteLine("no object named '" + objectName + "'");
				return;
			}
			go.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
