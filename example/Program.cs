// Does Unity's part for the game's scripts: builds the scene it is started at (Splash unless one is
// named) and runs frames on the commands typed in, one a line, until their end or Application.Quit.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Engine.builder = Scenes.Build;
		Engine.Load(args.Length > 0 ? args[0] : "Splash");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			try
			{
				Command(line);
			}
			catch (Exception e)
			{
				Console.WriteLine((e.InnerException ?? e).Message);
			}
		}
	}

	/// wait SECONDS, tap, release, key KEY, Type.Method [x y z], show
	public static void Command(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		switch (words[0])
		{
			case "wait":
				Engine.Run(float.Parse(words[1]));
				break;
			case "tap":
			case "release":
				EasyTouch.Touch(words[0] == "tap");
				break;
			case "key":
				Engine.keysUp.Add(Enum.Parse<KeyCode>(words[1]));
				Engine.Step();
				break;
			case "show":
				Show();
				break;
			default:
				Press(words);
				break;
		}
	}

	/// A button press: the public method on the first active component of the type.
	static void Press(string[] words)
	{
		var name = words[0].Split('.');
		var target = Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components)
			.FirstOrDefault(c => c.GetType().Name == name[0]);
		var method = target?.GetType().GetMethod(name[^1]);
		if (name.Length != 2 || method == null)
		{
			Console.WriteLine("no " + words[0] + " here");
			return;
		}
		var n = words.Skip(1).Select(float.Parse).ToArray();
		method.Invoke(target, n.Length == 3 ? new object[] { new Vector3(n[0], n[1], n[2]) } : null);
	}

	static void Show()
	{
		Console.WriteLine($"scene {Engine.scene}, language {CustomLocalization.language}");
		foreach (var g in Engine.objects.Where(o => o.activeInHierarchy))
		{
			var parts = g.components.Skip(1).Select(c => c.GetType().Name + "{" + string.Join(" ", c.GetType().GetFields()
				.Where(f => f.DeclaringType != typeof(Component) && (f.FieldType == typeof(string) || !typeof(IEnumerable).IsAssignableFrom(f.FieldType)))
				.Select(f => f.Name + "=" + (f.GetValue(c) is UnityEngine.Object o ? o.name : f.GetValue(c)))) + "}");
			Console.WriteLine($"  {g.name} {g.transform.position} {g.tag} {string.Join(" ", parts)}");
		}
	}
}
