/*
 * Holds the GUI icon textures as public fields of a serializable class, so Unity can serialize
 * them and show them in the inspector, except the two marked HideInInspector. process() then
 * replaces most fields with the texture Util.applyColor returns for them, using either a default
 * color or, for some icons, a severity or UI level color. Intruder and Unoperated are not set from
 * data but derived in process() from Visitor and Male. MessageAlert and Meteor are the only fields
 * process() leaves as they are.
 */
using UnityEngine;
using System.Diagnostics;

namespace Planetbase
{
	//
	// Icon textures that are used in the gui for buttons, labels, etc.
	//
	[System.Serializable]
	public class IconContainer
	{
		public Texture2D MessageAlert;
		public Texture2D SlowProduction;
		public Texture2D FastProduction;
		public Texture2D Quicksave;
		public Texture2D Menu;
		public Texture2D Wind;
		public Texture2D Camera;
		public Texture2D PowerGeneration;
		public Texture2D PowerConsumption;
		public Texture2D WaterGeneration;
		public Texture2D WaterConsumption;
		public Texture2D OxygenGeneration;
		public Texture2D OxygenConsumption;
		public Texture2D RenderTopsOn;
		public Texture2D RenderTopsOff;
		public Texture2D Stats;
		public Texture2D Build;
		public Texture2D BuildExterior;
		public Texture2D BuildInterior;
		public Texture2D Cancel;
		public Texture2D Back;
		public Texture2D Connection;
		public Texture2D Recycle;
		public Texture2D Edit;
		public Texture2D Grids;
		public Texture2D WaterGrid;
		public Texture2D Prestige;
		public Texture2D Welfare;
		public Texture2D PowerStorage;
		public Texture2D Speed;
		public Texture2D Faster;
		public Texture2D Slower;
		public Texture2D Disable;
		public Texture2D Enable;
		public Texture2D Lock;
		public Texture2D Unlock;
		public Texture2D PriorityUp;
		public Texture2D PriorityDown;
		public Texture2D PowerGrid;
		public Texture2D Debug;
		public Texture2D Help;
		public Texture2D DeadEnd;
		public Texture2D BaseManagement;
		public Texture2D Security;
		public Texture2D LandingPermissions;
		public Texture2D Milestone;
		public Texture2D Tech;
		public Texture2D Trade;
		/// <summary>
		/// Not passed through process(), unlike the icons around it, so it keeps the texture it was
		/// given.
		/// </summary>
		public Texture2D Meteor;
		public Texture2D Charts;
		public Texture2D Day;
		public Texture2D Night;
		public Texture2D EvolutionUp;
		public Texture2D EvolutionDown;
		public Texture2D Bot;
		public Texture2D Male;
		public Texture2D Female;
		public Texture2D Visitor;
		public Texture2D Death;
		public Texture2D Reload;

		// Hidden in the inspector - created on demand by recoloring Visitor
		[HideInInspector]
		public Texture2D Intruder;

		// Hidden in the inspector - created on demand by recoloring Male
		[HideInInspector]
		public Texture2D Unoperated;

		public Texture2D Oxygen;
		public Texture2D Water;
		public Texture2D Health;
		public Texture2D Condition;
		public Texture2D Sleep;
		public Texture2D Morale;
		public Texture2D Food;

