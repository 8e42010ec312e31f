using UnityEngine;
namespace Planetbase
{
	public class GuiTechsWindow : GuiWindow
	{
		/// <summary>
		/// One row for each tech the colony has acquired, with its description.
		/// </summary>
		public GuiTechsWindow() : base(new GuiLabelItem(StringList.get("techs"), ResourceList.StaticIcons.Tech))
		{
			foreach (Tech tech in Singleton<TechManager>.getInstance().getAcquiredTechs())
			{
				mRootItem.addChild(new GuiLabelItem(tech.getName(), tech.getIcon(), tech.getDescription()));
			}
			if (Singleton<TechManager>.getInstance().getAcquiredTechs().Count == 0)
			{
				mRootItem.addChild(new GuiLabelItem(StringList.get("no_techs")));
			}
		}

		/// <summary>
		/// Width is three quarters of screen height.
		/// </summary>
		public override float getWidth()
		{
			return UnityEngine.Screen.height * 0.75f;
		}
	}
}
