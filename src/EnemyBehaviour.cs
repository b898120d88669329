/*
 * Moves an enemy in timed hops and breaks it apart when it dies. JumpTo only stores a planned
 * jump. Update copies that plan into the live fields at the start of the next frame, then
 * interpolates the position from the last standing point to the destination. The enemy rises to
 * JUMP_HEIGHT above its start during the first half and comes down to the destination height in
 * the second. Die checks the current effects chapter to choose between removing the object and
 * scattering its children with physics.
 */
using UnityEngine;

public class EnemyBehaviour : MonoBehaviour
{
    private const float JUMP_HEIGHT = 1.8f;
    /// <summary>
    /// These bound the random force and torque magnitudes given to each detached child in Die.
    /// </summary>
    private const float dismemberPowerFrom = 1000;
    private const float dismemberPowerTo = 3000;

    public bool alive
    {
        get
        {
            return !dead;
        }
        set
        {
            dead = !value;
        }
    }

    Vector3 lastStandingPosition;
    Vector3 destPosition;
    float jumpDuration;
    float jumpStartTime;
    bool jumping;

    /// <summary>
    /// This staging copy of a jump is written by JumpTo and applied at the top of Update, so the
    /// live jump is replaced in one step.
    /// </summary>
    bool plannedJumpTo;
    bool started;
    Vector3 plannedLastStandingPosition;
    Vector3 plannedDestPosition;
    float plannedJumpDuration;
    float plannedJumpStartTime;

    Animator animator;
    bool dead;


    void Start()
    {
        animator = GetComponent<Animator>();
        // Setting destPosition to the current position keeps Update from moving the enemy until
        // the first JumpTo.
        destPosition = transform.position;
    }

    void Update()
    {
        if (plannedJumpTo)
        {
            plannedJumpTo = false;
            lastStandingPosition = plannedLastStandingPosition;
            destPosition = plannedDestPosition;
            jumpDuration = plannedJumpDuration;
            jumpStartTime = plannedJumpStartTime;
        }

        if (transform.position != destPosition)
        {
            Vector3 pos = transform.position;
            // Mathf.Lerp clamps its t to 0..1, so once progress passes 1 the enemy sits exactly at
            // destPosition.
            float progress = (Time.time - jumpStartTime) / jumpDuration;

            pos.x = Mathf.Lerp(lastStandingPosition.x, destPosition.x, progress);
            pos.z = Mathf.Lerp(lastStandingPosition.z, destPosition.z, progress);

            // For example, progress 0.25 gives y = start + 0.9, half of the 1.8 rise. Progress
            // 0.75 becomes 0.25, doubled to 0.5, which puts y halfway between the peak and the
            // destination height.
            if (progress < 0.5f)
            {
                pos.y = Mathf.Lerp(lastStandingPosition.y, lastStandingPosition.y + JUMP_HEIGHT, progress * 2);
            }
            
            else
            {
                progress -= 0.5f;
                pos.y = Mathf.Lerp(lastStandingPosition.y + JUMP_HEIGHT, destPosition.y, progress * 2);
            }

            // Snapping the last 0.1 units makes the != test fail on the next frame, which ends the
            // jump.
            if (Vector3.Distance(pos, destPosition) < 0.1f)
            {
                pos = destPosition;
            }

            transform.position = pos;
            jumping = true;
        }
        else
        {
            jumping = false;
        }
    }

    public void JumpTo(Vector3 position, float duration = 0.1f)
    {
        // The jump starts from wherever the enemy is now, even mid-jump, and its timing starts at
        // this call.
        plannedLastStandingPosition = transform.position;
        plannedDestPosition = position;
        plannedJumpDuration = duration;
        plannedJumpStartTime = Time.time;
        plannedJumpTo = true;
    }

    public void Die()
    {
        dead = true;
        // With the chapter flag off the whole enemy is destroyed; with it on, the object stays and
        // only its parts fly off.
        if (!Utils.Singleton<EffectsChaptersController>.Get().GetCurrentEffectsChapter().explodingChildrenOn)
        {
            Destroy(gameObject);
        }
        else
        {
            // The Animator is removed first so it no longer drives the transforms of the children
            // that physics is about to move.
            Destroy(animator);
            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject child = transform.GetChild(i).gameObject;
                Rigidbody newBody = child.AddComponent<Rigidbody>();
                newBody.mass = 0.5f;
                Vector3 force = Random.insideUnitSphere.normalized;
                // Making z non-negative keeps every push in the +z half; for example, (0.3, -0.5,
                // -0.8) becomes (0.3, -0.5, 0.8).
                force.z = Mathf.Abs(force.z);
                newBody.AddForce(force * Random.Range(dismemberPowerFrom, dismemberPowerTo));
                newBody.AddTorque(Random.insideUnitSphere.normalized * Random.Range(dismemberPowerFrom, dismemberPowerTo));
            }

            // This removes only this component, so Update stops moving the enemy while the
            // children keep simulating.
            Destroy(this);
        }
    }
}
