// Stand-in for the engine: low-level drawing. Each Begin..End is recorded as one DrawRecord ("GL") whose rect bounds
// its vertices, taken as pixel coordinates (y up) and turned into GUI coordinates (y down).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GL
	{
		public const int TRIANGLE_STRIP = 5;

		private static int mMode;
		private static List<Vector3> mVertices = new List<Vector3>();

		public static void PushMatrix()
		{
		}

		public static void PopMatrix()
		{
		}

		public static void LoadPixelMatrix()
		{
		}

		public static void Begin(int mode)
		{
			mMode = mode;
			mVertices.Clear();
		}

		public static void Vertex(Vector3 v)
		{
			mVertices.Add(v);
		}

		public static void End()
		{
			if (mVertices.Count == 0)
				return;
			float xMin = mVertices[0].x, xMax = xMin, yMin = mVertices[0].y, yMax = yMin;
			foreach (Vector3 v in mVertices)
			{
				xMin = Mathf.Min(xMin, v.x);
				xMax = Mathf.Max(xMax, v.x);
				yMin = Mathf.Min(yMin, v.y);
				yMax = Mathf.Max(yMax, v.y);
			}
			DrawRecord.add("GL", new Rect(xMin, Screen.height - yMax, xMax - xMin, yMax - yMin), "mode " + mMode + ", " + mVertices.Count + " vertices");
		}

		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor)
		{
			DrawRecord.add("Clear", new Rect(0, 0, Screen.width, Screen.height), "colour " + backgroundColor.r + " " + backgroundColor.g + " " + backgroundColor.b);
		}
	}
}
