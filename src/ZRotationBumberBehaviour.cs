/*
 * While the current chapter enables it, tilts the object around z away from its starting angle in
 * proportion to how far the bump multiplier exceeds 1. The direction alternates on every bump.
 */
using UnityEngine;

public class ZRotationBumberBehaviour : BumperBehaviour
{
    private float startingZRotation;
    public float zRotationChange = 5.0f;

    private bool rightBump;

    protected override void SetStartingParameters()
    {
        base.SetStartingParameters();

        startingZRotation = transform.localRotation.eulerAngles.z;
    }

    protected override void ApplyBump()
    {
        base.ApplyBump();

        if (EffectsChaptersController.Get().GetCurrentEffectsChapter().zRotationBumperOn)
        {
            // For example, a multiplier of 1.25 with a change of 5 tilts by 1.25 degrees to one
            // side.
            float zRotation = startingZRotation + (!rightBump ? -1 : 1) * (bumpMultiplier - 1) * zRotationChange;
            transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x, transform.localRotation.eulerAngles.y, zRotation);
        }
    }

    protected override void StartBump()
    {
        base.StartBump();

        rightBump = !rightBump;
    }
}
