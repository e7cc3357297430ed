/*
 * One ragdoll limb. Awake caches its rigidbody, collider and three child renderers and stiffens
 * any hinge spring, and StickMan.SetStickManMode then sets its name, owner, colour and hit roles
 * through EditPart. On contact with another stick man's part it decides whether each side hits, is
 * hit or blocks, then calls StickMan.Hit, pushes both bodies apart and briefly slows global time.
 * The struck part flashes, and Update fades it back to its base colour.
 */
using UnityEngine;
using System.Collections;

public class StickManPart : MonoBehaviour {

	public Rigidbody rigidbody;
	public Collider collider;
	public string partName = "Part";
	public Color HitColor = Color.red;
	public Color BaseColor = Color.white;
	public bool canHit = true;
	public bool canGetHit = true;
	
	GameObject startCircle;
	GameObject endCircle;
	GameObject body;

	public StickMan stickman;
	/// <summary>
	/// Time of the last applied push; PushBack ignores a push that comes within its time argument
	/// of this.
	/// </summary>
	private float timestartaddforce;
	private const float DELTA_LERP = 1f;
	private float tLerping;

	// Use this for initialization
	void Awake () {
		timestartaddforce = Time.time;
		rigidbody = GetComponent<Rigidbody>();
		collider = GetComponent<Collider>();
		// Children 0, 1 and 2 must carry renderers, since setColor recolours all three together.
		startCircle = transform.GetChild(0).gameObject;
		body = transform.GetChild(1).gameObject;
		endCircle = transform.GetChild(2).gameObject;
		HingeJoint joint = GetComponent<HingeJoint>();
		if (joint != null) {
			joint.spring = new JointSpring () { damper = 20f, spring = 11111, targetPosition = 0f };
		}
	}

	/// <summary>
	/// setHitPart sets tLerping to 0.25 and it falls by 0.005 per frame, so tLerping / 0.25 runs
	/// from 1 to 0 and the flash fades from HitColor to BaseColor over 50 frames.
	/// </summary>
	void Update () {
		if (tLerping > 0f) {
			tLerping -= 0.005f;
			Color32 color = Color.Lerp(BaseColor, HitColor, tLerping / 0.25f);
			setColor(color);
		}
	}
	
	public void EditPart (string name, StickMan stickman, Color color, bool canHit, bool canGetHit) {
		partName = name;
		this.stickman = stickman;
		this.canHit = canHit;
		this.canGetHit = canGetHit;
		this.BaseColor = color;
		setColor(color);
	}

	public void setColor(Color32 color) {
		startCircle.GetComponent<Renderer>().material.color = color;
		body.GetComponent<Renderer>().material.color = color;
		endCircle.GetComponent<Renderer>().material.color = color;
	}

