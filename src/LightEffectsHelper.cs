/*
 * Sets the main camera's culling mask: semi-night shows only the visibleInNight layer and full
 * night shows none. Both Off methods restore int.MaxValue, every layer bit except 31.
 */
using UnityEngine;

public static class LightEffectsHelper
{
    public static void Initialize()
    {
    }

    public static void SemiNightOn()
    {
        Camera.main.cullingMask = 1 << LayerMask.NameToLayer("visibleInNight");
    }

    public static void SemiNightOff()
    {
        Camera.main.cullingMask = int.MaxValue;
    }

    public static void FullNightOn()
    {
        Camera.main.cullingMask = 0;
    }

    public static void FullNightOff()
    {
        Camera.main.cullingMask = int.MaxValue;
    }
}
