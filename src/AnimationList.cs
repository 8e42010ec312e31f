using System.Collections.Generic;
using UnityEngine;

namespace Planetbase.ResourceSchema
{
	/// <summary>
	/// Component of the human animations prefab holding every character animation clip, set in
	/// the inspector.
	/// </summary>
	public class AnimationList : MonoBehaviour
	{
		public List<AnimationClip> Animations = new List<AnimationClip>();
	}
}
