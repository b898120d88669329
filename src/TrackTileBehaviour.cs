/*
 * Fades a track tile's color over one second toward a target. Initialize fades it up to opaque
 * white, and Press flashes a random hue and fades back to white. Setting currentColor also updates
 * the material and hides the renderer when alpha is 0.
 */
using UnityEngine;

public class TrackTileBehaviour : MonoBehaviour
{
    private const float PRESS_DURATION = 1f;

    Color currentColor
    {
        get
        {
            return m_currentColor;
        }
        set
        {
            m_currentColor = value;
            renderer.material.color = m_currentColor;
            renderer.enabled = m_currentColor.a > 0;
        }
    }
    private Color m_currentColor;

    private float colorChangeStartTime;
    private Color oldColor;
    private Color destiniedColor;

    private Color disactivatedColor = new Color(1f, 1f, 1f, 0.25f);
    private Color activatedColor = new Color(1f, 1f, 1f, 1f);
    private Color pressedColor = new Color(0f, 1f, 0f, 1f);

    void Awake()
    {
        // This sets the backing field directly, so the material is not touched until the first
        // color change.
        m_currentColor = disactivatedColor;
    }

    public void Initialize()
    {
        PlanColorChange(activatedColor);
    }

    void Update()
    {
        // Color.Lerp clamps t, so after one second currentColor equals destiniedColor and updating
        // stops. If Update runs before Initialize, destiniedColor is still the default transparent
        // black, so the tile turns transparent at once and its renderer is disabled.
        if (currentColor != destiniedColor)
        {
            currentColor = Color.Lerp(oldColor, destiniedColor, (Time.time - colorChangeStartTime) / PRESS_DURATION);
        }
    }

    void PlanColorChange(Color c)
    {
        oldColor = currentColor;
        destiniedColor = c;
        colorChangeStartTime = Time.time;
    }

    public void Press()
    {
        Vector3 v = Random.insideUnitSphere;
        HSBColor col = HSBColor.FromColor(new Color(v.x,v.y,v.z));
        col.s = col.b = 1;
        currentColor = col.ToColor();
        PlanColorChange(activatedColor);
    }
}
