/*
 * Shows an atom's charge as four line renderers that keep facing the object named Camera. How many
 * lines are enabled, and how many use the second color, encode the charge. SetColor picks a
 * palette from the sign of chargeMinimum, and ParticleRenderRefresh then routes to one of six
 * Refresh methods keyed by chargeMinimum. Up to magnitude 4, one first-color line shows per unit;
 * beyond 4, all four lines show and one more turns to the second color per unit. Hide switches
 * every line off until the next refresh.
 */
using UnityEngine;

public class Particles : MonoBehaviour {
	private GameObject target;
	private Transform myTransform;
	private Transform targetTransform;

	private int chargeMinimum;
	private int charge;
	/// <summary>
	/// color1 marks the first four units of charge; color2 replaces it on units above four.
	/// </summary>
	private Color color1, color2;
	
	private LineRenderer particle1;
	private LineRenderer particle2;
	private LineRenderer particle3;
	private LineRenderer particle4;

	/* ========================================================================================================== */
	void Start () {
		myTransform = transform;
		// Looked up by name once, so a camera object with another name leaves targetTransform
		// unset.
		target = GameObject.Find("Camera");
		targetTransform = target.transform;

		particle1 = myTransform.Find("Particle1").GetComponent<LineRenderer>();
		particle2 = myTransform.Find("Particle2").GetComponent<LineRenderer>();
		particle3 = myTransform.Find("Particle3").GetComponent<LineRenderer>();
		particle4 = myTransform.Find("Particle4").GetComponent<LineRenderer>();
	}
	
	/* ========================================================================================================== */
	void Update () {
		// Uses the camera's up vector so the lines keep the camera's roll as well as facing it.
		myTransform.LookAt(targetTransform, targetTransform.up);
	}
	
	/* ========================================================================================================== */
	public void SetColor(int chargeMinimum) {
		// Negative ranges get yellow and orange; all others get light and dark blue.
		if (chargeMinimum < 0) {
			color1 = new Color(1, 1, 0.4f);
			color2 = new Color(1, 0.6f, 0);
		} else {
			color1 = new Color(0.6f, 0.73f, 1);
			color2 = new Color(0f, 0.19f, 0.67f);
		}
	}
	
	/* ========================================================================================================== */
	public void ParticleRenderRefresh (int chargeMinimum, float charge) {
		// Atom calls this from its own Start, which may run before this component's Start, so the
		// caches are filled on demand here.
		if (myTransform == null) {
			myTransform = transform;
		} if (particle1 == null) {
			particle1 = myTransform.Find("Particle1").GetComponent<LineRenderer>();
		} if (particle2 == null) {
			particle2 = myTransform.Find("Particle2").GetComponent<LineRenderer>();
		} if (particle3 == null) {
			particle3 = myTransform.Find("Particle3").GetComponent<LineRenderer>();
		} if (particle4 == null) {
			particle4 = myTransform.Find("Particle4").GetComponent<LineRenderer>();
		}
		// Only these six range minimums are drawn; any other value leaves the lines unchanged.
		switch (chargeMinimum) {
			case -8: Refresh1(charge); break;
			case -6: Refresh2(charge); break;
			case -4: Refresh3(charge); break;
			case 1: Refresh4(charge); break;
			case 3: Refresh5(charge); break;
			case 5: Refresh6(charge); break;
		}
	}
	
	/* ========================================================================================================== */
	private void Refresh1(float charge) {
		particle1.enabled = true;
		particle2.enabled = true;
		particle3.enabled = true;
		particle4.enabled = true;
		
		if (charge == -5) {
			particle1.material.color = color2;
			particle2.material.color = color1;
			particle3.material.color = color1;
			particle4.material.color = color1;
		} else if (charge == -6) {
			particle1.material.color = color2;
			particle2.material.color = color2;
			particle3.material.color = color1;
			particle4.material.color = color1;
		} else if (charge == -7) {
			particle1.material.color = color2;
			particle2.material.color = color2;
			particle3.material.color = color2;
			particle4.material.color = color1;
		} else if (charge == -8) {
			particle1.material.color = color2;
			particle2.material.color = color2;
			particle3.material.color = color2;
			particle4.material.color = color2;
		}
	}
	
	/* ========================================================================================================== */
	private void Refresh2(float charge) {
		// Range -6 to -3: -3 shows three lines and -4 shows four; -5 and -6 turn one and two lines
		// to the second color.
		if (charge == -3) {
			particle1.enabled = true;
			particle2.enabled = true;
			particle3.enabled = true;
			particle4.enabled = false;
			
			particle1.material.color = color1;
			particle2.material.color = color1;
			particle3.material.color = color1;
			particle4.material.color = color1;
		} else if (charge == -4) {
			particle1.enabled = true;
			particle2.enabled = true;
			particle3.enabled = true;
			particle4.enabled = true;
			
			particle1.material.color = color1;
			particle2.material.color = color1;
			particle3.material.color = color1;
			particle4.material.color = color1;
		} else if (charge == -5) {
			particle1.enabled = true;
			particle2.enabled = true;
			particle3.enabled = true;
			particle4.enabled = true;
			
			particle1.material.color = color2;
			particle2.material.color = color1;
			particle3.material.color = color1;
			particle4.material.color = color1;
		} else if (charge == -6) {
			particle1.enabled = true;
			particle2.enabled = true;
			particle3.enabled = true;
			particle4.enabled = true;
			
			particle1.material.color = color2;
			particle2.material.color = color2;
			particle3.material.color = color1;
			particle4.material.color = color1;
		}
	}
	
