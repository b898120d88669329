/*
 * Animates one spawned fist from a base point to a target and back, then removes it. Punch places
 * and orients the fist and records the start time. Update moves it in over PUNCH_IN_DURATION, then
 * swaps the two end points and moves it back over PUNCH_OUT_DURATION. The object is destroyed once
 * it is near the base again.
 */
using UnityEngine;

public class FistBehaviour : MonoBehaviour
{
    private const float PUNCH_IN_DURATION = 0.1f;
    private const float PUNCH_OUT_DURATION = 0.4f;

    private Vector3 basePosition;
    private Vector3 target;
    private float punchStartTime;
    private bool goingBack;

    private Renderer[] renderers;

    void Awake()
    {
        renderers = transform.GetComponentsInChildren<Renderer>();
    }

    void Update()
    {
        if (transform.position != target)
        {

            if (!goingBack)
            {
                transform.position = Vector3.Lerp(basePosition, target, (Time.time - punchStartTime) / PUNCH_IN_DURATION);

                // The distance threshold here is PUNCH_IN_DURATION, that is 0.1 units. After the
                // swap, basePosition holds the target and target holds the start, so the same Lerp
                // carries the fist back.
                if (Vector3.Distance(transform.position, target) < PUNCH_IN_DURATION)
                {
                    Vector3 temp = basePosition;
                    basePosition = target;
                    target = temp;
                    goingBack = true;
                }
            }
            else
            {
                // punchStartTime is not reset on the swap, so return progress counts from the
                // original punch: 0.2 s in gives 0.2 / 0.4 = 0.5.
                transform.position = Vector3.Lerp(basePosition, target, (Time.time - punchStartTime) / PUNCH_OUT_DURATION);

                if (Vector3.Distance(transform.position, target) < PUNCH_IN_DURATION)
                {
                    Destroy(gameObject);
                }
            }

        }
    }

    public void Punch(Vector3 basePosition, Vector3 target)
    {
        transform.position = basePosition;
        this.basePosition = basePosition;
        this.target = target;
        punchStartTime = Time.time;

        // This points the fist's forward axis along the punch direction.
        transform.rotation = Quaternion.LookRotation(target - basePosition);
    }
}
