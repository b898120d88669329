// The host's part, in Unity's place: the "gameplay" scene built in code with the inspector values
// the scripts need, and the assets they load. All art and sound are blank placeholders.
using System;
using System.IO;
using UnityEngine;

public static class GameplayScene
{
    /// <summary>
    /// Build loads the song by this key when the scene is built, so whatever is registered under it
    /// at that moment is the song that plays.
    /// </summary>
    public const string SONG_PATH = "Music/song";
    /// <summary>
    /// TrackController takes a lane's child count, so this sets how many tiles each lane has. With
    /// 8 tiles and TrackEnemiesController's hop of 0.25 s, an enemy appears on Tile0 once less than
    /// 2 s (8 × 0.25) remain before its note.
    /// </summary>
    private const int TILES_PER_TRACK = 8;

    /// <summary>
    /// Registers the assets, the layer names and the "gameplay" scene; a caller may then register
    /// another song under SONG_PATH.
    /// </summary>
    public static void Register()
    {
        // LayerMask.NameToLayer("visibleInNight") returns 8, its index in layerNames; a name that
        // is not set gives -1.
        Host.layerNames[8] = "visibleInNight";
        // The MIDI bytes come from Resources/Music/song.mid under the program's base directory;
        // File.ReadAllBytes throws if the file is missing, so Register fails before any scene
        // exists.
        Host.RegisterAsset(SONG_PATH, new TextAsset(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Resources", "Music", "song.mid"))));
        foreach (string clip in new[] { "punch", "hurt", "death", "explosion" })
        {
            Host.RegisterAsset("Audio/" + clip, new AudioClip { name = clip, length = clip == "explosion" ? 2 : 0.5f });
        }

        GameObject sound = new GameObject("sound");
        sound.AddComponent<AudioSource>();
        Host.RegisterAsset("Prefabs/Sound", sound);

        for (int i = 0; i < 4; i++)
        {
            GameObject weapon = new GameObject("Weapon" + i);
            weapon.AddComponent<FistBehaviour>();
            // The child is attached before RegisterAsset, because MakeAsset marks only the
            // children present at that moment; a child attached afterwards would not become part
            // of the prefab.
            Child(weapon, "model").AddComponent<Renderer>();
            Host.RegisterAsset("Prefabs/Weapons/Weapon" + i, weapon);
        }

        GameObject enemy = new GameObject("Enemy");
        enemy.AddComponent<Animator>();
        enemy.AddComponent<EnemyBehaviour>();
        foreach (string part in new[] { "head", "body", "legs" })
        {
            Child(enemy, part).AddComponent<Renderer>();
        }
        Host.RegisterAsset("Prefabs/Enemy", enemy);

        GameObject flyingLight = new GameObject("FlyingLight");
        flyingLight.AddComponent<Renderer>();
        Host.RegisterAsset("Prefabs/FlyingLight", flyingLight);

        GameObject speaker = new GameObject("Speaker");
        speaker.AddComponent<Renderer>();
        Child(speaker, "light").AddComponent<Light>();
        Host.RegisterAsset("Prefabs/Speaker", speaker);

        // Only the builder is stored here. Build runs each time Host.LoadScene("gameplay") is
        // called, so Register must run first.
        Host.RegisterScene("gameplay", Build);
    }

    /// <summary>
    /// Runs inside Host.LoadScene after the previous scene's root objects are destroyed. LoadScene
    /// then sends Awake to components of active objects that have not had it, and
    /// MusicControllerBehaviour.Awake reads song.bytes, so song must be set by then.
    /// </summary>
    static void Build()
    {
        GameObject camera = At("Camera", 0, 1, 0);
        // Camera.main returns the first active, non-asset object that has this tag and a Camera.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioListener>();
        camera.AddComponent<CameraControl.CameraControl>();
        camera.AddComponent<MusicControllerBehaviour>().song = Resources.Load<TextAsset>(SONG_PATH);
        camera.AddComponent<AudioManager>().soundPrefab = Resources.Load<GameObject>("Prefabs/Sound");
        camera.AddComponent<FOVBumperBehaviour>();

        GameObject player = new GameObject("Player");
        player.AddComponent<PlayerHealthBehaviour>().bloodSplatters = new Texture[] { new Texture(), new Texture(), new Texture() };
        player.AddComponent<GameplayBehaviour>();

        At("Fist", 0, 0, 1);
        new GameObject("TutorialText");

        // Track0 to Track2, left to right; each one's tiles run from the far end to the player.
        for (int track = 0; track < 3; track++)
        {
            // Track 0, 1 and 2 sit at x = -2, 0 and 2, each at y = -1.
            GameObject lane = At("Track" + track, (track - 1) * 2, -1, 0);
            for (int i = 0; i < TILES_PER_TRACK; i++)
            {
                GameObject tile = Child(lane, "Tile" + i);
                // Tile i sits at local z = 2 + 2 × (7 − i), so Tile0 is at z 16 and Tile7 at z 2.
                // The children therefore run from far to near: TrackController's last tile
                // position is the one in front of the player, and enemies spawn at Tile0.
                tile.transform.localPosition = new Vector3(0, 0, 2 + 2 * (TILES_PER_TRACK - 1 - i));
                tile.AddComponent<Renderer>();
                tile.AddComponent<TrackTileBehaviour>();
            }
        }

        // Left, right, far and near walls, and the ceiling.
        string[] walls = { "sciana1", "sciana2", "sciana3", "sciana4", "sufit" };
        // Paired by index with walls: the i-th position goes to the i-th name.
        Vector3[] wallPositions = { new Vector3(-8, 0, 10), new Vector3(8, 0, 10), new Vector3(0, 0, 30), new Vector3(0, 0, -2), new Vector3(0, 8, 10) };
        for (int i = 0; i < walls.Length; i++)
        {
            GameObject wall = At(walls[i], wallPositions[i].x, wallPositions[i].y, wallPositions[i].z);
            wall.AddComponent<Rigidbody>().isKinematic = true;
            wall.AddComponent<Collider>();
        }

        LightsSpawner lights = At("Lights", 0, 2, 12).AddComponent<LightsSpawner>();
        lights.lightPrefab = Resources.Load<GameObject>("Prefabs/FlyingLight");
        lights.maxXYOffset = new Vector2(6, 3);

        SpeakersSpawner speakers = At("Speakers", 0, 0, 25).AddComponent<SpeakersSpawner>();
        speakers.lightPrefab = Resources.Load<GameObject>("Prefabs/Speaker");
        speakers.maxXYOffset = new Vector2(15, 12);

        GameObject lamp = At("Lamp", 0, 6, 10);
        lamp.AddComponent<Light>();
        lamp.AddComponent<LightColorHueBumperBehaviour>();
        At("Stage", 0, -1, 10).AddComponent<ZRotationBumberBehaviour>();
        At("Bass", 0, 3, 20).AddComponent<ScaleBumperBehaviour>();
    }

    static GameObject At(string name, float x, float y, float z)
    {
        GameObject created = new GameObject(name);
        created.transform.position = new Vector3(x, y, z);
        return created;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }
}
