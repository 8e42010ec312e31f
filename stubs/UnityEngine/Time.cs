// Stand-in for the engine: frame time, advanced by the Player with beginFrame(real seconds of the frame), which
// also runs the frame's physics step.
namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1.0f;
		public static float deltaTime { get; private set; }
		public static float smoothDeltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }

		public static void beginFrame(float unscaledDelta)
		{
			unscaledDeltaTime = unscaledDelta;
			deltaTime = unscaledDelta * timeScale;
			// Smoothed over the last frames, starting from the first frame's value.
			smoothDeltaTime = frameCount == 0 ? deltaTime : smoothDeltaTime + (deltaTime - smoothDeltaTime) * 0.2f;
			time += deltaTime;
			frameCount++;
			Physics.simulate(deltaTime);
		}
	}
}
