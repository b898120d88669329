/*
 * Base for effects that jump to bumpScale when Bump is called and then decay toward 1 each frame.
 * Subclasses hook in through SetStartingParameters, StartBump and ApplyBump.
 */
using UnityEngine;

public class BumperBehaviour : MonoBehaviour
{
    public float bumpScale = 1.25f;
    public float bumpScaleDownMultiplier = 0.95f;

    protected float bumpMultiplier = 1;

    private bool beat;

    void Awake()
    {
        SetStartingParameters();
    }

    protected virtual void SetStartingParameters()
    {
        //NOTE: override this
    }

    void Update()
    {
        // The decay is geometric. For example, 1.25 falls to about 0.967 after five frames; that
        // last value, just below 1, is passed to ApplyBump, and ApplyBump is then not called
        // again.
        if (bumpMultiplier > 1)
        {
            bumpMultiplier *= bumpScaleDownMultiplier;
            ApplyBump();
        }
    }

    protected virtual void ApplyBump()
    {
        //NOTE: override this
    }

    void LateUpdate()
    {
        // Bump only raises a flag. The jump happens here in LateUpdate, so ApplyBump first sees it
        // on the next frame's Update.
        if (beat)
        {
            beat = false;
            bumpMultiplier = bumpScale;
            StartBump();
        }
    }

    protected virtual void StartBump()
    {
        //NOTE: override this
    }

    public void Bump()
    {
        beat = true;
    }
}
