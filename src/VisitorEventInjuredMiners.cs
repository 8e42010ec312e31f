/*
 * Visitor event for injured miners on a civilian ship, shown with the Worker icon and the trauma
 * injuries icon, paying 25 coins.
 */
using UnityEngine;

namespace Planetbase
{
    public class VisitorEventInjuredMiners : VisitorEventType
    {

        //--------------------------------------------------------------------------
        // Public methods
        //--------------------------------------------------------------------------

        public VisitorEventInjuredMiners()
        {
            mCoinsReward = 25;
            mShipType = VisitorShipType.Civillian;
            mHumanIcon = TypeList<Specialization, SpecializationList>.find<Worker>().getIcon();
            mConditionIcons = new[] { TypeList<ConditionType, ConditionTypeList>.find<ConditionTraumaInjuries>().getIcon() };
        }
        public override void setStatus(Guest visitor)
        {
            // Every visitor gets trauma injuries and a health decay of 0.3 to 0.6, and has its fee
            // set to the coin reward.
            visitor.setCondition(TypeList<ConditionType, ConditionTypeList>.find<ConditionTraumaInjuries>());
            visitor.decayIndicator(CharacterIndicator.Health, Random.Range(0.3f, 0.6f));
            visitor.setFee(mCoinsReward);
        }
    }
}
