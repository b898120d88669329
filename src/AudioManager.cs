/*
 * Plays named audio clips loaded from the Resources "Audio/" folder, each as a child object cloned
 * from soundPrefab, and destroys each one once it should have finished. Awake creates the empty
 * clip table and sound list, and Start fills the table, so PlaySound finds clips only after Start
 * has run. Every played sound goes into one shared list, which Update scans to expire sounds,
 * globalPitch rewrites, and volume ducking counts.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviourSingleton<AudioManager> {
	#region public properties
	public GameObject soundPrefab;
	#endregion
	
	#region private properties
	private AudioListener listener;
	
	Dictionary<string,AudioClip> audioClips;

	List<Sound> sounds;
	#endregion
	
	#region classes
	public class Sound {
		public AudioSource source;
		public float destroyTime;
	}

	public class SoundConfig {
		public Vector2? where = null;
		public bool loop = false;
		public float baseVolume = 1f;
		public bool destroyDuplicated = false;
		public bool volumeDownIfDuplicated = false;
		public bool randomizePitch = false;
	}
	#endregion

	private float pitch = 1f;
	
		
	#region Miscelaneous Actions

	void Awake() {
		listener = Camera.main.GetComponent<AudioListener>();
		if(listener==null) Debug.LogError("Audio: where's the listener? set it.");
		
		audioClips = new Dictionary<string, AudioClip>();
		sounds = new List<Sound>();
	}

	void Start() {
		AudioClip[] clips = Resources.LoadAll<AudioClip>("Audio/");
		foreach (AudioClip c in clips) {
			// Clip names must be unique, since Dictionary.Add throws on a duplicate key.
			audioClips.Add(c.name, c);
		}
	}

	void Update() {
		// The index advances only when nothing is removed, so the item that shifts into slot i is
		// not skipped.
		for(int i = 0; i<sounds.Count; ) {
			Sound s = sounds[i];
			if(Time.realtimeSinceStartup > s.destroyTime) {
				Destroy (s.source.gameObject);
				sounds.RemoveAt(i);
			}
			else {
				i++;
			}
		}
	}

	public float globalPitch {
		get { return pitch; }
		set {
			pitch = value;
			foreach (Sound s in sounds) {
				if(s.source != null) s.source.pitch = pitch;
			}
		}
	}

	public Sound PlaySound(string what, SoundConfig config = null) {
		AudioClip clip;
		if (audioClips.TryGetValue(what, out clip)) {
			return CreateSound(clip, config != null ? config : new SoundConfig());
		} else {
			Debug.LogWarning("Audio: " + what + " wasnt found.");
			// Unknown names return null, so callers must check the result before passing it to
			// RemoveSound.
			return null;
		}
	}

	public void RemoveSound(Sound sound) {
		Destroy(sound.source.gameObject);
		sounds.Remove(sound);
	}
	#endregion

	#region private methods
	private Sound CreateSound(AudioClip clip, SoundConfig config) {
		Vector2 position = config.where!=null ? config.where.Value : new Vector2(0f, 0f);
		Transform t = (Instantiate(soundPrefab, position, new Quaternion()) as GameObject).transform;
		t.gameObject.name ="sound " + clip.name;
		t.parent = transform;
		DontDestroyOnLoad(t.gameObject);
		t.audio.clip = clip;
		t.audio.pan = 0f;
		if (config.volumeDownIfDuplicated) {
			int number = 0;
			foreach (Sound s in sounds) {
				if(s.source.clip == clip) number++;
			}
		
			// With two copies of the clip already playing, the volume is 1 - 2*0.25 = 0.5. From
			// three copies on, the 0.35 floor applies.
			t.audio.volume= Mathf.Max (0.35f, 1f - number*0.25f);
		}

		// baseVolume scales the ducked value, or the prefab's own volume when ducking is off.
		t.audio.volume *= config.baseVolume;

		t.audio.pitch = globalPitch;
	
		if(config.randomizePitch) {
			// A random pitch replaces globalPitch and lands between 0.7 and 1.3.
			t.audio.pitch = 0.7f + Random.Range(0f,0.6f);
		}
		
		t.audio.loop = config.loop;
		t.audio.Play ();

		// The lifetime is the clip length divided by the pitch, plus one second. For example, a 2
		// s clip at pitch 0.8 lives 3.5 s. Looping sounds never expire and are removed only
		// through RemoveSound.
		Sound sound = new Sound {
			source = t.audio,
			destroyTime = config.loop ? Mathf.Infinity : Time.realtimeSinceStartup + clip.length / t.audio.pitch + 1f
		};

		sounds.Add(sound);
		return sound;
	}
	#endregion
}
