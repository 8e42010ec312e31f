namespace Planetbase
{
	/// <summary>
	/// Every resource type, built on the first getInstance.
	/// </summary>
	public class ResourceTypeList : TypeList<ResourceType, ResourceTypeList>
	{
		public static ResourceType CoinsInstance
		{
			get { return find<Coins>(); }
		}

		public ResourceTypeList()
		{
			add(new Vegetables());
			add(new Vitromeat());
			add(new Meal());
			add(new MedicalSupplies());
			add(new Metal());
			add(new Bioplastic());
			add(new Coins());
			add(new Ore());
			add(new Gun());
		}
	}
}
