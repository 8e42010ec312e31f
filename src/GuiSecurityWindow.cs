/*
 * Builds a window with one row per colonist specialization, pairing its name and icon with a
 * combat checkbox bound to the RefBool that SecurityManager keeps for that specialization.
 */
namespace Planetbase
{
	/// <summary>
	/// Chooses for each colonist specialization whether it fights intruders; the others flee.
	/// </summary>
	public class GuiSecurityWindow : GuiWindow
	{
		public GuiSecurityWindow() : base(new GuiLabelItem(StringList.get("security_controls"), ResourceList.StaticIcons.Security))
		{
			SecurityManager securityManager = Singleton<SecurityManager>.getInstance();
			foreach (Specialization specialization in SpecializationList.getColonistSpecializations())
			{
				// The 2 matches the two children added below.
				GuiRowItem row = new GuiRowItem(2);
				row.addChild(new GuiLabelItem(specialization.getName(), specialization.getIcon()));
				row.addChild(createCheckbox(StringList.get("security_combat"), null, securityManager.getCombatRefBool(specialization)));
				mRootItem.addChild(row);
			}
		}
	}
}