		/// <summary>
		/// Each field is overwritten with the texture returned for it, so calling this again would
		/// not start from the original textures but would feed the processed ones back in.
		/// </summary>
		public void process()
		{
			Back = Util.applyColor(Back);
			Cancel = Util.applyColor(Cancel);
			Bot = Util.applyColor(Bot);
			// Derived from Visitor before Visitor itself is recolored further down; moving this
			// after that step would tint the processed texture instead of the original.
			Intruder = Util.applyColor(Visitor, (Color32)Sign.SeverityColors[ (int)Sign.Severity.Danger ]);
			// Likewise built from Male before Male is recolored below, but tinted with the Good
			// severity color.
			Unoperated = Util.applyColor(Male, (Color32)Sign.SeverityColors[ (int)Sign.Severity.Good ]);
			// Death gets the Danger severity color, the same one used for Intruder, rather than
			// the default color.
			Death = Util.applyColor(Death, (Color32)Sign.SeverityColors[(int)Sign.Severity.Danger]);
			Male = Util.applyColor(Male);
			Female = Util.applyColor(Female);
			Visitor = Util.applyColor(Visitor);

			Camera = Util.applyColor(Camera);
			Build = Util.applyColor(Build);
			BuildExterior = Util.applyColor(BuildExterior);
			BuildInterior = Util.applyColor(BuildInterior);
			BaseManagement = Util.applyColor(BaseManagement);
			Speed = Util.applyColor(Speed);
			Debug = Util.applyColor(Debug);
			Quicksave = Util.applyColor(Quicksave);
			Menu = Util.applyColor(Menu);
			Help = Util.applyColor(Help);
			RenderTopsOff = Util.applyColor(RenderTopsOff);
			RenderTopsOn = Util.applyColor(RenderTopsOn);
			Wind = Util.applyColor(Wind);
			Day = Util.applyColor(Day);
			Night = Util.applyColor(Night);
			Stats = Util.applyColor(Stats);
			Charts = Util.applyColor(Charts);
			Tech = Util.applyColor(Tech);
			Security = Util.applyColor(Security);
			Slower = Util.applyColor(Slower);
			Faster = Util.applyColor(Faster);
			LandingPermissions = Util.applyColor(LandingPermissions);
			PowerGrid = Util.applyColor(PowerGrid);
			WaterGrid = Util.applyColor(WaterGrid);
			Recycle = Util.applyColor(Recycle);
			Edit = Util.applyColor(Edit);
			Lock = Util.applyColor(Lock);
			Unlock = Util.applyColor(Unlock);
			PriorityUp = Util.applyColor(PriorityUp);
			PriorityDown = Util.applyColor(PriorityDown);
			Connection = Util.applyColor(Connection);
			Enable = Util.applyColor(Enable);
			Disable = Util.applyColor(Disable);
			DeadEnd = Util.applyColor(DeadEnd);
			Trade = Util.applyColor(Trade);
			Grids = Util.applyColor(Grids);
			PowerStorage = Util.applyColor(PowerStorage);
			Milestone = Util.applyColor(Milestone);
			Prestige = Util.applyColor(Prestige);
			Welfare = Util.applyColor(Welfare);
			Reload = Util.applyColor(Reload);

			Oxygen = Util.applyColor(Oxygen);
			Water = Util.applyColor(Water);
			Health = Util.applyColor(Health);
			Condition = Util.applyColor(Condition);
			Sleep = Util.applyColor(Sleep);
			Morale = Util.applyColor(Morale);
			Food = Util.applyColor(Food);

			// Rate icons come in pairs: the positive side (fast production, generation) gets the
			// default color, while slow production and each consumption icon get
			// GuiStyles.UiColorLow.
			FastProduction = Util.applyColor(FastProduction);
			SlowProduction = Util.applyColor(SlowProduction, GuiStyles.UiColorLow);
			WaterConsumption = Util.applyColor(WaterConsumption, GuiStyles.UiColorLow);
			WaterGeneration = Util.applyColor(WaterGeneration);
			PowerConsumption = Util.applyColor(PowerConsumption, GuiStyles.UiColorLow);
			PowerGeneration = Util.applyColor(PowerGeneration);
			OxygenConsumption = Util.applyColor(OxygenConsumption, GuiStyles.UiColorLow);
			OxygenGeneration = Util.applyColor(OxygenGeneration);
			EvolutionUp = Util.applyColor(EvolutionUp);
			// EvolutionDown alone gets GuiStyles.UiColorExtremelyLow, while EvolutionUp above
			// keeps the default color.
			EvolutionDown = Util.applyColor(EvolutionDown, GuiStyles.UiColorExtremelyLow);
		}
	}
}
