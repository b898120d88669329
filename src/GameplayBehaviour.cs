/*
 * Drives the rhythm game loop for three tracks. Awake creates the per-track controllers. Start
 * initializes them along with the bumper, fist and chapter controllers, hooks the note events of
 * both music sources and starts the music. Notes from fakeMusic plan enemy moves, while notes from
 * music bump scenery, advance tracks and request chapter changes. Each LateUpdate advances the
 * tracks, reads each track's beat state at the current music time and turns key presses and missed
 * enemies into kills or player damage, stopping once the player has died.
 */
using CameraControl;
using UnityEngine;

[RequireComponent(typeof(PlayerHealthBehaviour))]
public class GameplayBehaviour : MonoBehaviour
{
    private const int TRACK_COUNT = 3;

    private const float RESTART_AFTER = 2;

    PlayerHealthBehaviour playerHealthBehaviour;

    MusicControllerBehaviour musicController;
    RhythmicBumpersController rhythmicBumperController;
    FistController fistController;

    /// <summary>
    /// The tutorial text is removed on the first successful hit.
    /// </summary>
    GameObject tutorialText = null;

    bool died = false;


    /// <summary>
    /// This is overwritten for every track in the loop, so after LateUpdate it holds the last
    /// track's state.
    /// </summary>
    TrackEnemiesController.BeatState lastBeatState;

    System.Collections.Generic.List<TrackController> tracksControllers = new System.Collections.Generic.List<TrackController>();
    System.Collections.Generic.List<TrackEnemiesController> trackEnemiesController = new System.Collections.Generic.List<TrackEnemiesController>();

    void Awake()
    {
        playerHealthBehaviour = GetComponent<PlayerHealthBehaviour>();

        musicController = GameObject.Find("Camera").GetComponent<MusicControllerBehaviour>();
        rhythmicBumperController = new RhythmicBumpersController();
        fistController = new FistController();

        for (int i = 0; i < TRACK_COUNT; i++)
        {
            tracksControllers.Add(new TrackController());
            trackEnemiesController.Add(new TrackEnemiesController());
        }

        tutorialText = GameObject.Find("TutorialText");
    }

    void Start()
    {
        rhythmicBumperController.Initialize();
        fistController.Initialize();
        Utils.Singleton<EffectsChaptersController>.Get().Initialize();

        musicController.fakeMusic.AddMidiNoteOnListener(FakeNoteOn);
        musicController.music.AddMidiNoteOnListener(NoteOn);

        for (int i = 0; i < tracksControllers.Count; i++)
        {
            tracksControllers[i].Initialize(i);
            trackEnemiesController[i].Initialize(i, tracksControllers[i]);
        }

        musicController.Play();
    }

    void LateUpdate()
    {
        if (died)
        {
            return;
        }

        for (int i = 0; i < tracksControllers.Count; i++)
        {
            tracksControllers[i].Update();
            // The planner and the beat state both read music.seconds, while FakeNoteOn plans
            // against fakeMusic's clock.
            trackEnemiesController[i].UpdatePlanner(musicController.music.seconds);
        }

        Utils.Singleton<EffectsChaptersController>.Get().Update();

        System.Collections.Generic.List<EnemyBehaviour> killedEnemies = new System.Collections.Generic.List<EnemyBehaviour>();
        // punched means the player takes damage this frame, not that the player punched.
        bool punched = false;

        for (int i = 0; i < tracksControllers.Count; i++)
        {
            TrackEnemiesController.BeatState beatState = trackEnemiesController[i].GetBeatState(musicController.music.seconds);
            lastBeatState = beatState;
            if (beatState == TrackEnemiesController.BeatState.ACCEPT)
            {
                // Any key counts for every track in ACCEPT this frame, so one press can kill
                // enemies on several tracks.
                if (Input.anyKeyDown)
                {
                    EnemyBehaviour enemy = trackEnemiesController[i].GetEnemy();
                    // The enemy is marked dead now, but its Die runs after the damage step below.
                    enemy.alive = false;
                    fistController.Punch(trackEnemiesController[i].GetDestinedEnemyFacePosition());
                    killedEnemies.Add(enemy);

                    if (tutorialText != null)
                    {
                        Destroy(tutorialText.gameObject);
                        tutorialText = null;
                    }
                }
            }
            else if (beatState == TrackEnemiesController.BeatState.AFTER)
            {
                // An enemy whose window passed without a hit is removed and costs the player
                // health.
                trackEnemiesController[i].GetEnemy().alive = false;
                GameObject.Destroy(trackEnemiesController[i].GetEnemy().gameObject);
                punched = true;
            }
        }

        // A key press that hits nothing also costs health, unless a missed enemy already caused
        // damage this frame.
        if (!punched)
        {
            if (Input.anyKeyDown)
            {
                if (killedEnemies.Count == 0)
                {
                    punched = true;
                }
            }
        }

        // Damage is called at most once per frame, however many tracks missed.
        if (punched)
        {
            bool dead = playerHealthBehaviour.Damage();
            if (dead)
            {
                died = true;
                musicController.Stop();
                // From here on LateUpdate returns early, and Restart reloads the level after 2
                // seconds.
                Invoke("Restart", RESTART_AFTER);
            }
        }

        if (killedEnemies.Count > 0)
        {
            AudioManager.Get().PlaySound("punch");
            foreach (EnemyBehaviour enemy in killedEnemies)
            {
                enemy.Die();
            }
        }

    }

    void Restart()
    {
        Application.LoadLevel("gameplay");
    }

    public void FakeNoteOn(int channel, int note, int velocity)
    {
        for (int i = 0; i < tracksControllers.Count; i++)
        {
            trackEnemiesController[i].PlanNextMove(channel, musicController.fakeMusic.seconds);
        }
    }

    public void NoteOn(int channel, int note, int velocity)
    {
        rhythmicBumperController.ProcessBump(channel);

        for (int i = 0; i < tracksControllers.Count; i++)
        {
            tracksControllers[i].ProcessNote(channel);
        }

        Utils.Singleton<EffectsChaptersController>.Get().ProcessChapterChange(channel);
    }
}
