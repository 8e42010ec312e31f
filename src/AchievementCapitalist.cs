/*
 * Achievement met once the total coins amount reported by Resource.getTotalAmounts is above 1000;
 * exactly 1000 does not count.
 */
namespace Planetbase
{
    using System;
    using UnityEngine;
    using Random = UnityEngine.Random;

    public class AchievementCapitalist : Achievement
    {
        public AchievementCapitalist()
        {
        }

        // Overrides
        public override bool check()
        {
            return (Resource.getTotalAmounts().getAmount(ResourceTypeList.CoinsInstance) > 1000);
        }
    }
}
