// Stand-in for Unity's built-in components (UnityEngine, UnityEngine.UI, UnityEngine.Audio): the
// orthographic camera, sprites, particles, 2D colliders, audio sources and clips, UI text. They keep
// and compute state; nothing is drawn or played through a device.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;

		/// <summary>The first active camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
		}

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * HalfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / HalfWidth + 1) / 2 * Screen.width, ((p.y - c.y) / orthographicSize + 1) / 2 * Screen.height, p.z - c.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		/// <summary>
		/// Play only raises the flag and nothing here lowers it, so isPlaying stays true; in Unity
		/// a system that does not loop stops playing once its duration ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	/// <summary>Overlaps are tested on axis-aligned bounds of the scaled, rotated shape.</summary>
	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		internal abstract Vector2[] Corners();

		internal void Bounds(out Vector2 min, out Vector2 max)
		{
			var points = Corners().Select(c => (Vector2)transform.TransformPoint(c)).ToArray();
			min = new Vector2(points.Min(p => p.x), points.Min(p => p.y));
			max = new Vector2(points.Max(p => p.x), points.Max(p => p.y));
		}

		internal bool Overlaps(Collider2D other)
		{
			Bounds(out var a0, out var a1);
			other.Bounds(out var b0, out var b1);
			return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y;
		}

		internal bool Contains(Vector2 p)
		{
			Bounds(out var min, out var max);
			return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal override Vector2[] Corners()
		{
			float hx = size.x / 2, hy = size.y / 2;
			return new[] { new Vector2(offset.x - hx, offset.y - hy), new Vector2(offset.x + hx, offset.y - hy), new Vector2(offset.x - hx, offset.y + hy), new Vector2(offset.x + hx, offset.y + hy) };
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override Vector2[] Corners()
		{
			// Only two opposite corners of the circle's box are kept, so after rotation the bounds
			// can be smaller than the circle: at 45° both corners land on one vertical line and
			// the box has no width, whereas Unity tests the true circle.
			return new[] { new Vector2(offset.x - radius, offset.y - radius), new Vector2(offset.x + radius, offset.y + radius) };
		}
	}

	public static class Physics2D
	{
		/// <summary>Of the colliders under the point, the one with the lowest z, as in Unity.</summary>
		public static Collider2D OverlapPoint(Vector2 point)
		{
			return Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && c.Contains(point))
				.OrderBy(c => c.transform.position.z).FirstOrDefault();
		}
	}

	public enum FFTWindow { Rectangular, BlackmanHarris }

	public class AudioClip : Object
	{
		float[] data;
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return (float)samples / frequency; } }

		/// <summary>A silent clip of lengthSamples samples per channel.</summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
		}

		public bool SetData(float[] values, int offsetSamples)
		{
			Array.Copy(values, 0, data, offsetSamples * channels, Math.Min(values.Length, data.Length - offsetSamples * channels));
			return true;
		}

		internal float Sample(int index, int channel)
		{
			int i = index * channels + channel;
			return i >= 0 && i < data.Length ? data[i] : 0;
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public float time;
		public bool ignoreListenerVolume;
		public Audio.AudioMixerGroup outputAudioMixerGroup;
		bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play() { playing = clip != null; time = 0; }
		public void Stop() { playing = false; time = 0; }

		/// <summary>The play position moves by the pitch; at the clip's end the source stops.</summary>
		internal void Advance(float deltaTime)
		{
			if (!playing) return;
			time += deltaTime * pitch;
			if (time >= clip.length) Stop();
		}

		/// <summary>
		/// The magnitude spectrum of the clip's samples at the play position: a plain DFT over twice
		/// as many samples as there are bins.
		/// </summary>
		public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
		{
			// Any array length is accepted here, whereas Unity asks for a power of two from 64 to
			// 8192.
			Array.Clear(samples, 0, samples.Length);
			if (!playing) return;
			int n = samples.Length * 2, start = (int)(time * clip.frequency);
			var windowed = new double[n];
			for (int j = 0; j < n; j++)
			{
				double x = 2 * Math.PI * j / (n - 1);
				double w = window == FFTWindow.BlackmanHarris ? 0.35875 - 0.48829 * Math.Cos(x) + 0.14128 * Math.Cos(2 * x) - 0.01168 * Math.Cos(3 * x) : 1;
				windowed[j] = clip.Sample(start + j, channel) * w;
			}
			for (int k = 0; k < samples.Length; k++)
			{
				double re = 0, im = 0;
				for (int j = 0; j < n; j++)
				{
					re += windowed[j] * Math.Cos(2 * Math.PI * k * j / n);
					im -= windowed[j] * Math.Sin(2 * Math.PI * k * j / n);
				}
				samples[k] = (float)(Math.Sqrt(re * re + im * im) * 2 / n);
			}
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object { }
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}
}
