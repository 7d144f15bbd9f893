// Does the Unity engine's part, which cannot run here: starts at the Splash scene, reads a player's
// taps as commands from standard input, one a line, runs one frame after each and prints what the
// player would see.
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	public static void Main ()
	{
		// The scene that ends is shown once more, as it was left.
		SceneManager.buildScene = sceneName => {
			// This runs inside FrameLoop.Run through SceneManager.LoadRequested, after the frame's
			// updates and before Scenes.Build clears FrameLoop.objects, so the ending scene's
			// objects can still be printed.
			Print();
			Scenes.Build(sceneName);
		};
		Scenes.Splash();
		// The first step has no command: it runs the Splash scene's first frame, so each Start has
		// run before anything is shown.
		Step(null);
		string line;
		// Reading ends at end of input or once a script has called Application.Quit; blank lines
		// run no frame.
		while (!Application.isQuitRequested && (line = Console.ReadLine()) != null) {
			if (line.Trim().Length > 0) {
				Step(line.Trim());
			}
		}
	}

	static void Step (string line)
	{
		// A failing command is reported and the frame still runs, and a failing frame is reported
		// and the scene is still printed, so every input line gives one printout.
		try {
			if (line != null) {
				Command(line);
			}
		} catch (Exception e) {
			Report(e);
		}
		// The scene name is kept so that a scene built during this frame can be noticed, because
		// Scenes.Build changes Scenes.current.
		string scene = Scenes.current;
		try {
			Frame();
			// A new scene gets its first frame before it is shown.
			if (Scenes.current != scene) {
				Frame();
			}
		} catch (Exception e) {
			Report(e);
		}
		Print();
	}

	static void Print ()
	{
		Console.WriteLine("[" + Scenes.current + "]");
		// Only root objects start a tree here; children are printed under them by the recursive
		// overload, in the order they were parented.
		foreach (GameObject o in FrameLoop.objects) {
			if (o.transform.parent == null) {
				Print(o.transform, "");
			}
		}
	}

	static void Print (Transform transform, string indent)
	{
		// An inactive object is skipped along with all its children, even active ones, as the
		// player would not see them.
		if (transform.gameObject.activeSelf) {
			Console.WriteLine(indent + Show(transform.gameObject));
			foreach (Transform child in transform) {
				Print(child, indent + "  ");
			}
		}
	}

	static void Report (Exception e)
	{
		// Script errors from reflection calls in Call arrive wrapped, so one level is unwrapped to
		// report the script's own exception.
		if (e is TargetInvocationException) {
			e = e.InnerException;
		}
		Console.WriteLine(e.GetType().Name + ": " + e.Message);
	}

	/// <summary>
	/// One frame of 1/60 s times the time scale; the touches given for it end with it.
	/// </summary>
	public static void Frame ()
	{
		// At time scale 1 a frame lasts 1/60 ≈ 0.0167 s, and at time scale 0 it lasts 0 s.
		Time.deltaTime = Time.timeScale / 60;
		try {
			FrameLoop.Run();
		} finally {
			// Touches are cleared even when a script throws, so a touch never lasts longer than
			// the frame it was given for.
			Input.touches = new Touch[0];
		}
	}

	static void Command (string line)
	{
		// For example, "touch Moved 40 2" gives one Moved touch with deltaPosition (40, 0) and
		// tapCount 2, and "frames 30" runs 30 frames with no further printing.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string value = words.Length > 1 ? words [1] : null;
		switch (words [0]) {
			case "frames":
				// A missing count makes int.Parse throw; Step reports the error and still runs the
				// step's frame.
				for (int i = 0; i < int.Parse(value); i++) {
					Frame();
				}
				return;
			case "touch":
				Input.touches = new Touch[] { new Touch {
					// The phase must be a TouchPhase name (Began or Moved), and a missing delta
					// word throws before any touch is set.
					phase = Enum.Parse<TouchPhase>(value),
					deltaPosition = new Vector2(float.Parse(words [2], CultureInfo.InvariantCulture), 0),
					tapCount = words.Length > 3 ? int.Parse(words [3]) : 1
				} };
				return;
			case "enter":
			case "exit":
				// This stands in for a physics trigger. "enter Finish1" sends OnTriggerEnter, with
				// the collider of the active object tagged Bus, to every component of the active
				// object named Finish1.
				Collider bus = GameObject.FindGameObjectWithTag("Bus").GetComponent<Collider>();
				GameObject.Find(value).SendMessage(words [0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", bus);
				return;
		}
		// Words of the form Class.member, such as "Time.timeScale 0" or "GameController.isBraking
		// True", go to Static; any other word is treated as a button name.
		if (words [0].Contains('.')) {
			Static(words [0].Split('.') [0], words [0].Split('.') [1], value);
		} else {
			Tap(words [0], value);
		}
	}

	/// <summary>
	/// Sets or prints a public static field, or calls a public static method, of a script or of
	/// the engine.
	/// </summary>
	static void Static (string typeName, string member, string value)
	{
		// The scripts' assembly is searched first, by a name without a namespace, and then the
		// engine's assembly under UnityEngine.
		Type type = typeof(SplashController).Assembly.GetType(typeName) ?? typeof(Time).Assembly.GetType("UnityEngine." + typeName);
		if (type == null) {
			throw new ArgumentException("no class " + typeName);
		}
		FieldInfo field = type.GetField(member, BindingFlags.Public | BindingFlags.Static);
		// A field with a value is set, a field without one is printed, and a name that is not a
		// field is called as a method.
		if (field != null && value != null) {
			field.SetValue(null, Parse(value, field.FieldType));
		} else if (field != null) {
			Console.WriteLine(typeName + "." + member + " = " + field.GetValue(null));
		} else {
			MethodInfo method = type.GetMethod(member, BindingFlags.Public | BindingFlags.Static);
			if (method == null) {
				throw new ArgumentException("no static member " + typeName + "." + member);
			}
			Call(null, method, value);
		}
	}

	/// <summary>
	/// A tap on a UI button: the public method of that name on the current scene's scripts.
	/// </summary>
	static void Tap (string methodName, string value)
	{
		// Objects are searched in creation order, and the first script that declares the method
		// wins. DeclaredOnly leaves out methods inherited from the engine's base classes.
		foreach (GameObject o in FrameLoop.objects) {
			foreach (MonoBehaviour script in o.GetComponents<MonoBehaviour>()) {
				MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (method != null) {
					Call(script, method, value);
					return;
				}
			}
		}
		throw new ArgumentException("no button " + methodName + " in this scene");
	}

	static void Call (object target, MethodInfo method, string value)
	{
		ParameterInfo[] parameters = method.GetParameters();
		// At most one argument is passed, parsed from value to the type of the first parameter; a
		// method with no parameters ignores value.
		object[] args = parameters.Length == 0 ? null : new object[] { Parse(value, parameters [0].ParameterType) };
		object result = method.Invoke(target, args);
		if (method.ReturnType != typeof(void)) {
			Console.WriteLine(method.Name + " = " + result);
		}
	}

	static object Parse (string value, Type type)
	{
		if (value == null) {
			throw new ArgumentException("a value is needed");
		}
		// The invariant culture makes "0.5" parse as one half whatever the machine's locale; bool
		// accepts "True" or "true".
		return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	}

	static string Number (float f)
	{
		// For example, 1.23456 prints as 1.235, 2 as 2 and 0.1 as 0.1.
		return f.ToString("0.###", CultureInfo.InvariantCulture);
	}

	static string Numbers (params float[] values)
	{
		return "(" + string.Join(", ", Array.ConvertAll(values, Number)) + ")";
	}

	/// <summary>
	/// One line an object: its name and what it shows.
	/// </summary>
	static string Show (GameObject o)
	{
		// Only what differs from an object's defaults is added, so a plain object prints as its
		// bare name.
		StringBuilder line = new StringBuilder(o.name);
		Transform transform = o.transform;
		if (!transform.localPosition.Equals(Vector3.zero)) {
			line.Append(" pos=" + Numbers(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z));
		}
		if (!transform.localRotation.Equals(Quaternion.identity)) {
			// The four quaternion components are printed as they are, not as angles.
			line.Append(" rot=" + Numbers(transform.localRotation.x, transform.localRotation.y, transform.localRotation.z, transform.localRotation.w));
		}
		if (!transform.localScale.Equals(new Vector3(1, 1, 1))) {
			line.Append(" scale=" + Numbers(transform.localScale.x, transform.localScale.y, transform.localScale.z));
		}
		if (o.GetComponent<Text>() != null) {
			line.Append(" \"" + o.GetComponent<Text>().text + "\"");
		}
		if (o.GetComponent<TextMesh>() != null) {
			line.Append(" \"" + o.GetComponent<TextMesh>().text + "\"");
		}
		Image image = o.GetComponent<Image>();
		if (image != null) {
			line.Append(" sprite=" + (image.sprite == null ? "none" : image.sprite.name));
			// White is omitted, and alpha is never shown.
			if (!image.color.Equals(Color.white)) {
				line.Append(" colour=" + Numbers(image.color.r, image.color.g, image.color.b));
			}
		}
		// A Button is marked only when it is disabled; enabled buttons add nothing.
		if (o.GetComponent<Button>() != null && !o.GetComponent<Button>().enabled) {
			line.Append(" disabled");
		}
		if (o.GetComponent<MeshRenderer>() != null) {
			// Each material slot prints its name, or "none" when it is empty.
			line.Append(" materials=[" + string.Join(", ", Array.ConvertAll(o.GetComponent<MeshRenderer>().sharedMaterials, m => m == null ? "none" : m.name)) + "]");
		}
		AudioSource audio = o.GetComponent<AudioSource>();
		if (audio != null) {
			line.Append(audio.isPlaying ? " playing" : " stopped");
			line.Append((audio.mute ? " mute" : "") + (audio.loop ? " loop" : "") + " pitch=" + Number(audio.pitch) + " volume=" + Number(audio.volume));
		}
		if (o.tag != "Untagged") {
			line.Append(" tag=" + o.tag);
		}
		return line.ToString();
	}
}
