/*
 * Scales the main camera's perspective field of view by the bump multiplier, relative to the value
 * read in Awake, while the current effects chapter enables it.
 */
using UnityEngine;

public class FOVBumperBehaviour : BumperBehaviour
{
    private float startingFOV;

    protected override void SetStartingParameters()
    {
        base.SetStartingParameters();

        startingFOV = Camera.main.fieldOfView;
    }

    protected override void ApplyBump()
    {
        base.ApplyBump();

        if (EffectsChaptersController.Get().GetCurrentEffectsChapter().fovBumperOn)
        {
            Camera.main.fieldOfView = startingFOV * bumpMultiplier;
        }
    }
}
