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
		}
	}
}
