/*
 * Serializable arrays of skin and hair colors, editable as data.
 */
using UnityEngine;

namespace Planetbase
{
	[System.Serializable]
	public class EthnicParameters
	{
		public Color[] SkinColors;
		public Color[] HairColors;
	}
} // namespace Planetbase
