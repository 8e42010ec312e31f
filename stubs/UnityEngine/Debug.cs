// Stand-in for the engine: the log, written to standard output.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			System.Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			System.Console.WriteLine("Error: " + message);
		}

		public static void Assert(bool condition)
		{
			if (!condition)
				LogError("Assertion failed");
		}
	}
}
