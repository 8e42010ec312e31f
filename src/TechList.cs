namespace Planetbase
{
	/// <summary>
	/// Every tech merchants can sell, built on the first getInstance.
	/// </summary>
	public class TechList : TypeList<Tech, TechList>
	{
		public TechList()
		{
			add(new TechConstructor());
			add(new TechDriller());
		}
	}
}
