using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the example's scenes in a fresh data folder, as the example does, and reads
/// what the game wrote to the log, its files and its objects.
/// </summary>
public abstract class game_test : IDisposable
{
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter log = new StringWriter();

	protected game_test()
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		CultureInfo.CurrentUICulture = new CultureInfo("en-US");
		Input.acceleration = new Vector3(0, 0, -1);
		Console.SetOut(log);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Directory.Delete(Application.persistentDataPath, true);
	}

	/// <summary>
	/// Starts at the menu as the example does, then runs the typed commands; gives what was logged.
	/// </summary>
	protected string start(params string[] commands)
	{
		log.GetStringBuilder().Clear();
		game.start();
		return run(commands);
	}

	protected string play(params string[] commands)
	{
		log.GetStringBuilder().Clear();
		return run(commands);
	}

	string run(string[] commands)
	{
		foreach (string c in commands)
		{
			game.command(c);
		}
		return log.ToString();
	}

	protected static string path(string file) => Path.Combine(Application.persistentDataPath, file);
	protected static void write(string file, string text) => File.WriteAllText(path(file), text);
	protected static string read(string file) => File.ReadAllText(path(file));
	protected static string levels() => string.Join(" ", File.ReadAllLines(path("levels.ini")));
	protected static T find<T>(string name) where T : class => GameObject.Find(name)?.GetComponent<T>();
	protected static string text(string name) => find<Text>(name).text;
	protected static string sprite(string name) => find<Image>(name).sprite.name;
	protected static float animator(string name, string parameter) => find<Animator>(name).GetFloat(parameter);
	protected static bool shown(string name) => GameObject.Find(name) != null;
}
