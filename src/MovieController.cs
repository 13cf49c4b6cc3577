/*
 * Loads movie.mp4 from persistentDataPath into a scene MediaPlayerCtrl. It sets the static
 * Finished flag when playback ends or the first mouse button is pressed. Lookups and loading run
 * only while the static references are null.
 */
using UnityEngine;

public class MovieController : MonoBehaviour {
	public static GameObject videoManager;
	public static MediaPlayerCtrl mediaPlayerCtrl;
	public static bool Finished;

	void Awake () {
		Finished = false;
		if (videoManager == null) {
			videoManager = GameObject.Find("VideoManager");
			videoManager.transform.localScale = new Vector3(640.0f, 908.8f, 1.0f);
		}

		if (mediaPlayerCtrl == null) {
			mediaPlayerCtrl = FindObjectOfType<MediaPlayerCtrl>();
			mediaPlayerCtrl.Load("file://" + Application.persistentDataPath + "/movie.mp4");
			mediaPlayerCtrl.OnEnd += () => {
				Finish();
			};
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0)) {
			Finish();
		}
		mediaPlayerCtrl.Play();
	}

	public static void Finish() {
		Finished = true;
	}
}
