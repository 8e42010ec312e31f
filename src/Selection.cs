namespace Planetbase
{
	/// <summary>
	/// The one object the player has selected, or null.
	/// </summary>
	public static class Selection
	{
		private static Selectable mSelected;

		public static Selectable getSelected()
		{
			return mSelected;
		}

		public static void setSelected(Selectable selected)
		{
			mSelected = selected;
		}
	}
}
