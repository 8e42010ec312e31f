using System.Collections.Generic;
using UnityEngine;

namespace Planetbase
{
	/*
	 * Interaction that makes a character attack another character.
	 */
	public class InteractionCombat : InteractionCharacters
	{
		/// <summary>
		/// Both timers start at zero, so each side plays its first sound on its first attacking
		/// update.
		/// </summary>
		private float mSoundTimeA;										// Time until the attack sound of the first character should be played, so it's not too short or too spammy.
		private float mSoundTimeB;										// Time until the attack sound of the second character should be played, so it's not too short or too spammy.
		protected GameObject mParticlesA;								// Muzzle flash particles for the first character.
		protected GameObject mParticlesB;								// Muzzle flash particles for the second character.
		protected ParticleSystem mParticleSystemA;						// Particle system within mParticlesA.
		protected ParticleSystem mParticleSystemB;						// Particle system within mParticlesB.


		protected override void postInit()
		{
			base.postInit();
			// The selectable is assumed to be a Character, and target is used below without a null
			// check.
			Character target = mSelectable as Character;

			// Initialize particle data.
			mParticlesA = initParticles(mCharacter);
			// The particles are null for an unarmed side or one busy elsewhere, and then the
			// particle system stays null too.
			if(mParticlesA != null)
			{
				mParticleSystemA = mParticlesA.GetComponentInChildren<ParticleSystem>();
			}
			mParticlesB = initParticles(target);
			if(mParticlesB != null)
			{
				mParticleSystemB = mParticlesB.GetComponentInChildren<ParticleSystem>();
			}

			// Unload any resources they are carrying on both sides.
			if(mCharacter.isLoaded())
			{
				mCharacter.unloadResource(Resource.State.Idle);
			}
			if(target.isLoaded())
			{
				target.unloadResource(Resource.State.Idle);
			}

			// Set up a radius where other humans can flee.
			Human.setIdleRadius(mCharacter.getPosition(), 15.0f);

			// Start tense music.
			Singleton<MusicManager>.getInstance().onTension();
		}


		/*
		 * Attaches particles to the spawn point on the given character. This is only done when that character is
		 * armed and this is its first interaction. Returns null if no particles are created.
		 */
		private GameObject initParticles(Character character)
		{
			// Effects are only created for a character's first interaction, so a character in
			// several interactions gets a single set.
			if(character.hasStatusFlag(CharacterStatus.Armed) && this == character.getFirstInteraction())
			{
				GameObject particles = GameObject.Instantiate<GameObject>(ResourceList.getInstance().Particles.Gun);
				// The muzzle is the prop's object tagged "AnchorPoint", else (blank art) the prop.
				GameObject anchorPoint = character.getProp().findTaggedObject("AnchorPoint");
				particles.transform.SetParent((anchorPoint != null ? anchorPoint : character.getProp()).transform, false);
				particles.name = "Gun Particles";
				return particles;
			}

			return null;
		}


