using System.Collections.Generic;
namespace Planetbase
{
	/// <summary>
	/// Holds every registered type list so their strings can be loaded together.
	/// </summary>
	public class TypeListManager : Singleton<TypeListManager>
	{
		public void addList(TypeListBase typeList)
		{
			mTypeLists.Add (typeList);
		}

		/// <summary>
		/// Go through all TypeLists and load string objects.
		/// </summary>
		public void initStrings()
		{
			// Runs in registration order.
			foreach(TypeListBase typeList in mTypeLists)
			{
				typeList.initStrings();
			}
		}

		private List<TypeListBase> mTypeLists = new List<TypeListBase>();
	}
}
