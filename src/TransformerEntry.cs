using System.Collections.Generic;

namespace Planetbase
{
	/// <summary>
	/// A transformer component, its distance from the asking character and the resource types it
	/// still needs.
	/// </summary>
	public class TransformerEntry
	{
		private ConstructionComponent mComponent;
		private float mDistance;
		private List<ResourceType> mNeededResources;

		public TransformerEntry(ConstructionComponent component, float distance, List<ResourceType> neededResources)
		{
			mComponent = component;
			mDistance = distance;
			mNeededResources = neededResources;
		}
	}
}
