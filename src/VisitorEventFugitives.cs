/*
 * Visitor event for fugitives arriving on a civilian ship, paying 20 coins, shown with food, water
 * and sleep icons.
 */
using UnityEngine;

namespace Planetbase
{
    public class VisitorEventFugitives : VisitorEventType
    {

        //--------------------------------------------------------------------------
        // Public methods
        //--------------------------------------------------------------------------

        public VisitorEventFugitives()
        {
            mShipType = VisitorShipType.Civillian;
            mCoinsReward = 20;
            mConditionIcons = new[] {
                ResourceList.getInstance().Icons.Food,
                ResourceList.getInstance().Icons.Water,
                ResourceList.getInstance().Icons.Sleep
            };
        }
        /// <summary>
        /// Each visitor gets random decays: nutrition by 0.1 to 0.5, and sleep and hydration by 0.3
        /// to 0.6 each.
        /// </summary>
        public override void setStatus(Guest visitor)
        {
            visitor.decayIndicator(CharacterIndicator.Nutrition, Random.Range(0.1f, 0.5f));
            visitor.decayIndicator(CharacterIndicator.Sleep, Random.Range(0.3f, 0.6f));
            visitor.decayIndicator(CharacterIndicator.Hydration, Random.Range(0.3f, 0.6f));
            // The integer form of Random.Range excludes the maximum, so values 0 to 4 come up and
            // malnutrition is applied one time in five.
            if (Random.Range(0, 5) == 0)
            {
                visitor.setCondition(TypeList<ConditionType, ConditionTypeList>.find<ConditionMalnutrition>());
            }
            visitor.setFee(mCoinsReward);
        }
    }

}
