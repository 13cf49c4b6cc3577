// Stand-in for the engine's built-in components. Nothing is drawn and no physics runs: each
// component keeps the values the game sets, the camera converts between screen and world
// points, audio sources know whether they are playing, and an Animator follows the minimal
// controller written in the prefab file.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4,
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public float depth;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

		/// <summary>
		/// Unlike Unity, which wants the camera enabled, this returns the first Camera on a
		/// MainCamera-tagged object even if that camera is disabled.
		/// </summary>
		public static Camera main
		{
			get {
				foreach(GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) {
					Camera c = go.GetComponent<Camera>();
					if(c != null) return c;
				}
				return null;
			}
		}

		float Aspect
		{
			get { return rect.width * Screen.width / (rect.height * Screen.height); }
		}

		/// <summary>
		/// Every camera counts as orthographic and unrotated here, unlike in Unity, and point.z is
		/// returned as the world z, where Unity reads it as the distance in front of the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 point)
		{
			float vx = (point.x / Screen.width - rect.x) / rect.width;
			float vy = (point.y / Screen.height - rect.y) / rect.height;
			Vector3 p = transform.position;
			return new Vector3(p.x + (vx - 0.5f) * 2f * orthographicSize * Aspect, p.y + (vy - 0.5f) * 2f * orthographicSize, point.z);
		}

		/// <summary>
		/// Likewise the z returned is point.z unchanged, not Unity's distance from the camera.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			Vector3 p = transform.position;
			float vx = (point.x - p.x) / (2f * orthographicSize * Aspect) + 0.5f;
			float vy = (point.y - p.y) / (2f * orthographicSize) + 0.5f;
			return new Vector3((vx * rect.width + rect.x) * Screen.width, (vy * rect.height + rect.y) * Screen.height, point.z);
		}

		internal override void CopyTo(Component copy)
		{
			base.CopyTo(copy);
			Camera c = (Camera)copy;
			c.orthographicSize = orthographicSize;
			c.rect = rect;
			c.depth = depth;
			c.clearFlags = clearFlags;
		}
	}

	public class Canvas : Behaviour
	{
		public bool overrideSorting;
		public int sortingOrder;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;

		internal override void CopyTo(Component copy)
		{
			((Renderer)copy).enabled = enabled;
			((Renderer)copy).sortingOrder = sortingOrder;
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		internal override void CopyTo(Component copy)
		{
			base.CopyTo(copy);
			((SpriteRenderer)copy).sprite = sprite;
			((SpriteRenderer)copy).color = color;
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// Never gives null, unlike Unity for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			return new Shader { objectName = name };
		}
	}

	public class Material : Object
	{
		public Shader shader;

		public Material(Shader shader)
		{
			this.shader = shader;
			objectName = shader == null ? string.Empty : shader.name;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float volume = 1f;
		bool playing;
		float startedAt;

		public bool isPlaying
		{
			get {
				if(playing && !loop && clip != null && Time.realtimeSinceStartup - startedAt >= clip.length) playing = false;
				return playing && clip != null;
			}
		}

		public void Play()
		{
			playing = true;
			startedAt = Time.realtimeSinceStartup;
		}

		public void Stop()
		{
			playing = false;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public bool isKinematic;
		public float gravityScale = 1f;
	}

	public class Rigidbody : Component
	{
	}

	public class CircleCollider2D : Behaviour
	{
		public float radius = 0.5f;
	}

	public class Animation : Behaviour
	{
		public float speed = 1f;
	}

	public struct AnimatorStateInfo
	{
		public int shortNameHash;
	}

	public class AnimatorControllerParameter
	{
		public string name;
	}

	// The minimal controller a prefab file writes: states (the first is where it starts), the
	// state each trigger leads to, and the state that follows another by itself.
	internal class AnimatorController
	{
		public string entry;
		public Dictionary<string, string> triggers = new Dictionary<string, string>();
		public Dictionary<string, string> follows = new Dictionary<string, string>();

		public AnimatorController(string spec)
		{
			foreach(string token in spec.Split(',')) {
				if(token.Contains(">")) {
					string[] pair = token.Split('>');
					triggers[pair[0]] = pair[1];
				}
				else if(token.Contains("~")) {
					string[] pair = token.Split('~');
					follows[pair[0]] = pair[1];
					if(entry == null) entry = pair[0];
				}
				else if(entry == null) {
					entry = token;
				}
			}
		}
	}

	public class Animator : Behaviour
	{
		// Frames a state plays before the state that follows it takes over.
		const float StateFrames = 20f;

		internal AnimatorController controller;
		internal string state;
		float stateTime;
		HashSet<string> setTriggers = new HashSet<string>();
		public float speed = 1f;

		public bool isInitialized
		{
			get { return controller != null && gameObject.activeInHierarchy; }
		}

		public AnimatorControllerParameter[] parameters
		{
			get {
				if(controller == null) return new AnimatorControllerParameter[0];
				return controller.triggers.Keys.Select(t => new AnimatorControllerParameter { name = t }).ToArray();
			}
		}

		public string CurrentState
		{
			get { return state ?? controller?.entry; }
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { shortNameHash = StringToHash(CurrentState ?? string.Empty) };
		}

		public void SetTrigger(string name)
		{
			setTriggers.Add(name);
		}

		public void ResetTrigger(string name)
		{
			setTriggers.Remove(name);
		}

		/// <summary>
		/// The layer and normalizedTime are ignored here, so the state always starts from its
		/// beginning.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime)
		{
			state = stateName;
			stateTime = 0f;
		}

		public static int StringToHash(string name)
		{
			unchecked {
				int hash = (int)2166136261;
				foreach(char c in name) hash = (hash ^ c) * 16777619;
				return hash;
			}
		}

		internal void Advance()
		{
			if(controller == null || speed <= 0f || !enabled || !gameObject.activeInHierarchy) return;
			if(state == null) state = controller.entry;
			foreach(string trigger in setTriggers) {
				if(controller.triggers.TryGetValue(trigger, out string target)) {
					setTriggers.Remove(trigger);
					state = target;
					stateTime = 0f;
					return;
				}
			}
			stateTime += speed;
			// A state lasts StateFrames Advance calls at speed 1 (10 calls at speed 2), not its
			// clip's length as in Unity.
			if(stateTime >= StateFrames && controller.follows.TryGetValue(state, out string next)) {
				state = next;
				stateTime = 0f;
			}
		}

		internal override void CopyTo(Component copy)
		{
			base.CopyTo(copy);
			((Animator)copy).controller = controller;
		}
	}
}
