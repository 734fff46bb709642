/*
 * Drives one charged atom: it picks a random whole-number charge within its range, drifts, and is
 * pulled toward a partner atom of exactly opposite charge, exchanging charge with it over time
 * until they touch. On contact, each side whose myTarget matches adds score and removes itself.
 * Protons and electrons entering its trigger raise or lower the charge, and each change drops the
 * old pairing and searches the scene for the nearest mergeable opposite. A pair is linked both
 * ways through myTarget and canMerge, and only the atom that ran SetTargets runs the LooseCharge
 * coroutine. The shared Stats counters collect score, power and merge counts.
 */
using UnityEngine;
using System.Collections;

public class Atom : MonoBehaviour {
	/// <summary>
	/// Distance at which a paired atom switches FixedUpdate to the stronger pull and higher speed
	/// cap.
	/// </summary>
	private const float superGravityRadius = 2f;
	
	// charge limit
	public int chargeMinimum = 0;
	public int chargeMaximum = 0;
	/// <summary>
	/// Seconds between charge transfers in LooseCharge; it shrinks during a run and is reset from
	/// timerBackup.
	/// </summary>
	public float timer = 0f;
	//fx
	public GameObject destroyFX;
	
	// Movement properties
	private float startingSpeed;
	private bool superGravity;

	/// <summary>
	/// Held at whole numbers despite being a float, because FindTarget and Particles compare it by
	/// exact equality.
	/// </summary>
	public float charge = 0;
	/// <summary>
	/// True while another atom's FindTarget may pick this one; it is cleared on both atoms of a
	/// linked pair.
	/// </summary>
	private bool canMerge;

	
	// USE CACHES! use them if not changing
	private Rigidbody myRigidbody;
	private Transform myTransform;
	/// <summary>
	/// The partner atom. SetTargets sets it on both sides, so each atom points at the other.
	/// </summary>
	private GameObject myTarget;
	private Collider myCollider;
	private Renderer myCore;
	private ParticleEmitter particleFx;

	private float drawForceMagnitude;
	private float dragForceMagnitude; // when no target, we need to slow down
	private float speedLimit;
	/// <summary>
	/// Inspector value of timer saved in Start, so each new transfer run starts from the original
	/// delay.
	/// </summary>
	private float timerBackup;
	
	/// <summary>
	/// Unit world direction toward the target, flattened into this atom's local XY plane by
	/// UpdateWayToTarget.
	/// </summary>
	private Vector3 vToTarget;
	private Vector3 lastVelocity;
	Particles particles;

	/* ========================================================================================================== */
	// Use this for initialization
	void Start () {
		vToTarget = Vector3.zero;
		drawForceMagnitude = 1f;
		superGravity = false;

		myTransform = transform;
		myRigidbody = rigidbody;
		myCollider = collider;
		// Requires child objects named AtomCore, with a renderer and particle emitter, and
		// particles, with a Particles component; if either is missing, Find returns null and these
		// lines throw.
		myCore = myTransform.Find("AtomCore").renderer;
		particleFx = myTransform.Find("AtomCore").particleEmitter;
		particles = myTransform.Find("particles").GetComponent<Particles>();
		dragForceMagnitude = 0.3f;
		startingSpeed = 0.1f;

		speedLimit = 1f;

		canMerge = true;

		timerBackup = timer;

		// Charge is randomly picked within the charge range
		if (chargeMinimum < 0) {
			do {
				charge = Random.value * -10;
				charge = Mathf.Round(charge);
			} while (charge < chargeMinimum || charge > chargeMaximum);
		} else {
			do {
				charge = Random.value * 10;
				charge = Mathf.Round(charge);
			} while (charge < chargeMinimum || charge > chargeMaximum);
		}

		// SetColor must run before the first refresh, because the refresh paints the lines with
		// the palette it picks.
		particles.SetColor(chargeMinimum);
		particles.ParticleRenderRefresh(chargeMinimum, charge);
		
		// Initial directional push
		myRigidbody.AddForce(myTransform.TransformDirection(startingSpeed, 0, 0), ForceMode.VelocityChange);
	}
	/* ========================================================================================================== */
	void FixedUpdate() {
		if (myTarget != null) {
			Atom targetAtom = myTarget.GetComponent<Atom>();

			// target set
			// checking for super gravity radius
			if (!superGravity && Vector3.Distance(myRigidbody.position, targetAtom.myRigidbody.position) < superGravityRadius) { // activate
				superGravity = true;
				speedLimit = 5f;
				drawForceMagnitude = 10f;
			} else if (superGravity && Vector3.Distance(myRigidbody.position, targetAtom.myRigidbody.position) > superGravityRadius) { // deactivate
				superGravity = false;
				speedLimit = 1f;
				drawForceMagnitude = 1f;
			}

			// Force is added while the atom is below the cap, or while its velocity direction
			// differs from vToTarget, which still holds the previous step's value at this
			// comparison.
			if (myRigidbody.velocity.magnitude < speedLimit || myRigidbody.velocity.normalized != vToTarget.normalized) {
				UpdateWayToTarget();

				// Add force
				myRigidbody.AddForce(vToTarget * drawForceMagnitude, ForceMode.Acceleration);
			}
		} else {
			// With no partner, speeds above 1 are braked by an acceleration of 0.3 opposite the
			// velocity, so a freed atom slows back to the cruising cap.
			superGravity = false;
			speedLimit = 1f;
			drawForceMagnitude = 1f;
			if (myRigidbody.velocity.magnitude > speedLimit) {
				Vector3 draggingForce = myRigidbody.velocity.normalized * -1f;
				myRigidbody.AddForce(draggingForce * dragForceMagnitude, ForceMode.Acceleration);
			}
		}
	}
	
