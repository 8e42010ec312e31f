namespace Planetbase
{
	/// <summary>
	/// Colonists sit here to eat the meal they bring.
	/// </summary>
	public class Table : ComponentType
	{
		public Table()
		{
			mRadius = 1.5f;
			mMaxUsers = 4;
			mConsumedResource = findResourceType<Meal>();
			addCost<Bioplastic>(1);
		}
	}
}
