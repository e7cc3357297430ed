/*
 * Drives a weapon that lies loose, is picked up by a StickMan's lower arm, and deals damage while
 * held. SetToStickMan parents it to an arm part with a hinge joint and ignores collisions with its
 * owner. Release reverses that and blocks pickup for 0.25 seconds. OnCollisionEnter handles both
 * pickup and hits, applying pushes, damage, effects and a floating hit label through
 * GameplayControl. Pistols also fire on a timer, and objects carrying ComplexPart forward their
 * collisions here through DamagePartCollision.
 */
using UnityEngine;
using System.Collections;

public class BaseWeapon : MonoBehaviour
{

    public enum WeaponType
    {
        Unarmed = -1,
        Stick = 0,
        Pistol,
        Sword,
        Baton,
        Dagger,
        Boxing,
        Axe,
        Hammer,
        Nunchuck
    }

    private const int WEAPON_DAMAGE = 10;
    /// <summary>
    /// Second word of the floating hit label; Awake replaces it by type, and Unarmed keeps
    /// "Weapon".
    /// </summary>
    private string WeaponDamageName = "Weapon";
    /// <summary>
    /// Fixed at 10 for every type.
    /// </summary>
    private float WeaponDamage = WEAPON_DAMAGE;
    private StickMan stickman;
    private Rigidbody rigidbody;
    public Collider collider;
    public Collider handle;
    private HingeJoint joint;
    public WeaponType type;
    private bool isReleasing;
    private bool isStucking;
    /// <summary>
    /// Time of the last accepted push; PushBack drops pushes that arrive within the given interval
    /// after it.
    /// </summary>
    private float timestartaddforce = 0f;
    private float pistolRechargeRate = 1f;
    public bool canRelease = true;

    /// <summary>
    /// Boxing is the only type set to non-releasable; every other listed type, and Unarmed through
    /// the field initializer, keeps canRelease true.
    /// </summary>
    void Awake()
    {
        timestartaddforce = Time.time;
        switch (type)
        {
            case WeaponType.Pistol:
                WeaponDamageName = "Shot";
                canRelease = true;
                break;
            case WeaponType.Stick:
                WeaponDamageName = "Hit";
                canRelease = true;
                break;
            case WeaponType.Sword:
                WeaponDamageName = "Slash";
                canRelease = true;
                break;
            case WeaponType.Baton:
                WeaponDamageName = "Bash";
                canRelease = true;
                break;
            case WeaponType.Dagger:
                WeaponDamageName = "Stab";
                canRelease = true;
                break;
            case WeaponType.Boxing:
                WeaponDamageName = "Boxing";
                canRelease = false;
                break;
            case WeaponType.Axe:
                WeaponDamageName = "Chop";
                canRelease = true;
                break;
            case WeaponType.Hammer:
                WeaponDamageName = "Pound";
                canRelease = true;
                break;
            case WeaponType.Nunchuck:
                WeaponDamageName = "Knock";
                canRelease = true;
                break;
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    public void SetColor(Color32 color)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // Every direct child must have a Renderer; setting material.color gives each child its
            // own material instance.
            transform.GetChild(i).GetComponent<Renderer>().material.color = color;
        }
    }

    public void SetToStickMan(StickMan stickman, StickManPart part)
    {
        if (stickman == null || stickman.currentHealth <= 0)
        {
            return;
        }
        collider.enabled = false;       // Prevent collision collider when setting
        if (handle != null)
            handle.enabled = false;
        this.stickman = stickman;
        // The weapon sits 2.35 units along the part's negative local y, and the joint below links
        // it to the part's rigidbody with limits of plus or minus 5 degrees.
        transform.parent = part.transform;
        transform.localEulerAngles = Vector3.zero;
        transform.localPosition = new Vector3(0, -2.35f, 0);
        joint = gameObject.AddComponent<HingeJoint>();
        joint.connectedBody = part.rigidbody;
        joint.anchor = Vector3.zero;
        joint.axis = Vector3.forward;
        joint.useLimits = true;
        joint.limits = new JointLimits() { min = -5, max = 5, bounciness = 0.5f, bounceMinVelocity = 0.2f };
        joint.useSpring = true;

        // Copies spring and damper from the part's own HingeJoint, which must exist, so the weapon
        // swings like the limb.
        joint.spring = new JointSpring() { spring = part.GetComponent<HingeJoint>().spring.spring, damper = part.GetComponent<HingeJoint>().spring.damper };
        joint.enablePreprocessing = false;
        rigidbody = GetComponent<Rigidbody>();
        // Keeps the weapon moving in the x-y plane and rotating only about z.
        rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
        collider.enabled = true;
        ExecuteIgnoreCollider(true);
        if (type == WeaponType.Pistol)
        {
            // Fires first after one second, then every second, until Release cancels it.
            InvokeRepeating("StartBullet", pistolRechargeRate, pistolRechargeRate);
        }
        IgnoreWeapon(true);
    }

