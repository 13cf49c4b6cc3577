/*
 * Wraps one AudioSource on an instance of the Sound prefab that survives scene loads. Generate
 * places the instance under the SoundController object, whose transform each Awake stores in the
 * static parent. Initialize then adds the source and loads the clip, and Play restarts playback.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
	private static Transform parent;

	private string fileName;

	public AudioSource			audioSource;
	
	private bool once;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		parent = GameObject.Find("SoundController").transform;
	}

	void Start()
	{
		
	}

	void Update()
	{
		if ( once )
		{
			if ( GetComponent<AudioSource>().isPlaying == false ) GetComponent<AudioSource>().Stop();
		}
	}

	public void Play()
	{
		// Stops first, so Play always starts the clip from the beginning.
		Stop();

		GetComponent<AudioSource>().Play();
	}
	
	public void Stop()
	{
		if ( GetComponent<AudioSource>().isPlaying == true ) GetComponent<AudioSource>().Stop();
	}
	
	public void Initialize(string fileName, bool loop)
	{
		this.fileName = fileName;
		
		// Each call adds another AudioSource component.
		audioSource = gameObject.AddComponent<AudioSource>();

		audioSource.clip = Utility.LoadAudioClip(fileName);
		audioSource.loop = loop;
		audioSource.playOnAwake = false;
	}
	
	public void Reload()
	{
		audioSource.clip = Utility.LoadAudioClip(fileName);
	}
	
	public static Sound Generate(string fileName, bool once, bool loop)
	{
		Sound sound = Utility.MakeInstance<Sound>("Prefab/Sound");
		sound.transform.SetParent(parent);
		
		sound.Initialize(fileName, loop);
		sound.once = once;
		
		return sound;
	}
}
