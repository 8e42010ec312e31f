using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// Appearance of one colonist role, set in the inspector: its colour and the heads added to
	/// the common ones. Head arrays may stay null.
	/// </summary>
	[System.Serializable]
	public class SpecializationParameters
	{
		public Color MainColor;
		public GameObject[] MaleHeads;
		public GameObject[] FemaleHeads;
		public GameObject[] UncoveredMaleHeads;
		public GameObject[] UncoveredFemaleHeads;
	}
}
