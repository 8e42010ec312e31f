using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// Common base for interactions with a Buildable (building and repairing).
	/// </summary>
	public abstract class InteractionBuildable : Interaction
	{
		/// <summary>
		/// The point the character works at; null when the buildable has none.
		/// </summary>
		public virtual Transform getAnchorPoint()
		{
			return null;
		}
	}
}
