// Stand-in for Unity's built-in components: physics, rendering, sound and animation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
	}
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}
	public class SphereCollider : Collider { }

	public class Collision
	{
		public Collision(Collider collider) { this.collider = collider; }
		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics
	{
		// Against the enabled box colliders of active objects on the mask's layers, as axis-aligned boxes; the nearest hit.
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = end - start;
			float best = float.MaxValue;
			foreach (GameObject go in Engine.objects)
			{
				if (go.destroyed || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (BoxCollider box in go.components.OfType<BoxCollider>())
				{
					if (!box.enabled) continue;
					Vector3 min = go.transform.position + box.center - box.size / 2f, max = min + box.size;
					float t0 = 0f, t1 = 1f;
					if (!Slab(start.x, d.x, min.x, max.x, ref t0, ref t1) || !Slab(start.y, d.y, min.y, max.y, ref t0, ref t1)
						|| !Slab(start.z, d.z, min.z, max.z, ref t0, ref t1) || t0 >= best) continue;
					best = t0;
					hitInfo.point = start + d * t0;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}

		static bool Slab(float s, float d, float min, float max, ref float t0, ref float t1)
		{
			if (Math.Abs(d) < 1e-9f) return s >= min && s <= max;
			float a = (min - s) / d, b = (max - s) / d;
			if (a > b) { float t = a; a = b; b = t; }
			t0 = Math.Max(t0, a);
			t1 = Math.Min(t1, b);
			return t0 <= t1;
		}
	}

	public class Camera : Behaviour
	{
		// The first enabled camera on an active object tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
					if (!go.destroyed && go.activeInHierarchy && go.CompareTag("MainCamera") && go.GetComponent<Camera>() is Camera c && c.enabled)
						return c;
				return null;
			}
		}
	}

	public class Texture : Object { }
	public class Cubemap : Texture { }

	public class Material : Object
	{
		internal readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
		public void SetTexture(string name, Texture value) { values[name] = value; }
		public Texture GetTexture(string name) { return values.TryGetValue(name, out object v) ? v as Texture : null; }
		public void SetVector(string name, Vector3 value) { values[name] = value; }
		public void SetFloat(string name, float value) { values[name] = value; }
		public float GetFloat(string name) { return values.TryGetValue(name, out object v) ? (float)v : 0f; }
		public override string ToString()
		{
			return string.Join(" ", values.Select(kv => kv.Key + "=" + (kv.Value is Object o ? o.name : kv.Value)));
		}
	}

	public class Renderer : Behaviour
	{
		public Material material = new Material();
	}

	public class AudioClip : Object { }

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour
	{
		// An audible play prints one line.
		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null && AudioListener.volume > 0f && enabled) Console.WriteLine("[sound] " + clip.name);
		}
	}

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		}
		// Linear between keys.
		public float Evaluate(float t)
		{
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (t < keys[i].time)
					return Mathf.Lerp(keys[i - 1].value, keys[i].value, (t - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
			return keys[keys.Length - 1].value;
		}
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public int intParameter;
	}

	public class AnimationClip : Object
	{
		internal readonly List<Tuple<string, AnimationCurve>> curves = new List<Tuple<string, AnimationCurve>>();
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
		/// <summary>
		/// The relativePath and type arguments are ignored in this stub, so every curve acts on the
		/// animated object's own Transform, unlike Unity, which binds the curve to the component of
		/// that type on the child object found at relativePath.
		/// </summary>
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			curves.Add(Tuple.Create(propertyName, curve));
		}
		public void AddEvent(AnimationEvent e) { events.Add(e); }
		public float length
		{
			get { return Math.Max(curves.Select(c => c.Item2.keys.Last().time).DefaultIfEmpty(0f).Max(), events.Select(e => e.time).DefaultIfEmpty(0f).Max()); }
		}
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		AnimationClip playing;
		float playTime;
		public AnimationClip clip;

		public void AddClip(AnimationClip clip, string newName) { clip.name = newName; clips[newName] = clip; }
		public bool isPlaying { get { return playing != null; } }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string animation)
		{
			if (!clips.TryGetValue(animation, out AnimationClip c))
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			playing = c;
			playTime = 0f;
			return true;
		}

		// Sets the curves' values each frame; at the end exactly the last keys, then stops. Events fire when passed.
		internal void Step(float dt)
		{
			if (playing == null) return;
			AnimationClip c = playing;
			float from = playTime;
			playTime = Math.Min(playTime + dt, c.length);
			foreach (var curve in c.curves)
			{
				Vector3 p = transform.localPosition;
				float v = playTime >= c.length ? curve.Item2.keys.Last().value : curve.Item2.Evaluate(playTime);
				// Only the three localPosition axes are applied in this stub, and a curve on any
				// other property name is silently skipped, unlike Unity, which animates any bound
				// property.
				switch (curve.Item1)
				{
					case "localPosition.x": p.x = v; break;
					case "localPosition.y": p.y = v; break;
					case "localPosition.z": p.z = v; break;
				}
				transform.localPosition = p;
			}
			if (playTime >= c.length) playing = null;
			foreach (AnimationEvent e in c.events)
				if (e.time <= playTime && (e.time > from || (from == 0f && e.time == 0f)))
					gameObject.SendMessage(e.functionName, e.intParameter);
		}
	}
}
