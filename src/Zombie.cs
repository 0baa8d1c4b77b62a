/*
 * Runs one zombie enemy: it clones itself from a template, chases a Character with a NavMeshAgent,
 * deals damage on a timer when close, and dies after enough hits. updateZombie uses
 * Time.deltaTime, so it is meant to be called once per frame. It chooses between chasing and
 * attacking by distance, and playAnimation sets the agent speed along with each clip. Coroutines
 * handle attack ticks, the return from a hit reaction, the death sequence and a random growl. The
 * active, attacking, seen and isDead flags link them.
 */
using UnityEngine;
using System.Collections;

public class Zombie : MonoBehaviour {

	private bool seen;
	private bool attacking;
	private bool isDead;

	private Character character;
	private NavMeshAgent agent;

	private ParticleSystem particle;

	private Animation anm;
	private string[] idles   = new string[3]{"idle_1","idle_2","idle_4"};
	private string[] walk    = new string[5]{"Walk_1","Walk_2","Walk_3","Walk_4","Walk_5"};
	private string[] run     = new string[2]{"Run_1","Run_2"};
	private string[] attack  = new string[3]{"Attack_1","Attack_2","Attack_3"};
	private string[] shot    = new string[2]{"Getting_shot_1","Getting_shot_2"};
	private string[] dead    = new string[2]{"Dead_1_Falling_front","Dead_2_Falling_Back"};
	private string previous;

	public enum  Animations
	{
		IDLE = 0,
		WALK = 1,
		RUN	 = 2,
		ATTACK = 3,
		SHOT = 4,
		DEAD = 5
	}
	private Game game;

	private bool active = true;
	public int damage = 5;
	public int health;

	private AudioSource audio;

	public Zombie CreateZombie(Character character, Game gameRef)
	{
		// Clones this object, so this one acts as a template. Start later runs on the clone and
		// fetches that clone's components.
		GameObject zombieObj = Instantiate (this.gameObject) as GameObject;
		Zombie zombie = zombieObj.GetComponent<Zombie> ();
		zombie.character = character;
		zombie.game 	 = gameRef;
		return zombie;
	}

	void Start () {
		audio = GetComponent<AudioSource> ();
		particle = GetComponent<ParticleSystem> ();
		agent 	 = GetComponent<NavMeshAgent> ();
		anm 	 = GetComponent<Animation> ();
		playAnimation (Animations.IDLE);
		particle.Play ();
		// Sets seen at spawn, so the zombie walks or runs toward the character straight away.
		hasSeen ();
		active = true;
		StartCoroutine("makeSound");
	}

	IEnumerator makeSound()
	{
		// Integer Random.Range gives a whole-second wait of 0 to 9. Restarting by name keeps the
		// loop stoppable with StopCoroutine("makeSound").
		yield return new WaitForSeconds(Random.Range(0,10));
		audio.Play();
		StopCoroutine("makeSound");
		StartCoroutine("makeSound");
	}

	public void playAnimation(Animations anim)
	{
		string clip = string.Empty;
		switch (anim) 
		{
		case Animations.IDLE:
			agent.speed = 0;
			clip = idles[Random.Range(0,idles.Length)];
			break;
		case Animations.WALK:
			agent.speed = 0.2f;
			clip = walk[Random.Range(0,walk.Length)];
			break;
		case Animations.RUN:
			agent.speed = 1f;
			clip = run[Random.Range(0,run.Length)];
			break;
		case Animations.ATTACK:
			agent.speed = 0;
			clip = attack[Random.Range(0,attack.Length)];
			break;
		case Animations.DEAD:
			agent.speed = 0;
			clip = dead[Random.Range(0,dead.Length)];
			break;
		// Leaves agent speed unchanged, and the check below skips storing previous, so waitForShot
		// can return to the interrupted clip after 0.2 seconds.
		case Animations.SHOT:
			clip = shot[Random.Range(0,shot.Length)];
			break;
		}

		if (anim != Animations.SHOT) 
		{
			previous = clip;
		}

		if (anim == Animations.SHOT) 
		{
			StartCoroutine(waitForShot());
		}
		if (anim == Animations.DEAD) 
		{
			StartCoroutine(waitForDeath());
		}

		anm.CrossFade(clip);
	}

	IEnumerator waitForShot()
	{
		yield return new WaitForSeconds (0.2f);
		anm.CrossFade(previous);
	}

	IEnumerator waitForAttack()
	{
		// Deals damage every 0.4 seconds while active; the default 5 gives 12.5 per second.
		// Restarting by name lets updateZombie cancel it.
		yield return new WaitForSeconds (0.4f);
		if (active) 
		{
			character.takeDamage(damage);
			StopCoroutine("waitForAttack");
			StartCoroutine ("waitForAttack");
		}

	}

	IEnumerator waitForDeath()
	{
		// Marks the zombie inactive at once. It sets isDead after 2 seconds, so updateZombie
		// starts sinking the body, then destroys the object 0.4 seconds later.
		active = false;
		yield return new WaitForSeconds (2f);
		isDead = true;
		particle.Play ();
		yield return new WaitForSeconds (0.4f);
		Destroy(this.gameObject);

	}

	void hasSeen()
	{
		int i = Random.Range (0, 2);
		Animations a = Animations.WALK;
		if (i == 1) 
		{
			a = Animations.RUN;
		}
		playAnimation (a);
		seen = true;
	}

	public void updateZombie()
	{
		if (character.health == 0) 
		{
			anm.Stop();
			active = false;
		}

		if (active) 
		{
			// Sight range is 5 units; the attack range below is 1 unit.
			if (Vector3.Distance (transform.position, character.transform.position) <= 5 && !seen) 
			{
				hasSeen ();
			}
			if (seen) 
			{
				if(Vector3.Distance(transform.position,character.transform.position) > 1 && attacking)
				{
					playAnimation(Animations.RUN);
					StopCoroutine("waitForAttack");
					attacking = false;
				}

				if(Vector3.Distance(transform.position,character.transform.position) <= 1 && !attacking)
				{
					playAnimation(Animations.ATTACK);
					StopCoroutine("waitForAttack");
					StartCoroutine("waitForAttack");
					attacking = true;
				}
				else if(agent != null && agent.enabled)
				{
					agent.SetDestination(character.transform.position);
				}

				if(attacking)
				{
					transform.LookAt(character.transform.position);
				}
			}
		}

		if (isDead) 
		{
			StopCoroutine("waitForAttack");
			// The target is recomputed 10 units below each frame, so the Lerp moves 10 times
			// Time.deltaTime per frame, a steady 10 units per second.
			transform.position = Vector3.Lerp(transform.position,new Vector3(transform.position.x,transform.position.y-10,transform.position.z),Time.deltaTime);
		}
	}

	public void destroyZombie()
	{
		Destroy (this.gameObject);
	}

	public void takeDamage(int damage)
	{
		if (active) 
		{
			// Hits are ignored once inactive, so a dying zombie is never counted twice.
			health -= damage;
			playAnimation(Animations.SHOT);
			if(health <= 0)
			{
				active = false;
				GetComponent<CharacterController>().enabled = false;
				agent.enabled = false;
				game.killedZombies++;
				game.updateZombieCount();
				playAnimation(Animations.DEAD);
				StopCoroutine("makeSound");
				// Adds to the persisted kill total that menuUI shows as Killed.
				PlayerPrefs.SetInt("Zombies", PlayerPrefs.GetInt("Zombies") + 1);
			}
		}
	}
}
