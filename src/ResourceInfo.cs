namespace Planetbase
{
	/// <summary>
	/// Information shown about one resource type.
	/// </summary>
	public class ResourceInfo
	{
		private ResourceType mResourceType;

		public ResourceInfo(ResourceType resourceType)
		{
			mResourceType = resourceType;
		}

		public ResourceType getResourceType()
		{
			return mResourceType;
		}
	}
}
