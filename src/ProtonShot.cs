/*
 * Charges and fires a proton on Fire1. While Stats.score is at least shotLimit, Update starts Load
 * once, and Load eases the beam in and sets loaded. A permitted press spawns the projectile,
 * debits shotLimit, counts it in protonsFired, fades the effects out and resets the flags so
 * charging can start again.
 */
using UnityEngine;
using System.Collections;

public class ProtonShot : MonoBehaviour {

	public Rigidbody proton;
	public float shotForce;
	public float loadingTime;
	public float shotLimit;

	Transform myTransform;
	Transform shotPosition;
	ParticleRenderer energyBeam;
	ParticleEmitter beamFX;
	Light beamLight;
	bool loaded;
	bool loading;
	float intensity;
	float emission;
	
	void Awake () {
		
		// Set Transforms
		myTransform = transform;
		shotPosition = myTransform.Find("ShotPosition");
		
		// Find Beam, Light and FX
		energyBeam = myTransform.Find("BeamStart").GetComponent<ParticleRenderer>();
		beamLight = myTransform.Find("BeamLight").GetComponent<Light>();
		beamFX = myTransform.Find("BeamExtra").GetComponent<ParticleEmitter>();
		
		// Commence All Off
		loaded = false;
		loading = false;
		energyBeam.enabled = false;
		beamLight.intensity = 0;
		beamFX.maxEmission = 0;
		
		// Set Intensity and Emission
		intensity = 0.6f;
		// These are the peak values IncreaseValue reaches when the tween output is 1.
		emission = 20f;
	}
	
	
	void Update () {
		// Actions For Load
		if (Stats.score >= shotLimit) {
			if (!loading) {
				StartCoroutine(Load());
				// Setting loading here stops later frames from starting another Load while this
				// one runs.
				loading = true;
			}
		}
		
		// Actions For Fire
		if (Input.GetButtonDown("Fire1") && Aim.canAim) {
			if (Aim.primaryActive) {
				if (loaded) {
					Rigidbody bulletInstance;
					bulletInstance = Instantiate(proton, shotPosition.position, shotPosition.rotation) as Rigidbody;
					bulletInstance.name = "proton";
					// The force mode changes velocity directly, so the projectile's mass does not
					// affect its launch speed.
					bulletInstance.rigidbody.AddForce(shotPosition.TransformDirection(0, 0, shotForce),ForceMode.VelocityChange);
					Stats.score -= shotLimit;
					Stats.protonsFired ++;
					iTween.ValueTo (this.gameObject, iTween.Hash
				               ("from", 1.0f, "to", 0.0f, "time", 1f,
				               "easetype", iTween.EaseType.easeOutSine,
				               "onupdate", "DecreaseValue"));
					energyBeam.enabled = false;
					loaded = false;
					loading = false;
				}
			}
		}
	}
	
	/// <summary>
	/// The ease-in starts after loadingTime - 3 seconds and lasts 4. For loadingTime 6 that is 3 s
	/// to 7 s, one second past the point where loaded becomes true.
	/// </summary>
	IEnumerator Load() {
		
		// Ease In Beam and Light
		iTween.ValueTo (this.gameObject, iTween.Hash
			               ("from", 0.0f, "to", 1.0f, "time", 4f,
			               "easetype", iTween.EaseType.easeOutSine,
			               "delay",(loadingTime - 3),
			               "onupdate", "IncreaseValue"));
		
		// Wait for Load Time
		yield return new WaitForSeconds(loadingTime);
		energyBeam.enabled = true;
		
		// Update Status
		loaded = true;
	}
	
	/// <summary>
	/// Each call scales what is already set, so the fade-out falls faster than the tween value.
	/// </summary>
	void DecreaseValue (float i) {
		beamLight.intensity *= i;
		beamFX.maxEmission *= i;
	}
	
	void IncreaseValue (float i) {
		beamLight.intensity = intensity * i;
		beamFX.maxEmission = emission * i;
	}
}
