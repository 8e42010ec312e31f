/*
 * Visitor event for wounded soldiers arriving on a military ship, shown with the Guard icon and
 * the combat wounds icon, paying 25 coins.
 */
using UnityEngine;

namespace Planetbase
{
    public class VisitorEventWoundedSoldiers : VisitorEventType
    {

        //--------------------------------------------------------------------------
        // Public methods
        //--------------------------------------------------------------------------

        public VisitorEventWoundedSoldiers()
        {
            mCoinsReward = 25;
            mShipType = VisitorShipType.Military;
            mHumanIcon = TypeList<Specialization, SpecializationList>.find<Guard>().getIcon();
            mConditionIcons = new[] { TypeList<ConditionType, ConditionTypeList>.find<ConditionCombatWounds>().getIcon() };
        }
        public override void setStatus(Guest visitor)
        {
            // Every visitor loses 0.3 to 0.6 health, gets combat wounds and has its fee set to the
            // coin reward.
            visitor.decayIndicator(CharacterIndicator.Health, Random.Range(0.3f, 0.6f));
            visitor.setCondition(TypeList<ConditionType, ConditionTypeList>.find<ConditionCombatWounds>());
            visitor.setFee(mCoinsReward);
        }
    }
}
