/*
 * Steers a computer-controlled StickMan each physics step by passing a direction to
 * StickMan.OnMove. Start marks the StickMan on the same object as non-player, and FixedUpdate then
 * calls trackTarget. trackTarget gathers colliders near twelve of the fighter's body parts and
 * drops its own. It then chooses between a timed wait, heading for the target, backing off, or
 * moving away from nearby colliders. The difficulty field widens the search radius and lowers the
 * chance of a wait.
 */
using UnityEngine;

public class AIControl : MonoBehaviour
{
    public Transform target;
    private StickMan stickMan;
    public float money;
    private const float BASE_D = 20f;
    private float timeToWait = 0;
    private const float BASE_DIS_CLOSE = 5f;
    private const float BASE_DIS_TIME = 1f;
    private float closeTime;
    /// <summary>
    /// Adds to the 20-unit search radius and scales the random wait check in trackTarget; at 10 or
    /// more the wait never triggers.
    /// </summary>
    public float difficulty = 4f;

    // Use this for initialization
    void Start()
    {
        stickMan = gameObject.GetComponent<StickMan>();
        stickMan.isPlayer = false;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        trackTarget();
    }

    /// <summary>
    /// Does nothing while gameplay is waiting, when there is no target, or when either fighter is
    /// dead; the target must carry a StickManPart for the alive check.
    /// </summary>
    void trackTarget()
    {
        if (GameplayControl.instance.isWaiting)
        {
            return;
        }
        if (!target)
        {
            return;
        }
        if (!target.GetComponent<StickManPart>().stickman.isAlive || !GetComponent<StickMan>().isAlive)
        {
            return;
        }
        // Each sphere has radius BASE_D + difficulty, 24 units at the default difficulty of 4;
        // results from all twelve parts are concatenated, so a collider near several parts appears
        // several times.
        var ccs01 = Physics.OverlapSphere(stickMan.head.transform.position, BASE_D + difficulty);
        var ccs02 = Physics.OverlapSphere(stickMan.spine1.transform.position, BASE_D + difficulty);
        var ccs03 = Physics.OverlapSphere(stickMan.spine2.transform.position, BASE_D + difficulty);
        var ccs04 = Physics.OverlapSphere(stickMan.spine3.transform.position, BASE_D + difficulty);
        var ccs05 = Physics.OverlapSphere(stickMan.upArmL.transform.position, BASE_D + difficulty);
        var ccs06 = Physics.OverlapSphere(stickMan.upArmR.transform.position, BASE_D + difficulty);
        var ccs07 = Physics.OverlapSphere(stickMan.downArmL.transform.position, BASE_D + difficulty);
        var ccs08 = Physics.OverlapSphere(stickMan.downArmR.transform.position, BASE_D + difficulty);
        var ccs09 = Physics.OverlapSphere(stickMan.upLegL.transform.position, BASE_D + difficulty);
        var ccs10 = Physics.OverlapSphere(stickMan.upLegR.transform.position, BASE_D + difficulty);
        var ccs11 = Physics.OverlapSphere(stickMan.downLegL.transform.position, BASE_D + difficulty);
        var ccs12 = Physics.OverlapSphere(stickMan.downLegR.transform.position, BASE_D + difficulty);
        var ccsAll = new Collider[ccs01.Length + ccs02.Length + ccs03.Length + ccs04.Length + ccs05.Length + ccs06.Length
                           + ccs07.Length + ccs08.Length + ccs09.Length + ccs10.Length + ccs11.Length + ccs12.Length];
        System.Array.Copy(ccs01, ccsAll, ccs01.Length);
        int offset = ccs01.Length;
        System.Array.Copy(ccs02, 0, ccsAll, offset, ccs02.Length);
        offset += ccs02.Length;
        System.Array.Copy(ccs03, 0, ccsAll, offset, ccs03.Length);
        offset += ccs03.Length;
        System.Array.Copy(ccs04, 0, ccsAll, offset, ccs04.Length);
        offset += ccs04.Length;
        System.Array.Copy(ccs05, 0, ccsAll, offset, ccs05.Length);
        offset += ccs05.Length;
        System.Array.Copy(ccs06, 0, ccsAll, offset, ccs06.Length);
        offset += ccs06.Length;
        System.Array.Copy(ccs07, 0, ccsAll, offset, ccs07.Length);
        offset += ccs07.Length;
        System.Array.Copy(ccs08, 0, ccsAll, offset, ccs08.Length);
        offset += ccs08.Length;
        System.Array.Copy(ccs09, 0, ccsAll, offset, ccs09.Length);
        offset += ccs09.Length;
        System.Array.Copy(ccs10, 0, ccsAll, offset, ccs10.Length);
        offset += ccs10.Length;
        System.Array.Copy(ccs11, 0, ccsAll, offset, ccs11.Length);
        offset += ccs11.Length;
        System.Array.Copy(ccs12, 0, ccsAll, offset, ccs12.Length);
        // The spheres also find this fighter's own parts and weapons; only other colliders count.
        ccsAll = System.Array.FindAll(ccsAll, cc => !cc.transform.IsChildOf(transform));
        // Every 120th frame there is a chance of a one-second pause: Random.Range(0, 100) yields 0
        // to 99, so at difficulty 4 any roll of 41 or more, 59 in 100, starts a wait.
        if ((Time.frameCount % 120 == 0) && Random.Range(0, 100) > difficulty * 10)
        {
            timeToWait = BASE_DIS_TIME;
        }
        if (timeToWait > 0)
        {
            // While waiting, the fighter moves up only when the spheres found nothing else.
            if (ccsAll.Length == 0)
            {
                stickMan.OnMove(Vector2.up);
            }
            // In FixedUpdate Time.deltaTime returns the fixed step, so the wait lasts about
            // BASE_DIS_TIME seconds of game time.
            timeToWait -= Time.deltaTime;
        }
        else
        {
            Vector2 targetDir = Vector2.zero;
            var distance = 30;
            // Only x and y of the head-to-target vector survive the Vector3 to Vector2 conversion.
            Vector2 direction = target.position - stickMan.head.transform.position;
            // Unless the target is more than BASE_D units below the head, climb with x set to the
            // raw, unnormalized horizontal offset, e.g. a target 8 units right and 5 below gives
            // (8, 1).
            if (direction.y > -BASE_D)
            {
                targetDir.y = 1;
                targetDir.x = direction.x;
            }
            else if (Mathf.Abs(direction.magnitude) < distance && stickMan.head.rigidbody.velocity.magnitude > BASE_D)
            {
                // Reached when the target is far below but within 30 units and the head moves
                // faster than BASE_D: go down, with the horizontal offset's sign flipped.
                targetDir = new Vector2(-direction.x, -1);
            }
            else
            {
                // Otherwise move away from each nearby collider along the axis where it is farther
                // from the head; later colliders overwrite earlier ones, so the last one decides
                // each axis, and with none found the direction stays zero.
                foreach (Collider cc in ccsAll)
                {
                    if (cc == null)
                    {
                        continue;
                    }
                    var xTemp = Mathf.Abs(cc.transform.position.x - stickMan.head.transform.position.x);
                    var yTemp = Mathf.Abs(cc.transform.position.y - stickMan.head.transform.position.y);
                    if (xTemp > yTemp)
                    {
                        if (cc.transform.position.x >= stickMan.head.transform.position.x)
                        {
                            targetDir.x = -1;
                        }
                        else
                        {
                            targetDir.x = 1;
                        }
                    }
                    else
                    {
                        // The vertical test compares with the fighter's root position, not the
                        // head.
                        if (cc.transform.position.y >= stickMan.transform.position.y)
                        {
                            targetDir.y = -1;
                        }
                        else
                        {
                            targetDir.y = 1;
                        }
                    }
                }
            }
            stickMan.OnMove(targetDir);
        }
    }
}
