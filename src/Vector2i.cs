namespace Planetbase
{
	/// <summary>
	/// Pair of integers, such as the indices of a navigation cell.
	/// </summary>
	public struct Vector2i
	{
		public int x;
		public int y;

		public Vector2i(int x, int y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2i operator +(Vector2i a, Vector2i b)
		{
			return new Vector2i(a.x + b.x, a.y + b.y);
		}

		public static Vector2i operator -(Vector2i a, Vector2i b)
		{
			return new Vector2i(a.x - b.x, a.y - b.y);
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ")";
		}
	}
}
