/*
 * Drives a zombie through Idle, Alert and Attack each frame, using animator bools to turn in place
 * toward the target, walk to it and attack, with a cooldown between attacks. Damage builds a
 * decaying accumulator whose thresholds trigger light or heavy hit reactions that also start a
 * knockback. During knockback each frame checks the line to the target and snaps the zombie back
 * to its last clear position if something other than the player is in the way. A breathing loop
 * plays while idle and is stopped on attack, death and disable.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class ZombieController : EnemyController {
    /// <summary>
    /// Lets playGroan start the breath loop once and stopGroan stop it only when it was started.
    /// </summary>
    private bool groaning = false;

    private bool knockingback = false;
    /// <summary>
    /// Last position from which the ray to the target hit the player first; a blocked knockback
    /// returns here.
    /// </summary>
    private Vector3 tempPos;

    public override void Start() {
        base.Start();
    }

    public override void OnEnable() {
        base.OnEnable();

        this.groaning = false;
        // Resets turning and movement bools so the animator starts from idle.
        if (this.ani != null) {
            this.ani.SetBool("turnLeft", false);
            this.ani.SetBool("turnRight", false);
            this.ani.SetBool("move", false);
        }
    }
    public override void OnDisable() {
        base.OnDisable();

        // Stops the breath loop so it does not keep playing on a disabled zombie.
        stopGroan();
    }

    private void checkInWall() {
        
        Vector3 targetPos = this.target.transform.position;
        float distance = Vector3.Distance(this.transform.position, targetPos);
        Ray ray = new Ray(this.transform.position + new Vector3(0, 1, 0), targetPos - this.transform.position);
        RaycastHit hit = new RaycastHit();
        // If the ray hits nothing, neither tempPos nor the position changes.
        if (Physics.Raycast(ray, out hit, distance, this.mask)) {
            if (hit.transform.tag != "Player") {
                this.transform.position = tempPos;
            }
            else {
                tempPos = transform.position;
            }
        }
    }

    /// <summary>
    /// Ends the wall check; knockingback is cleared only here.
    /// </summary>
    private void knockBackFinish() {
        this.knockingback = false;
    }

    // Update is called once per frame
    public override void Update() 
    {
        if (this.state == enemyState.Dead) return;

        base.Update();

        // Runs before the state logic so a blocked knockback is undone in the same frame.
        if (this.knockingback) {
            this.checkInWall();
        }
        if (this.dmgReceiving > 0) {
            this.dmgReceiving -= knockRecoverSpeed * Time.deltaTime;
            if (this.dmgReceiving < 0)
                this.dmgReceiving = 0;
            if (this.dmgReceiving < smallDmg)
                this.knocked = false;
        }
        if (this.coolingDown > 0) {
            this.coolingDown -= Time.deltaTime;
            if (this.coolingDown <= 0) {
                this.coolingDown = 0;
                if (this.state == enemyState.Attack) {
                    this.state = enemyState.Idle;
                }
            }
        }

        if (this.target == null) {
            return;
        }
        Vector3 targetPos = this.target.transform.position;
        float distance = Vector3.Distance(this.transform.position, targetPos);
        Ray ray = new Ray(this.transform.position + new Vector3(0, 1, 0), targetPos - this.transform.position);
        RaycastHit hit = new RaycastHit();
        // A non-player hit forces Idle, clears the movement bools and starts the breath loop.
        if (Physics.Raycast(ray, out hit, distance, this.mask) && hit.transform.tag != "Player") {
            this.state = enemyState.Idle;

            this.ani.SetBool("turnLeft", false);
            this.ani.SetBool("turnRight", false);
            this.ani.SetBool("move", false);
            this.playGroan();
            return;
        }
        switch (this.state) {
            case enemyState.Idle:
                // Clearing the bools every Idle frame lets the animator leave turn and move
                // states.
                this.ani.SetBool("turnLeft", false);
                this.ani.SetBool("turnRight", false);
                this.ani.SetBool("move", false);
                this.playGroan();
                if (distance <= alertRange && this.coolingDown <= 0) {
                    this.state = enemyState.Alert;
                }
                break;
            case enemyState.Alert:
                // Reaching attack range while facing the target stops breathing and starts the
                // attack.
                if (!this.checkAlert()) {
                    this.stopGroan();
                    this.ani.Play("attack");
                    this.state = enemyState.Attack;
                }
                break;
            case enemyState.Attack:
                if (this.coolingDown <= 0) {
                    this.coolingDown = attackInterval;
                }
                break;
        }
    }

    private void attackFinish() {
        this.state = enemyState.Idle;
    }

    private bool checkAlert() {
        Vector3 targetPos = this.target.transform.position;
        Vector3 dir = targetPos - this.transform.position;
        float distance = Vector3.Distance(this.transform.position, targetPos);
        // Vector3.Angle is unsigned, 0 to 180 degrees.
        float facingDir = Vector3.Angle(dir, this.transform.forward);
        // 不面向玩家時原地轉身
        if (facingDir > 45) {
            // Compared against the right axis to pick a side: a target straight left is 90 from
            // forward and 180 from right, so turnLeft; straight right is 0 from right, so
            // turnRight.
            facingDir = Vector3.Angle(dir, this.transform.right);
            this.ani.SetBool("turnLeft", (facingDir > 45));
            this.ani.SetBool("turnRight", !(facingDir > 45));
            this.ani.SetBool("move", false);
            // Turn animations start only from idle; in other states the bools alone steer the
            // animator.
            if (this.ani.GetCurrentAnimatorStateInfo(0).IsName("idle")) {
                if (facingDir > 45) {
                    this.ani.Play("turn_left");
                }
                else {
                    this.ani.Play("turn_right");
                }
            }
            return true;
        }
        // 輔正後往玩家走
        else if (distance > attackRange) {
            this.ani.SetBool("turnLeft", false);
            this.ani.SetBool("turnRight", false);
            this.ani.SetBool("move", true);
            // Within 45 degrees the zombie snaps to face the target exactly rather than easing.
            Quaternion rotation = Quaternion.LookRotation(dir);
            this.transform.rotation = rotation;
            if (this.ani.GetCurrentAnimatorStateInfo(0).IsName("idle")) {
                this.ani.Play("move");
            }
            return true;
        }
        else {
            // False only when facing within 45 degrees and within attackRange.
            return false;
        }
    }

    public override void onDamage(float damage) {
        // Hit points truncated to int: 100 minus 12.5 gives 87.
        this.hitPoint = (int)(this.hitPoint - damage);
        this.dmgReceiving += damage;
        if (this.hitPoint <= 0) {
            this.onDead();
            this.stopGroan();
            this.playDie();
            return;
        }
        if (this.state == enemyState.Idle && this.coolingDown <= 0) {
            this.state = enemyState.Alert;
        }

        if (this.dmgReceiving >= bigDmg) {
            this.dmgReceiving = 0;
            this.coolingDown = 0;
            this.state = enemyState.Alert;
            this.knocked = false;
            this.knockingback = true;
            // Records the starting point so checkInWall can return here if pushed into a wall.
            this.tempPos = transform.position;
            
            this.ani.Play("heavyDamage");
            // Called once so the turning and movement bools match the new Alert state at once.
            this.checkAlert();
        }
        else if (this.dmgReceiving >= smallDmg && !this.knocked) {
            this.knocked = true;
            this.coolingDown = 0;
            this.state = enemyState.Alert;
            this.knockingback = true;
            // Light reactions also start knockback; knocked allows only one until decay clears it.
            this.tempPos = transform.position;
            
            this.ani.Play("lightDamage");
            this.checkAlert();
        }
    }

    private void playGroan() {
        // Repeated calls while already groaning do nothing.
        if (!this.groaning) {
            this.groaning = true;
            MasterAudio.PlaySound3DAtTransform("zombieBreath", this.transform);
        }
    }

    private void stopGroan() {
        if (this.groaning) {
            this.groaning = false;
            MasterAudio.StopSoundGroupOfTransform(this.transform, "zombieBreath");
        }
    }

    public void playDie() {
        MasterAudio.PlaySound3DAtTransform("zombieDeath", this.transform);
    }

    public void attackSound() {
        MasterAudio.PlaySound3DAtTransform("zombieBeat", this.transform);
    }

    public void soundBeforeAttack() {
        MasterAudio.PlaySound3DAtTransform("zombieVoice2", this.transform);
    }
}
