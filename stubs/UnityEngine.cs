// Stand-in for the Unity engine, which is not rebuilt here: its values, settings and plain
// components, with only the members the game's scripts call. AudioSource counts its plays so the
// host can show them.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			t = Math.Clamp (t, 0f, 1f);
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public override string ToString () => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public override string ToString () => $"({x:0.##}, {y:0.##})";
	}

	/// <summary>
	/// A rotation kept as its angles in degrees about x, y and z; the scripts only copy rotations
	/// and turn them about one axis at a time.
	/// </summary>
	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion Euler (float x, float y, float z) => new Quaternion { eulerAngles = new Vector3 (x, y, z) };
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color gray => new Color (0.5f, 0.5f, 0.5f);
		public static Color white => new Color (1, 1, 1);
		public override string ToString () => $"RGBA({r}, {g}, {b}, {a})";
	}

	public static class AudioListener {
		public static float volume = 1;
		public static bool pause;
	}

	/// <summary>
	/// Kept in memory for the run; a missing key reads 0.
	/// </summary>
	public static class PlayerPrefs {
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key) => ints.TryGetValue (key, out int value) ? value : 0;
		public static void SetInt (string key, int value) => ints [key] = value;
	}

	public class AudioSource : Behaviour {
		public int plays;
		public void Play () => plays++;
	}

	public class Animator : Behaviour { }

	public class Collider : Component { }

	public class Collision {
		public GameObject gameObject { get; }
		public Collision (GameObject other) => gameObject = other;
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Material : Object {
		public Texture mainTexture;
		public Color color = Color.white;
	}

	public class Renderer : Component {
		public Material material;
	}

	public class SplatPrototype {
		public Texture2D texture;
		public Vector2 tileSize;
		public float smoothness;
	}

	public class TerrainData {
		public SplatPrototype[] splatPrototypes = new SplatPrototype[0];
	}

	public class Terrain : Behaviour {
		public TerrainData terrainData = new TerrainData ();
	}
}

namespace UnityEngine.UI {

	public class Image : Behaviour {
		float fill;
		public float fillAmount { get => fill; set => fill = Math.Clamp (value, 0f, 1f); }
	}

	public class Text : Behaviour {
		public string text;
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}
}

namespace UnityEngine.SocialPlatforms {

	public interface ISocialPlatform { }
}
