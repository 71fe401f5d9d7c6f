// A plain stand-in for the Unity engine (not Unity's code): animation, sound, lights and particles.
// There is no screen and no speaker here, so each keeps the state that the start program shows.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object { }
	/// <summary>The clips here have no frames, so their length is 0.</summary>
	public class AnimationState { public float speed = 1f, length; }

	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
		/// <summary>The clip that plays now, or null.</summary>
		public string playing;

		public void AddClip(AnimationClip clip, string name) { clips[name] = new AnimationState(); }
		public AnimationClip GetClip(string name) { return clips.ContainsKey(name) ? new AnimationClip { name = name } : null; }
		public AnimationState this[string name] { get { return clips[name]; } }
		public bool Play(string name) { if (clips.ContainsKey(name)) playing = name; return clips.ContainsKey(name); }
		public void CrossFade(string name) { Play(name); }
		public void Stop() { playing = null; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, playOnAwake = true;
		[NonSerialized] bool on;
		/// <summary>The clip that was started last, by Play or PlayOneShot.</summary>
		[NonSerialized] public AudioClip played;
		public bool isPlaying { get { return on; } }
		void Awake() { if (playOnAwake && clip != null) Play(); }
		public void Play() { on = true; played = clip; }
		public void PlayOneShot(AudioClip c, float volumeScale) { played = c; }
	}

	public class Light : Behaviour { public float intensity = 1f; }

	public class ParticleEmitter : Component
	{
		[NonSerialized] public int emitted;
		public void Emit() { emitted++; }
	}

	public class ParticleSystem : Component
	{
		[NonSerialized] public int plays;
		public void Play() { plays++; }
	}
}
