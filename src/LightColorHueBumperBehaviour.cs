/*
 * On each bump, and only when the current chapter enables it, advances the attached light's hue by
 * hueChangePerBump at full saturation and brightness. Otherwise it restores the light's starting
 * colour. A Light must be on the same object, since it is read in Awake.
 */
using UnityEngine;
using Utils;

public class LightColorHueBumperBehaviour : BumperBehaviour
{
    public float hueChangePerBump = 0.1f;

    private Light lightBehaviour;
    private Color startingColor;

    protected override void SetStartingParameters()
    {
        base.SetStartingParameters();

        lightBehaviour = GetComponent<Light>();
        startingColor = lightBehaviour.color;
    }

    protected override void StartBump()
    {
        base.StartBump();

        if (EffectsChaptersController.Get().GetCurrentEffectsChapter().lightColorHueBumperOn)
        {
            HSBColor color = HSBColor.FromColor(lightBehaviour.color);
            color.s = 1;
            color.b = 1;
            float hue = color.h + hueChangePerBump;

            // Wraps the hue back to 1 or below. For example, 0.95 + 0.1 = 1.05 becomes 0.05.
            while (hue > 1)
            {
                hue--;
            }

            color.h = hue;

            lightBehaviour.color = color.ToColor();
        }
        else
        {
            lightBehaviour.color = startingColor;
        }
    }
}