	/// <summary>
	/// Runs only between different, living stick men where at least one is a player, and only on
	/// the faster moving part; when the speeds are equal, both parts run it.
	/// </summary>
	void OnCollisionEnter (Collision other) {
		bool isTextShown = false;
		if (other.gameObject.tag != "StickMan")
			return;
		StickManPart part = other.gameObject.GetComponent<StickManPart> ();

		if (stickman == part.stickman)
			return;
		if (stickman.currentHealth <= 0 || part.stickman.currentHealth <= 0)
			return;
		if ((!stickman.isPlayer) && (!part.stickman.isPlayer))
			return;
		if (rigidbody.velocity.sqrMagnitude < part.rigidbody.velocity.sqrMagnitude)
			return;
		if (rigidbody.velocity.sqrMagnitude == 0)
			return;

		Vector3 hitPoint = other.contacts [0].point;
		// If either side can hit, both parts are pushed apart along the line between the two
		// heads.
		if (canHit || part.canHit) {
			StartPush ((stickman.head.transform.position - part.stickman.head.transform.position).normalized, hitPoint, 0.25f);		
			part.StartPush ((part.stickman.head.transform.position - stickman.head.transform.position).normalized, hitPoint, 0.25f);		
		}

		// Damage is 10 plus any booster bonus from the attacking stick man.
		if (canHit && part.canGetHit) {
			part.stickman.Hit (10 + stickman.useBuffHit(), part);
			stickman.afftergethit();
			GameplayControl.instance.CreateParticle (GameplayControl.instance.bloodP, hitPoint, 3f);
			GameplayControl.instance.PlayPunchSound ();
			if (!isTextShown) {
				string hitText = HitString (partName, part.partName);
				Vector3 offsetPos = new Vector3 (Random.Range(-10, 10), Random.Range(5, 10), 0);
				GameplayControl.instance.CreateText (hitText, Color.red, hitPoint + offsetPos, 0, 0, -1, 0f, 0f);
				isTextShown = true;
			}
		}
		if (canGetHit && part.canHit) {
			stickman.Hit (10 + part.stickman.useBuffHit(), this);
			// In both damage branches, afftergethit is called on this part's own stick man.
			stickman.afftergethit();
			GameplayControl.instance.CreateParticle (GameplayControl.instance.bloodP, hitPoint, 3f);
			GameplayControl.instance.PlayPunchSound ();
			if (!isTextShown) {
				string hitText = HitString (part.partName, partName);
				Vector3 offsetPos = new Vector3 (Random.Range(-10, 10), Random.Range(5, 10), 0);
				GameplayControl.instance.CreateText (hitText, Color.red, hitPoint + offsetPos, 0, 0, -1, 0f, 0f);
				isTextShown = true;
			}
		}
		// Time slows only when at least one side took damage.
		if ((canGetHit && part.canHit) || (canHit && part.canGetHit)) {
			SlowTime ();
		}
		// Two parts that can only hit count as a block: no damage, and only this part's stick man
		// is paused.
		if(canHit && !canGetHit && part.canHit && !part.canGetHit) {
			stickman.afftergethit();
			GameplayControl.instance.PlayBlockSound ();
			GameplayControl.instance.CreateParticle (GameplayControl.instance.smokeP, hitPoint, 0.5f);
		}
	}

	/// <summary>
	/// Stops any running push coroutine on this part before starting the new one.
	/// </summary>
	internal void StartPush (Vector3 direction, Vector3 point, float time) {
		StopAllCoroutines ();
		StartCoroutine (PushBack(direction, point, time));
	}

	/// <summary>
	/// Only if more than time seconds have passed since the last push, it zeroes all limb
	/// velocities and adds a 50000-scaled force to the owner's head and to this part at the contact
	/// point; otherwise it does nothing.
	/// </summary>
	IEnumerator PushBack(Vector3 direction, Vector3 point, float time) {
		if(Time.time - timestartaddforce > time)
		{
			timestartaddforce = Time.time;
			stickman.ZeroVelocity ();
			stickman.head.rigidbody.AddForce(direction * 50000f);
			rigidbody.AddForceAtPosition (direction * 50000f, point);
			yield return new WaitForFixedUpdate ();
		}
	}

	/// <summary>
	/// Sets the global time scale to 0.25 and restores it to 1 after 1/8 scaled second, which
	/// Invoke turns into half a real second. A new call cancels the pending restore, so repeated
	/// hits extend the slowdown.
	/// </summary>
	public void SlowTime () {
		Time.timeScale = 1f/4;
		CancelInvoke ("NormalTime");
		Invoke ("NormalTime", 1f/8);
	}

	void NormalTime () {
		Time.timeScale = 1;
	}

	public void setHitPart() {
		setColor(HitColor);
		tLerping = 0.25f;
	}

	/// <summary>
	/// An arm hitting a head gives "Head Punch", a head hitting a head gives "Head Bounce", and a
	/// name matching none of the words leaves that half empty.
	/// </summary>
	string HitString (string hit, string getHit) {
		string hitPart = string.Empty;
		if (hit.Contains ("Head"))
			hitPart = "Butt";
		else if (hit.Contains("Arm"))
			hitPart = "Punch";
		else if (hit.Contains("Leg"))
			hitPart = "Kick";
		
		string getHitPart = string.Empty;
		if (getHit.Contains("Head"))
			getHitPart = "Head";
		else if (getHit.Contains("Arm"))
			getHitPart = "Arm";
		else if (getHit.Contains("Leg"))
			getHitPart = "Leg";
		else if (getHit.Contains("Spine"))
			getHitPart = "Body";

		if (hit.Contains ("Head") && getHit.Contains ("Head")) {
			getHitPart = "Head";
			hitPart = "Bounce";
		}

		return getHitPart + " " + hitPart;
	}

	/// <summary>
	/// Moves the part to local z = -0.1 and keeps x and y.
	/// </summary>
	public void Blink () {
		transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, -0.1f);
	}
}
