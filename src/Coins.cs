/*
 * Resource type for coins that sets a stats color, no model, an icon from loadIcon and a unit
 * value of 1.
 */
namespace Planetbase
{
    using System;
    using UnityEngine;
    using Random = UnityEngine.Random;

    public class Coins : ResourceType
    {
        public Coins()
        {
            mStatsColor = new Color32(106, 171, 105, 255);
            mModel = null;
            mIcon = loadIcon();
            mValue = 1;
            mFlags = 2;
        }
    }
}
