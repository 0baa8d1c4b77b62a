using UnityEngine;

/// <summary>
/// The player: zombies within reach lower its health.
/// </summary>
public class Character : MonoBehaviour {

	public int health = 100;

	public void takeDamage(int damage)
	{
		// Health stops at 0, since Zombie freezes only when it is exactly 0.
		health = System.Math.Max (health - damage, 0);
	}
}
