// Stand-in for Unity 3's UnityEngine: Animation and AnimationState. Nothing moves: a clip is a named state with a length
// and, optionally, animation events that call a method by name on the GameObject when the playing clip passes their time.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
		public int layer;
		public float weight = 1f;
		public float time;
		public float length;
		public WrapMode wrapMode = WrapMode.Default;
		public bool enabled;
		internal readonly List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();
		internal bool fresh;

		internal AnimationState Copy()
		{
			var s = new AnimationState { name = name, speed = speed, layer = layer, weight = weight, time = time,
				length = length, wrapMode = wrapMode, enabled = enabled, fresh = fresh };
			s.events.AddRange(events);
			return s;
		}
	}

	public class Animation : Behaviour
	{
		List<AnimationState> states = new List<AnimationState>();

		internal override void OnCloned()
		{
			var old = states;
			states = new List<AnimationState>();
			foreach (AnimationState s in old) states.Add(s.Copy());
		}

		// Added by the host, as the clips would be: a state of that length (the first one added is the default clip).
		public void AddClip(string clipName, float length, WrapMode mode)
		{
			AnimationState s = this[clipName];
			if (s == null) { s = new AnimationState(); s.name = clipName; states.Add(s); }
			s.length = length;
			s.wrapMode = mode;
		}
		// When the clip plays past time, functionName is sent to the GameObject (SendMessage).
		public void AddEvent(string clipName, float time, string functionName)
		{
			AnimationState s = this[clipName];
			if (s != null) s.events.Add(new KeyValuePair<float, string>(time, functionName));
		}

		public AnimationState this[string clipName]
		{
			get
			{
				foreach (AnimationState s in states) if (s.name == clipName) return s;
				return null;
			}
		}

		public bool IsPlaying(string clipName)
		{
			AnimationState s = this[clipName];
			return s != null && s.enabled;
		}

		// Plays the default (first) clip.
		public bool Play() { return states.Count > 0 && Play(states[0].name); }
		// Stops the other clips of the same layer; a clip already playing is not rewound.
		public bool Play(string clipName)
		{
			AnimationState s = this[clipName];
			if (s == null) return false;
			foreach (AnimationState o in states) if (o != s && o.layer == s.layer) o.enabled = false;
			Start(s);
			s.weight = 1f;
			return true;
		}
		public void CrossFade(string clipName) { CrossFade(clipName, 0.3f); }
		public void CrossFade(string clipName, float fadeLength) { Play(clipName); }
		// Plays the clip without stopping the others; a target weight of 0 fades it out (stops it).
		public void Blend(string clipName) { Blend(clipName, 1f, 0.3f); }
		public void Blend(string clipName, float targetWeight, float fadeLength)
		{
			AnimationState s = this[clipName];
			if (s == null) return;
			if (targetWeight <= 0) { s.enabled = false; return; }
			Start(s);
			s.weight = targetWeight;
		}
		public void Stop()
		{
			foreach (AnimationState s in states) { s.enabled = false; s.time = 0; }
		}

		static void Start(AnimationState s)
		{
			if (s.enabled) return;
			s.enabled = true;
			s.time = s.speed < 0 ? s.length : 0;
			s.fresh = true;
		}

		// One frame: every playing clip advances by dt * speed; Loop clips wrap, the others (Once; Default means Once)
		// stop at their end. Events passed on the way are sent after all clips have advanced.
		internal void Advance(float dt)
		{
			var fired = new List<string>();
			foreach (AnimationState s in states.ToArray())
			{
				if (!s.enabled) continue;
				float step = dt * s.speed;
				float from = s.time, to = from + step;
				bool incl = s.fresh;
				s.fresh = false;
				if (s.wrapMode == WrapMode.Loop)
				{
					if (s.length <= 0) { Collect(s, 0, 0, true, fired); s.time = 0; continue; }
					int guard = 0;
					while ((to > s.length || to < 0) && guard++ < 1000)
					{
						if (to > s.length) { Collect(s, from, s.length, incl, fired); from = 0; to -= s.length; }
						else { Collect(s, from, 0, incl, fired); from = s.length; to += s.length; }
						incl = true;
					}
					Collect(s, from, to, incl, fired);
					s.time = to;
				}
				else
				{
					bool ended = step >= 0 ? to >= s.length : to <= 0;
					to = Mathf.Clamp(to, 0, s.length);
					Collect(s, from, to, incl, fired);
					s.time = to;
					if (ended) { s.enabled = false; s.time = 0; }
				}
			}
			foreach (string fn in fired)
				if (gameObject.activeInHierarchy && !destroyed) gameObject.SendMessage(fn);
		}

		// Events between a and b (either order); the start is included when the clip has just started.
		static void Collect(AnimationState s, float a, float b, bool includeStart, List<string> fired)
		{
			if (a == b)
			{
				if (includeStart) foreach (KeyValuePair<float, string> e in s.events) if (e.Key == a) fired.Add(e.Value);
				return;
			}
			float lo = a < b ? a : b, hi = a < b ? b : a;
			bool forward = b >= a;
			foreach (KeyValuePair<float, string> e in s.events)
			{
				bool atStart = forward ? e.Key == lo : e.Key == hi;
				bool inside = e.Key > lo && e.Key < hi || (forward ? e.Key == hi : e.Key == lo);
				if (inside || (atStart && includeStart)) fired.Add(e.Value);
			}
		}
	}
}
