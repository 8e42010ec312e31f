/*
 * Visitor event for accident victims that rewards 1 prestige instead of coins and sets no ship
 * type. Its icons show radiation, trauma injuries, health, food and morale.
 */
using UnityEngine;

namespace Planetbase
{
    public class VisitorEventSpatialAccidentVictims : VisitorEventType
    {
        //--------------------------------------------------------------------------
        // Public methods
        //--------------------------------------------------------------------------

        public VisitorEventSpatialAccidentVictims()
        {
            mPrestigeReward = 1;
            mConditionIcons = new[] {
                TypeList<ConditionType,ConditionTypeList>.find<ConditionRadiation>().getIcon(),
                TypeList<ConditionType,ConditionTypeList>.find<ConditionTraumaInjuries>().getIcon(),
                ResourceList.getInstance().Icons.Health, ResourceList.getInstance().Icons.Food, ResourceList.getInstance().Icons.Morale, };
        }
        public override void setStatus(Guest visitor)
        {
            // The integer Random.Range(0, 2) yields only 0 or 1, so each visitor receives exactly
            // one of the two conditions, each about half the time.
            switch (Random.Range(0, 2))
            {

                case 0:
                    visitor.setCondition(TypeList<ConditionType, ConditionTypeList>.find<ConditionRadiation>());
                    break;
                case 1:
                    visitor.setCondition(TypeList<ConditionType, ConditionTypeList>.find<ConditionTraumaInjuries>());
                    break;
            }

            // The decays that follow are random within their ranges: nutrition and health by 0 to
            // 0.5, and morale by 0 to 0.2.
            visitor.decayIndicator(CharacterIndicator.Nutrition, Random.Range(0.0f, 0.5f));
            visitor.decayIndicator(CharacterIndicator.Morale, Random.Range(0.0f, 0.2f));
            visitor.decayIndicator(CharacterIndicator.Health, Random.Range(0.0f, 0.5f));
            visitor.setPrestige(mPrestigeReward);
        }
    }

}
