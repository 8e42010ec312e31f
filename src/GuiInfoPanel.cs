using System.Collections.Generic;
using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// What the info panel shows about a selected object, read from it each time it is drawn.
	/// Production details come from a component's type.
	/// </summary>
	public class GuiInfoPanel
	{
		public GuiInfoPanel(Selectable selectable)
		{
			mSelectable = selectable;
			mBuildable = selectable as Buildable;
			mCharacter = selectable as Character;
			mComponent = selectable as ConstructionComponent;
			mComponentType = (mComponent != null) ? mComponent.getComponentType() : null;
		}

		/// <summary>
		/// The panel stands in the bottom left corner with its bottom on the baseline.
		/// </summary>
		public Rect getRect(float baseline)
		{
			float margin = GuiStyles.getIconMargin();
			float height = Screen.height * 0.45f;
			return new Rect(margin, baseline - height, GuiStyles.getIconSize() * 6.0f, height);
		}

		public Selectable getSelectable()
		{
			return mSelectable;
		}

		public ConstructionComponent getComponent()
		{
			return mComponent;
		}

		public string getTitle()
		{
			return mSelectable.getName();
		}

		/// <summary>
		/// A component's subtitle is the construction it belongs to, a character's its
		/// specialization.
		/// </summary>
		public string getSubtitle()
		{
			if (mCharacter != null)
			{
				return mCharacter.getSpecialization().getName(mCharacter.getGender());
			}
			return (mComponent != null) ? mComponent.getParentConstruction().getName() : string.Empty;
		}

		public Texture getIcon()
		{
			return mSelectable.getIcon();
		}

		public string getDescription()
		{
			return (mBuildable != null) ? mBuildable.getDescription() : string.Empty;
		}

		public HelpItem getHelpItem()
		{
			string helpId = (mBuildable != null) ? mBuildable.getHelpId() : null;
			return (helpId != null) ? Singleton<HelpManager>.getInstance().findItem(helpId) : null;
		}

		public ResourceContainer getResourceContainer()
		{
			return (mBuildable != null) ? mBuildable.getResourceContainer() : null;
		}

		public List<Indicator> getIndicators()
		{
			if (mCharacter != null)
			{
				return mCharacter.getIndicators();
			}
			return (mBuildable != null) ? mBuildable.getIndicators() : null;
		}

		/// <summary>
		/// A character shows its condition, if it has one.
		/// </summary>
		public List<DescriptionItem> getDescriptionItems()
		{
			if (mCharacter != null && mCharacter.getCondition() != null)
			{
				return new List<DescriptionItem> { mCharacter.getCondition().getDescriptionItem() };
			}
			return (mBuildable != null) ? mBuildable.getDescriptionItems() : null;
		}

		/// <summary>
		/// While the object is being built: the materials still missing, less those on their way.
		/// </summary>
		public ResourceAmounts getPendingResources()
		{
			return (mBuildable != null && !mBuildable.isBuilt()) ? mBuildable.getPredictedPendingConstructionCosts(null) : null;
		}

		/// <summary>
		/// No selectable keeps products pending.
		/// </summary>
		public ProductAmounts getPendingProducts()
		{
			return null;
		}

		public List<ProductionItem> getProduction()
		{
			return (mComponentType != null) ? mComponentType.getProduction() : null;
		}

		public List<ResourceType> getResourceConsumption()
		{
			return (mComponentType != null) ? mComponentType.getResourceConsumption() : null;
		}

		public Specialization getOperatorSpecialization()
		{
			return (mComponentType != null) ? mComponentType.getOperatorSpecialization() : null;
		}

		public bool needsProductionDiagram()
		{
			List<ProductionItem> production = getProduction();
			return production != null && production.Count > 0;
		}

		/// <summary>
		/// The component makes one item of its production list, chosen by the player.
		/// </summary>
		public bool isAlternativeProduction()
		{
			return mComponent != null && mComponent.hasFlag(ConstructionComponent.FlagChooseProducedItem);
		}

		/// <summary>
		/// The component needs any one of its consumed resources, not all of them.
		/// </summary>
		public bool isAlternativeConsumption()
		{
			return mComponent != null && mComponent.hasFlag(ConstructionComponent.FlagNeedSingleIngredient);
		}

		/// <summary>
		/// A module's type may name a window for the panel to open, such as landing permissions.
		/// </summary>
		public ModuleType.Panel getRelatedPanel()
		{
			Module module = mSelectable as Module;
			return (module != null) ? module.getModuleType().getPanel() : ModuleType.Panel.Invalid;
		}

		private Selectable mSelectable;
		private Buildable mBuildable;
		private Character mCharacter;
		private ConstructionComponent mComponent;
		private ComponentType mComponentType;
	}
}
