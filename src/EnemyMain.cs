/*
 * Controls a large enemy that walks toward a goal until enough damage makes it hostile, and then
 * hunts and attacks. Start runs as an endless coroutine. On each frame it either calls Attack
 * while hostile_conter is above HOSTILE_CONT, or walks toward goalPosition. Attack picks a target,
 * turns toward it and starts Attacking, which chooses the plasma, horming or punchi attack by
 * distance. Those coroutines share the attacking flag, moveSpeed and the animator's charged bool.
 * Timestamps in whole seconds since level load control when a target is dropped, when hostility
 * resets and how far apart attacks are.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class EnemyMain : MonoBehaviour
{
    public AudioClip death_sound, charge_sound, punchi_sound, plasma_sound, horming_Sound;
    /// <summary>
    /// Receives play on each collision with an object that is not on layer 8.
    /// </summary>
    public stepAudio step;

    public GameObject breakEffect;
    public AudioClip breakSound;

    public Transform player;
    public Transform eye;
    public Transform eye2;

    public GameObject plasma, horming;
    public Animator animator;
    public ParticleSystem deathParticle;
    public ParticleSystem punchiParticle;
    /// <summary>
    /// The four launchers that createHorming fires; each spawns its own horming prefab.
    /// </summary>
    public cylinder cylinder_dr, cylinder_dl, cylinder_ur, cylinder_ul;
    public SkinnedMeshRenderer Cylinder, mesh;

    public Vector3 startPosition;
    /// <summary>
    /// The walking destination when not hostile, and the fallback target when a sweep finds nothing
    /// or hits an object named enemy.
    /// </summary>
    public Transform goalPosition;

    public int hp;

    /// <summary>
    /// Times are whole seconds compared with Time.timeSinceLevelLoad; HOSTILE_CONT is compared with
    /// a damage total instead.
    /// </summary>
    public readonly int HOSTILE_RESET_TIME = 30, HOSTILE_CONT = 1000, TARGETTING_RESET_TIME = 5,
        ATTACKING_RATE = 5;

    public SphereCollider run_collider, punchi_collider;

    public Transform target = null;
    /// <summary>
    /// Timestamps are truncated to int seconds; setMoveSpeed also copies moveSpeed into the
    /// animator.
    /// </summary>
    public int targetting_time, attacking_time, hostile_time, hostile_conter, moveSpeed = 0;
    public bool charged, attacking;

    public IEnumerator Start()
    {
        // Particles and both attack colliders start off; punchi and fast movement turn them on
        // later.
        deathParticle.Stop();
        punchiParticle.Stop();
        run_collider.enabled = false;
        punchi_collider.enabled = false;
        charged = false;
        attacking = false;
        // Seeding the timers with the current second makes later comparisons measure from now
        // rather than from zero.
        targetting_time = attacking_time = hostile_time = (int)Time.timeSinceLevelLoad;
        hostile_conter = 0;

        // Needs an object named Player in the scene, because a null from Find would make
        // .transform throw.
        player = GameObject.Find("Player").transform;
        animator = GetComponent(typeof(Animator)) as Animator;
        hp = 100000;
        transform.Rotate(new Vector3(0, 270, 0));

        // Each pass is one frame. Because speed is set to 100 here, the 150 that attack coroutines
        // restore is replaced as soon as hostility ends.
        while (true)
        {
            setMoveSpeed(100);
            while (hostility())
            {
                Attack();
                yield return null;
            }
            move(goalPosition);
            yield return null;
        }
    }

    public void Update()
    {
        // While an attack runs, attacking_time follows the current second, so the gap in Attacking
        // counts from when the attack ends.
        if (attacking)
            attacking_time = (int)Time.timeSinceLevelLoad;
    }

    public void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer != 8)
            step.play();
        // Touching a child of a building destroys the whole parent; the effect appears 50 units up
        // in the parent's local space.
        if (collision.gameObject.transform.parent != null
                && collision.gameObject.transform.parent.gameObject.tag == "building")
        {
            GameObject effect = Instantiate(breakEffect,
                collision.gameObject.transform.parent.transform.TransformPoint(0, 50, 0),
                collision.gameObject.transform.parent.transform.rotation) as GameObject;
            // The breakEffect prefab must carry an AudioSource for breakSound to play.
            effect.audio.PlayOneShot(breakSound);
            Destroy(collision.gameObject.transform.parent.gameObject);
        }
        else if (collision.gameObject.tag == "building")
        {
            GameObject effect = (GameObject)Instantiate(breakEffect,
                collision.gameObject.transform.TransformPoint(0, 50, 0),
                collision.gameObject.transform.rotation);
            effect.audio.PlayOneShot(breakSound);
            Destroy(collision.gameObject);
        }
        else
        {
            // Each bullet removes 200 hp and adds 200 to hostile_conter. Five bullets reach
            // exactly 1000, which is not above HOSTILE_CONT, so the sixth bullet (1200) makes the
            // enemy hostile.
            if (collision.gameObject.tag == "bullet")
            {
                ductioinHP(200);
                resetHostileTime();
            }
            // The player needs a PlayerCollider; OnCollisionStay repeats this 10000 damage on
            // every physics step of continued contact.
            if (punchi_collider.enabled && collision.gameObject.transform == player)
                ((PlayerCollider)player.GetComponent(typeof(PlayerCollider))).ductioinHP(10000);
        }
    }

    public void OnCollisionStay(Collision collision)
    {
        if (punchi_collider.enabled && collision.gameObject.transform == player)
            ((PlayerCollider)player.GetComponent(typeof(PlayerCollider))).ductioinHP(10000);
    }

    public bool isGoal()
    {
        // Compares x only: it is true once the enemy's x is at or below the goal's, whatever y and
        // z are.
        if (goalPosition.position.x >= transform.position.x)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Runs every frame while hostile. A new Attacking coroutine starts each frame, and its time
    /// checks and the attacking flag stop attacks from overlapping.
    /// </summary>
    public virtual void Attack()
    {
        // seaching must set target before move and Attacking read it.
        seaching();
        move(target);
        StartCoroutine(Attacking());
        // Zeroes hostile_conter if no hit or sighting has refreshed hostile_time for 30 seconds,
        // which ends Start's hostile loop at its next check.
        resetHostileConter();
    }

    public void seaching()
    {
        if (search(player))
            target = player;
        else
        {
            // Drops the current target once 5 seconds pass without resetTargetTime.
            resetTarget();

            // A non-player target has its timer refreshed here every frame, so it stays until the
            // player is seen, while a lost player is kept for 5 seconds before a new sweep.
            if (target == null || target == goalPosition)
            {
                target = search();
                if (target.name.Equals("enemy"))
                    target = goalPosition;
                resetTargetTime();
            }
            else if (target != player)
                resetTargetTime();
        }
    }

    public IEnumerator Attacking()
    {
        // Random.value*5 adds 0 to 5 s. For example, with attacking_time 20 and Random.value 0.4,
        // the next attack is allowed once more than 27 s have passed.
        if (attacking_time + ATTACKING_RATE + Random.value * 5 < Time.timeSinceLevelLoad)
        {
            attacking_time = (int)Time.timeSinceLevelLoad;
            attacking = true;

            // Slows in steps of 150 every 0.7 s; from 300 this goes 150 and then 0, taking 1.4 s.
            while (moveSpeed > 0)
            {
                setMoveSpeed(moveSpeed - 150);
                yield return new WaitForSeconds(0.7f);
            }

            // run clears attacking, but a distance over 2500 is also over 1400, so plasmaAttack
            // still starts below in the same call.
            if (targetDistance(target) > 2500)
                run(300);

            // Bands: over 1400 plasma, under 300 punch, and 300 to 1400 inclusive horming at the
            // player or plasma at anything else.
            if (targetDistance(target) > 1400)
                StartCoroutine(plasmaAttack());
            else if (targetDistance(target) < 300)
                StartCoroutine(punchi());
            else if (target == player)
                StartCoroutine(hormingAttack());
            else
                StartCoroutine(plasmaAttack());
        }

        // A close-range punch that skips the random gap, provided no attack is already running.
        if (targetDistance(target) < 220 && !attacking)
        {
            attacking_time = (int)Time.timeSinceLevelLoad;
            attacking = true;

            while (moveSpeed > 0)
            {
                setMoveSpeed(moveSpeed - 150);
                yield return new WaitForSeconds(0.7f);
            }
            StartCoroutine(punchi());
        }
    }

    public void run(int speed)
    {
        setMoveSpeed(speed);
        attacking = false;
    }

    public IEnumerator plasmaAttack()
    {
        attacking = true;

        plasmaStart();

        StartCoroutine(plasmaCharge());

        // plasmaStart cleared charged just before, so this waits the 6 seconds plasmaCharge takes
        // to set it.
        while (!animator.GetBool("charged"))
            yield return null;

        StartCoroutine(plasmaStop());
    }

    public void plasmaStart()
    {
        animator.SetBool("plasma", true);
        animator.SetBool("charged", false);
    }

    public IEnumerator plasmaCharge()
    {
        yield return new WaitForSeconds(2);
        Debug.Log("plasma");
        audio.PlayOneShot(charge_sound);
        // Spawns at local offset (0, 5, 13), 2 s into the charge and 4 s before charged is set.
        Instantiate(plasma, transform.TransformPoint(0, 5, 13), transform.rotation);
        yield return new WaitForSeconds(4);

        animator.SetBool("charged", true);
    }

    public IEnumerator plasmaStop()
    {
        // Cuts the charge sound before the firing sound; after 5 s, speed 150 and a cleared flag
        // let the next attack be timed.
        audio.Stop();
        audio.PlayOneShot(plasma_sound);
        animator.SetBool("plasma", false);

        yield return new WaitForSeconds(5);

        setMoveSpeed(150);
        attacking = false;
    }

    public IEnumerator hormingAttack()
    {
        attacking = true;

        hormingLaserStart();

        StartCoroutine(hormingLaserCharge());

        while (!animator.GetBool("charged"))
            yield return null;

        StartCoroutine(hormingLaserStop());
    }

    public void hormingLaserStart()
    {
        animator.SetBool("horming", true);
        animator.SetBool("charged", false);
    }

    public IEnumerator hormingLaserCharge()
    {
        yield return new WaitForSeconds(2);

        audio.PlayOneShot(charge_sound);

        yield return new WaitForSeconds(4);
        audio.Stop();
        Debug.Log("create");
        // The volleys take 2.5 s, which matches the wait below, so charged is set 8.5 s after the
        // charge begins.
        StartCoroutine(createHorming());

        yield return new WaitForSeconds(2.5f);

        animator.SetBool("charged", true);
    }

    public IEnumerator hormingLaserStop()
    {
        animator.SetBool("horming", false);

        yield return new WaitForSeconds(3);

        setMoveSpeed(150);
        attacking = false;
    }

    public IEnumerator createHorming()
    {
        // Each volley fires all four cylinders, each with horming_Sound at volume 0.1; five
        // volleys 0.5 s apart make 20 projectiles.
        for (int i = 0; i < 5; i++)
        {
            audio.PlayOneShot(horming_Sound, 0.1f);
            cylinder_dl.createHorming();
            audio.PlayOneShot(horming_Sound, 0.1f);
            cylinder_dr.createHorming();

            audio.PlayOneShot(horming_Sound, 0.1f);
            cylinder_ul.createHorming();
            audio.PlayOneShot(horming_Sound, 0.1f);
            cylinder_ur.createHorming();
            yield return new WaitForSeconds(0.5f);
        }
    }

    public IEnumerator punchi()
    {
        attacking = true;

        // Timeline: a 5 s wind-up, then both colliders are live for 3 s as the damaging window,
        // then 2 s of recovery, 10 s in all.
        punchiParticle.Play();
        animator.SetBool("attack", true);
        yield return new WaitForSeconds(5);
        audio.PlayOneShot(punchi_sound);
        punchi_collider.enabled = true;
        run_collider.enabled = true;
        animator.SetBool("attack", false);

        yield return new WaitForSeconds(3);
        run_collider.enabled = false;
        punchi_collider.enabled = false;
        punchiParticle.Stop();

        yield return new WaitForSeconds(2);
        setMoveSpeed(150);
        attacking = false;
    }

    public void move(Transform target)
    {
        Look(target);
        // Moves along local z, so Look has to turn first; moveSpeed is in units per second.
        transform.Translate(0, 0, moveSpeed * Time.deltaTime);
    }

    public void Look(Transform target)
    {
        // Atan2 gives the signed bearing in radians, but Rotate takes degrees. A target 90° to the
        // right (about 1.57 rad) therefore turns the enemy only about 3.14° this frame.
        Vector3 relative = transform.InverseTransformPoint(target.position);
        float angle = Mathf.Atan2(relative.x, relative.z);
        transform.Rotate(0, angle * 2, 0);
    }

    /// <summary>
    /// Sweeps eye2 in 10 degree steps until something lies within 2500 units. After a full turn
    /// with nothing in range, the goal is the target.
    /// </summary>
    public Transform search(int sweep = 0)
    {
        RaycastHit hit = new RaycastHit();
        Transform enemy;
        // Each miss rotates eye2 and recurses, so one call can cast up to 37 rays, and eye2 keeps
        // its final direction for the next call.
        if (Physics.Raycast(eye2.position, eye2.forward, out hit, 2500))
        {
            enemy = hit.transform;
        }
        else if (sweep < 36)
        {
            eye2.Rotate(0, 10, 0);
            enemy = search(sweep + 1);
        }
        else
            enemy = goalPosition;
        return enemy;
    }

    public bool search(Transform target)
    {
        eye.transform.LookAt(target);
        RaycastHit hit = new RaycastHit();
        // Any hit on the target's layer counts as a sighting and refreshes both timers. Within 300
        // units the method returns true without a hit and without refreshing them.
        if (Physics.Raycast(eye.position, eye.forward, out hit, 2500)
                && hit.transform.gameObject.layer == target.gameObject.layer)
        {
            resetTargetTime();
            resetHostileTime();
            return true;
        }
        else if (targetDistance(target) < 300)
            return true;

        return false;
    }

    public void setMoveSpeed(int speed)
    {
        // Clamps to 0 to 450; above 150, speed is raised to at least 300 and run_collider turns
        // on, so 200 becomes 300 while 100 stays with the collider off.
        if (speed < 0)
            speed = 0;
        if (speed > 450)
            speed = 450;

        if (speed > 150)
        {
            run_collider.enabled = true;
            if (speed < 300)
                speed = 300;
        }
        else
            run_collider.enabled = false;

        moveSpeed = speed;
        animator.SetInteger("moveSpeed", speed);
    }

    public bool hostility()
    {
        return hostile_conter > HOSTILE_CONT ? true : false;
    }

    public void resetHostileTime()
    {
        hostile_time = (int)Time.timeSinceLevelLoad;
    }

    public void resetHostileConter()
    {
        if (hostile_time + HOSTILE_RESET_TIME < Time.timeSinceLevelLoad)
            hostile_conter = 0;
    }

    public void resetTargetTime()
    {
        targetting_time = (int)Time.timeSinceLevelLoad;
    }

    public void resetTarget()
    {
        if (targetting_time + TARGETTING_RESET_TIME < Time.timeSinceLevelLoad)
            target = null;
    }

    public void ductioinHP(int num)
    {
        // Damage also feeds hostile_conter, and in this class bullets are the caller.
        hp -= num;
        hostile_conter += num;
    }

    public int targetDistance(Transform target)
    {
        // Truncates to whole units, so the distance thresholds compare integers.
        return (int)(transform.position - target.position).magnitude;
    }

    public bool isDead()
    {
        // Starting at 100000, it takes 500 bullets of 200 to reach 0.
        return hp < 1;
    }

    public void death()
    {
        deathParticle.Play();
    }

    public int goalDistance()
    {
        return targetDistance(goalPosition);
    }

    public void Main()
    {
    }
}
