// Stand-in for the Unity engine's built-in components: Camera, BoxCollider, Collider2D, Physics,
// renderers, TextMesh, Font, Animator, Animation, AudioSource, textures and UI.Text. Not Unity:
// nothing is drawn or heard; each keeps the state the scripts set and read. See README.md.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	/// <summary>Orthographic, looking along +z; maps screen points to the world under them.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public bool orthographic = true;

		/// <summary>The first enabled camera on an active object.</summary>
		public static Camera main
		{
			get
			{
				// Takes the first enabled camera on an active object whatever its tag, while
				// Unity's Camera.main returns only a camera tagged MainCamera.
				foreach (GameObject o in Engine.objects)
				{
					Camera camera = o.GetComponent<Camera>();
					if (camera != null && camera.enabled && o.activeInHierarchy)
					{
						return camera;
					}
				}
				return null;
			}
		}

		float HalfWidth => orthographicSize * Screen.width / Screen.height;

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3(
				eye.x + (position.x / Screen.width - 0.5f) * 2f * HalfWidth,
				eye.y + (position.y / Screen.height - 0.5f) * 2f * orthographicSize,
				eye.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3(
				((position.x - eye.x) / (2f * HalfWidth) + 0.5f) * Screen.width,
				((position.y - eye.y) / (2f * orthographicSize) + 0.5f) * Screen.height,
				position.z - eye.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 point = ScreenToWorldPoint(new Vector3(position.x, position.y, 0f));
			return new Ray(point, new Vector3(0f, 0f, 1f));
		}
	}

	public class BoxCollider : Behaviour
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}

	public class Collider2D : Behaviour { }

	public static class Physics
	{
		/// <summary>Hits the enabled BoxCollider on an active object whose box holds the ray's
		/// point in x and y, the nearest in z first.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (GameObject o in Engine.objects)
			{
				BoxCollider box = o.GetComponent<BoxCollider>();
				if (box == null || !box.enabled || !o.activeInHierarchy)
				{
					continue;
				}
				Vector3 scale = o.transform.lossyScale;
				Vector3 middle = o.transform.position + Vector3.Scale(box.center, scale);
				float halfX = Math.Abs(box.size.x * scale.x) / 2f, halfY = Math.Abs(box.size.y * scale.y) / 2f;
				// Only the ray's origin in x and y is tested, and the smallest box-centre z wins;
				// direction and length are ignored, unlike Unity, which casts along the ray
				// against all 3D colliders.
				if (Math.Abs(ray.origin.x - middle.x) <= halfX && Math.Abs(ray.origin.y - middle.y) <= halfY && middle.z < nearest)
				{
					nearest = middle.z;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Material : Object { }

	public class Sprite : Object { }

	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum TextAlignment { Left, Center, Right }

	public struct CharacterInfo
	{
		public int advance;
	}

	/// <summary>Every character has the same advance.</summary>
	public class Font : Object
	{
		public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
		{
			info = new CharacterInfo { advance = 5 };
			return true;
		}
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Color color = Color.white;
		public Font font;
		public float characterSize = 1f;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor anchor;
		public TextAlignment alignment;
	}

	/// <summary>Nothing is animated here: the scripts' parameters are taken and dropped.</summary>
	public class Animator : Behaviour
	{
		public float speed = 1f;

		public void SetBool(string name, bool value) { }
	}

	public class AnimationState
	{
		public float time;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState state))
				{
					states[name] = state = new AnimationState();
				}
				return state;
			}
		}

		/// <summary>
		/// Plays nothing and always returns true; Unity returns false when the named clip cannot be
		/// played.
		/// </summary>
		public bool Play(string animation) => true;

		internal override Component CloneFor(GameObject newOwner)
		{
			var copy = (Animation)base.CloneFor(newOwner);
			copy.states = new Dictionary<string, AnimationState>();
			return copy;
		}
	}

	/// <summary>Plays nothing; time runs from Play, holds on Pause and goes back to 0 on Stop.</summary>
	public class AudioSource : Behaviour
	{
		public bool mute;
		public float volume = 1f;
		double startedAt;
		float heldTime;

		public bool isPlaying { get; private set; }
		/// <summary>
		/// With no clip, time keeps growing and isPlaying stays true until Stop or Pause; in Unity
		/// a non-looping clip stops playing at its end.
		/// </summary>
		public float time => isPlaying ? heldTime + (float)(Engine.now - startedAt) : heldTime;

		public void Play()
		{
			heldTime = 0f;
			startedAt = Engine.now;
			isPlaying = true;
		}

		public void Stop()
		{
			heldTime = 0f;
			isPlaying = false;
		}

		public void Pause()
		{
			heldTime = time;
			isPlaying = false;
		}
	}

	public enum TextureFormat { RGB24, ARGB32 }

	public class RenderTexture : Object
	{
		public static RenderTexture active;
	}

	/// <summary>Holds no pixels: what it reads is blank, and it encodes as a blank PNG.</summary>
	public class Texture2D : Object
	{
		public int width, height;

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
		}

		public void ReadPixels(Rect source, int destX, int destY) { }

		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			using (var zlib = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				zlib.Write(new byte[height * (1 + width * 3)]);
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var header = new byte[13];
			BigEndian(header, 0, width);
			BigEndian(header, 4, height);
			header[8] = 8;
			header[9] = 2;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void BigEndian(byte[] buffer, int at, int value)
		{
			buffer[at] = (byte)(value >> 24);
			buffer[at + 1] = (byte)(value >> 16);
			buffer[at + 2] = (byte)(value >> 8);
			buffer[at + 3] = (byte)value;
		}

		static void Chunk(Stream png, string type, byte[] data)
		{
			var head = new byte[8];
			BigEndian(head, 0, data.Length);
			for (int i = 0; i < 4; i++)
			{
				head[4 + i] = (byte)type[i];
			}
			png.Write(head);
			png.Write(data);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int bit = 0; bit < 8; bit++)
				{
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
				}
			}
			var tail = new byte[4];
			BigEndian(tail, 0, (int)~crc);
			png.Write(tail);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
	}
}
