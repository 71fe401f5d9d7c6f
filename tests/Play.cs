using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as host/ does, with its own PlayerPrefs file and a fixed seed, and drives it
/// with the start program's commands. Seed 4 brings a walker down the middle lane first.
/// </summary>
public abstract class Play : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected Play()
	{
		PlayerPrefs.path = Path.GetTempFileName();
		Console.SetOut(output);
		Host.Start(4);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(PlayerPrefs.path);
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	protected string Run(params string[] commands)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string c in commands) Host.Do(c);
		return output.ToString().Substring(from);
	}

	protected string Printed { get { return output.ToString(); } }

	protected static GameObject Obj(string name) { return GameObject.Find(name); }
	protected static string Text(string name) { return Obj(name).GetComponent<UILabel>().text; }
	protected static T[] All<T>() where T : Component { return Engine.Live.Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray(); }

	/// <summary>Starts the game from the menu and waits for the first zombie of the wave.</summary>
	protected ZombieDamageReceiver FirstZombie()
	{
		Run("click start");
		for (int i = 0; i < 20 && All<ZombieDamageReceiver>().Length == 0; i++) Run("wait 0.5");
		return All<ZombieDamageReceiver>()[0];
	}

	/// <summary>Moves the crosshair over a point of the world, as a player aims with the mouse.</summary>
	protected void Aim(Vector3 world)
	{
		Vector3 s = Camera.main.WorldToScreenPoint(world);
		Run(string.Format(CultureInfo.InvariantCulture, "mouse {0} {1}", s.x, s.y), "mouseup");
	}

	protected void Shoot(Vector3 world)
	{
		Aim(world);
		Run("click fire");
	}

	protected static Vector3 Head(Component zombie) { return zombie.transform.FindChild("head").position; }
	protected static Vector3 Leg(Component zombie) { return zombie.transform.FindChild("leg").position; }
	protected static Vector3 Body(Component zombie) { return zombie.transform.TransformPoint(zombie.GetComponent<CharacterController>().center); }
}
