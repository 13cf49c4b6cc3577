using UnityEngine;
using System;

/// <summary>
/// Resident pulsing loading indicator; only the first instance survives scene loads.
/// </summary>
public class Loading : MonoBehaviour {
	static Loading instance;
	static bool display = false;
	static float timer = 0.0f;
	static bool enableOld = false;
	static bool enable = false;
	static bool prepared = false;

	void Awake() {
		if (instance != null) {
			// destroy new one
			Destroy(gameObject);
		}
		else {
			// for resident object
			DontDestroyOnLoad(gameObject);

			instance = this;
			// Resets the static state, which outlives any single instance.
			enable = enableOld = false;
			prepared = false;
			Off();
		}
	}
	
	public static void Prepare() {
		if (prepared) {
			return;
		}
		prepared = true;
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// enableOld holds the previous frame's state, so a change between frames can be detected.
		enableOld = enable;
		enable = display;
		instance.GetComponent<Renderer>().enabled = enable;
			
		Color c = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		// Alpha swings between 0.5 and 1 over 40 frames; c is not applied to any renderer here.
		c.a = Mathf.Abs(Mathf.Sin(timer / 40.0f * (float)Math.PI)) * 0.5f + 0.5f;
		transform.position	= new Vector2(0.0f, 0.0f);
		// Scale pulses from 1.0 to 1.2 every 60 frames, then is multiplied by 100.
		float size = Mathf.Sin(timer / 30.0f * (float)Math.PI) * 0.1f + 1.1f;
		transform.localScale = new Vector2(size * 100.0f, size * 100.0f);
		// Timing counts frames rather than seconds, so the pulse speed depends on frame rate.
		timer += 1.0f;
	}

	public static void On() {
		display = true;
	}

	public static void Off() {
		display = false;
	}

	public static bool CheckOn() {
		if (instance == null) {
			return(false);
		}
		else {
			// Returns the renderer state, which Update sets from the display flag each frame.
			return(instance.GetComponent<Renderer>().enabled);
		}
	}
}
