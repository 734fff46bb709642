using UnityEngine;

/// <summary>
/// Like ParticleCollisions, but each atom hit before the volley is forfeited is also stored in
/// SecondaryShot.molecule at SecondaryShot.i, which then advances. The array needs a free slot per
/// hit, and an atom hit twice is stored twice.
/// </summary>
public class SecondaryCollisions : MonoBehaviour {
	
	public float timer;
	
	GameObject target;
	Transform myTransform;
	Transform targetTransform;
	
	/////////////////////////////// START ///////////////////////////////
	void Start () {
		// Set Transforms
		myTransform = transform;
		// Start fails if no object is named "Camera".
		target = GameObject.Find("Camera");
		targetTransform = target.transform;
		
		// Destroy Projectile
		Destroy(gameObject, timer);
	}
	
	
	/////////////////////////////// UPDATE ///////////////////////////////
	void Update () {
		// Look At Target
		myTransform.LookAt(targetTransform, targetTransform.up);
	}
	
	/////////////////////////////// TRIGGER COLLISIONS ///////////////////////////////
	void OnTriggerEnter(Collider collisionInfo) {
		// Hit Possible Particle
		if(collisionInfo.gameObject.tag == "atom") {
			// Add Atom To List, unless the volley was already forfeited
			if(!SecondaryShot.finished) {
				SecondaryShot.molecule[SecondaryShot.i] = collisionInfo.gameObject;
				
				// Update Counter
				SecondaryShot.i ++;
			}
			
			// Update Stats
			Stats.targetHit += 1;
			
			// Destroy Projectile
			Destroy(gameObject);
		}
		
		// Hit Nucleus
		else if(collisionInfo.gameObject.name == "Core") {		
			// Destroy Projectile
			Destroy(gameObject);
		}
		
		// Hit Orbit
		else if(collisionInfo.gameObject.tag == "ring") {		
			// Destroy Projectile
			Destroy(gameObject);
		}
	}
	/////////////////////////////// END ///////////////////////////////
}
