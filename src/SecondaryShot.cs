/*
 * Fires a limited round of secondary projectiles and then scores the molecule those shots formed.
 * Update unlocks shooting once Stats.extraPower is exactly 150. The first Fire1 press opens a
 * round, and up to three shots can follow while it is open. Fire2 closes the round, takes 50
 * extraPower per shot fired, and calls Count. Count reads the static molecule slots, destroys the
 * atoms with bonus effects if their charges cancel, and then empties the slots for the next round.
 */
using UnityEngine;

public class SecondaryShot : MonoBehaviour
{
	/*Creates a projectile with button "Fire1". When respective speed bar is full*/
	
	public Rigidbody secondary;
	public float shotForce;
	public float multiplier;
	
	//Special bonus particles on successful neutralization
	public GameObject destroyNeg;
	public GameObject destroyPos;
	
	//These two are used to resolve 2-atom/3-atom molecules.
	public static bool finished;
	/// <summary>
	/// Three slots indexed by i; Count only reads them and then clears them, resetting i to 0.
	/// </summary>
	public static GameObject[] molecule;
	public static int i;
	
	private float limit;
	private int shotLimit;
	private int shotNumber;
	private bool canShoot;
	private Transform myTransform;
	private Transform shotPosition;

	private void Awake()
	{
		limit = 150;
		shotLimit = 3;
		canShoot = false;
		finished = true;
		shotNumber = 0;
		molecule = new GameObject[3];
		i = 0;
		myTransform = transform;
	}

	private void Update()
	{
		//Activate bullet
		if(Stats.extraPower == limit)
		{
			canShoot = true;
		}
		
		//Fire bullet
		if(Input.GetButtonDown("Fire1") && Aim.canAim && Aim.secondaryActive) 
		{
			// shotNumber caps a round at shotLimit shots.
			if (shotNumber < shotLimit && (canShoot || !finished))
			{
				finished = false;
				shotNumber++;
				Stats.secondaryFired++;
				
				//Shoot projectile
				Rigidbody clone;
				clone = Instantiate(secondary, myTransform.position, myTransform.rotation) as Rigidbody;
				clone.name = "secondary";
				// VelocityChange applies shotForce as an instant speed along this object's forward
				// axis, regardless of the projectile's mass.
				clone.rigidbody.AddForce(myTransform.TransformDirection(0,0,shotForce),ForceMode.VelocityChange);
			}
		}
		
		//Forfeit shot
		if(Input.GetButtonDown("Fire2") && Aim.canAim && Aim.secondaryActive)
		{
			if (!finished)
			{
				canShoot = false;
				finished = true;
				// At 50 per shot, three shots remove 150, the same amount that unlocked shooting.
				Stats.extraPower -= shotNumber*50;
				shotNumber = 0;
				Count();
			}
		}
	}

	//Counts points if atom pair in molecule are of opposite charge and destroys them, displays individual atoms if not
	void Count()
	{
		// Only two filled slots with an empty third count as a two-atom molecule. Any other
		// pattern, or charges that don't sum to zero, just clears the slots.
		if (molecule[0] != null && molecule[1] != null && molecule[2] == null)
		{
			int a = (int)molecule[0].GetComponent<Atom>().charge;
			int b = (int)molecule[1].GetComponent<Atom>().charge;
			
			if (a + b == 0)
			{
				//bonus for 2 atom molecule
				Stats.score += (Mathf.Abs(a) + Mathf.Abs(b))*50*multiplier;
				if(a < 0)
				{
					DestructionNeg(molecule[0]);
					DestructionPos(molecule[1]);
				}
				else
				{
					DestructionPos(molecule[0]);
					DestructionNeg(molecule[1]);
				}
				
				Destroy(molecule[0]);
				Destroy(molecule[1]);
				Stats.atomCount -= 2;
				Stats.specialMolecules++;
			}
		}
		else if (molecule[0] != null && molecule[1] != null && molecule[2] != null)
		{
			int a = (int)molecule[0].GetComponent<Atom>().charge;
			int b = (int)molecule[1].GetComponent<Atom>().charge;
			int c = (int)molecule[2].GetComponent<Atom>().charge;
						
			if (a + b + c == 0)
			{
				//bonus for 3 atom molecule
				Stats.score += (Mathf.Abs(a) + Mathf.Abs(b) + Mathf.Abs(c))*50*multiplier;
				// Each atom gets the effect for its own sign; a charge of zero uses the positive
				// effect.
				if(a < 0)
				{
					DestructionNeg(molecule[0]);
				}
				else
				{
					DestructionPos(molecule[0]);
				}
				
				if(b < 0)
				{
					DestructionNeg(molecule[1]);
				}
				else
				{
					DestructionPos(molecule[1]);
				}
				
				if(c < 0)
				{
					DestructionNeg(molecule[2]);
				}
				else
				{
					DestructionPos(molecule[2]);
				}
				
				// The effects above are spawned at each atom's position before these destroys.
				Destroy(molecule[0]);
				Destroy(molecule[1]);
				Destroy(molecule[2]);
				Stats.atomCount -= 3;
				Stats.specialMolecules++;
			}
		}
		
		// The slots are cleared whether or not anything was destroyed.
		molecule[0] = null;
		molecule[1] = null;
		molecule[2] = null;
		i = 0;
	}
	
	//Destruction particles
	void DestructionNeg(GameObject atom)
	{
		Instantiate(destroyNeg, atom.transform.position, atom.transform.rotation);
	}
	
	void DestructionPos(GameObject atom)
	{
		Instantiate(destroyPos, atom.transform.position, atom.transform.rotation);
	}
}
