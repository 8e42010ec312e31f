namespace Planetbase
{
	/// <summary>
	/// Every kind of visitor event, built on the first getInstance.
	/// </summary>
	public class VisitorEventTypeList : TypeList<VisitorEventType, VisitorEventTypeList>
	{
		public VisitorEventTypeList()
		{
			add(new VisitorEventStrandedTravellers());
			add(new VisitorEventSpatialAccidentVictims());
			add(new VisitorEventInjuredMiners());
			add(new VisitorEventIrradiatedWorkers());
			add(new VisitorEventWoundedSoldiers());
			add(new VisitorEventFugitives());
		}
	}
}