	/* ========================================================================================================== */
	private void Refresh3(float charge) {
		// Range -4 to -1, one first-color line per unit. A charge outside the listed values, such
		// as 0, keeps the previous enabled state.
		particle1.material.color = color1;
		particle2.material.color = color1;
		particle3.material.color = color1;
		particle4.material.color = color1;
		
		if (charge == -1) {
			particle1.enabled = true;
			particle2.enabled = false;
			particle3.enabled = false;
			particle4.enabled = false;
		} else if (charge == -2) {
			particle1.enabled = true;
			particle2.enabled = true;
			particle3.enabled = false;
			particle4.enabled = false;
		} else if (charge == -3) {
			particle1.enabled = true;
			particle2.enabled = true;
			particle3.enabled = true;
			particle4.enabled = false;
		} else if (charge == -4) {
			particle1.enabled = true;
			particle2.enabled = true;
			particle3.enabled = true;
			particle4.enabled = true;
		}
	}
	
	/* ========================================================================================================== */
	private void Refresh4(float charge) {
		// Positive counterpart of Refresh3, covering charges 1 to 4.
		particle1.material.color = color1;
		particle2.material.color = color1;
		particle3.material.color = color1;
		particle4.material.color = color1;
		
		if (charge == 1) {
			particle1.enabled = true;
			particle2.enabled = false;
			particle3.enabled = false;
			particle4.enabled = false;
		} else if (charge == 2) {
			particle1.enabled = true;
			particle2.enabled = true;
			particle3.enabled = false;
			particle4.enabled = false;
		} else if (charge == 3) {
			particle1.enabled = true;
			particle2.enabled = true;
			particle3.enabled = true;
			particle4.enabled = false;
		} else if (charge == 4) {
			particle1.enabled = true;
			particle2.enabled = true;
			particle3.enabled = true;
			particle4.enabled = true;
		}
	}
	
	/* ========================================================================================================== */
	private void Refresh5(float charge) {
		// Positive counterpart of Refresh2, covering charges 3 to 6.
		if (charge == 3) {
			particle1.enabled = true;
			particle2.enabled = true;
			particle3.enabled = true;
			particle4.enabled = false;
			
			particle1.material.color = color1;
			particle2.material.color = color1;
			particle3.material.color = color1;
			particle4.material.color = color1;
		} else if (charge == 4) {
			particle1.enabled = true;
			particle2.enabled = true;
			particle3.enabled = true;
			particle4.enabled = true;
			
			particle1.material.color = color1;
			particle2.material.color = color1;
			particle3.material.color = color1;
			particle4.material.color = color1;
		} else if (charge == 5) {
			particle1.enabled = true;
			particle2.enabled = true;
			particle3.enabled = true;
			particle4.enabled = true;
			particle1.material.color = color2;
			
			particle2.material.color = color1;
			particle3.material.color = color1;
			particle4.material.color = color1;
		} else if (charge == 6) {
			particle1.enabled = true;
			particle2.enabled = true;
			particle3.enabled = true;
			particle4.enabled = true;
			
			particle1.material.color = color2;
			particle2.material.color = color2;
			particle3.material.color = color1;
			particle4.material.color = color1;
		}
	}
	
	/* ========================================================================================================== */
	private void Refresh6(float charge) {
		// Positive counterpart of Refresh1, covering charges 5 to 8.
		particle1.enabled = true;
		particle2.enabled = true;
		particle3.enabled = true;
		particle4.enabled = true;
		
		if (charge == 5) {
			particle1.material.color = color2;
			particle2.material.color = color1;
			particle3.material.color = color1;
			particle4.material.color = color1;
		} else if (charge == 6) {
			particle1.material.color = color2;
			particle2.material.color = color2;
			particle3.material.color = color1;
			particle4.material.color = color1;
		} else if (charge == 7) {
			particle1.material.color = color2;
			particle2.material.color = color2;
			particle3.material.color = color2;
			particle4.material.color = color1;
		} else if (charge == 8) {
			particle1.material.color = color2;
			particle2.material.color = color2;
			particle3.material.color = color2;
			particle4.material.color = color2;
		}
	}

	/* ========================================================================================================== */
	public void Hide() {
		// Atom calls this on entering the sleeping trigger; its next ParticleRenderRefresh
		// re-enables the lines the charge needs.
		particle1.enabled = false;
		particle2.enabled = false;
		particle3.enabled = false;
		particle4.enabled = false;
	}
}
