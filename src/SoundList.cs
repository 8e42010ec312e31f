/*
 * Loads the game's sound clips from under Sounds/ as fields of a singleton. The fixed sounds load
 * while the instance's field initializers run, in declaration order. Component loops load on first
 * request and are then cached per component type. create makes the requested SoundDefinition kind
 * and gives it its clip, and each field's declared kind, Basic or plain, decides which kind is
 * made.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// The sounds the scripts play, each with its clip from Sounds/.
	/// </summary>
	public class SoundList : Singleton<SoundList>
	{
		public SoundDefinition ButtonClickInfo = create<BasicSoundDefinition>("button_click_info");
		public SoundDefinition GridEnable = create<BasicSoundDefinition>("grid_enable");
		public SoundDefinition GridDisable = create<BasicSoundDefinition>("grid_disable");
		public SoundDefinition Message = create<BasicSoundDefinition>("message");
		public SoundDefinition MessageAlert = create<BasicSoundDefinition>("message_alert");
		public SoundDefinition MessagePowerDown = create<BasicSoundDefinition>("message_power_down");
		public SoundDefinition AirlockOpen = create<SoundDefinition>("airlock_open");
		public SoundDefinition AirlockClose = create<SoundDefinition>("airlock_close");
		public SoundDefinition CharacterFire = create<SoundDefinition>("character_fire");
		public SoundDefinition CharacterPunch = create<SoundDefinition>("character_punch");
		public SoundDefinition CharacterFlee = create<SoundDefinition>("character_flee");
		public SoundDefinition ConstructionProcess = create<SoundDefinition>("construction_process");
		public SoundDefinition ConstructionRepair = create<SoundDefinition>("construction_repair");
		public SoundDefinition Sparks = create<SoundDefinition>("sparks");
		public SoundDefinition Ambient = create<BasicSoundDefinition>("ambient");
		public SoundDefinition AmbientSandstorm = create<BasicSoundDefinition>("ambient_sandstorm");
		public SoundDefinition AmbientSolarFlare = create<BasicSoundDefinition>("ambient_solar_flare");

		/// <summary>
		/// Starts empty and fills only through getComponentSound, one entry per component type
		/// requested.
		/// </summary>
		private Dictionary<ComponentType, SoundDefinition> mComponentSounds = new Dictionary<ComponentType, SoundDefinition>();

		/// <summary>
		/// The working loop of a component, from Sounds/Components/ by its type name.
		/// </summary>
		public SoundDefinition getComponentSound(ComponentType componentType)
		{
			SoundDefinition sound;
			// A type already asked for returns the cached definition, so its clip is loaded only
			// once.
			if (!mComponentSounds.TryGetValue(componentType, out sound))
			{
				// The path is the class name of the component type passed through
				// Util.camelCaseToLowercase, under Components/.
				sound = create<SoundDefinition>("Components/" + Util.camelCaseToLowercase(componentType.GetType().Name));
				mComponentSounds.Add(componentType, sound);
			}
			return sound;
		}

		/// <summary>
		/// Static, because field initializers cannot call instance methods.
		/// </summary>
		private static T create<T>(string name) where T : SoundDefinition, new()
		{
			T sound = new T();
			// Resources.Load returns null when no asset exists at the path, so Clip can end up
			// null, since casting null to AudioClip succeeds.
			sound.Clip = (AudioClip)Resources.Load("Sounds/" + name, typeof(AudioClip));
			return sound;
		}
	}
}
