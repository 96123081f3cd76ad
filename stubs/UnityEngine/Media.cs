// Stand-in for UnityEngine's camera, animator, audio, textures and legacy GUI components: they keep
// their values and draw, animate and play nothing, but for the camera's rays and the animator's
// root motion, which moves a walking character.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main => Engine.Components<Camera>().Find(c => c.enabled && c.CompareTag("MainCamera"));

		/// <summary>The ray from the camera through a screen point, in pixels from the bottom left.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float x = (2 * position.x / Screen.width - 1) * tan * Screen.width / Screen.height;
			float y = (2 * position.y / Screen.height - 1) * tan;
			return new Ray(transform.position, transform.forward + transform.right * x + transform.up * y);
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		/// <summary>Root motion: units a second at full Vertical and InputMagnitude, degrees a second per unit of Horizontal.</summary>
		public float walkSpeed = 4, turnSpeed = 45;
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
		public void SetFloat(string name, float value) => floats[name] = value;
		public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0;

		/// <summary>While Vertical is above 0 the object walks forward and turns by Horizontal.</summary>
		internal void Move(float dt)
		{
			float vertical = GetFloat("Vertical");
			if (!enabled || vertical <= 0) return;
			transform.rotation = transform.rotation * Quaternion.AngleAxis(GetFloat("Horizontal") * turnSpeed * speed * dt, Vector3.up);
			transform.position += transform.forward * (vertical * GetFloat("InputMagnitude") * speed * walkSpeed * dt);
		}

		public override string ToString() => string.Join(", ", bools) + " " + string.Join(", ", floats);
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;

		public void Play() { }
		public void Stop() { }
		public void PlayOneShot(AudioClip clip) { }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Texture2D : Object
	{
		public Texture2D(int width, int height) { }
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}

	public class GUIText : Behaviour
	{
		public Vector2 pixelOffset;
		public int fontSize;
	}
}
