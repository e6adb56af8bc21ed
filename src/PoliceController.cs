/*
 * Drives a melee enemy through Idle, Alert and Attack each frame: it waits while out of sight or
 * out of range, turns and walks toward the target, then plays one of two attacks and holds off the
 * next with a cooldown. Damage feeds an accumulator that decays over time; crossing smallDmg or
 * bigDmg interrupts with a light or heavy hit reaction and forces Alert. Ranges, speeds, hitPoint,
 * target and mask are inherited from EnemyController.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class PoliceController : EnemyController {
    private bool rotating = false;

    public override void Start() {
        base.Start();
    }

    public override void OnEnable() {
        base.OnEnable();

        this.rotating = false;
    }

    // Update is called once per frame
    public override void Update() {
        // Dead enemies skip everything, including the base update.
        if (this.state == enemyState.Dead) return;

        base.Update();

        if (this.dmgReceiving > 0) {
            // Decay example: 30 accumulated damage with knockRecoverSpeed 10 drains in 3 seconds;
            // once below smallDmg a light hit reaction can fire again.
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
                // An expiring cooldown ends Attack; in other states it only zeroes the timer.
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
        // The ray starts 1 unit above the enemy's origin and is cut at the target's distance, so
        // only mask-layer objects between them count.
        Ray ray = new Ray(this.transform.position + new Vector3(0, 1, 0), targetPos - this.transform.position);
        RaycastHit hit = new RaycastHit();
        // Anything other than the player in the way sends the enemy to Idle, dropping any Alert or
        // Attack in progress.
        if (Physics.Raycast(ray, out hit, distance, this.mask) && hit.transform.tag != "Player") {
            this.state = enemyState.Idle;
            this.ani.SetTrigger("idle");
            return;
        }
        switch (this.state) {
            case enemyState.Idle:
                // 上次攻擊還在冷卻中，先轉過去
                if (this.coolingDown > 0)
                    this.checkRotation();
                // Entering Alert needs both alertRange and an expired cooldown.
                if (distance <= alertRange && this.coolingDown <= 0) {
                    this.state = enemyState.Alert;
                }
                break;
            case enemyState.Alert:
                this.checkRotation();
                if (!this.checkAlert()) {
                    // 離開警戒時來次攻擊
                    if (Random.Range(0, 2) > 0) {
                        this.ani.Play("attack");
                    }
                    else {
                        this.ani.Play("heavyAttack");
                    }
                    this.state = enemyState.Attack;
                }
                break;
            case enemyState.Attack:
                if (this.coolingDown <= 0) {
                    // Sets the cooldown once on entering Attack; the countdown above then returns
                    // the enemy to Idle when it expires.
                    this.coolingDown = attackInterval;
                }
                break;
        }
    }

    /// <summary>
    /// Returns to Idle at once without waiting for the cooldown.
    /// </summary>
    private void attackFinish() {
        this.state = enemyState.Idle;
    }

    public void playFootStep() {
        MasterAudio.PlaySound3DAtTransform("footStep2", this.transform);
    }

    public void attackSound() {
        MasterAudio.PlaySound3DAtTransform("swing", this.transform);
    }

    public void soundBeforeAttack() {
        MasterAudio.PlaySound3DAtTransform("Burp1", this.transform);
    }

    private void playDamage() {
        MasterAudio.PlaySound3DAtTransform("Burp2", this.transform);
    }

    private void playDie() {
        MasterAudio.PlaySound3DAtTransform("Burp3", this.transform);
    }

    /// <summary>
    /// Turns on the horizontal plane only, by a Slerp fraction of deltaTime times rotateSpeed per
    /// call, so turns ease in; returns true while more than 1 degree off.
    /// </summary>
    private bool checkRotation() {
        Vector3 targetPos = this.target.transform.position;
        Vector3 dir = targetPos - this.transform.position;
        dir = new Vector3(dir.x, 0, dir.z);
        float facingDir = Vector3.Angle(dir, this.transform.forward);
        this.rotating = false;
        if (facingDir > 1) {
            // 需要轉方向
            Quaternion rotation = Quaternion.LookRotation(dir);
            this.transform.rotation = Quaternion.Slerp(this.transform.rotation, rotation, Time.deltaTime * this.rotateSpeed);
            // Switches idle to move so the turn is animated.
            if (this.ani.GetCurrentAnimatorStateInfo(0).IsName("idle")) {
                this.ani.Play("move");
            }
            this.rotating = true;
            return true;
        }
        else {
            return false;
        }
    }

    /// <summary>
    /// Returns true while the target is beyond attackRange, stepping forward only once the move
    /// animation is playing; false means close enough to attack.
    /// </summary>
    private bool checkAlert() {
        Vector3 targetPos = this.target.transform.position;
        float distance = Vector3.Distance(this.transform.position, targetPos);
        // 轉身後往玩家走
        if (distance > attackRange) {
            if (this.ani.GetCurrentAnimatorStateInfo(0).IsName("idle")) {
                this.ani.Play("move");
            }
            if (this.ani.GetCurrentAnimatorStateInfo(0).IsName("move")) {
                this.transform.position += this.transform.forward * walkingSpeed * Time.deltaTime;
            }
            return true;
        }
        else {
            return false;
        }
    }

    public override void onDamage(float damage) {
        // Hit points are truncated to int after subtracting, e.g. 100 minus 12.5 gives 87.
        this.hitPoint = (int)(this.hitPoint - damage);
        this.dmgReceiving += damage;
        if (this.hitPoint <= 0) {
            this.onDead();
            this.playDie();
            return;
        }
        // Any surviving hit wakes an idle enemy that is not cooling down.
        if (this.state == enemyState.Idle && this.coolingDown <= 0) {
            this.state = enemyState.Alert;
        }

        // A heavy hit clears the accumulator and the knocked flag, so the next reaction needs a
        // fresh build-up.
        if (this.dmgReceiving >= bigDmg) {
            this.dmgReceiving = 0;
            this.coolingDown = 0;
            this.state = enemyState.Alert;
            this.knocked = false;
            this.playDamage();
            this.ani.Play("heavyDamage");
            this.checkAlert();
        }
        else if (this.dmgReceiving >= smallDmg && !this.knocked) {
            this.knocked = true;
            this.coolingDown = 0;
            this.state = enemyState.Alert;
            this.playDamage();
            this.ani.Play("lightDamage");
            this.checkAlert();
        }
    }
}
