using System.Collections.Generic;

namespace Planetbase
{
	/// <summary>
	/// The transformers found for one character.
	/// </summary>
	public class TransformerList
	{
		private List<TransformerEntry> mEntries = new List<TransformerEntry>();

		public void add(TransformerEntry entry)
		{
			mEntries.Add(entry);
		}
	}
}
