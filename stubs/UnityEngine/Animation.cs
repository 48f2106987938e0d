// Stand-in for the game engine's animation (UnityEngine is not on these machines): clips are timelines
// with events, sent by SendMessage as the playing clip passes them; no curves are played.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		/// <summary>
		/// Here it is settable and defaults to 1; Unity's length is read-only and taken from the
		/// clip's keys.
		/// </summary>
		public float length = 1f;
		public WrapMode wrapMode = WrapMode.Once;
		internal List<AnimationEvent> m_Events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent e) { m_Events.Add(e); }
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public float speed = 1f;
		public float time;
		public WrapMode wrapMode;
		internal bool m_Playing;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();

		public void AddClip(AnimationClip clip, string newName) { m_States[newName] = new AnimationState { clip = clip, wrapMode = clip.wrapMode }; }
		public AnimationState this[string name] { get { AnimationState s; m_States.TryGetValue(name, out s); return s; } }

		/// <summary>Stops the others; a clip already playing goes on without rewinding.</summary>
		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			foreach (AnimationState o in m_States.Values) if (o != s) o.m_Playing = false;
			if (!s.m_Playing) { s.m_Playing = true; s.time = 0; }
			return true;
		}
		/// <summary>
		/// There is no blending: the clip switches at once, where Unity fades it in and the others
		/// out over a fade length.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void Stop() { foreach (AnimationState s in m_States.Values) { s.m_Playing = false; s.time = 0; } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.m_Playing; }

		internal override void OnClone(Dictionary<object, object> map)
		{
			m_States = m_States.ToDictionary(p => p.Key, p => new AnimationState { clip = p.Value.clip, speed = p.Value.speed, wrapMode = p.Value.wrapMode });
		}

		void Fire(AnimationState s, float from, float to, bool withEnd)
		{
			foreach (AnimationEvent e in s.clip.m_Events.ToArray())
				if (e.time >= from && (e.time < to || withEnd && e.time <= to))
					gameObject.SendMessage(e.functionName);
		}

		internal void Advance(float dt)
		{
			foreach (AnimationState s in m_States.Values.ToArray())
			{
				if (!s.m_Playing || dt * s.speed <= 0) continue;
				float from = s.time, len = s.clip.length;
				s.time += dt * s.speed;
				if (s.time < len) { Fire(s, from, s.time, false); continue; }
				Fire(s, from, len, true);
				if (s.wrapMode == WrapMode.Loop) { s.time -= len; Fire(s, 0, s.time, false); }
				else if (s.wrapMode == WrapMode.ClampForever) s.time = len;
				else if (s.time >= len) { s.m_Playing = false; s.time = 0; }
			}
		}
	}
}
