// Stand-in for Unity's Animator (the state playing and how far through it is; every clip lasts
// one second) and ParticleSystem (playing or not). Nothing is drawn.
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string state;
		public float length;
		public float normalizedTime;
		public bool IsName(string name) { return state == name; }
	}

	public class Animator : Behaviour
	{
		public const float clipLength = 1f;
		string state = "";
		float startedAt;
		public void Play(string stateName) { state = stateName; startedAt = Time.time; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { state = state, length = clipLength, normalizedTime = (Time.time - startedAt) / clipLength };
		}
	}

	/// <summary>Plays or not; its main and emission modules hold the values scripts set.</summary>
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool playOnAwake = true;
		MinMaxCurve startSize = 1f, rateOverTime = 10f;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public MainModule main { get { return new MainModule { system = this }; } }
		public EmissionModule emission { get { return new EmissionModule { system = this }; } }

		public struct MinMaxCurve
		{
			public float constant;
			public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve { constant = constant }; }
		}

		public struct MainModule
		{
			internal ParticleSystem system;
			public MinMaxCurve startSize { get { return system.startSize; } set { system.startSize = value; } }
		}

		public struct EmissionModule
		{
			internal ParticleSystem system;
			public MinMaxCurve rateOverTime { get { return system.rateOverTime; } set { system.rateOverTime = value; } }
		}
	}
}

namespace UnityEngine.Networking.Types
{
	/// <summary>UNet's network id type; the game only names its namespace.</summary>
	public enum NetworkID : ulong { Invalid = ulong.MaxValue }
}