	/* ========================================================================================================== */
	void OnTriggerEnter(Collider collisionInfo) {
		// Collider names decide the effect. A charge change re-runs the partner search, because
		// the old partner no longer has the opposite charge.
		if (collisionInfo.gameObject.name == "proton") { // positive
			if (charge < chargeMaximum) {
				charge++; // charge increase
				particles.ParticleRenderRefresh(chargeMinimum, charge);
				canMerge = true;
				SetTargets();
			}
		} else if (collisionInfo.gameObject.name == "electron") { // negative
			if (charge > chargeMinimum) {
				charge--; // charge decrease
				particles.ParticleRenderRefresh(chargeMinimum, charge);
				canMerge = true;
				SetTargets();
			}
		} else if (collisionInfo.gameObject.name == "SleepingTrigger") {
			myCore.enabled = false;
			particles.Hide();
		}
	}

	void OnTriggerExit(Collider collisionInfo) {
		if (collisionInfo.gameObject.name == "SleepingTrigger") {
			myCore.enabled = true;
			particles.ParticleRenderRefresh(chargeMinimum, charge);
		} 
	}

	/* ========================================================================================================== */
	void OnCollisionEnter(Collision collisionInfo) {
		// Example: charge -6 with chargeMinimum -6 adds 300 score and 20 extraPower, with
		// extraPower clamped to 0 to 150. Both atoms of a pair point at each other, so the
		// partner's own handler can score and remove it as well.
		if (collisionInfo.gameObject == myTarget) {
			Stats.score += 50 * Mathf.Abs(charge);
			
			// Score bonus
			if (charge < 0 && charge == chargeMinimum) {
				if (charge == -4) {
					Stats.extraPower = Mathf.Clamp(Stats.extraPower + 10, 0, 150);
				} else if (charge == -6) {
					Stats.extraPower = Mathf.Clamp(Stats.extraPower + 20, 0, 150);
				} else if (charge == -8) {
					Stats.extraPower = Mathf.Clamp(Stats.extraPower + 30, 0, 150);
				}
			} else if (charge > 0 && charge == chargeMaximum) {
				if (charge == 4) {
					Stats.extraPower = Mathf.Clamp(Stats.extraPower + 10, 0, 150);
				} else if (charge == 6) {
					Stats.extraPower = Mathf.Clamp(Stats.extraPower + 20, 0, 150);
				} else if (charge == 8) {
					Stats.extraPower = Mathf.Clamp(Stats.extraPower + 30, 0, 150);
				}
			}
			
			Instantiate(destroyFX, myTransform.position, myTransform.rotation);
			Stats.atomCount--;
			Stats.atomsMerged++;
			Destroy(gameObject);
		}
	}

	/* ========================================================================================================== */
	void OnCollisionStay(Collision collisionInfo) {
		// Same scoring as OnCollisionEnter. It catches atoms that were already touching when they
		// became paired, since their Enter event fired before the link existed.
		if (collisionInfo.gameObject == myTarget) {
			Stats.score += 50 * Mathf.Abs(charge);
			
			// Score bonus
			if (charge < 0 && charge == chargeMinimum) {
				if (charge == -4) {
					Stats.extraPower = Mathf.Clamp(Stats.extraPower + 10, 0, 150);
				} else if (charge == -6) {
					Stats.extraPower = Mathf.Clamp(Stats.extraPower + 20, 0, 150);
				} else if (charge == -8) {
					Stats.extraPower = Mathf.Clamp(Stats.extraPower + 30, 0, 150);
				}
			} else if (charge > 0 && charge == chargeMaximum) {
				if (charge == 4) {
					Stats.extraPower = Mathf.Clamp(Stats.extraPower + 10, 0, 150);
				} else if (charge == 6) {
					Stats.extraPower = Mathf.Clamp(Stats.extraPower + 20, 0, 150);
				} else if (charge == 8) {
					Stats.extraPower = Mathf.Clamp(Stats.extraPower + 30, 0, 150);
				}
			}
			
			Instantiate(destroyFX, myTransform.position, myTransform.rotation);
			Stats.atomCount--;
			Stats.atomsMerged++;
			Destroy(gameObject);
		}
	}
	
