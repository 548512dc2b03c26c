// Stand-in for the Unity engine: Time (simulated; the host steps frames of Simulation.frameStep seconds)
namespace UnityEngine {
	public sealed class Time {
		internal static double s_Time, s_Unscaled, s_FixedTime;
		internal static float s_Delta, s_UnscaledDelta;
		internal static int s_FrameCount;
		internal static bool inFixedTimeStep;
		static float s_TimeScale = 1f;
		const float s_FixedDelta = 0.02f;

		public static float time { get { return (float)s_Time; } }
		public static float deltaTime { get { return inFixedTimeStep ? s_FixedDelta : s_Delta; } }
		public static float unscaledDeltaTime { get { return s_UnscaledDelta; } }
		/// <summary>
		/// Here this is simulated unscaled seconds, not wall-clock time as in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)s_Unscaled; } }
		/// <summary>
		/// Here this is read-only and fixed at 0.02, whereas Unity lets scripts set fixedDeltaTime.
		/// </summary>
		public static float fixedDeltaTime { get { return s_FixedDelta; } }
		public static int frameCount { get { return s_FrameCount; } }
		public static float timeScale {
			get { return s_TimeScale; }
			set { s_TimeScale = value < 0f ? 0f : value; }
		}

		internal static void Advance(float step) {
			s_FrameCount++;
			s_UnscaledDelta = step;
			s_Delta = step * s_TimeScale;
			s_Time += s_Delta;
			s_Unscaled += step;
		}

		internal static void Reset() {
			s_Time = s_Unscaled = s_FixedTime = 0;
			s_Delta = s_UnscaledDelta = 0f;
			s_FrameCount = 0;
			inFixedTimeStep = false;
			s_TimeScale = 1f;
		}
	}
}
