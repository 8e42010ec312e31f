using System.Xml;

namespace Planetbase
{
	/// <summary>
	/// The colony as a whole: how long it has existed, how its colonists fare and how well it
	/// watches the sky.
	/// </summary>
	public class Colony : Singleton<Colony>
	{
		private float mGameTime;
		private int mPrestige;
		private Indicator mWelfareIndicator = new Indicator(StringList.get("welfare"), ResourceList.StaticIcons.Welfare);
		private LandingPermissions mLandingPermissions = new LandingPermissions();

		public void update(float timeStep)
		{
			mGameTime += timeStep;
			updateWelfare();
		}

		/// <summary>
		/// Welfare is the share of colonists whose morale is not suboptimal.
		/// </summary>
		private void updateWelfare()
		{
			int colonistCount = 0;
			int contentCount = 0;
			foreach (Character character in Character.getCharacters())
			{
				if (character is Colonist)
				{
					colonistCount++;
					if (!character.isStatusSuboptimal(CharacterIndicator.Morale))
					{
						contentCount++;
					}
				}
			}
			mWelfareIndicator.setValue(colonistCount > 0 ? (float)contentCount / colonistCount : 0f);
		}

		/// <summary>
		/// Seconds of game time since the colony was founded.
		/// </summary>
		public float getGameTime()
		{
			return mGameTime;
		}

		public void addPrestige(int prestige)
		{
			mPrestige += prestige;
		}

		public LandingPermissions getLandingPermissions()
		{
			return mLandingPermissions;
		}

		public Indicator getWelfareIndicator()
		{
			return mWelfareIndicator;
		}

		public void serialize(XmlNode parent, string name)
		{
			XmlNode node = Serialization.createNode(parent, name);
			Serialization.serializeFloat(node, "game-time", mGameTime);
			Serialization.serializeInt(node, "prestige", mPrestige);
			mLandingPermissions.serialize(node, "landing-permissions");
		}

		public void deserialize(XmlNode node)
		{
			mGameTime = Serialization.deserializeFloat(node["game-time"]);
			mPrestige = Serialization.deserializeInt(node["prestige"]);
			mLandingPermissions.deserialize(node["landing-permissions"]);
		}

		/// <summary>
		/// Chance that a coming disaster is seen in time: n operational telescopes give n/(n+1),
		/// so none gives 0, one 0.5 and two 0.67.
		/// </summary>
		public float getDisasterInterceptionChance()
		{
			int telescopeCount = Module.getOperationalCountOfType(TypeList<ModuleType, ModuleTypeList>.find<ModuleTypeTelescope>());
			return telescopeCount / (telescopeCount + 1f);
		}
	}
}
