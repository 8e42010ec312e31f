// Stand-in for the engine: the base of the game's scripts. The engine's messages (Awake, Start, Update,
// LateUpdate, OnGUI...) are methods found by name; the Player calls them on the behaviours listed in all.
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		// Every live behaviour on a GameObject in the scene, in the order they were added.
		public static readonly List<MonoBehaviour> all = new List<MonoBehaviour>();
	}
}
