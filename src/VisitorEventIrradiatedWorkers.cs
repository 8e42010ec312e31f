/*
 * Visitor event for irradiated workers on a civilian ship, shown with the Worker icon and the
 * radiation icon, paying 20 coins.
 */
using UnityEngine;

namespace Planetbase
{

    public class VisitorEventIrradiatedWorkers : VisitorEventType
    {

        //--------------------------------------------------------------------------
        // Public methods
        //--------------------------------------------------------------------------

        public VisitorEventIrradiatedWorkers()
        {
            mCoinsReward = 20;
            mShipType = VisitorShipType.Civillian;
            mHumanIcon = TypeList<Specialization, SpecializationList>.find<Worker>().getIcon();
            mConditionIcons = new[] { TypeList<ConditionType, ConditionTypeList>.find<ConditionRadiation>().getIcon() };
        }
        public override void setStatus(Guest visitor)
        {
            // Every visitor gets radiation and a small health decay of 0 to 0.2, and has its fee
            // set to the coin reward.
            visitor.setCondition(TypeList<ConditionType, ConditionTypeList>.find<ConditionRadiation>());
            visitor.decayIndicator(CharacterIndicator.Health, Random.Range(0.0f, 0.2f));
            visitor.setFee(mCoinsReward);
        }
    }
}
