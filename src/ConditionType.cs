/*
 * Holds the display data and tuning values shared by one kind of character condition. The
 * constructor takes the runtime class name, strips "Condition" from it, and converts the rest to
 * lowercase form. That key loads a red-tinted icon and a warning-sign texture, then looks up the
 * localized name and optional tooltip. Subclasses fill the flags, timing and health-cap fields,
 * and callers read them back through the getters and hasFlag.
 */
using UnityEngine;

namespace Planetbase
{
    public class ConditionType : Localizable
    {
        /// <summary>
        /// Bit values combined in mFlags and tested with hasFlag; a condition may carry several at
        /// once.
        /// </summary>
        public const int FlagContagious = 1;
        public const int FlagRequiresTreatment = 2;
        public const int FlagRecoverWhenHealthy = 4;
        protected Sign.Severity mSeverity;
        protected DescriptionItem mDescriptionItem;
        protected Texture2D mIcon;
        protected Texture2D mWarningSign;
        protected string mName;
        protected int mFlags;
        protected float mHealthDecayTime;
        protected float mMinTime;
        protected float mMaxTime;
        protected float mHealthCap;

        public ConditionType()
        {
            // Defaults that subclasses may override: high severity, and a health cap of 1 that
            // does not limit health.
            mSeverity = Sign.Severity.High;
            mHealthCap = 1.0f;

            // Replace removes every occurrence of "Condition" in the class name, not only a
            // prefix.
            string typeId = GetType().Name.Replace("Condition", string.Empty);
            string typeIdLowercase = Util.camelCaseToLowercase(typeId);

            mIcon = ResourceUtil.loadIconColor("Conditions/icon_" + typeIdLowercase, Color.red);
            mWarningSign = ResourceList.loadTexture("Textures/WarningSigns/warning_" + typeIdLowercase);

            // Runs after mIcon is loaded because the description item embeds that icon.
            initStrings();
        }

        public void initStrings()
        {
            string typeId = GetType().Name.Replace("Condition", string.Empty);
            string typeIdLowercase = Util.camelCaseToLowercase(typeId);
            mName = StringList.get("condition_" + typeIdLowercase);
            string description = mName;
            string descriptionId = "tooltip_condition_" + typeIdLowercase;
            // The tooltip is optional; without it the description is just the name.
            if (StringList.exists(descriptionId))
            {
                description = description + ": " + StringList.get(descriptionId);
            }
            mDescriptionItem = new DescriptionItem(string.Empty, mIcon, description);
        }

        public bool hasFlag(int flag)
        {
            // True if any bit of flag is set, so passing a combined mask asks "any of these", not
            // "all of these".
            return (mFlags & flag) != 0;
        }

        public string getName()
        {
            return mName;
        }

        public Texture2D getIcon()
        {
            return mIcon;
        }

        public Texture2D getWarningSign()
        {
            return mWarningSign;
        }

        public DescriptionItem getDescriptionItem()
        {
            return mDescriptionItem;
        }

        public float getMinTime()
        {
            return mMinTime;
        }

        public float getMaxTime()
        {
            return mMaxTime;
        }

        public float getHealthDecayTime()
        {
            return mHealthDecayTime;
        }

        public float getHealthCap()
        {
            return mHealthCap;
        }

        public Sign.Severity getSeverity()
        {
            return mSeverity;
        }
    }
} // namespace Planetbase
