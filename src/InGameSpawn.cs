/*
 * Spawns atoms one at a time during play, in pairs whose second atom always comes from the other
 * group of three prefabs (A–C pair with D–F, and D–F with A–C). StartSpawnIteration runs a
 * coroutine that waits timer seconds. It then keeps re-rotating the AtomSpawn object each frame
 * until the spawn area is clear, and places the first atom. It repeats the wait and the search for
 * the partner chosen at the same time. The static canSpawn flag is shared by every instance:
 * FixedUpdate raises it each physics step, and the trigger callbacks lower it while an object
 * tagged "atom" overlaps this collider.
 */
using UnityEngine;
using System.Collections;

public class InGameSpawn : MonoBehaviour
{
	public Rigidbody atomA;
	public Rigidbody atomB;
	public Rigidbody atomC;
	public Rigidbody atomD;
	public Rigidbody atomE;
	public Rigidbody atomF;
	public Transform particles1;
	public Transform particles2;
	public Transform center;
	
	public static bool canSpawn;
	/// <summary>
	/// Seconds waited before each single atom, so a full pair takes at least twice this.
	/// </summary>
	public float timer;
	
	private Transform myTransform;
	private Transform atomSpawn;
	private Rigidbody atom1;
	private Rigidbody atom2;

	private void Awake()
	{
		myTransform = transform;
		atomSpawn = GameObject.Find("AtomSpawn").transform;
		canSpawn = true;
	}

	public void StartSpawnIteration()
	{
		// Started by name so that StopSpawnIteration's StopCoroutine(string) can end it.
		StartCoroutine("FindPositionAndSpawn");
	}
	
	public void StopSpawnIteration()
	{
		StopCoroutine("FindPositionAndSpawn");
	}

	IEnumerator FindPositionAndSpawn()
	{
		while(true)
		{
			yield return new WaitForSeconds(timer);
			
			do
			{
				atomSpawn.localRotation = Random.rotation;
				// Waiting a frame after each new rotation lets physics run, so FixedUpdate and
				// OnTriggerStay can judge the new position before canSpawn is checked.
				yield return new WaitForEndOfFrame();
			}while(!canSpawn);
			
			// Both atoms are picked here; atom2 is held until after the second wait.
			RandomAtom();
			SpawnAtom(atom1);
			
			yield return new WaitForSeconds(timer);
			
			do
			{
				atomSpawn.localRotation = Random.rotation;
				yield return new WaitForEndOfFrame();
			}while(!canSpawn);
			
			SpawnAtom(atom2);
		}
	}
	
	void RandomAtom()
	{
		float rand = Random.value;
		// Six bands of about one sixth each; the D band (0.495–0.67) is slightly wider. Example:
		// 0.5 gives atomD and a partner from A, B or C.
		if(rand <= 0.165)
		{
			atom1 = atomA;
			RandomAtomNegativePair();
		}
		else if(rand > 0.165 && rand <= 0.33)
		{
			atom1 = atomB;
			RandomAtomNegativePair();
		}
		else if(rand > 0.33 && rand <= 0.495)
		{
			atom1 = atomC;
			RandomAtomNegativePair();
		}
		else if(rand > 0.495 && rand <= 0.67)
		{
			atom1 = atomD;
			RandomAtomPositivePair();
		}
		else if(rand > 0.67 && rand <= 0.835)
		{
			atom1 = atomE;
			RandomAtomPositivePair();
		}
		else
		{
			atom1 = atomF;
			RandomAtomPositivePair();
		}
	}
	
	void RandomAtomNegativePair()
	{
		float rand = Random.value;
		
		if(rand <= 0.33f)
		{
			atom2 = atomD;
		}
		else if(rand > 0.33f && rand <= 0.66f)
		{
			atom2 = atomE;
		}
		else
		{
			atom2 = atomF;
		}
	}
	
	void RandomAtomPositivePair()
	{
		float rand = Random.value;
		
		if(rand <= 0.33f)
		{
			atom2 = atomA;
		}
		else if(rand > 0.33f && rand <= 0.66f)
		{
			atom2 = atomB;
		}
		else
		{
			atom2 = atomC;
		}
	}

	void SpawnAtom(Rigidbody atom)
	{
		//Create atom instance
		Rigidbody clone;
		clone = Instantiate(atom, myTransform.position, myTransform.rotation) as Rigidbody;
		clone.name = "atom";
		// The clone is placed at the spawner's own position and rotation and kept under center.
		clone.transform.parent = center;
		
		//Create particle for atom instance
		Transform particlesClone;
		particlesClone = Instantiate(particles2, myTransform.position, myTransform.rotation) as Transform;
		particlesClone.name = "particles";	
		// The effect is parented to the atom so it moves with it.
		particlesClone.transform.parent = clone.transform;
		
		// Counted per atom, not per pair.
		Stats.atomCount++;
	}
	
	void FixedUpdate()
	{
		// Set again each step, as an atom destroyed inside the trigger sends no exit; an atom still
		// inside clears it in OnTriggerStay.
		canSpawn = true;
	}
	
	void OnTriggerEnter(Collider collisionInfo)
	{	
		//If there is atom in spawn space, don't spawn another one.
		if(collisionInfo.gameObject.tag == "atom")
		{
			canSpawn = false;
		}
	}
	
	void OnTriggerStay(Collider collisionInfo)
	{
		//If there is atom in spawn space, don't spawn another one.
		if(collisionInfo.gameObject.tag == "atom")
		{
			canSpawn = false;
		}
	}
	
	void OnTriggerExit(Collider collisionInfo)
	{
		//If there is no atom in spawn space, spawn an atom.
		if(collisionInfo.gameObject.tag == "atom")
		{
			canSpawn = true;
		}
	}
}