	/* ========================================================================================================== */
	GameObject FindTarget() {
		// Every object tagged atom is expected to carry an Atom component.
		GameObject[] atoms = GameObject.FindGameObjectsWithTag("atom");
		GameObject closest = null;
		// This is a squared distance, so only atoms within about 31.6 units (the square root of
		// 1000) qualify. Zero-charge atoms can match each other, since 0 equals -0.
		float distance = 1000f;
		
		Vector3 myPos = myTransform.position;
		foreach (GameObject go in atoms) {
			Atom goAtom = go.GetComponent<Atom>();
			
			if (go != gameObject && charge == (goAtom.charge * -1) && goAtom.canMerge) { // compare
				Vector3 diff = go.transform.position - myPos;
				float currDistance = diff.sqrMagnitude;
				if (currDistance < distance) {
					closest = go;
					distance = currDistance;
				}
			}
		}
		return closest;
	}

	/* ========================================================================================================== */
	void SetTargets() {
		// Releases the old partner: stops its transfer, unlinks it, makes it mergeable again and
		// restores its bounciness to 1.
		if (myTarget) {
			Atom targetAtom = myTarget.GetComponent<Atom>();
			targetAtom.StopReduction();
			targetAtom.myTarget = null;
			targetAtom.canMerge = true;
			// Reading collider.material gives each collider its own material copy, so these
			// bounciness changes touch only the atoms involved.
			myTarget.collider.material.bounciness = 1f;
		}
		// find new target
		myTarget = FindTarget();
		if (myTarget) {
			Atom targetAtom = myTarget.GetComponent<Atom>();
			targetAtom.myTarget = gameObject;
			canMerge = false;
			targetAtom.canMerge = false;
			// Both paired atoms drop to half bounciness until the pairing is released.
			myCollider.material.bounciness = .5f;
			myTarget.collider.material.bounciness = .5f;
			// Only this side starts LooseCharge; no coroutine is started on the partner here.
			ReduceCharge();
		} else {
			StopReduction();
		}
	}

	/* ========================================================================================================== */
	void UpdateWayToTarget() {
		Vector3 vToTargetGlobal = myTarget.transform.position - myTransform.position;
		Vector3 vToTargetLocal = myTransform.InverseTransformDirection(vToTargetGlobal);
		vToTargetLocal.z = 0; // local z essential to 2D movement
		// If the target lies straight along local z, the flattened vector normalizes to zero and
		// no pull is applied.
		vToTargetLocal = Vector3.Normalize(vToTargetLocal);
		vToTarget = myTransform.TransformDirection(vToTargetLocal);
	}
	
	/* ========================================================================================================== */
	void ReduceCharge() {
		// The coroutine is started by name because StopCoroutine with a string stops only
		// coroutines that were started by that string.
		StopCoroutine("LooseCharge");
		timer = timerBackup;
		StartCoroutine("LooseCharge");
	}

	public void StopReduction() {
		StopCoroutine("LooseCharge");
		timer = timerBackup;
	}
	
	/// <summary>
	/// Each step moves one unit of charge so that both magnitudes shrink. Example: 3 and -3 become
	/// 2 and -2, then 1 and -1, staying opposite, so the link holds. The loop ends when either atom
	/// reaches its range bound.
	/// </summary>
	IEnumerator LooseCharge() {
		Atom atom = myTarget.GetComponent<Atom>();

		if (charge > 0) {
			while (charge > chargeMinimum && atom.charge < atom.chargeMaximum) {
				yield return new WaitForSeconds(timer);
				
				charge--;
				particles.ParticleRenderRefresh(chargeMinimum, charge);
				particleFx.Emit();
				atom.charge++;
				atom.particles.ParticleRenderRefresh(atom.chargeMinimum, atom.charge);
				atom.particleFx.Emit();
				// Each wait is 80% of the last: a starting timer of 1 gives waits of 1, 0.8 and
				// 0.64 seconds.
				timer = timer * .8f;

				// Once the charges are no longer exact opposites, both atoms are unlinked and can
				// be found by searches again.
				if (charge != atom.charge * -1) {
					myTarget = null;
					atom.myTarget = null;
					canMerge = true;
					atom.canMerge = true;
				}
			}
		} else {
			while (charge < chargeMaximum && atom.charge > atom.chargeMinimum) {
				yield return new WaitForSeconds(timer);
				
				charge++;
				particles.ParticleRenderRefresh(chargeMinimum, charge);
				particleFx.Emit();
				atom.charge--;
				atom.particles.ParticleRenderRefresh(atom.chargeMinimum, atom.charge);
				atom.particleFx.Emit();
				timer = timer * .8f;

				if (charge != atom.charge * -1) {
					myTarget = null;
					atom.myTarget = null;
					canMerge = true;
					atom.canMerge = true;
				}
			}
		}
	}
}
