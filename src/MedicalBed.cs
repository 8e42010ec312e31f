namespace Planetbase
{
	/// <summary>
	/// The hurt and the sick lie here until a medic has healed them.
	/// </summary>
	public class MedicalBed : ComponentType
	{
		public MedicalBed()
		{
			mFlags = ConstructionComponent.FlagHealer;
			mRadius = 1.0f;
			mMaxUsers = 1;
			addCost<Metal>(1);
			addCost<Bioplastic>(1);
		}
	}
}
