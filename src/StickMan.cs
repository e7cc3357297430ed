/*
 * Drives one ragdoll fighter built from twelve StickManPart limbs. SetStickManMode sets colours,
 * hit roles, costume and health from a StickManDesc. OnMove pushes the head rigidbody. Hit lowers
 * health and tints the life meshes toward red, and at zero health it calls DoDie, which destroys
 * each limb's joint so the body falls apart. afftergethit and FixedUpdate share isgethit and
 * timegethit to block movement for one second after a hit. StickManDesc holds spawn data and turns
 * hex strings into colours.
 */
using UnityEngine;
using UnityEngine.UI;

public class StickMan : MonoBehaviour {

	public StickManPart head;
	public StickManPart spine1;
	public StickManPart spine2;
	public StickManPart spine3;
	public StickManPart upArmL;
	public StickManPart upArmR;
	public StickManPart downArmL;
	public StickManPart downArmR;
	public StickManPart upLegL;
	public StickManPart upLegR;
	public StickManPart downLegL;
	public StickManPart downLegR;
	/// <summary>
	/// setLifeMeshColor recolours these to show health, so every element needs a Renderer
	/// component.
	/// </summary>
	public GameObject[] lifeMesh;
	/// <summary>
	/// Held weapons, where null means the hand is free; setWeaponToLeft and setWeaponToRight refuse
	/// to replace a non-null one.
	/// </summary>
	public BaseWeapon leftWpn;
	public BaseWeapon rightWpn;
	public string StickName = string.Empty;
	public float maxHealth = 100f;

	public bool isPlayer = true;
	public bool isAlive = true;
	/// <summary>
	/// Full-health colour of the life meshes, taken from the description's hand colour; Hit lerps
	/// from red toward it.
	/// </summary>
	Color handColor = Color.white;

	GameObject Costume;
	FPSComponent fps;

	public float currentHealth;
	public int buffHit = 0;
	public bool isgethit = false;
	public bool isBoosted = false;

	/// <summary>
	/// Time.time of the last afftergethit call, or -1 until the first one.
	/// </summary>
	private float timegethit;

	// Use this for initialization
	void Awake () {
		timegethit = -1f;
		// OnMove scales the player's force by this component's FramesPerSec, so one must exist in
		// the scene for a player to move.
		fps = FindObjectOfType<FPSComponent>();
		// The head's child at index 3 holds the costume variants, so the head needs at least four
		// children or GetChild throws here.
		Costume = head.transform.GetChild(3).gameObject;
	}

    /// <summary>
    /// Turns off physics contact between the listed pairs of this body's own colliders, such as
    /// arms against head and adjacent spine segments, so these pairs never generate contacts with
    /// each other.
    /// </summary>
    void Start () {
		Physics.IgnoreCollision (upArmL.collider, head.collider);
        Physics.IgnoreCollision(upArmR.collider, head.collider);
	    Physics.IgnoreCollision(upArmL.collider, spine2.collider);
        Physics.IgnoreCollision(upArmR.collider, spine2.collider);
		Physics.IgnoreCollision (downArmL.collider, head.collider);
        Physics.IgnoreCollision(downArmR.collider, head.collider);
		Physics.IgnoreCollision (upLegL.collider, upLegR.collider);
		
		Physics.IgnoreCollision (upArmL.collider, upArmR.collider);
		Physics.IgnoreCollision (downArmL.collider, upLegL.collider);
        Physics.IgnoreCollision(downArmR.collider, upLegR.collider);

		Physics.IgnoreCollision (spine3.collider, spine2.collider);
		Physics.IgnoreCollision (spine2.collider, spine1.collider);
	}

	/// <summary>
	/// Clears linear velocity on all twelve limbs; StickManPart.PushBack calls it before adding its
	/// push force, so the push starts from rest.
	/// </summary>
	public void ZeroVelocity () {
		head.rigidbody.velocity = Vector3.zero;
		spine1.rigidbody.velocity = Vector3.zero;
		spine2.rigidbody.velocity = Vector3.zero;
		spine3.rigidbody.velocity = Vector3.zero;
		upArmL.rigidbody.velocity = Vector3.zero;
		upArmR.rigidbody.velocity = Vector3.zero;
		upLegL.rigidbody.velocity = Vector3.zero;
		upLegR.rigidbody.velocity = Vector3.zero;
		downArmL.rigidbody.velocity = Vector3.zero;
		downArmR.rigidbody.velocity = Vector3.zero;
		downLegL.rigidbody.velocity = Vector3.zero;
		downLegR.rigidbody.velocity = Vector3.zero;
	}

