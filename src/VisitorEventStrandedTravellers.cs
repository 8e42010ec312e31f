/*
 * Visitor event for stranded travellers that rewards 1 prestige, sets no ship type and applies no
 * condition, shown with food, water, morale and sleep icons.
 */
using UnityEngine;

namespace Planetbase
{
    public class VisitorEventStrandedTravellers : VisitorEventType
    {

        //--------------------------------------------------------------------------
        // Public methods
        //--------------------------------------------------------------------------

        public VisitorEventStrandedTravellers()
        {
            mPrestigeReward = 1;
            mConditionIcons = new[] { ResourceList.getInstance().Icons.Food, ResourceList.getInstance().Icons.Water, ResourceList.getInstance().Icons.Morale, ResourceList.getInstance().Icons.Sleep };
        }
        public override void setStatus(Guest visitor)
        {
            // Each visitor loses nutrition by 0.1 to 0.5, and sleep, hydration and morale by 0.3
            // to 0.6 each, before the prestige reward is attached.
            visitor.decayIndicator(CharacterIndicator.Nutrition, Random.Range(0.1f, 0.5f));
            visitor.decayIndicator(CharacterIndicator.Sleep, Random.Range(0.3f, 0.6f));
            visitor.decayIndicator(CharacterIndicator.Hydration, Random.Range(0.3f, 0.6f));
            visitor.decayIndicator(CharacterIndicator.Morale, Random.Range(0.3f, 0.6f));
            visitor.setPrestige(mPrestigeReward);
        }
    }

}
