using System.Collections.Generic;
using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// Edits the manufacture limits of the resources that transformers make: a switch and the amount,
	/// in steps of 5, at which production stops; and of the bots, in steps of 1.
	/// </summary>
	public class GuiManufactureLimitsWindow : GuiWindow
	{
		public GuiManufactureLimitsWindow() : base(new GuiLabelItem(StringList.get("manufacture_limits"), TypeList<ModuleType, ModuleTypeList>.find<ModuleTypeFactory>().getIcon()))
		{
			ManufactureLimits manufactureLimits = Singleton<ManufactureLimits>.getInstance();
			List<ResourceType> resourceTypes = new List<ResourceType>();
			foreach (ComponentType componentType in TypeList<ComponentType, ComponentTypeList>.get())
			{
				// The limit applies to the first product, as ManufactureLimits checks it.
				List<ProductionItem> production = componentType.getProduction();
				if (componentType.isTransformer() && production != null && production[0].getBotType() != null && !resourceTypes.Contains(null))
				{
					resourceTypes.Add(null);
					mRootItem.addChild(createAmountRow(StringList.get("bots"), ResourceList.StaticIcons.Bot, manufactureLimits.getBotLimit(), 1, int.MaxValue, manufactureLimits.getBotLimitEnabled()));
				}
				if (componentType.isTransformer() && production != null && production[0].getResourceType() != null && !resourceTypes.Contains(production[0].getResourceType()))
				{
					ResourceType resourceType = production[0].getResourceType();
					resourceTypes.Add(resourceType);
					mRootItem.addChild(createAmountRow(resourceType.getName(), resourceType.getIcon(), manufactureLimits.getLimit(resourceType), 5, int.MaxValue, manufactureLimits.getLimitEnabled(resourceType)));
				}
			}
		}
	}
}