		public override bool update(float timeStep)
		{
			// Update character commute.
			if(base.update(timeStep))
			{
				return true;
			}

			// Stop if the target is out of range.
			Character target = mSelectable as Character;
			Vector3 toTarget = target.getPosition() - mCharacter.getPosition();
			float distance = toTarget.magnitude;
			// Ten units matches the armed range in AiRuleCombat; beyond it the fight ends for both
			// sides.
			if(distance > 10.0f)
			{
				return true;
			}

			// Do updates for the first character.
			if(this == mCharacter.getFirstInteraction())
			{
				// Do attack animation.
				if(mParticleSystemA != null)
				{
					// Particles live just long enough to travel to about one unit short of the
					// target. At distance 6 and speed 20 that is 0.25 s.
					mParticleSystemA.startLifetime = (distance - 1.0f) / mParticleSystemA.startSpeed;
				}
				if(mParticlesA != null)
				{
					mParticlesA.transform.rotation = mCharacter.getRotation();
				}
				mCharacter.lookAt(target.getPosition());
				// A true result means the target's health ran out, so the interaction ends before
				// any sound is played.
				if(updateAttack(mCharacter, target, timeStep, distance))
				{
					return true;
				}

				// Do attack sound. Bang-bang-bang...
				mSoundTimeA -= timeStep;
				if(mSoundTimeA <= 0.0f)
				{
					if(mCharacter.hasStatusFlag(CharacterStatus.Armed))
					{
						mCharacter.playSound(SoundList.getInstance().CharacterFire);
						// Gunfire repeats every 0.5 s, while punches repeat every 1 s.
						mSoundTimeA = 0.5f;
					}
					else
					{
						mCharacter.playSound(SoundList.getInstance().CharacterPunch);
						mSoundTimeA = 1.0f;
					}
				}
			}

			// Do updates for the second character.
			if(this == target.getFirstInteraction())
			{
				// Do attack animation and sound.
				if(mParticleSystemB != null)
				{
					mParticleSystemB.startLifetime = (distance - 1.0f) / mParticleSystemB.startSpeed;
				}
				if(mParticlesB != null)
				{
					mParticlesB.transform.rotation = target.getRotation();
				}
				target.lookAt(mCharacter.getPosition());
				if(updateAttack(target, mCharacter, timeStep, distance))
				{
					return true;
				}

				// Do attack sound. Bang-bang-bang...
				mSoundTimeB -= timeStep;
				if(mSoundTimeB <= 0.0f)
				{
					if(target.hasStatusFlag(CharacterStatus.Armed))
					{
						target.playSound(SoundList.getInstance().CharacterFire);
						mSoundTimeB = 0.5f;
					}
					else
					{
						target.playSound(SoundList.getInstance().CharacterPunch);
						mSoundTimeB = 1.0f;
					}
				}
			}

			// The interaction also ends when either side dies from some other cause.
			return mCharacter.isDead() || target.isDead();
		}


		/*
		 * Applies the damage of an attack from the first character to the second one.
		 * Returns true if the health of the target has run out.
		 */
		private static bool updateAttack(Character characterA, Character characterB, float timeStep, float distance)
		{
			if(!characterB.isDead())
			{
				if(characterA.hasStatusFlag(CharacterStatus.Armed))
				{
					// Fighters take less damage from being shot.
					float damageFactor = !characterB.getSpecialization().hasFlag(Specialization.FlagSecurity) ? 1.0f : 0.8f;

					// Apply a random amount of damage scaled by the time step and the damage factor.
					characterB.setCondition(TypeList<ConditionType, ConditionTypeList>.find<ConditionCombatWounds>());
					if(characterB.decayIndicator(CharacterIndicator.Health, UnityEngine.Random.Range(timeStep * 0.1f, timeStep * 0.2f) * damageFactor))
					{
						return true;
					}
				}
				else if(distance < 1.5f)
				{
					characterB.setCondition(TypeList<ConditionType, ConditionTypeList>.find<ConditionCombatWounds>());
					if(characterB.decayIndicator(CharacterIndicator.Health, UnityEngine.Random.Range(timeStep * 0.05f, timeStep * 0.1f)))
					{
						return true;
					}
				}
			}

			return false;
		}


		public override string getDescription()
		{
			return base.getDescription() + StringList.get("shooting", mSelectable.getName());
		}


		public override void destroy()
		{
			base.destroy();
			if(mParticlesA != null)
			{
				GameObject.Destroy(mParticlesA);
				mParticlesA = null;
			}
			if(mParticlesB != null)
			{
				GameObject.Destroy(mParticlesB);
				mParticlesB = null;
			}
		}


		public override List<CharacterAnimation> getCharacterAnimations(Character character)
		{
			List<CharacterAnimation> animations = new List<CharacterAnimation>();
			if(character.hasStatusFlag(CharacterStatus.Armed))
			{
				animations.Add(new CharacterAnimation(CharacterAnimationType.Shoot, CharacterProp.Count, CharacterProp.Gun));
			}
			else
			{
				Character target = mSelectable as Character;
				if(target != null)
				{
					float distance = (mCharacter.getPosition() - target.getPosition()).magnitude;
					if(distance < 1.5f)
					{
						animations.Add(new CharacterAnimation(CharacterAnimationType.Fight));
					}
				}
			}
			// Hit is the fallback for an unarmed character out of punching range or without a
			// character target.
			if(animations.Count == 0)
			{
				animations.Add(new CharacterAnimation(CharacterAnimationType.Hit));
			}
			return animations;
		}
	}
}
