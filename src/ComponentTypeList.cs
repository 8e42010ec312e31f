/*
 * Creates one instance of every component type and adds each to the list. Each constructor loads
 * that type's own strings, icon and prefab.
 */
namespace Planetbase
{
	/// <summary>
	/// Every component type, built on the first getInstance.
	/// </summary>
	public class ComponentTypeList : TypeList<ComponentType, ComponentTypeList>
	{
		public ComponentTypeList()
		{
			add(new MedicinalPad());
			add(new VegetablePad());
			add(new Processor());
			add(new BioplasticProcessor());
			add(new MealMaker());
			add(new BotWorkshop());
			add(new DrinkingFountain());
			add(new Table());
			add(new Bed());
			add(new Bunk());
			add(new Couch());
			add(new MedicalBed());
			add(new RepairStation());
		}
	}
}