	/// <summary>
	/// In Boxing no part can deal hits, and only the head, spine1, spine2 and upper arms can take
	/// them. In every other mode the head and the four lower limbs deal hits, and the spines, upper
	/// arms, upper legs and (unless costume is 3 or 5) the head take them.
	/// </summary>
	public void SetStickManMode (StickManDesc stickInfo, GameModes.Mode mode) {
		handColor = stickInfo.colorHand;
		switch (mode) {
		case GameModes.Mode.Boxing:
			// Shared colour for spine3 and both upper legs in boxing, the parts that neither hit
			// nor take hits there.
			Color32 transparent = new Color32(53,53,53,255);
			head.EditPart("Head", this, stickInfo.colorHead, false, true);
			spine1.EditPart("Spine1", this, stickInfo.colorBody, false, true);
			spine2.EditPart("Spine2", this, stickInfo.colorBody, false, true);
			spine3.EditPart("Spine3", this, transparent, false, false);
			upArmL.EditPart("UpArmL", this, stickInfo.colorHand, false, true);
			upArmR.EditPart("UpArmR", this, stickInfo.colorHand, false, true);
			upLegL.EditPart("UpLegL", this, transparent, false, false);
			upLegR.EditPart("UpLegR", this, transparent, false, false);
			downArmL.EditPart("DownArmL", this, stickInfo.colorHand, false, false);
			downArmR.EditPart("DownArmR", this, stickInfo.colorHand, false, false);
			downLegL.EditPart("DownLegL", this, stickInfo.colorLeg, false, false);
			downLegR.EditPart("DownLegR", this, stickInfo.colorLeg, false, false);
			break;

			default:
			Debug.Log(stickInfo.costume);
			// Costumes 3 and 5 let the head hit but not be hit.
			if(stickInfo.costume == 3 || stickInfo.costume == 5)
				head.EditPart("Head", this, stickInfo.colorHead, true, false);
			else
				head.EditPart("Head", this, stickInfo.colorHead, true, true);

			spine1.EditPart("Spine1", this, stickInfo.colorBody, false, true);
			spine2.EditPart("Spine2", this, stickInfo.colorBody, false, true);
			spine3.EditPart("Spine3", this, stickInfo.colorBody, false, true);
			upArmL.EditPart("UpArmL", this, stickInfo.colorHand, false, true);
			upArmR.EditPart("UpArmR", this, stickInfo.colorHand, false, true);
			upLegL.EditPart("UpLegL", this, stickInfo.colorLeg, false, true);
			upLegR.EditPart("UpLegR", this, stickInfo.colorLeg, false, true);
			downArmL.EditPart("DownArmL", this, stickInfo.colorHand, true, false);
			downArmR.EditPart("DownArmR", this, stickInfo.colorHand, true, false);
			downLegL.EditPart("DownLegL", this, stickInfo.colorLeg, true, false);
			downLegR.EditPart("DownLegR", this, stickInfo.colorLeg, true, false);
			break;
		}
		isPlayer = stickInfo.isPlayer;
		StickName = stickInfo.name;
		setCostume(stickInfo.costume);

		// Each call resets health to the description's maximum and returns the life meshes to the
		// hand colour.
		maxHealth = stickInfo.maxHealth;
		currentHealth = maxHealth;
		setLifeMeshColor (handColor);
	}

	/// <summary>
	/// Activates only the child at index and deactivates the rest; an index outside 0 to
	/// childCount-1, such as -1, leaves every child as it was.
	/// </summary>
	void setCostume(int index) {
		if (index >= Costume.transform.childCount || index < 0)
			return;

		for (int i = 0; i < Costume.transform.childCount; i++) {
			if (i == index)
				Costume.transform.GetChild (i).gameObject.SetActive (true);
			else
				Costume.transform.GetChild (i).gameObject.SetActive (false);
		}
	}
	
	/// <summary>
	/// Each axis is reduced to its sign, so (0.3, -2) becomes (1, -1). That is scaled by 0.95 for a
	/// non-player or by FramesPerSec for the player, then by 4350, and pushed onto the head: at 60
	/// fps a player gets (261000, -261000), a non-player (4132.5, -4132.5). No force is added while
	/// dead or during the window after afftergethit.
	/// </summary>
	public void OnMove (Vector2 direction) {
		if (!isAlive)
			return;
		if (isgethit)
			return;
		var forceVector = new Vector2();

		if (direction.x > 0f)
			forceVector.x = 1;
		else if (direction.x < 0f)
			forceVector.x = -1;

		if (direction.y > 0f)
			forceVector.y = 1;
		else if (direction.y < 0f)
			forceVector.y = -1;
		
		if (!isPlayer)
			forceVector *= 0.95f;
		else
			forceVector *= fps.FramesPerSec;

		head.rigidbody.AddForce(forceVector * 4350);
	}

