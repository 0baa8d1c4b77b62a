using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Game scene: makes one zombie per spawn point, runs each zombie every frame and shows the kills.
/// </summary>
public class Game : MonoBehaviour {

	public Zombie zombiePrefab;
	public Character character;
	public Transform spawnPoints;
	public int killedZombies;
	public List<Zombie> zombies = new List<Zombie> ();

	private Text killed;

	void Start ()
	{
		killed = transform.Find ("killed").GetComponent<Text> ();
		for (int i = 0; i < spawnPoints.childCount; i++)
		{
			Zombie zombie = zombiePrefab.CreateZombie (character, this);
			zombie.transform.position = spawnPoints.GetChild (i).position;
			zombies.Add (zombie);
		}
		updateZombieCount ();
	}

	void Update ()
	{
		// A destroyed zombie compares equal to null and leaves the list.
		zombies.RemoveAll (zombie => zombie == null);
		foreach (Zombie zombie in zombies)
		{
			zombie.updateZombie ();
		}
	}

	public void updateZombieCount()
	{
		killed.text = "Killed " + killedZombies;
	}
}
