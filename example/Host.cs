// The engine's side: starts the scene and turns typed commands (HOST.md) into what the engine, its
// physics, NGUI's input and the phone's Java side would deliver. Each command's printed lines come
// back from Do; Lines holds everything printed since the start.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Host
{
	/// <summary>
	/// Thrown for a command that names something missing or malformed; Run prints only its message
	/// as one [error] line.
	/// </summary>
	sealed class Bad : Exception { public Bad(string m) : base(m) { } }

	/// <summary>
	/// DeclaredOnly limits each lookup to one class, so Member walks BaseType itself and reaches
	/// private fields declared in base classes.
	/// </summary>
	const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
	/// <summary>
	/// Every printed line, in order; Do notes the count before a command and returns only the lines
	/// added after it.
	/// </summary>
	readonly List<string> lines = new List<string>();
	readonly Action<string> echo;
	bool quit;

	public Host(string prefsPath = null, Action<string> echo = null)
	{
		this.echo = echo;
		// Set before the scene is built and started, so scripts reading prefs at start-up use this
		// path.
		if (prefsPath != null) PlayerPrefs.Path = prefsPath;
		Engine.Reset();
		// Every engine line goes through Print into lines and to the optional echo, which Program
		// uses to write to the console.
		Engine.Output = Print;
		Engine.Loading = true;
		Scene.Build();
		Engine.Start();
	}

	void Print(string line)
	{
		lines.Add(line);
		if (echo != null) echo(line);
	}

	public IReadOnlyList<string> Lines { get { return lines; } }
	public string Output { get { return string.Join("\n", lines); } }
	/// <summary>
	/// Set by a quit command or by the game's own quit request; Do runs no further lines once it is
	/// true.
	/// </summary>
	public bool Quit { get { return quit || Engine.QuitRequested; } }

	// Runs one command (or several, one a line) and returns what was printed meanwhile.
	public string Do(string command)
	{
		// Example: with 10 lines already printed and 2 printed by this command, Skip(10) returns
		// just those 2.
		int start = lines.Count;
		foreach (string line in command.Split('\n'))
		{
			if (Quit) break;
			Run(line);
		}
		return string.Join("\n", lines.Skip(start));
	}

	void Run(string line)
	{
		// Everything after # is ignored, so 'frames 5 # wait' runs as 'frames 5'.
		int hash = line.IndexOf('#');
		if (hash >= 0) line = line.Substring(0, hash);
		// \r is a separator, so CRLF input leaves no stray character on the last word; blank or
		// comment-only lines print nothing.
		string[] w = line.Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		// Errors become printed lines, so one bad line never stops a script: a Bad prints its
		// message, and a script's own exception wrapped by reflection goes to Engine.Error
		// unwrapped.
		try { Command(w); }
		catch (Bad e) { Engine.Print("[error] " + e.Message); }
		catch (TargetInvocationException e) { Engine.Error(e.InnerException); }
		catch (Exception e) when (e is FormatException || e is OverflowException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			// IndexOutOfRange covers a command missing words, as 'frames' alone reading w[1].
			Engine.Print("[error] bad command: " + line.Trim() + " (" + e.Message + ")");
		}
		catch (Exception e) { Engine.Error(e); }
	}

	void Command(string[] w)
	{
		switch (w[0])
		{
			case "frames": Frames(Int(w[1])); break;
			case "send":
				// Without an argument the message goes bare; otherwise the words from the fourth
				// on are joined and typed by Arg for the receiving method.
				if (w.Length < 4) Find(w[1]).SendMessage(w[2]);
				else Find(w[1]).SendMessage(w[2], Arg(Find(w[1]), w[2], string.Join(" ", w.Skip(3))));
				break;
			case "press":   // NGUI's press reaches a widget through its collider: none while that is off
				if (Find(w[1]).GetComponent<Collider>().enabled) Find(w[1]).SendMessage("OnPress", true);
				Frames(1);
				break;
			case "release": Find(w[1]).SendMessage("OnPress", false); Frames(1); break;   // to the pressed widget
			case "drag": Find(w[1]).SendMessage("OnDrag", new Vector2(Num(w[2]), Num(w[3]))); Frames(1); break;
			case "touch":
				// The touch lasts the given frames (1 by default), then is cleared so the next
				// command starts with none.
				Engine.SetTouch((TouchPhase)Enum.Parse(typeof(TouchPhase), w[1], true), Num(w[2]), Num(w[3]));
				Frames(w.Length > 4 ? Int(w[4]) : 1);
				Engine.SetTouch(null, 0f, 0f);
				break;
			case "tilt": Engine.SetAcceleration(Num(w[1])); break;
			case "key":
				// The second argument is true only on the first of the n frames; afterwards the
				// key stays set with false until SetKeys(null) clears it.
				for (int i = 0, n = w.Length > 2 ? Int(w[2]) : 1; i < n; i++) { Engine.SetKeys(w[1], i == 0); Frames(1); }
				Engine.SetKeys(null, false);
				break;
			case "mouse":
				if (w[1] != "down" && w[1] != "hold" && w[1] != "up") throw new Bad("mouse takes down, hold or up");
				float x = Num(w[2]), y = Num(w[3]);
				// down sets the first two flags, hold only the second, up only the third: 'mouse
				// up 3 4' gives (false, false, true) at (3, 4).
				Engine.SetMouse(w[1] == "down", w[1] != "up", w[1] == "up", x, y);
				Frames(w.Length > 4 ? Int(w[4]) : 1);
				Engine.SetMouse(false, false, false, x, y);
				break;
			case "platform": Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), w[1], true); break;
			case "enter": case "exit":
				// The first object receives the trigger message with the second object's collider
				// as its argument.
				Physics(Find(w[1]), w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Find(w[2]).GetComponent<Collider>());
				break;
			case "hit": Physics(Find(w[1]), "OnCollisionEnter", new Collision(Find(w[2]))); break;
			case "spawn": Spawn(w); break;
			case "show": Engine.Print(Show(w[1])); break;
			// get NAME TYPE FIELD prints FIELD=value, e.g. 'get main SceneControl ini_speed'
			// prints ini_speed= with the value formatted by Engine.Format.
			case "get": Engine.Print(w[3] + "=" + Text(Value(Target(Find(w[1]), w[2]), w[3]))); break;
			case "prefs":
				// With a value it stores it first; either way it prints the stored int.
				if (w.Length > 2) PlayerPrefs.SetInt(w[1], Int(w[2]));
				Engine.Print(w[1] + "=" + PlayerPrefs.GetInt(w[1]));
				break;
			case "quit": quit = true; break;
			default: throw new Bad("unknown command " + w[0]);
		}
	}

	static void Frames(int n)
	{
		// Stops early once the engine reports a quit request, so no frame runs after it.
		for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Frame();
	}

	/// <summary>
	/// Invariant culture: '0.5' parses the same whatever the machine's locale.
	/// </summary>
	static float Num(string s) { return float.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture); }
	static int Int(string s) { return int.Parse(s, NumberStyles.Integer, CultureInfo.InvariantCulture); }

	// The first live object by name or path, an active one before an inactive one.
	static GameObject Find(string name)
	{
		GameObject g = Engine.Find(name, true) ?? Engine.Find(name, false);
		if (g == null) throw new Bad("no object " + name);
		return g;
	}

	// Physics calls the scripts that take the event and logs nothing when none does.
	static void Physics(GameObject g, string message, object value)
	{
		if (Engine.ParameterType(g, message) != null) g.SendMessage(message, value);
	}

	// The value a button, an animation event or the Java side would send, typed for the receiver.
	static object Arg(GameObject g, string method, string s)
	{
		Type t = Engine.ParameterType(g, method);
		// With no receiving method found, or a text parameter, the raw string is passed.
		if (t == null || t == typeof(string) || t == typeof(object)) return s;
		if (t == typeof(int)) return Int(s);
		if (t == typeof(float)) return Num(s);
		// '1' and '0' mean true and false; any other word must parse as true or false in any case,
		// so 'yes' fails as a bad command.
		if (t == typeof(bool)) return s == "1" || (s != "0" && bool.Parse(s));
		if (t.IsEnum) return Enum.Parse(t, s, true);
		// Any other parameter type is read as an object name, passing that object's component of
		// the parameter's type, or the object itself for GameObject.
		return Target(Find(s), t.Name);
	}

	static Type TypeNamed(string name)
	{
		Assembly game = typeof(SceneControl).Assembly, stubs = typeof(GameObject).Assembly;
		// Exact names in the game's assembly, then the engine's, then with UnityEngine. prefixed,
		// then a case-insensitive match on the short name, so 'uilabel' is found only at the last
		// step.
		Type t = game.GetType(name) ?? stubs.GetType(name) ?? stubs.GetType("UnityEngine." + name)
			?? game.GetTypes().Concat(stubs.GetTypes()).FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
		// Only Component types qualify, since Target hands the type to GetComponent.
		if (t == null || !typeof(Component).IsAssignableFrom(t)) throw new Bad("no component type " + name);
		return t;
	}

	// The component of that type on g (GameObject: g itself).
	static object Target(GameObject g, string type)
	{
		if (type == "GameObject") return g;
		// GetComponent<T> is built by reflection because the type is known only from the command
		// text.
		MethodInfo get = typeof(GameObject).GetMethod("GetComponent", Type.EmptyTypes).MakeGenericMethod(TypeNamed(type));
		object c = get.Invoke(g, null);
		// The cast makes the second test use the engine's Object equality rather than a plain
		// reference check.
		if (c == null || (Component)c == null) throw new Bad(g.name + " has no " + type);
		return c;
	}

	public static MemberInfo Member(Type type, string name)
	{
		// Goes from the runtime type up through its bases; in each class a field wins over a
		// property of the same name, and the nearest class wins.
		for (Type t = type; t != null; t = t.BaseType)
		{
			MemberInfo m = (MemberInfo)t.GetField(name, All) ?? t.GetProperty(name, All);
			if (m != null) return m;
		}
		return null;
	}

	static object Value(object target, string name)
	{
		MemberInfo m = Member(target.GetType(), name);
		if (m is FieldInfo) return ((FieldInfo)m).GetValue(target);
		if (m is PropertyInfo) return ((PropertyInfo)m).GetValue(target);
		throw new Bad("no field " + target.GetType().Name + "." + name);
	}

	static string Text(object v)
	{
		// A Vector2 is shown as a Vector3 with z 0, with a trailing ', 0)' cut back to ')'.
		if (v is float) return Engine.Format((float)v);
		if (v is Vector3) return Engine.Format((Vector3)v);
		if (v is Vector2) return Engine.Format(new Vector3(((Vector2)v).x, ((Vector2)v).y, 0f)).Replace(", 0)", ")");
		// Unity objects show by name, or null when the engine's equality says they are gone.
		if (v is UnityEngine.Object) return (UnityEngine.Object)v == null ? "null" : ((UnityEngine.Object)v).name;
		return v == null ? "null" : Convert.ToString(v, CultureInfo.InvariantCulture);
	}

	static string Show(string name)
	{
		GameObject g = Find(name);
		// Active state and world position always appear; a label, slider, sprite or bar adds its
		// fields only when the object has one.
		string s = name + " active=" + g.activeInHierarchy + " pos=" + Engine.Format(g.transform.position);
		UILabel label = g.GetComponent<UILabel>();
		UISlider slider = g.GetComponent<UISlider>();
		UISprite sprite = g.GetComponent<UISprite>();
		Bar bar = g.GetComponent<Bar>();
		if (label != null) s += " text=" + label.text;
		if (slider != null) s += " value=" + Engine.Format(slider.sliderValue);
		if (sprite != null) s += " alpha=" + Engine.Format(sprite.alpha) + " sprite=" + sprite.spriteName;
		if (bar != null) s += " length=" + Engine.Format(bar.length);
		return s;
	}

	// spawn PATH [COMPONENT [FIELD=VALUE ...] ...] [at X Y Z] [layer N]: made as a prefab would be, missing parents too.
	static void Spawn(string[] w)
	{
		List<Type> types = new List<Type>();
		Vector3? at = null;
		int? layer = null;
		List<Tuple<int, FieldInfo, object>> sets = new List<Tuple<int, FieldInfo, object>>();   // FIELD=VALUE: a value the prefab holds
		// Read left to right: at takes three numbers, layer one, a word with = sets a field of the
		// latest component, and any other word names a component type.
		for (int i = 2; i < w.Length; i++)
		{
			if (w[i] == "at") { at = new Vector3(Num(w[i + 1]), Num(w[i + 2]), Num(w[i + 3])); i += 3; }
			else if (w[i] == "layer") layer = Int(w[++i]);
			else if (w[i].Contains("=") && types.Count > 0)
			{
				string[] kv = w[i].Split(new[] { '=' }, 2);
				FieldInfo f = Member(types.Last(), kv[0]) as FieldInfo;
				if (f == null) throw new Bad("no field " + types.Last().Name + "." + kv[0]);
				// Types and values are all resolved here, so a bad word fails before any object is
				// made; Item1 records which added component gets the value.
				sets.Add(Tuple.Create(types.Count - 1, f, Convert.ChangeType(kv[1], f.FieldType, CultureInfo.InvariantCulture)));
			}
			else types.Add(TypeNamed(w[i]));
		}
		GameObject g = null;
		bool fresh = false;
		string path = "";
		// Each path prefix is looked up, inactive objects included; e.g. 'a/b/c' with only a
		// existing makes b under a and c under b.
		foreach (string part in w[1].Trim('/').Split('/'))
		{
			path = path.Length == 0 ? part : path + "/" + part;
			GameObject next = Engine.Find(path, false);
			// fresh ends up describing only the last part, the object that receives the
			// components.
			fresh = next == null;
			if (fresh)
			{
				next = new GameObject(part);
				if (g != null)
				{
					next.transform.parent = g.transform;
					next.transform.localPosition = Vector3.zero;
				}
			}
			g = next;
		}
		if (layer.HasValue) g.layer = layer.Value;
		// Set after parenting, so at is a world position, not one relative to the parent.
		if (at.HasValue) g.transform.position = at.Value;
		// A new object wakes once all its parts are on, as an instantiated prefab does.
		if (fresh) g.SetActive(false);
		List<Component> added = types.Select(t => g.AddComponent(t)).ToList();
		// Values go in after all components exist and before the object is turned back on.
		foreach (Tuple<int, FieldInfo, object> kv in sets) kv.Item2.SetValue(added[kv.Item1], kv.Item3);
		if (fresh) g.SetActive(true);
	}
}
