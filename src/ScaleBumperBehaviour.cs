/*
 * Scales the object by the bump multiplier, relative to the local scale it had in Awake, with no
 * chapter check.
 */
using UnityEngine;

public class ScaleBumperBehaviour : BumperBehaviour
{
    private Vector3 startingScale;

    protected override void SetStartingParameters()
    {
        base.SetStartingParameters();

        startingScale = transform.localScale;
    }

    protected override void ApplyBump()
    {
        base.ApplyBump();

        transform.localScale = startingScale * bumpMultiplier;
    }
}
