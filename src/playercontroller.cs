/*
 * Drives the player character on each physics step: it regenerates or tracks hit points, steers
 * toward a target position along a waypoint path, feeds the animators, HUD radar and camera shake,
 * and sinks the body after death. setTargetPos only raises a flag, and the next FixedUpdate starts
 * the checkWayPoint coroutine. That coroutine grows candidatePath lists by raycasting toward the
 * target and toward scene waypoints. FixedUpdate then prunes the candidates down to one path and
 * walks its waypoints in order. Movement is applied to the parent transform, while rays and
 * distances start from this object's own position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class playercontroller : MonoBehaviour
{
    /// <summary>
    /// Every write pushes value / maxHitPoint to the HUD bar before storing it, so a value of 500
    /// out of 1000 shows as 0.5. Changes should go through this property rather than through
    /// _hitPoints.
    /// </summary>
    private float hitpoints
    {
        get
        {
            return _hitPoints;
        }
        set
        {
            hudController.updateHPBar(value / maxHitPoint);
            _hitPoints = value;
        }
    }

    /// <summary>
    /// Reads the raw field, so exactly 0 hit points counts as dead.
    /// </summary>
    public bool isAlive
    {
        get
        {
            return (_hitPoints > 0);
        }
    }

    public float jumpHeight = 2.0f;
    public float jumpinterval = 1.5f;
    float nextjump = 1.2f;
    /// <summary>
    /// Start takes this inspector value as the maximum, so it sets both the starting and the full
    /// health.
    /// </summary>
    public float _hitPoints = 1000;
    /// <summary>
    /// onDamage copies this into recoverDelay, giving 15 seconds without hits before regeneration
    /// starts.
    /// </summary>
    private const float rDelay = 15.0f; //回復開始delay
    public float gravity = 20.0f;
    public float rotatespeed = 4.0f;
    public float speed = 4f;
    public float runspeed = 8.0f;
    public float dampTime = 2.0f;
    public playercontroller otheractor;
    public Transform mycamera;
    private Transform reference;
    public AudioClip[] footSounds;
    public AudioClip landsound;
    public AudioClip jumpsound;
    float moveAmount;
    Vector3 forward = Vector3.forward;
    Vector3 right;
    public Transform weaponRoot;

    public float smoothSpeed = 2.0f;
    private float movespeed;
    private Vector3 moveDirection = Vector3.zero;
    public bool running;

    public AudioSource myAudioSource;
    public Transform playermesh;
    public bool canrun = true;
    public bool isenabled = true;

    public bool stopMove = false;
    public Vector3 targetPos = new Vector3();
    public bool targetSetted;
    /// <summary>
    /// False while the path search runs, and FixedUpdate holds the player still until the coroutine
    /// sets it back to true.
    /// </summary>
    bool wayPointChecked = false;
    List<Vector3> wayPoints = new List<Vector3>();
    float maxHitPoint;
    float recoverDelay; // 15秒吃到傷害 開始回血
    float recoverSpeed = 2.0f; // 回血速度

    Vector3 diePos;
    int pathIdx = 0;
    /// <summary>
    /// Filled by checkWayPoint and pruned and consumed by FixedUpdate, so both sides share this
    /// list across frames.
    /// </summary>
    List<candidatePath> candidatePaths = new List<candidatePath>();
    bool updateWayPoint = false;

    void Awake()
    {
        // A helper transform used only to turn the camera's yaw into a level forward vector.
        reference = new GameObject().transform;
    }
    void Start()
    {
        GameMain.Instance.setCurrentPlayer(this);
        // maxHitPoint is read before the setter runs, which avoids a division by zero. The
        // following assignment then shows a full HUD bar.
        maxHitPoint = hitpoints;
        hitpoints = maxHitPoint;
    }
    public void reset()
    {
        GetComponent<Collider>().enabled = true;
        // Reverses die() and returns the parent to the origin. candidatePaths is emptied but no
        // search is flagged, so the player stays put until setTargetPos is called.
        transform.parent.transform.position = Vector3.zero;
        hitpoints = maxHitPoint;
        candidatePaths.Clear();
        targetSetted = false;
    }
    public void setTargetPos(Vector3 pos)
    {
        wayPoints.Clear();
        targetPos = pos;
        // No search happens here; the flag makes the next FixedUpdate start checkWayPoint.
        candidatePaths = new List<candidatePath>();
        pathIdx = 0;
        updateWayPoint = true;
    }
    public void setCanMove(bool noMove)
    {
        // Passing true stops movement.
        stopMove = noMove;
    }

    void FixedUpdate()
    {
        // After death, the parent slides toward diePos at 5 units per second, so the 1.2-unit sink
        // takes about 0.24 s. Everything else is skipped.
        if (hitpoints <= 0)
        {
            float dis = Vector3.Distance(transform.parent.transform.position, diePos);
            if (dis > 0.01f)
            {
                transform.parent.transform.position = Vector3.MoveTowards(transform.parent.transform.position, diePos, 5.0f * Time.deltaTime);
            }
            return;
        }

        Animator anim = playermesh.GetComponent<Animator>();

        reference.eulerAngles = new Vector3(0, mycamera.eulerAngles.y, 0);
        forward = reference.forward;
        // Rotates forward 90° in the XZ plane, so a forward of (0,0,1) gives a right of (1,0,0).
        right = new Vector3(forward.z, 0, -forward.x);

        float h = Input.GetAxisRaw("Horizontal");
        float v = Input.GetAxisRaw("Vertical");

        Animator wpAnim = weaponRoot.GetComponent<Animator>();

        Vector3 move = h * right + v * forward;
        move = move.normalized;

        // The delay counts down first. Only at zero does health rise by recoverSpeed per second,
        // clamped at the maximum. With the default rate of 2, recovering from 900 to 1000 takes 50
        // s.
        if (recoverDelay > 0)
        {
            recoverDelay -= Time.deltaTime;
            if (recoverDelay < 0)
            {
                recoverDelay = 0;
            }
        }
        else if (hitpoints < maxHitPoint)
        {
            hitpoints += recoverSpeed * Time.deltaTime;
            if (hitpoints > maxHitPoint)
            {
                hitpoints = maxHitPoint;
            }
        }

        // checkWayPoint clears this flag before its first yield, so each setTargetPos starts one
        // search.
        if (updateWayPoint)
            StartCoroutine(checkWayPoint());

        if (!stopMove)
        {
            Vector3 desireVelocity = Vector3.zero;

            // Compares the first two paths until one remains: a non-goal path loses first, then
            // the longer path, and a tie is broken at random. If every path is a non-goal one, the
            // last one survives and is still followed.
            if (candidatePaths.Count > 1)
            {
                while (candidatePaths.Count > 1)
                {
                    if (!candidatePaths[0].goal)
                        candidatePaths.RemoveAt(0);
                    else if (!candidatePaths[1].goal)
                        candidatePaths.RemoveAt(1);
                    else if (candidatePaths[0].totalDistance > candidatePaths[1].totalDistance)
                        candidatePaths.RemoveAt(0);
                    else if (candidatePaths[0].totalDistance < candidatePaths[1].totalDistance)
                        candidatePaths.RemoveAt(1);
                    else
                        candidatePaths.RemoveAt(Random.Range(0, 2));
                }
            }


            if (candidatePaths.Count > 0 && candidatePaths[0].wayPoints.Count > 0)
            {
                // The first waypoint of a fresh path is the player's start position. It is reached
                // at once and dropped by the check below.
                desireVelocity = candidatePaths[0].wayPoints[0] - transform.position;
                targetSetted = true;
                Debug.DrawRay(transform.position, desireVelocity, Color.magenta);
                for (int i = 1; i < candidatePaths[0].wayPoints.Count; i++)
                {
                    Debug.DrawRay(candidatePaths[0].wayPoints[i - 1], candidatePaths[0].wayPoints[i] - candidatePaths[0].wayPoints[i - 1], Color.magenta);
                }
            }

            // Within 0.05 units of the waypoint, or while the search is still running, velocity is
            // zeroed. Once the search is done, the reached waypoint is removed so the next step
            // aims at the following one.
            if (desireVelocity.magnitude < 0.05 || !targetSetted || !wayPointChecked)
            {

                targetSetted = false;
                desireVelocity = Vector3.zero;
                if (candidatePaths.Count > 0 && wayPointChecked && candidatePaths[0].wayPoints.Count > 0)
                    candidatePaths[0].wayPoints.RemoveAt(0);
            }

            //計算夾角來決定速度
            Vector3 t_fwd = mycamera.transform.forward;
            t_fwd = new Vector3(t_fwd.x, 0, t_fwd.z);
            t_fwd.Normalize();
            desireVelocity.Normalize();

            hudController.radarRotate(t_fwd, desireVelocity);


            // Slows movement that points away from where the camera looks. With speed 4, an angle
            // of 90° gives 3.2 and 150° gives 2.
            float t_ang = Vector3.Angle(desireVelocity, t_fwd);
            float t_speed = speed;
            if (t_ang > 45f && t_ang < 135f)
            {
                t_speed *= 0.8f;
            }
            else if (t_ang >= 135f)
            {
                t_speed *= 0.5f;
            }

            Vector3 targetvelocity = desireVelocity * t_speed;
            // Local velocity divided by t_speed gives blend values between -1 and 1. "hor" also
            // adds a third of the mouse X movement.
            Vector3 m_velocity2 = transform.InverseTransformDirection(targetvelocity);

            Vector3 localVelocity = new Vector3(m_velocity2.x, 0, m_velocity2.z);
            Vector3 m_localvelocity = new Vector3(targetvelocity.x, 0, targetvelocity.z);
            float localMag = m_localvelocity.magnitude;

            anim.SetFloat("hor", (localVelocity.x / t_speed) + Input.GetAxis("Mouse X") / 3.0f, dampTime, 0.2f);
            anim.SetFloat("ver", localVelocity.z / t_speed, dampTime, 0.8f);
            wpAnim.SetFloat("speed", localMag, dampTime, 0.2f);

            // The parent is moved, so this transform keeps its offset inside it.
            gameObject.transform.parent.transform.position += targetvelocity * Time.deltaTime;
            CameraShake.setMove(targetSetted);

            //地表にいる場合
            wpAnim.SetBool("grounded", true);
            anim.SetBool("grounded", true);

        }
    }

    //攻撃された時の処理
    void onDamage(float damage)
    {
        // Ignores hits after death. Each hit restarts the regeneration delay, and die runs only on
        // the hit that crosses zero.
        if (hitpoints <= 0)
            return;
        recoverDelay = rDelay;  // 15秒吃到傷害 開始回血
        hitpoints -= damage;

        CameraShake.damageShake(0.5f);
        if (hitpoints <= 0)
        {
            die();
        }
    }

    void die()
    {
        GetComponent<Collider>().enabled = false;
        Vector3 pos = transform.parent.transform.position;
        // Sets the sink target 1.2 units below the parent, which the dead branch of FixedUpdate
        // moves toward.
        diePos = new Vector3(pos.x, pos.y - 1.2f, pos.z);
        hudController.showResult();
    }

    IEnumerator checkWayPoint()
    {
        // The flags are cleared before yielding one frame, so FixedUpdate holds still from the
        // start of the search.
        updateWayPoint = false;
        wayPointChecked = false;
        yield return null;

        candidatePath cp = new candidatePath();
        // Seeds one path at the player's position; its waypoint index is level 0.
        cp.wayPoints.Add(transform.position);
        candidatePaths.Add(cp);
        bool reachGoal = false;
        // Levels run from 0 to 10. At each level, every unfinished path is extended from its
        // waypoint at that level.
        int maxWayPoint = 10;
        int wayPointLevel = 0;
        List<Transform> rmWayPointsTrans = GameMain.Instance.getWayPoints();
        List<Vector3> rmWayPoints = new List<Vector3>();
        {
            for (int i = 0; i < rmWayPointsTrans.Count; i++)
            {
                rmWayPoints.Add(rmWayPointsTrans[i].position);
            }
        }
        while (wayPointLevel <= maxWayPoint)
        {
            // The count is captured so that clones added in this pass are first processed at the
            // next level.
            int routeNum = candidatePaths.Count;
            for (int i = 0; i < routeNum; i++)
            {
                if (candidatePaths[i].goal)
                    continue;

                if (candidatePaths[i].wayPoints.Count < wayPointLevel + 1)
                    continue;

                Vector3 start = candidatePaths[i].wayPoints[wayPointLevel];
                Vector3 dir = targetPos - start;
                float dist = Vector3.Magnitude(dir);
                // Rays start 1 unit up, skip layers 8 and 9, and stop at the target distance.
                // Hitting an "event" object, or hitting nothing, means the target is reachable, so
                // it is appended and the path is marked as a goal.
                Ray ray = new Ray(start + new Vector3(0, 1), dir);
                RaycastHit hit = new RaycastHit();
                int layerMask = (1 << 9) | (1 << 8);
                layerMask = ~layerMask;
                if (Physics.Raycast(ray, out hit, dist, layerMask))
                {
                    if (hit.transform.tag == "event")
                    {
                        if (!candidatePaths[i].wayPoints.Contains(targetPos))
                        {
                            candidatePaths[i].wayPoints.Add(targetPos);
                            candidatePaths[i].goal = true;
                            reachGoal = true;
                        }
                    }
                    else
                    {
                        // Each unvisited scene waypoint whose own object is hit is added 1 unit
                        // lower. The first one extends path i; each later one clones path i
                        // without its newest point. For example, from [P], seeing A and B gives
                        // [P,A] and [P,B].
                        bool needClone = false;
                        int idx = i;
                        for (int j = 0; j < rmWayPoints.Count; j++)
                        {
                            if (candidatePaths[i].checkWPIdx.Contains(j))
                                continue;

                            Vector3 temp = new Vector3(rmWayPoints[j].x, rmWayPoints[j].y - 1.0f, rmWayPoints[j].z);
                            dir = temp - start;
                            dist = Vector3.Magnitude(dir);
                            ray = new Ray(start + new Vector3(0, 1), dir);
                            hit = new RaycastHit();
                            if (Physics.Raycast(ray, out hit, dist, layerMask))
                            {
                                if (hit.transform.tag == "waypoint" && hit.transform.position == rmWayPoints[j] && !candidatePaths[i].wayPoints.Contains(temp))
                                {
                                    if (needClone)
                                    {
                                        candidatePath tempcp = new candidatePath();
                                        tempcp.wayPoints.AddRange(candidatePaths[i].wayPoints);
                                        tempcp.wayPoints.RemoveAt(tempcp.wayPoints.Count - 1);
                                        candidatePaths.Add(tempcp);
                                        idx = candidatePaths.Count - 1;
                                        candidatePaths[idx].checkWPIdx.AddRange(candidatePaths[i].checkWPIdx);
                                    }
                                    candidatePaths[i].checkWPIdx.Add(j);
                                    candidatePaths[idx].wayPoints.Add(temp);
                                    needClone = true;

                                }

                            }

                        }


                    }
                }
                else
                {
                    if (!candidatePaths[i].wayPoints.Contains(targetPos))
                    {
                        candidatePaths[i].wayPoints.Add(targetPos);
                        candidatePaths[i].goal = true;
                        reachGoal = true;
                    }
                }

            }
            wayPointLevel++;
            // After level 10 with no goal reached, the candidates are dropped and GameMain is
            // asked to move on.
            if (wayPointLevel > maxWayPoint)
            {
                if (!reachGoal)
                {
                    candidatePaths.Clear();
                    Debug.Log("can't find way, abort current event");
                    GameMain.Instance.goNextEventPoint(null);
                }
                break;
            }
        }
        wayPointChecked = true;
    }

}

/// <summary>
/// An ordered list of points, a flag for reaching the target, and the indices of scene waypoints
/// already used by this path.
/// </summary>
public class candidatePath
{
    public bool goal;
    public List<Vector3> wayPoints = new List<Vector3>();
    private float _dis = -1.0f;
    public List<int> checkWPIdx = new List<int>();
    /// <summary>
    /// Sums the segment lengths and caches the result: the points (0,0,0), (3,0,4), (3,0,10) give 5
    /// + 6 = 11. A zero length resets the cache to -1, so it is summed again on the next read.
    /// </summary>
    public float totalDistance
    {
        get
        {
            if (_dis < 0)
            {
                if (wayPoints.Count <= 0) return 0;
                _dis = 0;
                for (int i = 1; i < wayPoints.Count; i++)
                {
                    _dis += Vector3.Distance(wayPoints[i - 1], wayPoints[i]);
                }
            }
            if (_dis > 0)
            {
                return _dis;
            }
            else
            {
                _dis = -1;
                return 0;
            }

        }
    }
}
