// The example start: it plays the engine's part with the stand-ins in stubs/. It builds the scenes
// in code (the engine's scene files are not written, and the art is blank named placeholders), runs
// the frames and takes the player's actions and the engine's events as typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class game {

	/// <summary>
	/// Seconds that each engine.frame adds to Time; wait counts down in these steps, so wait 1 runs
	/// about 50 frames and wait 0.01 still runs one.
	/// </summary>
	const float frame_length = 0.02f;
	/// <summary>
	/// Menu score and lock objects are named from these in order; the tests expect level 1 to fill
	/// first_score, and first gets no _close object.
	/// </summary>
	static readonly string[] level_names = { "first", "easy", "tower", "normal", "hard", "monster" };

	static void Main()
	{
		start();
		string line;
		// has_quit is checked before each read, so after a quit the loop ends without waiting for
		// another line.
		while (!Application.has_quit && (line = Console.ReadLine()) != null)
		{
			command(line);
		}
	}

	/// <summary>
	/// Loads level0 and runs its first frame.
	/// </summary>
	public static void start()
	{
		engine.scenes.Clear();
		// level0 to level6 in order, so each scene's build index equals its number; LoadScene
		// turns away any other name.
		engine.scenes.AddRange(Enumerable.Range(0, 7).Select(i => "level" + i));
		engine.build = build;
		// Reset so start can run again after a quit, as the tests do.
		Application.has_quit = false;
		SceneManager.LoadScene("level0");
		// LoadScene only marks level0; this frame builds the menu and runs its Start and first
		// Update, so the first command already finds the menu's objects.
		engine.frame(frame_length);
	}

	public static void command(string line)
	{
		// Blank words are dropped, so an empty line switches on null and does nothing.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A missing word, a number that fails to parse, an object not found or a script's own
		// exception all land in the catch, and the next line is still read.
		try
		{
			switch (w.FirstOrDefault())
			{
			case null: break;
			// Each word after the method is parsed as an int and boxed, so tap b1click 1 calls
			// b1click(1) and tap menu_click passes no arguments.
			case "tap": tap(w[1], w.Skip(2).Select(a => (object)int.Parse(a)).ToArray()); break;
			case "wait":
				for (float t = number(w[1]); t > 0 && !Application.has_quit; t -= frame_length)
				{
					engine.frame(frame_length);
				}
				break;
			case "tilt": Input.acceleration = new Vector3(number(w[1]), number(w[2]), number(w[3])); break;
			// Escape or escape both parse; the key is held for this one frame only.
			case "key":
				Input.held.Add(Enum.Parse<KeyCode>(w[1], true));
				engine.frame(frame_length);
				Input.held.Clear();
				break;
			case "state":
				Animator animator = find(w[1]).GetComponent<Animator>();
				bool enter = w[2] == "enter" || (w[2] == "exit" ? false : throw new ArgumentException("say enter or exit"));
				foreach (var b in animator.behaviours.ToList())
				{
					if (enter) b.OnStateEnter(animator, new AnimatorStateInfo(), 0);
					else b.OnStateExit(animator, new AnimatorStateInfo(), 0);
				}
				break;
			// Both trigger commands need the ball and the target active, or find throws.
			case "enter": find(w[1]).SendMessage("OnTriggerEnter", find("ball").GetComponent<Collider>()); break;
			case "leave": find(w[1]).SendMessage("OnTriggerExit", find("ball").GetComponent<Collider>()); break;
			case "roll": find("ball").GetComponent<Rigidbody>().velocity = new Vector3(number(w[1]), 0, 0); break;
			case "show": show(); break;
			default: Console.WriteLine("unknown command: " + w[0]); break;
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("cannot do '" + line + "': " + e.Message);
		}
	}

	static float number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>
	/// GameObject.Find skips hidden objects, so a button under a hidden panel counts as missing.
	/// </summary>
	static GameObject find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

	/// <summary>
	/// Calls the public method of that name on the scene's scripts, as a button does.
	/// </summary>
	static void tap(string method, object[] args)
	{
		// Every script on every object, hidden or not, with a public method of that name is
		// called, each one if several have it.
		var targets = engine.objects.SelectMany(o => o.components.OfType<MonoBehaviour>())
			.Select(b => (b, m: b.GetType().GetMethod(method))).Where(t => t.m != null).ToList();
		if (targets.Count == 0)
		{
			Console.WriteLine("no button calls " + method);
		}
		foreach (var (b, m) in targets)
		{
			// DoNotWrapExceptions lets a script's exception reach command's catch with its own
			// message.
			m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	static void show()
	{
		foreach (var o in engine.objects)
		{
			var parts = new List<string> { o.name, o.activeInHierarchy ? "active" : "hidden" };
			// Listed only once set to something other than the default rotation.
			if (!o.transform.rotation.Equals(Quaternion.identity)) parts.Add("rotation " + o.transform.rotation.eulerAngles);
			foreach (var c in o.components)
			{
				switch (c)
				{
				case Text t: parts.Add("text \"" + t.text + "\""); break;
				case Image i: parts.Add("sprite " + i.sprite?.name); break;
				case Scrollbar s: parts.Add("scroll " + s.value); break;
				case Animator a: parts.Add("animator " + string.Join(" ", a.parameters.Select(p => p.Key + "=" + p.Value))); break;
				case AudioSource a: parts.Add("audio " + (a.mute ? "muted" : "volume " + a.volume)); break;
				case Renderer r: parts.Add("renderer " + (r.enabled ? "on " : "off ") + r.material?.name); break;
				case Collider k: parts.Add("collider " + (k.enabled ? "on" : "off")); break;
				case Rigidbody r: parts.Add("speed " + r.velocity.magnitude); break;
				}
			}
			Console.WriteLine(string.Join(", ", parts));
		}
	}

	static void build(string scene)
	{
		// Any name but level0 is read as level plus its number, so level3 builds level 3.
		if (scene == "level0") build_menu();
		else build_level(int.Parse(scene.Substring(5)));
	}

	static T add<T>(string name, GameObject parent = null) where T : Component, new()
	{
		var o = new GameObject(name);
		o.transform.SetParent(parent?.transform);
		return o.AddComponent<T>();
	}

	/// <summary>
	/// Art is an empty asset with only a name, which is how show and the tests tell pieces apart.
	/// </summary>
	static T art<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

	static void build_menu()
	{
		menu m = add<menu>("menu");
		m.level_count = 6;
		m.eng_on = art<Sprite>("eng_on");
		m.eng_off = art<Sprite>("eng_off");
		m.sound_on = art<Sprite>("sound_on");
		m.sound_off = art<Sprite>("sound_off");
		m.manual_on = art<Sprite>("manual_on");
		m.manual_off = art<Sprite>("manual_off");
		new GameObject("load_panel");
		add<Scrollbar>("Scrollbar Vertical").value = 1;
		foreach (string n in level_names)
		{
			add<Text>(n + "_score");
			if (n != "first") new GameObject(n + "_close");
		}
		foreach (string n in new[] { "sound", "manual", "eng" }) add<Image>(n);
		foreach (string n in new[] { "help_panel", "new_level_panel" }) add<Animator>(n);
		foreach (string n in new[] { "image_settings_text", "image_sound_text", "image_manual_text", "image_control_text", "image_ghost_text",
			"image_main_text", "image_repeat_text", "image_exit_text", "new_level_panel_text", "select_level" }) add<Text>(n);
	}

	/// <summary>
	/// Level n gives 30 + 30 n seconds; level 3, the tower, has a second floor.
	/// </summary>
	static void build_level(int n)
	{
		player p = add<player>("labirint");
		p.gameObject.AddComponent<AudioSource>();
		p.level = n;
		// Level 1 gets 60 s and level 3 gets 120 s, the times the tests wait past for game over.
		p.game_timer = 30 + 30 * n;
		p.game_sound_on = art<Sprite>("game_sound_on");
		p.game_sound_off = art<Sprite>("game_sound_off");
		p.manual_on = art<Sprite>("manual_on");
		p.manual_off = art<Sprite>("manual_off");
		p.sound_coins = art<AudioClip>("coins");
		p.coin_time = new GameObject("coin_time");
		p.coin_time.AddComponent<AudioSource>().clip = p.sound_coins;
		var buttons = new GameObject("button_panel");
		// right and up sit under button_panel, so while it is hidden find cannot reach them and
		// the state command fails.
		add<Animator>("right", buttons).behaviours.Add(new right_click());
		add<Animator>("up", buttons).behaviours.Add(new up_click());
		add<Animator>("new_time").behaviours.Add(new new_time_reset());
		foreach (string name in new[] { "game_over_panel", "game_over", "game_panel", "game_winner_panel", "Main Camera" }) new GameObject(name);
		foreach (string name in new[] { "sound", "manual" }) add<Image>(name);
		foreach (string name in new[] { "timer", "game_winner_score", "floor_num" }) add<Text>(name);
		foreach (string name in new[] { "cube", "winner", "game_panel_settings" }) add<Animator>(name);
		// The ball carries the Rigidbody that roll sets, the renderer that ghost mode hides and an
		// AudioSource starting on ball_go.
		sound_collider ball = add<sound_collider>("ball");
		ball.sound_ball_bump = art<AudioClip>("ball_bump");
		ball.sound_ball_go = art<AudioClip>("ball_go");
		ball.gameObject.AddComponent<Rigidbody>();
		ball.gameObject.AddComponent<MeshRenderer>();
		ball.gameObject.AddComponent<AudioSource>().clip = ball.sound_ball_go;
		add<MeshRenderer>("ball_ghost").enabled = false;
		add<finish>("finish");
		if (n == 3)
		{
			new GameObject("floor1");
			// The trigger is a child of floor2, so hiding floor2 hides the trigger from find as
			// well.
			trigger2 t = add<trigger2>("floor2_trigger", new GameObject("floor2"));
			t.floor_num = 2;
			t.floor_count = 2;
			t.glass_dark = art<Material>("glass_dark");
			t.glass_medium = art<Material>("glass_medium");
			t.glass_free = art<Material>("glass_free");
			foreach (string name in new[] { "f2_down", "f2_1", "f2_2" }) add<MeshRenderer>(name).material = t.glass_free;
			add<MeshCollider>("f2_up").enabled = false;
		}
	}

}
