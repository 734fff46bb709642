/*
 * Places an initial set of atoms all at once when RandomAtomSpawn is called, in pairs drawn from
 * fixed partner tables. For each atom it re-rotates the AtomSpawn object until this object's
 * position is at least one unit from every atom placed so far. Only then does it clone the prefab
 * there and record that position. The whole loop runs inside one call, so spacing is checked
 * against the stored list rather than through physics contacts.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelStart : MonoBehaviour
{
	private const float atomRadius = 0.5f;
	public Rigidbody atomA;
	public Rigidbody atomB;
	public Rigidbody atomC;
	public Rigidbody atomD;
	public Rigidbody atomE;
	public Rigidbody atomF;
	public Transform particles1;
	public Transform particles2;
	public Transform center;
	
	//Number of atoms to spawn
	public int startingNumber;
	
	private Rigidbody atom1;
	private Rigidbody atom2;
	private bool canSpawn;
	private Transform myTransform;
	private Transform atomSpawn;
	/// <summary>
	/// Holds every spawned position and is never cleared, so later calls also avoid atoms placed
	/// earlier.
	/// </summary>
	private List<Vector3> atomPositions;

	private void Awake()
	{
		atomPositions = new List<Vector3>();
		myTransform = transform;
		atomSpawn = GameObject.Find("AtomSpawn").transform;
		canSpawn = true;
	}

	public void RandomAtomSpawn(int number)
	{
		//Spawn number/2 number of pairs
		for (int i = 0; i < number/2; i++)
		{
			float rand = Random.value;
			
			//There are 12 types of pairs, meaning likeliness to spawn each type is 8.33%, for simplicity each is rounded to 8%
			
			//Prepare atoms for spawning depending on likeliness
			if(rand <= 0.16)
			{
				atom1 = atomA;
				rand = Random.value;
				if(rand < 0.5)
				{
					atom2 = atomD;
				}
				else
				{
					atom2 = atomE;
				}
			}
			else if(rand > 0.16 && rand <= 0.33)
			{
				atom1 = atomB;
				rand = Random.value;
				if(rand < 0.5)
				{
					atom2 = atomD;
				}
				else
				{
					atom2 = atomF;
				}
			}
			else if(rand > 0.33 && rand <= 0.49)
			{
				atom1 = atomC;
				rand = Random.value;
				if(rand < 0.5)
				{
					atom2 = atomE;
				}
				else
				{
					atom2 = atomF;
				}
			}
			else if(rand > 0.49 && rand <= 0.66)
			{
				atom1 = atomD;
				rand = Random.value;
				if(rand < 0.5)
				{
					atom2 = atomA;
				}
				else
				{
					atom2 = atomB;
				}
			}
			else if(rand > 0.66 && rand <= 0.82)
			{
				atom1 = atomE;
				rand = Random.value;
				if(rand < 0.5)
				{
					atom2 = atomA;
				}
				else
				{
					atom2 = atomB;
				}
			}
			else
			{
				atom1 = atomF;
				rand = Random.value;
				if(rand < 0.5)
				{
					atom2 = atomB;
				}
				else
				{
					atom2 = atomC;
				}
			}
			
			// The same retry runs for each atom of the pair, so the second atom also keeps clear
			// of the first.
			do
			{
				atomSpawn.localRotation = Random.rotation;
				canSpawn = CanSpawnHere();
			}while(!canSpawn);
			SpawnAtom(atom1);
			
			do
			{
				atomSpawn.localRotation = Random.rotation;
				canSpawn = CanSpawnHere();
			}while(!canSpawn);
			SpawnAtom(atom2);
		}
	}

	void SpawnAtom(Rigidbody atom)
	{
		// Recorded first so the next CanSpawnHere call already sees this spot.
		atomPositions.Add(myTransform.position);
		//Create atom instance
		Rigidbody clone;
		clone = Instantiate(atom, myTransform.position, myTransform.rotation) as Rigidbody;
		clone.name = "atom";
		clone.transform.parent = center;
		
		//Create particle for atom instance
		Transform particlesClone;
		particlesClone = Instantiate(particles2, myTransform.position, myTransform.rotation) as Transform;
		particlesClone.name = "particles";	
		particlesClone.transform.parent = clone.transform;
		
		Stats.atomCount++;
	}
	
	private bool CanSpawnHere()
	{
		foreach(Vector3 v in atomPositions)
		{
			// Only distances strictly under one unit are rejected, so a spot exactly 1.0 away,
			// such as (0.6, 0.8, 0) from the origin, is accepted.
			if(Vector3.Distance(v, gameObject.transform.position) < 1f)
			{
				return false;
			}
		}
		
		return true;
	}
}
