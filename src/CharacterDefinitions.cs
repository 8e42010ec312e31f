using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// Character appearance data, set in the inspector: the common heads, skin and hair colours by
	/// ethnicity, guest clothing colours and the parameters of each colonist role. Without art data
	/// there are no heads, and guest clothes keep a single white tint, which leaves them unchanged.
	/// </summary>
	public class CharacterDefinitions : Singleton<CharacterDefinitions>
	{
		public GameObject[] MaleHeads = new GameObject[0];
		public GameObject[] FemaleHeads = new GameObject[0];
		public EthnicParameters WhiteMale = new EthnicParameters();
		public EthnicParameters WhiteFemale = new EthnicParameters();
		public EthnicParameters BlackMale = new EthnicParameters();
		public EthnicParameters BlackFemale = new EthnicParameters();
		public EthnicParameters AsianMale = new EthnicParameters();
		public EthnicParameters AsianFemale = new EthnicParameters();
		public Color[] GuestPrimaryColors = new Color[] { Color.white };
		public Color[] GuestSecondaryColors = new Color[] { Color.white };
		public SpecializationParameters Worker = new SpecializationParameters();
		public SpecializationParameters Biologist = new SpecializationParameters();
		public SpecializationParameters Engineer = new SpecializationParameters();
		public SpecializationParameters Medic = new SpecializationParameters();
		public SpecializationParameters Guard = new SpecializationParameters();
	}
}
