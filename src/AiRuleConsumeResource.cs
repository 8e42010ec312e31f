/*
 * Turns a carried resource into indicator recovery at a component. The rule starts an
 * InteractionConsumeResource only when several conditions hold: the resource's type restores an
 * indicator, the targeted component consumes that type, that indicator is suboptimal and the
 * component has a free user slot. Once the interaction is set up, postInit places the resource.
 * Each update then restores indicators from the component's recovery times and from the resource's
 * recovery amount, and destroys the resource when recovery is reported complete or the consumption
 * time runs out. A true return from update ends the interaction, and destroy removes any resource
 * still carried.
 */
using UnityEngine;

namespace Planetbase
{
    /// <summary>AI rule for consuming a carried resource at a component.</summary>
    public class AiRuleConsumeResource : AiTargetRule
    {
        public override bool update(Character character)
        {
            Resource resource = character.getLoadedResource();
            if (resource != null)
            {
                CharacterIndicator statusRecovery = resource.getResourceType().getStatusRecovery();
                // CharacterIndicator.Count acts as the "restores nothing" value, so resources
                // without a recovery indicator are ignored.
                if (statusRecovery != CharacterIndicator.Count)
                {
                    ConstructionComponent component = character.getTargetComponent();
                    if (component != null && component.getComponentType().getConsumedResource() == resource.getResourceType() && character.isStatusSuboptimal(statusRecovery))
                    {
                        // The slot check is strict: a component with 2 max users and 2 current
                        // interactions refuses a third consumer.
                        if (component.getInteractionCount() < component.getMaxUsers())
                        {
                            Interaction.create<InteractionConsumeResource>(character, component);
                            return true;
                        }
                    }
                }
            }

            return false;
        }
    }

    /// <summary>Interaction with a ConstructionComponent to consume a resource.</summary>
    public class InteractionConsumeResource : InteractionComponent
    {
        public override void destroy()
        {
            // When the interaction ends early, for example because base.update ended it, the
            // half-used resource is still loaded and is destroyed here as well.
            if (mCharacter.isLoaded())
            {
                mCharacter.destroyResource();
            }

            base.destroy();
        }

        protected override void init(Character character, Selectable selectable)
        {
            base.init(character, selectable);
        }

        protected override void postInit()
        {
            base.postInit();

            // Position resource at usage point.
            Resource resource = mCharacter.getLoadedResource();
            if (resource != null)
            {
                // Stays null if neither the anchor nor the component provides a point, and in that
                // case the resource is not unpacked.
                Transform resourcePoint = null;

                // Attach resource to character if it is a food (not component-consumable).
                if (resource.hasFlag(Resource.Flags.Food))
                {
                    resourcePoint = mCharacter.getAnchorPoint();
                }
                else
                {
                    resourcePoint = getComponent().getResourcePoint(mInteractionPoint);
                }

                if (resourcePoint != null)
                {
                    // Unpacks at the chosen point's world position and rotation. Food is then
                    // parented to the anchor, so it follows the character's animation.
                    resource.unpack(resourcePoint.position, resourcePoint.rotation);
                    if (resource.hasFlag(Resource.Flags.Food))
                    {
                        // Attach resource to character so that it moves with animation.
                        resource.getGameObject().transform.parent = resourcePoint;
                    }
                }
            }
        }

        public override bool update(float timeStep)
        {
            // A true result from the base class ends the interaction before any indicator is
            // restored on this tick.
            if (base.update(timeStep))
            {
                return true;
            }

            // Fail if resource is destroyed.
            Resource resource = mCharacter.getLoadedResource();
            // Ending on a missing or destroyed resource stops the character from consuming
            // something it no longer holds.
            if (resource == null || resource.isDestroyed())
            {
                return true;
            }

            ResourceType resourceType = resource.getResourceType();

            // Restore status by usage time.
            for (int i = 0; i < (int)CharacterIndicator.Count; ++i)
            {
                // Recovery time of 0 means indicator can't be recovered by component. Material recovery is done by resources.
                CharacterIndicator statusRecovery = (CharacterIndicator)i;
                // This is a per-tick fraction. With a recovery time of 40 and a timeStep of 0.5,
                // each tick adds 0.0125, so a full recovery takes 40 seconds of use.
                float recoveryTime = getComponent().getComponentType().getStatusRecoveryTime(statusRecovery);
                if (recoveryTime > 0f)
                {
                    mCharacter.restoreStatus(statusRecovery, timeStep / recoveryTime);
                }
            }

            // The consumption time divides both the morale bonus and the material recovery, so
            // each total is spread evenly over that period.
            float recoveryUsageTime = resourceType.getConsumptionTime();

            // Raise morale if food is particularly tasty.
            ResourceSubtype subtype = resource.getSubtype();
            if (subtype == ResourceSubtype.Salad || subtype == ResourceSubtype.Pasta || subtype == ResourceSubtype.Burger)
            {
                // With timeStep 0.1 and consumption time 5, each tick adds 0.02 ×
                // VariedMealMoraleRecovery, which sums to the full constant over 5 seconds.
                float moraleRestore = timeStep * GameplayConstants.VariedMealMoraleRecovery / recoveryUsageTime;
                mCharacter.restoreStatus(CharacterIndicator.Morale, moraleRestore);
            }

            // Restore status by consuming material.
            float recoveryAmount = resourceType.getStatusRecoveryAmount();
            // Only a positive recovery amount can finish consumption here. Otherwise the method
            // returns false and the interaction continues until the base class or a missing
            // resource ends it.
            if (recoveryAmount > 0f)
            {
                float restoreAmount = timeStep * recoveryAmount / recoveryUsageTime;
                // With an amount of 0.5 over 5 seconds, each 0.1 s tick restores 0.01. The
                // resource is destroyed once restoreStatus returns true or mTime passes the
                // consumption time.
                if (mCharacter.restoreStatus(resourceType.getStatusRecovery(), restoreAmount) || mTime > recoveryUsageTime)
                {
                    mCharacter.destroyResource();
                    // Only meal subtypes are reported through onMealEaten. Other foods are
                    // destroyed without that notification.
                    if (ResourceType.isMealSubtype(subtype))
                    {
                        mCharacter.onMealEaten(subtype);
                    }
                    return true;
                }
            }

            return false;
        }

        public override string getDescription()
        {
            string description = base.getDescription();
            Resource resource = mCharacter.getLoadedResource();
            if (resource != null)
            {
                // Appends the localized "consuming" text, formatted with the resource name, to the
                // base description. Without a loaded resource, only the base description is
                // returned.
                description += StringList.get("consuming", resource.getName());
            }
            return description;
        }

        /// <summary>Check if this interaction is used to restore indicators.</summary>
        /// <returns>True if interaction restores indicators, else false.</returns>
        public override bool isRestoreStatusInteraction()
        {
            return true;
        }
    }
}
