// Stand-in for the Unity engine's built-in components and attributes. No physics is simulated
// (the host fires the trigger messages), nothing is rendered; sounds and gizmos print what they
// are asked.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
	}
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
	}
	public class CapsuleCollider : Collider {}

	public enum ForceMode { Impulse }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		/// <summary>An impulse on a body of unit mass.</summary>
		public void AddForce(Vector3 force, ForceMode mode) { velocity += force; }
		public void Sleep() { velocity = Vector3.zero; }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Clear and Emit do nothing here, so no particles ever exist; in Unity, Emit creates count
		/// particles at once and Clear removes the live ones.
		/// </summary>
		public void Clear() {}
		public void Emit(int count) {}
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public bool enabled;
		public float weight;
		public float time;
		public float speed = 1f;
		public float length { get { return clip.length; } }
	}

	/// <summary>An enabled state's time advances by its speed each frame; the clip stops at its ends.</summary>
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		readonly List<AnimationState> states = new List<AnimationState>();

		public void AddClip(AnimationClip clip, string name)
		{
			states.Add(new AnimationState { name = name, clip = clip });
			if (this.clip == null) this.clip = clip;
		}
		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
		public bool isPlaying { get { return states.Any(s => s.enabled); } }

		public bool Play(string name)
		{
			var state = this[name];
			if (state == null) return false;
			foreach (var s in states) if (s != state) s.enabled = false;
			if (!state.enabled) state.time = state.speed < 0 ? state.length : 0;
			state.enabled = true;
			state.weight = 1f;
			return true;
		}
		public void Stop() { foreach (var s in states) { s.enabled = false; s.time = 0; } }

		void Update()
		{
			foreach (var s in states.Where(s => s.enabled && s.speed != 0)) {
				s.time += s.speed * Time.deltaTime;
				if (s.time >= s.length || s.time <= 0) {
					s.time = Math.Max(0, Math.Min(s.length, s.time));
					s.enabled = false;
				}
			}
		}
	}

	public class AudioClip : Object {}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) { Engine.Print("Sound: " + (clip == null ? "(none)" : clip.name)); }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader here, so the result is never null; Unity returns null when
		/// no shader has that name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class ScriptableObject : Object {}

	public static class Gizmos
	{
		public static Color color;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		static void Draw(string shape, Vector3 center, string size)
		{
			Engine.Print("Gizmo: " + shape + " at " + matrix.MultiplyPoint(center) + " size " + size + " " + color);
		}
		public static void DrawWireCube(Vector3 center, Vector3 size) { Draw("wire cube", center, size.ToString()); }
		public static void DrawCube(Vector3 center, Vector3 size) { Draw("cube", center, size.ToString()); }
		public static void DrawWireSphere(Vector3 center, float radius) { Draw("wire sphere", center, radius.ToString("F2")); }
		public static void DrawSphere(Vector3 center, float radius) { Draw("sphere", center, radius.ToString("F2")); }
	}

	public static class GUI
	{
		/// <summary>No one presses an immediate-mode button here.</summary>
		public static bool Button(Rect position, string text) { return false; }
	}

	public enum SystemLanguage { English }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal readonly Type m_Type;
		public RequireComponent(Type type) { m_Type = type; }
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) {}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) {}
	}
}
