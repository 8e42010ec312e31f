/*
 * One on-screen notification with an icon, a text, and an optional target: a live selectable, a
 * fixed position, or a click callback. init picks the lifetime from the flags. Each update counts
 * it down, plays a sound as the message finishes appearing, and cuts its life short when the
 * targeted selectable is destroyed. getRenderOffset and getFlashing turn the remaining time into
 * slide and flash values for drawing. A message can name a shared condensed message, which
 * MessageLog uses to merge similar ones into a counted summary. The static shared alerts are built
 * by initStrings from the static constructor.
 */
using UnityEngine;

namespace Planetbase
{
	public class Message
	{
		/// <summary>
		/// Lifetimes in the same units as update's timeStep.
		/// </summary>
		public const float DefaultTime = 10f;
		public const float ImportantTime = 25f;
		public const float HintTime = 50f;

		// Flags
		public const int FlagWarning = 1;
		public const int FlagPowerDown = 2;
		public const int FlagImportant = 4;
		/// <summary>
		/// When init picks the lifetime, FlagHint outranks FlagImportant; the warning and
		/// power-down flags only choose the sound.
		/// </summary>
		public const int FlagHint = 8;

		private Texture2D mIcon;
		private Selectable mTargetSelectable;
		private Texture2D mTargetIcon;
		private string mDescription;
		private float mTimeLeft;
		private float mTotalTime;
		private int mFlags;

		private GuiDefinitions.Callback mCallback;
		private object mParameter;

		/// <summary>
		/// Zero means no position: onClick does not scroll the camera to a zero target.
		/// </summary>
		private Vector3 mTargetPosition = Vector3.zero;

		private Message mCondensedMessage = null;
		/// <summary>
		/// A count of 1 means not condensed; from 2 on, getDescription appends the count.
		/// </summary>
		private int mCondensationCount = 1;

		#region Messages
		/// <summary>
		/// Shared alerts reused for every posting; MessageLog calls init on each posting to reset
		/// their lifetime.
		/// </summary>
		public static Message StructuresBuilt;
		public static Message ComponentsBuilt;
		public static Message StructuresNoPower;
		public static Message StructuresNoWater;
		public static Message StructuresNoOxygen;
		public static Message Intruders;
		public static Message IntrudersKilled;
		public static Message DeathGeneric;
		public static Message DeathOxygen;
		public static Message DeathStarvation;
		public static Message DeathDehydration;
		public static Message DeathBot;
		#endregion

		public Message(string description, Texture2D icon, Selectable targetSelectable, int flags = 0)
		{
			mDescription = description;
			mTargetSelectable = targetSelectable;
			mIcon = icon;
			if (mIcon == null)
			{
				mIcon = ResourceList.StaticIcons.MessageAlert;
			}
			// targetSelectable is dereferenced here, so this overload needs a non-null selectable.
			mTargetIcon = targetSelectable.getIcon();
			mTargetPosition = targetSelectable.getPosition();
			mFlags = flags;
			init();
		}

		public Message(string description, Texture2D icon, Texture2D targetIcon, Vector3 targetPosition, int flags = 0)
		{
			mDescription = description;
			mTargetSelectable = null;
			mIcon = icon;
			mTargetIcon = targetIcon;
			mTargetPosition = targetPosition;
			mFlags = flags;
			init();
		}

		/// <summary>
		/// Leaves the target position at zero, so clicking only dismisses the message.
		/// </summary>
		public Message(string description, Texture2D icon, int flags)
		{
			mDescription = description;
			mTargetSelectable = null;
			mIcon = icon;
			mFlags = flags;
			init();
		}

		public Message(string description, Texture2D icon, GuiDefinitions.Callback callback, object parameter, int flags = 0)
		{
			mDescription = description;
			mTargetSelectable = null;
			mIcon = icon;
			mTargetIcon = null;
			mCallback = callback;
			mParameter = parameter;
			mFlags = flags;
			init();
		}

		public Message(string description, int flags = 0)
		{
			mDescription = description;
			mIcon = ResourceList.StaticIcons.MessageAlert;
			mFlags = flags;
			init();
		}

		/// <summary>
		/// Runs before the first use of Message, so StringList and the static icons must already be
		/// loadable by then.
		/// </summary>
		static Message()
		{
			initStrings();
		}

		public bool hasFlag(int flag)
		{
			return (mFlags & flag) != 0;
		}

		public void init()
		{
			if (hasFlag(FlagHint))
			{
				mTotalTime = HintTime;
			}
			else if (hasFlag(FlagImportant))
			{
				mTotalTime = ImportantTime;
			}
			else
			{
				mTotalTime = DefaultTime;
			}
			// Resets the countdown, so calling init again replays the appear animation and sound.
			mTimeLeft = mTotalTime;
		}

		public Texture2D getIcon()
		{
			return mIcon;
		}

		public Texture2D getTargetIcon()
		{
			return mTargetIcon;
		}

		public Vector3 getTargetPosition()
		{
			// Follows the selectable while it exists, then falls back to the position captured at
			// construction or set later.
			if (mTargetSelectable != null && !mTargetSelectable.isDestroyed())
			{
				return mTargetSelectable.getPosition();
			}
			return mTargetPosition;
		}

		public string getDescription()
		{
			if (mCondensationCount < 2)
			{
				return mDescription;
			}
			// For example, a count of 3 yields the description followed by " (x3)".
			return mDescription + " (x" + mCondensationCount + ")";
		}

