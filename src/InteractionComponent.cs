using System.Collections.Generic;
using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// Interaction with a ConstructionComponent. Each user takes the component's next interaction
	/// point and is placed at its anchor.
	/// </summary>
	public abstract class InteractionComponent : Interaction
	{
		protected int mInteractionPoint;

		protected override void init(Character character, Selectable selectable)
		{
			base.init(character, selectable);
			mInteractionPoint = getComponent().nextInteractionPointIndex();
		}

		protected override void postInit()
		{
			base.postInit();

			Transform anchorPoint = getComponent().getAnchorPoint(mInteractionPoint);
			if (anchorPoint != null)
			{
				mCharacter.setPosition(anchorPoint.position);
				mCharacter.setDirection(anchorPoint.forward);
			}
		}

		public override void destroy()
		{
			mCharacter.startUsageCooldown(getComponent().getComponentType());
			base.destroy();
		}

		public ConstructionComponent getComponent()
		{
			return mSelectable as ConstructionComponent;
		}

		/// <summary>
		/// By default the component's usage animations.
		/// </summary>
		public override List<CharacterAnimation> getCharacterAnimations(Character character)
		{
			return getComponent().getUsageAnimations();
		}
	}
}