    /// <summary>
    /// IgnoreWeapon and ExecuteIgnoreCollider still read the owner, so both run before stickman is
    /// cleared.
    /// </summary>
    public void Release()
    {
        // While isReleasing is set, OnCollisionEnter won't pick the weapon up again; Flying clears
        // it 0.25 seconds later.
        isReleasing = true;
        IgnoreWeapon(false);
        if (handle != null)
            handle.enabled = true;
        collider.enabled = true;
        collider.isTrigger = false;
        CancelInvoke("StartBullet");
        Invoke("Flying", 0.25f);        // Prevent collision self
        ExecuteIgnoreCollider(false);
        stickman = null;
        Destroy(joint);
        transform.parent = null;
    }

    private void Flying()
    {
        isReleasing = false;
    }

    /// <summary>
    /// Toggles collision between the weapon and ten of the owner's parts: head, three spine parts,
    /// both upper arms and all four leg parts. If the weapon got stuck, it also becomes a trigger.
    /// </summary>
    private void ExecuteIgnoreCollider(bool state)
    {
        Physics.IgnoreCollision(collider, stickman.head.collider, state);
        Physics.IgnoreCollision(collider, stickman.spine1.collider, state);
        Physics.IgnoreCollision(collider, stickman.spine2.collider, state);
        Physics.IgnoreCollision(collider, stickman.spine3.collider, state);
        Physics.IgnoreCollision(collider, stickman.upArmL.collider, state);
        Physics.IgnoreCollision(collider, stickman.upArmR.collider, state);
        Physics.IgnoreCollision(collider, stickman.upLegL.collider, state);
        Physics.IgnoreCollision(collider, stickman.upLegR.collider, state);
        Physics.IgnoreCollision(collider, stickman.downLegL.collider, state);
        Physics.IgnoreCollision(collider, stickman.downLegR.collider, state);
        if (isStucking)
            collider.isTrigger = true;
    }

    /// <summary>
    /// Acts only when the owner holds weapons in both hands, so those two don't collide with each
    /// other.
    /// </summary>
    private void IgnoreWeapon(bool state)
    {
        if (stickman.leftWpn != null && stickman.rightWpn != null)
            Physics.IgnoreCollision(stickman.leftWpn.collider, stickman.rightWpn.collider, state);
    }

    void OnCollisionEnter(Collision other)
    {
        // Only StickMan-tagged objects matter, and they must carry a StickManPart.
        if (other.gameObject.tag != "StickMan") return;
        StickManPart hit = other.gameObject.GetComponent<StickManPart>();
        // A loose weapon touching a lower arm is handed to that side's owner, unless it was
        // released under 0.25 seconds ago.
        if (stickman == null)
        {
            if (!isReleasing)
            {
                if (hit.partName.Equals("DownArmL"))
                    hit.stickman.setWeaponToLeft(this);
                else if (hit.partName.Equals("DownArmR"))
                    hit.stickman.setWeaponToRight(this);
            }
            return; // Unarmed
        }
        if (stickman == hit.stickman || stickman.currentHealth <= 0 || hit.stickman.currentHealth <= 0 || (!stickman.isPlayer && !hit.stickman.isPlayer))
        {
            return;      // Same enemy / Enemy death / No player hits
        }
        var point = other.contacts[0].point;
        // Both sides get a throttled push away from the first contact point: the holder's head,
        // except for pistols, and the hit part.
        if (type != WeaponType.Pistol)
            StartPush((stickman.head.transform.position - point).normalized, point, 0.25f);
        hit.StartPush((hit.rigidbody.position - point).normalized, point, 0.25f);
        // Parts that can't get hit count as a block, giving sound and smoke but no damage.
        if (hit.canGetHit)
        {
            hit.stickman.Hit(WeaponDamage, hit);
            hit.SlowTime();
            GameplayControl.instance.CreateParticle(GameplayControl.instance.bloodP, point, 3f);
            if (type == WeaponType.Axe || type == WeaponType.Sword || type == WeaponType.Dagger)
                GameplayControl.instance.PlaySwordSound();
            else
                GameplayControl.instance.PlayPunchSound();
            // The label combines body region and weapon verb at a random offset of -10 to 9 units
            // in x and 5 to 9 in y, since integer Random.Range excludes its maximum.
            string txt = HitString(hit.partName);
            var _offSet = new Vector3(Random.Range(-10, 10), Random.Range(5, 10), 0);
            GameplayControl.instance.CreateText(txt, Color.red, point + _offSet, 0, 0f, -1, 0f, 0f);
        }
        else
        {
            GameplayControl.instance.PlayBlockSound();
            GameplayControl.instance.CreateParticle(GameplayControl.instance.smokeP, point, 0.5f);
        }
    }

