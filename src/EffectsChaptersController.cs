/*
 * Runs a fixed sequence of visual effect chapters and moves one step along it each time a note
 * arrives on the effect channel. ProcessChapterChange only raises a flag. Update, called every
 * frame by the gameplay loop, consumes the flag and calls NextChapter, which finishes the current
 * chapter, moves to the next index with wrap-around and starts the new one. Each chapter subclass
 * may turn off some of the base class's effect flags in Start, and may switch scene-wide effects
 * on in Start and off again in Finish. Other code reads the active chapter's flags through
 * GetCurrentEffectsChapter.
 */
using System.Collections.Generic;
using UnityEngine;
using Utils;

public class EffectsChaptersController : Singleton<EffectsChaptersController>
{
    /// <summary>
    /// In the base chapter all four flags start true and Start and Finish do nothing, so a chapter
    /// that overrides neither leaves every effect on.
    /// </summary>
    public class EffectsChapter
    {
        /// <summary>
        /// Flags belong to each instance, so a chapter that clears one affects only itself;
        /// repeated chapter types in the list are separate objects.
        /// </summary>
        public bool fovBumperOn = true, zRotationBumperOn = true, explodingChildrenOn = true, lightColorHueBumperOn = true;

        public virtual void Start()
        {
        }

        public virtual void Finish()
        {
        }
    }

    public class FirstEffectsChapter : EffectsChapter
    {
        public override void Start()
        {
            fovBumperOn = false;
            zRotationBumperOn = false;
            lightColorHueBumperOn = false;
        }
    }

    public class SecondEffectsChapter : EffectsChapter
    {
        public override void Start()
        {
            zRotationBumperOn = false;
            lightColorHueBumperOn = false;
        }
    }

    public class ThirdEffectsChapter : EffectsChapter
    {
        public override void Start()
        {
        }
    }

    /// <summary>
    /// Besides clearing the hue flag, this chapter switches the camera to semi-night and starts the
    /// light spawner; Finish undoes both in reverse order.
    /// </summary>
    public class SeminightEffectsChapter : EffectsChapter
    {
        public override void Start()
        {
            lightColorHueBumperOn = false;
            LightsSpawner.Get().StartSpawning();
            LightEffectsHelper.SemiNightOn();
        }

        public override void Finish()
        {
            LightEffectsHelper.SemiNightOff();
            LightsSpawner.Get().DestroyAndStopSpawning();
        }
    }

    public class FourthEffectsChapter : EffectsChapter
    {
        public override void Start()
        {
            zRotationBumperOn = false;
            lightColorHueBumperOn = true;
        }
    }

    public class FifthEffectsChapter : EffectsChapter
    {
        public override void Start()
        {
        }
    }

    public class SixthEffectsChapter : EffectsChapter
    {
        public override void Start()
        {
            fovBumperOn = false;
            zRotationBumperOn = false;
        }
    }

    public class FullnightEffectsChapter : EffectsChapter
    {
        public override void Start()
        {
            LightEffectsHelper.FullNightOn();
        }

        public override void Finish()
        {
            LightEffectsHelper.FullNightOff();
        }
    }

    public class ExplodeEffectsChapter : EffectsChapter
    {
        public override void Start()
        {
            // Knocks loose the objects named sciana1 to sciana4 and sufit; a name that finds
            // nothing gives null, which Explode ignores.
            for (int i = 1; i <= 4; i++)
            {
                Explode(GameObject.Find("sciana" + i));
            }
            Explode(GameObject.Find("sufit"));

            AudioManager.Get().PlaySound("explosion");
            SpeakersSpawner.Get().StartSpawning();
        }

        public override void Finish()
        {
            SpeakersSpawner.Get().DestroyAndStopSpawning();
        }

        /// <summary>
        /// Objects without a Rigidbody are left alone. The body becomes a dynamic body of mass 5
        /// under gravity, and its collider is disabled so it no longer collides. Force and torque
        /// are both applied along the direction from the camera to the object, with magnitude 7500.
        /// </summary>
        void Explode(GameObject found)
        {
            if (found != null && found.rigidbody != null)
            {
                found.rigidbody.mass = 5;
                found.rigidbody.useGravity = true;
                found.rigidbody.isKinematic = false;

                if (found.collider != null)
                {
                    found.collider.enabled = false;
                }

                Vector3 force = (found.transform.position - Camera.main.transform.position).normalized * 7500;
                found.rigidbody.AddForce(force);
                found.rigidbody.AddTorque(force);
            }
        }
    }

    public class EndingEffectsChapter : EffectsChapter
    {
        public override void Start()
        {
            // Starting this chapter, the last one in the list, reloads the gameplay scene.
            Application.LoadLevel("gameplay");
        }
    }

    List<EffectsChapter> effectsChapters;

	public EffectsChaptersController()
	{
		// Order of play has 18 entries, with the Fifth/Fullnight pair repeated, and the Explode
		// chapter at zero-based index 14.
		effectsChapters = new List<EffectsChapter>()
		{
			new FirstEffectsChapter(),
			new SecondEffectsChapter(),
			new ThirdEffectsChapter(),
			new FourthEffectsChapter(),
			new SeminightEffectsChapter(),
			new FifthEffectsChapter(),
			new FullnightEffectsChapter(),
			new FifthEffectsChapter(),
			new FullnightEffectsChapter(),
			new FifthEffectsChapter(),
			new FullnightEffectsChapter(),
			new FifthEffectsChapter(),
			new FullnightEffectsChapter(),
			new FifthEffectsChapter(),
			new ExplodeEffectsChapter(),
			new FullnightEffectsChapter(),
			new FifthEffectsChapter(),
            new EndingEffectsChapter()
		};
	}

    private int currentEffectChapterIndex;
    private EffectsChapter currentEffectChapter;

    private bool nextChapter;

    public void Initialize()
    {
        // Starting at -1 makes the first NextChapter land on index 0, the FirstEffectsChapter. A
        // repeated call still finishes whatever chapter is current before starting index 0.
        currentEffectChapterIndex = -1;
        NextChapter();
    }

    /// <summary>
    /// This only records the request; the switch itself happens in the next Update, inside the
    /// frame loop rather than inside the note callback.
    /// </summary>
    public void ProcessChapterChange(int channel)
    {
        if (channel == Channels.EFFECT)
        {
            nextChapter = true;
        }
    }

    public void Update()
    {
        if (nextChapter)
        {
            nextChapter = false;
            NextChapter();
        }
    }

    /// <summary>
    /// Finish on the outgoing chapter runs before Start on the incoming one, so night mode or
    /// spawners are off before the next chapter applies its own effects. The index wraps with a
    /// modulo: from 17, (17 + 1) % 18 = 0.
    /// </summary>
    void NextChapter()
    {
        if (currentEffectChapter != null)
        {
            currentEffectChapter.Finish();
        }
        currentEffectChapterIndex = (currentEffectChapterIndex + 1) % effectsChapters.Count;
        currentEffectChapter = effectsChapters[currentEffectChapterIndex];
        currentEffectChapter.Start();
        Debug.Log("Chapter index " + currentEffectChapterIndex + " named " + currentEffectChapter.GetType().ToString() + " started. ");
    }

    /// <summary>
    /// Before any chapter starts, this returns a new base chapter with every flag true and stores
    /// it. Later calls return the same object, and NextChapter's Finish on it does nothing.
    /// </summary>
    public EffectsChapter GetCurrentEffectsChapter()
    {
        if (currentEffectChapter == null)
        {
            currentEffectChapter = new EffectsChapter();
        }
        return currentEffectChapter;
    }
}
