/*
 * Tracks player health and shows lost health as blood overlays. Health starts at the number of
 * splatter textures. It regenerates while alive and below the maximum, and drops by one per Damage
 * call, which also shakes the camera and plays a sound. OnGUI fades in one more texture for each
 * missing point.
 */
using CameraControl;
using UnityEngine;

public class PlayerHealthBehaviour : MonoBehaviour
{
    private const float SECONDS_TO_RENEW_ONE_HP = 2;
    public Texture[] bloodSplatters;

    float hp;
    float maxHp;

    Rect screenRect;

    bool dead;

    void Awake()
    {
        hp = maxHp = bloodSplatters.Length;
        screenRect = new Rect(0, 0, Screen.width, Screen.height);
    }

    void Update()
    {
        if (hp > 0 && hp < maxHp)
        {
            // Health returns at one point every 2 seconds; regeneration stops for good once hp
            // reaches 0.
            hp += Time.deltaTime / SECONDS_TO_RENEW_ONE_HP;
        }
    }

    // Returns true if player is dead
    public bool Damage()
    {
        hp--;

        if (hp > 0)
        {
            CameraControl.CameraControl.Get().AddShake(new SimpleShake(0.25f, 0.25f, true, false));
            AudioManager.Get().PlaySound("hurt");
        }
        else
        {
            CameraControl.CameraControl.Get().AddShake(new SimpleShake(0.25f, 1f, true, false));

            AudioManager.Get().PlaySound("death");
            dead = true;
        }

        return dead;
    }

    void OnGUI()
    {
        int limit = !dead ? bloodSplatters.Length : bloodSplatters.Length * 2;
        for (int i = 0; i < limit; i++)
        {
            // For example, with 4 textures and hp 2.5 there are 1.5 points missing, so texture 0
            // draws at alpha 1, texture 1 at 0.5 and the rest at 0.
            float alpha = Mathf.Abs(hp - maxHp) - i;
            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, Mathf.Clamp(alpha, 0, 1));
            GUI.DrawTexture(screenRect, bloodSplatters[i % bloodSplatters.Length], ScaleMode.ScaleAndCrop);
        }
    }
}