    void OnCollisionStay(Collision other)
    {
        // Contact with a GameController-tagged object while held marks the weapon as stuck; the
        // next ExecuteIgnoreCollider then turns its collider into a trigger until OnTriggerExit
        // resets it.
        if (other.gameObject.tag == "GameController" && stickman != null)
        {
            isStucking = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        isStucking = false;
        collider.isTrigger = false;
    }

    internal void StartPush(Vector3 direction, Vector3 point, float time)
    {
        // Ends any coroutine this component is running before the new push starts.
        StopAllCoroutines();
        StartCoroutine(PushBack(direction, point, time));
    }

    IEnumerator PushBack(Vector3 direction, Vector3 point, float time)
    {
        // With time 0.25, a push 0.1 seconds after the last accepted one is dropped, while one 0.3
        // seconds after applies and restarts the interval.
        if ((Time.time - timestartaddforce) > time)
        {
            timestartaddforce = Time.time;
            if (stickman != null)
            {
                // The owner's velocity is zeroed first, so the 50000 force at the contact point on
                // the head alone sets the rebound.
                stickman.ZeroVelocity();
                stickman.head.rigidbody.AddForceAtPosition(direction * 50000f, point);
            }
            yield return new WaitForFixedUpdate();
        }
    }

    private string HitString(string getHit)
    {
        string temp = string.Empty;
        // First match wins, e.g. "DownArmL" with a Sword gives "Arm Slash"; a name matching none
        // gives a leading space and the verb.
        if (getHit.Contains("Head"))
        {
            temp = "Head";
        }
        else if (getHit.Contains("Arm"))
        {
            temp = "Arm";
        }
        else if (getHit.Contains("Leg"))
        {
            temp = "Leg";
        }
        else if (getHit.Contains("Spine"))
        {
            temp = "Body";
        }
        return temp + " " + WeaponDamageName;
    }

    void StartBullet()
    {
        if (stickman != null && !GameplayControl.instance.isWaiting)
        {
            // Clones child 2 at child 3 and shows child 3 for 0.05 seconds. The clone is launched
            // along the child 1 to child 3 vector times 50, so speed grows with the distance
            // between those children.
            GameObject temp = (GameObject)Instantiate(transform.GetChild(2).gameObject, transform.GetChild(3).position, transform.rotation);
            StartCoroutine(startMuzzle(0.05f));
            GameplayControl.instance.PlayShootSound();
            Vector3 direction = transform.GetChild(3).position - transform.GetChild(1).position;
            temp.GetComponent<Rigidbody>().velocity = direction * 50f;
            temp.SetActive(true);
        }
    }

    public void DamagePartCollision(ComplexPart part, Collision other)
    {
        OnCollisionEnter(other);
        // For a pistol the forwarding part is destroyed after its hit has been handled.
        if (type == WeaponType.Pistol)
            Destroy(part.gameObject);
    }

    IEnumerator startMuzzle(float delayTime)
    {
        transform.GetChild(3).gameObject.SetActive(true);
        yield return new WaitForSeconds(delayTime);
        transform.GetChild(3).gameObject.SetActive(false);
    }
}
