using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : SceneTest
{
	[Fact]
	public void MenuShowsTheTotalAndStartLoadsTheGame ()
	{
		menuUI menu = Scenes.BuildMenu ();
		Player.Frame ();
		Transform panel = menu.transform.Find ("menu");
		// PlayerPrefs persists in a file between runs, so the expected text reads the stored total
		// rather than a fixed number.
		Assert.Equal ("Killed " + PlayerPrefs.GetInt ("Zombies"), panel.Find ("killed").GetComponent<Text> ().text);
		Assert.All (Enumerable.Range (0, 2), i => Assert.False (menu.zombieCont.GetChild (i).GetComponent<Animation> ().enabled));
		Assert.True (GameManager.instance.GetComponent<Ads> () != null);

		panel.Find ("start").GetComponent<Button> ().onClick.Invoke ();
		Assert.True (menu.transform.Find ("Loading").gameObject.activeSelf);
		Assert.False (panel.gameObject.activeSelf);
		Player.Frame ();
		// This Frame runs Game.Start, which makes one zombie per spawn point, and the built scene
		// has two.
		Assert.Equal (2, Object.FindObjectOfType<Game> ().zombies.Count);
	}
}

public class ZombieTests : SceneTest
{
	readonly Game game;

	public ZombieTests ()
	{
		game = Scenes.BuildGame ();
		Player.Frame ();
	}

	[Fact]
	public void ZombiesHuntThePlayerUntilItsHealthIsGone ()
	{
		Zombie near = game.zombies[0], far = game.zombies[1];
		float farOff = far.transform.position.z;
		near.transform.position = new Vector3 (0, 0, 0.5f);
		// With the near zombie half a unit away, 0.5 s of frames costs 5 health and 0.9 s in all
		// costs 10.
		Player.Run (0.5f);
		Assert.Equal (95, game.character.health);
		Player.Run (0.4f);
		Assert.Equal (90, game.character.health);
		Assert.True (far.transform.position.z < farOff);

		// The hit that would take health below 0 leaves it at 0, where every zombie freezes.
		game.character.health = 7;
		Player.Run (1);
		Assert.Equal (0, game.character.health);
		Assert.All (game.zombies, zombie => Assert.False (zombie.GetComponent<Animation> ().isPlaying));
	}

	[Fact]
	public void TheShotThatTakesTheLastHealthKills ()
	{
		Zombie zombie = game.zombies[0];
		Text killed = game.transform.Find ("killed").GetComponent<Text> ();
		int total = PlayerPrefs.GetInt ("Zombies");
		// From 100 health, 60 and then 40 land exactly on 0, and only that second shot counts a
		// kill.
		zombie.takeDamage (60);
		Assert.Equal ("Killed 0", killed.text);
		zombie.takeDamage (40);
		Assert.Equal ("Killed 1", killed.text);
		Assert.Equal (total + 1, PlayerPrefs.GetInt ("Zombies"));

		// A dying zombie ignores shots.
		zombie.takeDamage (40);
		Assert.Equal (0, zombie.health);
		Assert.Equal (total + 1, PlayerPrefs.GetInt ("Zombies"));

		float y = zombie.transform.position.y;
		Player.Run (2.3f);
		Assert.True (zombie != null && zombie.transform.position.y < y);
		Player.Run (0.1f);
		// The dead zombie sinks and is destroyed between 2.3 and 2.4 s, and Game.Update drops it
		// from the list on the next frame.
		Assert.True (zombie == null);
		Player.Frame ();
		Assert.Single (game.zombies);
	}

	[Fact]
	public void ZombieSoundPlaysWithinTenSeconds ()
	{
		AudioSource audio = game.zombies[0].GetComponent<AudioSource> ();
		Player.Run (10);
		Assert.True (audio.isPlaying);
	}
}