	/// <summary>
	/// Damage is subtracted first, so a hit that brings health to zero or below goes to DoDie.
	/// Otherwise the colour follows the remaining fraction: 25 of 100 health gives t = 0.25, a
	/// quarter of the way from red to the hand colour. A hit on the part named Head also drops
	/// releasable weapons.
	/// </summary>
	public void Hit(float damage, StickManPart partGetHit) {
		currentHealth -= damage;
		if (partGetHit.partName.Equals("Head"))
			ReleaseWeapons();
		partGetHit.setHitPart();

		if (currentHealth > 0) {
			float t = currentHealth / maxHealth;
			Color32 colorStick = Color.Lerp(Color.red, handColor, t);
			setLifeMeshColor(colorStick);
		} else {
			DoDie();
		}
	}

	/// <summary>
	/// Removes the Joint from every limb that has one so the pieces separate. It also plays the
	/// death sound and drops releasable weapons, and a non-player body is destroyed four seconds
	/// later.
	/// </summary>
	public void DoDie () {
		currentHealth = 0;
		GameplayControl.instance.PlayDeathSound ();
		ReleaseWeapons();
		
		Joint jointSpine3 = spine3.GetComponent<Joint>();
		if (jointSpine3 != null)
		{
			Destroy(jointSpine3);
		}
		Joint jointSpine2 = spine2.GetComponent<Joint>();
		if (jointSpine2 != null)
		{
			Destroy(jointSpine2);
		}
		Joint jointSpine1 = spine1.GetComponent<Joint>();
		if (jointSpine1 != null)
		{
			Destroy(jointSpine1);
		}
		Joint jointHead = head.GetComponent<Joint>();
		if (jointHead != null)
		{
			Destroy(jointHead);
		}
		Joint jointUpArmL = upArmL.GetComponent<Joint>();
		if (jointUpArmL != null)
		{
			Destroy(jointUpArmL);
		}
		Joint jointUpArmR = upArmR.GetComponent<Joint>();
		if (jointUpArmR != null)
		{
			Destroy(jointUpArmR);
		}
		Joint jointDownArmL = downArmL.GetComponent<Joint>();
		if (jointDownArmL != null)
		{
			Destroy(jointDownArmL);
		}
		Joint jointDownArmR = downArmR.GetComponent<Joint>();
		if (jointDownArmR != null)
		{
			Destroy(jointDownArmR);
		}
		Joint jointUpLegL = upLegL.GetComponent<Joint>();
		if (jointUpLegL != null)
		{
			Destroy(jointUpLegL);
		}
		Joint jointUpLegR = upLegR.GetComponent<Joint>();
		if (jointUpLegR != null)
		{
			Destroy(jointUpLegR);
		}
		Joint jointDownLegL = downLegL.GetComponent<Joint>();
		if (jointDownLegL != null)
		{
			Destroy(jointDownLegL);
		}
		Joint jointDownLegR = downLegR.GetComponent<Joint>();
		if (jointDownLegR != null)
		{
			Destroy(jointDownLegR);
		}
		// isAlive is cleared before CheckEndGame, so that call already sees this stick man as
		// dead.
		isAlive = false;

		GameplayControl.instance.CheckEndGame(this);

		if (!isPlayer)
			Destroy (gameObject, 4);
	}

	/// <summary>
	/// Opens the window in which OnMove ignores input; FixedUpdate closes it.
	/// </summary>
	public void afftergethit() {
		isgethit = true;
		timegethit = Time.time;
	}

	/// <summary>
	/// Clears isgethit once one second of Time.time has passed since afftergethit; Time.time is
	/// scaled, so SlowTime stretches the real wait.
	/// </summary>
	void FixedUpdate() {
		if(isgethit){
			if(Time.time - timegethit >= 1f){
				isgethit = false;
			}
		}
	}

	void setLifeMeshColor (Color32 color) {
		for (int i = 0; i < lifeMesh.Length; i++)
			lifeMesh[i].GetComponent<Renderer>().material.color = color;
	}

	/// <summary>
	/// Fills only an empty hand and hands downArmL to the weapon's SetToStickMan; a weapon offered
	/// to an occupied hand is ignored.
	/// </summary>
	public void setWeaponToLeft(BaseWeapon weapon) {
		if (leftWpn != null)
			return;

		leftWpn = weapon;
		weapon.SetToStickMan(this, downArmL);
	}

	public void setWeaponToRight(BaseWeapon weapon) {
		if (rightWpn != null)
			return;
		
		rightWpn = weapon;
		weapon.SetToStickMan(this, downArmR);
	}

	/// <summary>
	/// A weapon whose canRelease is false stays in hand, even on death.
	/// </summary>
	void ReleaseWeapons() {
		if (leftWpn != null && leftWpn.canRelease) {
			leftWpn.Release ();
			leftWpn = null;
		}
		if (rightWpn != null && rightWpn.canRelease) {
			rightWpn.Release ();
			rightWpn = null;
		}
	}

