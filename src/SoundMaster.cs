using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays one music track at a time on an object named "MainAudioShot", found by name each frame,
/// plus one-shot effects; all state is static and shared by every instance.
/// </summary>
public class SoundMaster : MonoBehaviour
{
    private static GameObject CameraObject;
	/// <summary>
	/// Static, so clips and the sound dictionary load once per run even when a new scene creates
	/// another SoundMaster.
	/// </summary>
	private static bool init = false;		//flag
	private string mainMenuPath = "SoundMaterials/Music/MainMenu/menu";
	private string gamePath = "SoundMaterials/Music/Game/game";
	private string soundsPath = "SoundMaterials/Sounds/";		//path to Sounds folder
	
	private static AudioClip menuClip;
	private static AudioClip gameClip;
	private static int volumeMusic;
	private static int volumeSound;
	private static Dictionary<string, AudioClip> AudioClips;	//dictionary sounds
	/// <summary>
	/// 0 selects the menu clip and 1 the game clip; any other value plays no music.
	/// </summary>
	private static int musicType;

	public static AudioClip clip;
	// Use this for initialization
	void Start ()
	{
		if (!init)
		{
			// Init must run before the music below, because it sets musicType, the clips and
			// volumeMusic.
			Init();
		}

		musicType = Menu.GetMusicType();
		if (musicType == 0)
		{
			CreateAndPlayObject("MainAudioShot", volumeMusic / 100f, menuClip, 0f);
		}
		else if (musicType == 1)
		{
			CreateAndPlayObject("MainAudioShot", volumeMusic / 100f, gameClip, 0f);
		}

		if (CameraObject == null)
		{
			if (GameObject.Find("MenuCamera"))		//if this is menu scene
			{		
				SetCamera(GameObject.Find("MenuCamera"));
			}

			if (GameObject.Find("CameraMainShip"))		//if this is game scene
			{		
				// In the game scene this runs after the menu check, so "CameraMainShip" wins if
				// both cameras exist.
				SetCamera(GameObject.Find("CameraMainShip"));
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		//destroy the music object if the game has ended
		if (Menu.GetEndGame())
		{
			if (GameObject.Find("MainAudioShot") != null)
			{
				Destroy(GameObject.Find("MainAudioShot"));
			}
			// Returning here keeps the music branch below from creating a new track after the game
			// ends.
			return;
		}

		//cheking of subsequent song
		if (GameObject.Find("MainAudioShot") != null)		//if song ia worked
		{
			if (musicType != Menu.GetMusicType())		//if music type is another
			{
				musicType = Menu.GetMusicType();
				// The next frame finds no track and starts the clip for the new type.
				Destroy(GameObject.Find("MainAudioShot"));		//destroy current object
			}
			else if (!GameObject.Find("MainAudioShot").GetComponent<AudioSource>().isPlaying)		//if song complete
			{
				// Removing a finished track makes the else branch restart it, so music loops.
				Destroy(GameObject.Find("MainAudioShot"));
			}
		}
		else
		{
			musicType = Menu.GetMusicType();
			if (musicType == 0)
			{
				CreateAndPlayObject("MainAudioShot", volumeMusic / 100f, menuClip, 0f);
			}
			else if (musicType == 1)
			{
				CreateAndPlayObject("MainAudioShot", volumeMusic / 100f, gameClip, 0f);
			}
		}

		
		//check volume
		CheckVolume();
	}

	//checl for volume changed
	private void CheckVolume()
	{
		if (volumeMusic != Menu.GetMusicVolume())
		{
			volumeMusic = Menu.GetMusicVolume();
			if (GameObject.Find("MainAudioShot"))
			{
				// Menu volumes are 0..100 and AudioSource takes 0..1, e.g. 75 gives 0.75.
				GameObject.Find("MainAudioShot").GetComponent<AudioSource>().volume = volumeMusic / 100f;
			}
		}

		//check volume of sound volume
		volumeSound = Menu.GetSoundVolume();
	}
	
	//share 2d
	//creates object with audiosource ton object name and plays clip
	private static void CreateAndPlayObject(string objectName, float volume, AudioClip clip, float pan)
	{
		if (clip != null)
		{
			GameObject gameObject = new GameObject(objectName);
			AudioSource audioSource = gameObject.AddComponent<AudioSource>();
			audioSource.clip = clip;
			audioSource.playOnAwake = false;
			audioSource.volume = volume;
			audioSource.Play();
			gameObject.GetComponent<AudioSource>().pan = pan;
			// Every created object removes itself when the clip ends.
			Destroy(gameObject, clip.length);
		}
	}

	//init seld-variables
	private void Init()
	{
		menuClip = new AudioClip();
		gameClip = new AudioClip();
		AudioClips = new Dictionary<string, AudioClip>();

		//dictinary of sound
		Object[] objArr = Resources.LoadAll(soundsPath, typeof(AudioClip));
		for (int i = 0, cnt = objArr.Length; i < cnt; ++i)
		{
			// Add throws on a duplicate name, so clip names under the Sounds folder must be
			// unique.
			AudioClips.Add(objArr[i].name, (AudioClip)objArr[i]);
		}

		//init volume of music and sound volume
		volumeMusic = Menu.GetMusicVolume();
		volumeSound = Menu.GetSoundVolume();

		//init audio clips of music
		menuClip = (AudioClip)Resources.Load(mainMenuPath);
		gameClip = (AudioClip)Resources.Load(gamePath);

		//init current type of music
		musicType = Menu.GetMusicType();
		
		init = true;		//flag
	}

	public static void Play2D(string nameSound, string nameObject, float volume, float pan)
	{
		if (AudioClips.ContainsKey(nameSound))
		{
			// The effect volume scales the global sound volume, e.g. 80 and 0.5 give 0.4.
			CreateAndPlayObject(nameObject, volumeSound / 100f * volume, AudioClips[nameSound], pan);
		}
	}

	//share 3d
	public static void Play3D(float maxLength, Vector3 vec, string nameSound, string nameObject, float pan)
	{
		float volume, distance;
		distance = Mathf.Sqrt((CameraObject.transform.position.x - vec.x) * (CameraObject.transform.position.x - vec.x) + 
		                      (CameraObject.transform.position.y - vec.y) * (CameraObject.transform.position.y - vec.y) +
		                      (CameraObject.transform.position.z - vec.z) * (CameraObject.transform.position.z - vec.z));
		
		// Sounds at or beyond maxLength are skipped.
		if (distance < maxLength)
		{
			// Falls off linearly, e.g. distance 25 with maxLength 100 gives 0.75.
			volume = 1.0f - distance / maxLength;
            if (AudioClips.ContainsKey(nameSound))
            {
                CreateAndPlayObject(nameObject, volumeSound / 100f * volume, AudioClips[nameSound], pan);
            }
		}
	}

	public static void SetCamera(GameObject obj)
	{
		CameraObject = obj;
	}
}