		public bool update(float timeStep)
		{
			float oldTimeLeft = mTimeLeft;

			mTimeLeft -= timeStep;
			// Fires once, in the update whose step crosses half a unit after init; with a total of
			// 10, going from 9.6 to 9.4 crosses 9.5.
			if (oldTimeLeft > mTotalTime - 0.5f && mTimeLeft <= mTotalTime - 0.5f)
			{
				if (hasFlag(FlagWarning))
				{
					Singleton<AudioPlayer>.getInstance().play(SoundList.getInstance().MessageAlert);
				}
				else if (hasFlag(FlagPowerDown))
				{
					Singleton<AudioPlayer>.getInstance().play(SoundList.getInstance().MessagePowerDown);
				}
				else
				{
					Singleton<AudioPlayer>.getInstance().play(SoundList.getInstance().Message);
				}
			}

			// A destroyed target leaves at most one time unit, enough for the exit animation.
			if (mTargetSelectable != null && mTargetSelectable.isDestroyed() && mTimeLeft > 1.0f)
			{
				mTimeLeft = 1.0f;
			}

			return mTimeLeft <= 0.0f;
		}

		/// <summary>
		/// Returns 0 while the message is fully shown, and rises to 1 over the first and last half
		/// unit. Example: 0.25 left gives 1 − 0.5 = 0.5; at the very start, 2 × 0.5 = 1.
		/// </summary>
		public float getRenderOffset()
		{
			if (mTimeLeft < 0.5f)
			{
				return 1.0f - mTimeLeft * 2.0f;
			}
			if (mTimeLeft > mTotalTime - 0.5f)
			{
				return 2.0f * (mTimeLeft - mTotalTime + 0.5f);
			}
			return 0.0f;
		}

		public float getTimeElapsed()
		{
			return mTotalTime - mTimeLeft;
		}

		public float getFlashing()
		{
			float flashStart = mTotalTime - 0.5f;
			float flashEnd = mTotalTime - 0.75f;
			// A triangle pulse between 0.5 and 0.75 units after init, peaking at 1 at 0.625.
			if (mTimeLeft < flashStart && mTimeLeft > flashEnd)
			{
				float delta = (mTimeLeft - flashEnd) / (flashStart - flashEnd);
				return 1.0f - Mathf.Abs(delta - 0.5f) * 2.0f;
			}
			// Afterwards, important messages show 1 when the rounded time left is even and 0 when
			// it is odd.
			if (hasFlag(FlagImportant) && Mathf.RoundToInt(mTimeLeft) % 2 == 0)
			{
				return 1.0f;
			}
			return 0.0f;
		}

		public Selectable getTargetSelectable()
		{
			return mTargetSelectable;
		}

		public float getTimeLeft()
		{
			return mTimeLeft;
		}

		public void dismiss()
		{
			// Skips straight to the final half unit so the exit animation still plays; it never
			// extends a message.
			if (mTimeLeft > 0.5f)
			{
				mTimeLeft = 0.5f;
			}
		}

		public void onClick(int button)
		{
			// Only button 0 acts, and a callback takes precedence over scrolling; any click then
			// dismisses.
			if (button == 0)
			{
				if (mCallback != null)
				{
					mCallback(mParameter);
				}
				else if (mTargetPosition != Vector3.zero)
				{
					CameraManager.getInstance().scrollToPosition(getTargetPosition());
				}
			}
			dismiss();
		}

		public void setTargetIcon(Texture2D targetIcon)
		{
			mTargetIcon = targetIcon;
		}

		public void setCondensedMessage(Message condensedMessage)
		{
			mCondensedMessage = condensedMessage;
		}

		public Message getCondensedMessage()
		{
			return mCondensedMessage;
		}

		public void setTargetPosition(Vector3 targetPosition)
		{
			mTargetPosition = targetPosition;
		}

		public void setCondensationCount(int condensationCount)
		{
			mCondensationCount = condensationCount;
		}

		public int getCondensationCount()
		{
			return mCondensationCount;
		}

		public static void initStrings()
		{
			StructuresBuilt			= new Message(StringList.get("message_structures_completed"), 	ResourceList.StaticIcons.BuildInterior, 					0);
			ComponentsBuilt			= new Message(StringList.get("message_components_completed"), 	ResourceList.StaticIcons.BuildInterior, 					0);
			StructuresNoPower		= new Message(StringList.get("message_structures_no_power"), 	ResourceList.StaticIcons.PowerConsumption, 				FlagPowerDown);
			StructuresNoWater		= new Message(StringList.get("message_structures_no_water"), 	ResourceList.StaticIcons.WaterConsumption, 				FlagWarning);
			StructuresNoOxygen		= new Message(StringList.get("message_structures_no_oxygen"), 	ResourceList.StaticIcons.OxygenConsumption, 				FlagWarning);
			Intruders				= new Message(StringList.get("message_intruders"), 				ResourceList.StaticIcons.Intruder, 						0);
			// These two messages get a zero target position, so clicking them does not scroll.
			IntrudersKilled			= new Message(StringList.get("message_intruders_killed"), 		ResourceList.StaticIcons.Death, 	ResourceList.StaticIcons.Intruder, 	Vector3.zero, 0);
			DeathGeneric			= new Message(StringList.get("message_colonists_died"), 		ResourceList.StaticIcons.Death, 	ResourceList.StaticIcons.Male, 		Vector3.zero, 0);
			DeathOxygen				= new Message(StringList.get("message_colonists_died_oxygen"), 	ResourceList.StaticIcons.Death, 										0);
			DeathStarvation			= new Message(StringList.get("message_colonists_died_starvation"),ResourceList.StaticIcons.Death, 										0);
			DeathDehydration		= new Message(StringList.get("message_colonists_died_dehydration"),ResourceList.StaticIcons.Death, 										0);
			DeathBot				= new Message(StringList.get("message_bots_died"), 			ResourceList.StaticIcons.Condition, 								0);
		}
	}
} // namespace Planetbase