	/// <summary>
	/// Id 0 restores full health, 1 grants two boosted hits spent through useBuffHit, and 2 asks
	/// the controller to kill one enemy; any other id only sets isBoosted.
	/// </summary>
	public void UseBooster(int id, GameplayControl control) {
		isBoosted = true;
		switch(id) {
		case 0:
			Heal (maxHealth);
			break;
		case 1:
			buffHit = 2;
			break;
		case 2:
			control.KillOneEnemy ();
			break;
		}
	}

	/// <summary>
	/// Has no effect once currentHealth is zero or below, so a dead stick man cannot be revived;
	/// otherwise health returns to maxHealth and the life meshes to the hand colour.
	/// </summary>
	void Heal (float heal) {
		if (currentHealth > 0) {
			currentHealth = maxHealth;
			setLifeMeshColor (handColor);
		}
	}

	/// <summary>
	/// Returns 10 extra damage while charges remain and spends one; StickManPart adds it to the
	/// base 10, so each of the two booster hits deals 20.
	/// </summary>
	public float useBuffHit() {
		if (buffHit > 0) {
			buffHit--;
			return 10;
		}
		return 0;
	}
}

/// <summary>
/// Spawn description for one stick man; the constructor takes isPlayer from the id and picks the
/// colours.
/// </summary>
public class StickManDesc {
	public bool isPlayer;
	public string name;
	public Color colorHead;
	public Color colorBody;
	public Color colorHand;
	public Color colorLeg;
	public float size;
	public int costume;
	public int maxHealth;
	public int difficult;
	public int money;
	public int emit;
	public Vector2 spawnPosition;
	public BaseWeapon.WeaponType leftHand;
	public BaseWeapon.WeaponType rightHand;

	public StickManDesc (
		int id,
		string name,
		float size,
		int costume,
		int maxHealth,
		int diff,
		int money,
		Vector2 spawnPosition,
		int leftHand,
		int rightHand,
		int emit,
		string colorCam,
		bool isLoadCam)	
	{
		// Only id 0 is the player.
		isPlayer = id == 0 ? true : false;
		this.name = name;
		this.size = size;
		this.costume = costume;
		this.maxHealth = maxHealth;
		this.difficult = diff;
		this.money = money;
		this.spawnPosition = spawnPosition;
		this.leftHand = (BaseWeapon.WeaponType)leftHand;
		this.rightHand = (BaseWeapon.WeaponType)rightHand;
		this.emit = emit;
		// A player with isLoadCam set and a costume other than 1 uses colorCam for all four
		// colours; everyone else gets the costume's preset colours.
		if (isLoadCam && isPlayer && this.costume != 1)
			setColor (colorCam, colorCam, colorCam, colorCam);
		else
			setColor ();
	}

	/// <summary>
	/// Costumes -1 through 5 each map to four preset hex colours; any other costume leaves all four
	/// colours unassigned.
	/// </summary>
	void setColor () {
		switch(costume) {
		case -1:
			setColor ("969696","969696","969696","969696");
			break;
		case 0:
			setColor ("45454b","45454b","45454b","45454b");
			break;
		case 1:
			setColor ("fde7cb","324b78","969696","404040");
			break;
		case 2:
			setColor ("fde7cb","45454b","45454b","45454b");
			break;
		case 3:
			setColor ("afaf96","afaf96","afaf96","afaf96");
			break;
		case 4:
			setColor ("4b4b4b","4b4b4b","4b4b4b","4b4b4b");
			break;
		case 5:
			setColor ("afaf96","afaf96","afaf96","afaf96");
			break;
		}
	}

	public void setColor (string head, string body, string hand, string leg) {
		colorHead = HexToColor (head);
		colorBody = HexToColor (body);
		colorHand = HexToColor (hand);
		colorLeg = HexToColor (leg);
	}

	/// <summary>
	/// Turns a colour into two uppercase hex digits per channel, red, green and blue, dropping
	/// alpha.
	/// </summary>
	string ColorToHex(Color32 color)
	{
		string hex = color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
		return hex;
	}

	/// <summary>
	/// Reads the first six characters as red, green and blue hex pairs, with alpha fixed at 255;
	/// for example "ff0000" gives r=255, g=0, b=0. A string shorter than six characters or with
	/// non-hex digits throws.
	/// </summary>
	Color HexToColor(string hex)
	{
		byte r = byte.Parse(hex.Substring(0,2), System.Globalization.NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2,2), System.Globalization.NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4,2), System.Globalization.NumberStyles.HexNumber);
		return new Color32(r,g,b, 255);
	}
}
