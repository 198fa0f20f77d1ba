// Stand-in for the Unity 4 engine parts that a scene or prefab attaches (Renderer, Material,
// Collider, Rigidbody, Animation, AudioSource, Camera). What only a renderer, physics or a sound card
// would do is kept as plain state; a clip, whose art is missing, plays for a placeholder 1 s of
// scaled time divided by its speed, and a sound for 1 s.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Material : Object
	{
		public Color color { get; set; }
		public Texture mainTexture { get; set; }
		public void SetColor(string propertyName, Color color) { this.color = color; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; } = new Material();
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class Collision
	{
		public Collision(GameObject gameObject) { this.gameObject = gameObject; }
		public GameObject gameObject { get; private set; }
	}

	public sealed class Rigidbody : Component
	{
		public bool useGravity { get; set; } = true;
		public Vector3 velocity { get; set; }
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) { }
	}

	public enum QueueMode { CompleteOthers, PlayNow }

	public sealed class AnimationState
	{
		public float speed { get; set; } = 1f;
	}

	public sealed class Animation : Behaviour, Engine.ITicking
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		readonly Queue<string> queued = new Queue<string>();
		string playing;
		float left;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}

		public bool Play(string animation)
		{
			queued.Clear();
			Begin(animation);
			Engine.Print("[anim] " + name + " " + animation);
			return true;
		}

		void Begin(string clip) { playing = clip; left = 1f; }

		public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers); }

		public AnimationState PlayQueued(string animation, QueueMode queue)
		{
			Engine.Print("[anim] " + name + " " + animation + " queued");
			if (playing == null || queue == QueueMode.PlayNow) { queued.Clear(); Begin(animation); }
			else queued.Enqueue(animation);
			return this[animation];
		}

		public void Stop() { playing = null; queued.Clear(); }

		public bool IsPlaying(string name) { return playing == name; }

		void Engine.ITicking.Tick()
		{
			if (playing == null || !enabled) return;
			left -= Time.deltaTime * this[playing].speed;
			if (left > 0f) return;
			if (queued.Count > 0) Begin(queued.Dequeue()); else playing = null;
		}
	}

	public sealed class AudioSource : Behaviour, Engine.ITicking
	{
		float left;
		public bool mute { get; set; }
		public bool isPlaying { get { return left > 0f; } }

		public void Play()
		{
			left = 1f;
			Engine.Print("[sound] " + name);
		}

		public void Stop() { left = 0f; }
		public void Pause() { left = 0f; }

		void Engine.ITicking.Tick() { left -= Engine.FrameTime; }
	}

	public sealed class Camera : Behaviour
	{
		public float depth { get; set; }

		public static Camera main
		{
			get
			{
				GameObject g = GameObject.FindWithTag("MainCamera");
				return g == null ? null : g.GetComponent<Camera>();
			}
		}

		// A plain view: the screen's centre plus the offset from the camera, Screen.height/10 pixels a unit.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			float unit = Screen.height / 10f;
			return new Vector3(Screen.width / 2f + d.x * unit, Screen.height / 2f + d.y * unit, d.z);
		}
	}
}
