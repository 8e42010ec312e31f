using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// The choice of planet for a new colony: one button per planet, each with the risks of
	/// meteors, sandstorms and solar flares there. Choosing one starts the game on it.
	/// </summary>
	public class GameStatePlanetSelection : GameState
	{
		private GuiRenderer mGuiRenderer = new GuiRenderer();

		public override bool isTitleState()
		{
			return true;
		}

		public override void onGui()
		{
			Vector2 location = Singleton<TitleScene>.getInstance().getMenuLocation();
			Vector2 size = GuiRenderer.getMenuButtonSize(FontSize.Huge);
			float step = size.y * 1.2f;

			GUIStyle titleStyle = mGuiRenderer.getLabelStyle(FontSize.Huge, FontStyle.Bold, TextAnchor.MiddleCenter, FontType.Title);
			GUI.Label(new Rect(location.x - size.x, location.y, size.x, size.y), StringList.get("choose_planet"), titleStyle);
			location.y += step * 2.0f;

			GUIStyle riskStyle = mGuiRenderer.getLabelStyle(FontSize.Normal, FontStyle.Normal, TextAnchor.UpperCenter, FontType.Normal);
			for (int i = 0; i < PlanetManager.getPlanetCount(); ++i)
			{
				if (mGuiRenderer.renderBigButton(new Rect(location.x - size.x, location.y, size.x, size.y), StringList.get("planet_" + i), FontSize.Huge))
				{
					GameManager.getInstance().setGameStateGame(i);
				}
				location.y += size.y;

				Planet planet = PlanetManager.getPlanet(i);
				string risks = getRisk("meteors", planet.getMeteorRisk().ToString()) + ", " + getRisk("sandstorms", planet.getSandstormRisk().ToString()) + ", " + getRisk("solar_flares", planet.getSolarFlareRisk().ToString());
				GUI.Label(new Rect(location.x - size.x, location.y, size.x, size.y * 0.5f), risks, riskStyle);
				location.y += step;
			}

			if (mGuiRenderer.renderBackButton())
			{
				GameManager.getInstance().setGameStateTitle();
			}
		}

		/// <summary>
		/// The risk's name and its amount, None, Low or High.
		/// </summary>
		private string getRisk(string key, string amount)
		{
			return StringList.get(key) + ": " + StringList.get("risk_" + amount.ToLower());
		}
	}
}
