// The start: does the engine's part on the engine stand-in. It builds the two scenes in code, as the
// editor would have saved them, runs the frame loop and plays.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The menu and "Game" scenes; the "Game" scene is registered for Application.LoadLevel.
/// </summary>
public static class Scenes
{
	static Scenes ()
	{
		Player.scenes["Game"] = () => BuildGame ();
	}

	public static menuUI BuildMenu ()
	{
		GameObject menu = new GameObject ("menuUI");
		Child (menu, "Loading");
		GameObject panel = Child (menu, "menu");
		Child (panel, "start").AddComponent<Button> ();
		Child (panel, "killed").AddComponent<Text> ();
		// Decorative zombies; menuUI disables their animations.
		GameObject zombieCont = new GameObject ("zombieCont");
		Child (zombieCont, "zombie").AddComponent<Animation> ();
		Child (zombieCont, "zombie").AddComponent<Animation> ();
		menuUI ui = menu.AddComponent<menuUI> ();
		ui.zombieCont = zombieCont.transform;
		return ui;
	}

	public static Game BuildGame ()
	{
		GameObject prefab = new GameObject ("zombie");
		Player.Prefab (prefab);
		prefab.AddComponent<Zombie> ().health = 100;
		prefab.AddComponent<Animation> ();
		prefab.AddComponent<AudioSource> ();
		prefab.AddComponent<ParticleSystem> ();
		prefab.AddComponent<NavMeshAgent> ();
		prefab.AddComponent<CharacterController> ();

		// The player stands at the origin; the spawn points lie 3 and 8 units away.
		GameObject spawnPoints = new GameObject ("spawnPoints");
		Child (spawnPoints, "near").transform.position = new Vector3 (0, 0, 3);
		Child (spawnPoints, "far").transform.position = new Vector3 (0, 0, 8);

		GameObject hud = new GameObject ("hud");
		Child (hud, "killed").AddComponent<Text> ();
		Game game = hud.AddComponent<Game> ();
		game.zombiePrefab = prefab.GetComponent<Zombie> ();
		game.character = new GameObject ("player").AddComponent<Character> ();
		game.spawnPoints = spawnPoints.transform;
		return game;
	}

	static GameObject Child (GameObject parent, string name)
	{
		GameObject child = new GameObject (name);
		child.transform.parent = parent.transform;
		return child;
	}
}

public static class Program
{
	static void Main ()
	{
		Transform menu = Scenes.BuildMenu ().transform.Find ("menu");
		Player.Frame ();
		Console.WriteLine ("Menu: " + menu.Find ("killed").GetComponent<Text> ().text);
		menu.Find ("start").GetComponent<Button> ().onClick.Invoke ();

		Game game = Object.FindObjectOfType<Game> ();
		Text killed = game.transform.Find ("killed").GetComponent<Text> ();
		for (int second = 1; second <= 12; second++)
		{
			Player.Run (1);
			// From the third second on, the player's weapon shoots the nearest zombie once a second.
			Zombie nearest = game.zombies.OrderBy (z => Vector3.Distance (z.transform.position, game.character.transform.position)).FirstOrDefault ();
			if (second >= 3 && nearest != null)
				nearest.takeDamage (40);
			Console.WriteLine (second + " s: health " + game.character.health + ", " + killed.text + ", zombies at " + string.Join (" ", game.zombies.Select (z => z.transform.position)));
		}
	}
}
