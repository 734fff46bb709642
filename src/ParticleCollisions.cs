using UnityEngine;

/// <summary>
/// Keeps facing the object named "Camera" and is destroyed after timer seconds. Only an "atom" tag
/// counts as a hit. "Core" or "ring" just destroy it, and other colliders pass through.
/// </summary>
public class ParticleCollisions : MonoBehaviour {
	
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
