using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// Something a character does with a selectable (a construction, a component, another
	/// character). It is attached to both while it lasts; the character updates it every frame
	/// until update returns true, then destroys it.
	/// </summary>
	public abstract class Interaction
	{
		protected const float kMaxUsageTime = GameplayConstants.MaxWorkingTime;

		protected Character mCharacter;
		protected Selectable mSelectable;
		protected float mTime;

		/// <summary>
		/// postInit runs once the interaction is attached, so it already sees itself in the
		/// interaction lists.
		/// </summary>
		public static void create<T>(Character character, Selectable selectable) where T : Interaction, new()
		{
			T interaction = new T();
			interaction.init(character, selectable);
			interaction.postInit();
		}

		protected virtual void init(Character character, Selectable selectable)
		{
			mCharacter = character;
			mSelectable = selectable;
			mCharacter.addInteraction(this);
			mSelectable.addInteraction(this);
		}

		protected virtual void postInit()
		{
		}

		public virtual void destroy()
		{
			mCharacter.removeInteraction(this);
			mSelectable.removeInteraction(this);
		}

		/// <summary>
		/// Returns true when the interaction is over.
		/// </summary>
		public virtual bool update(float timeStep)
		{
			mTime += timeStep;
			return false;
		}

		public Character getCharacter()
		{
			return mCharacter;
		}

		/// <summary>
		/// Null means the interaction plays no animations of its own.
		/// </summary>
		public virtual List<CharacterAnimation> getCharacterAnimations(Character character)
		{
			return null;
		}

		/// <summary>
		/// Description of what the character does.
		/// </summary>
		public virtual string getDescription()
		{
			return string.Empty;
		}

		/// <summary>
		/// Description of what is done to the selectable.
		/// </summary>
		public virtual string getPassiveDescription()
		{
			return string.Empty;
		}

		public virtual bool isRestoreStatusInteraction()
		{
			return false;
		}

		/// <summary>
		/// Saves the interaction with what it is done with: a construction or component by its id,
		/// a character by its place among the saved ones. One with anything else, or with a
		/// character that is not saved (dead), is left out.
		/// </summary>
		public void serialize(XmlNode parent)
		{
			Buildable buildable = mSelectable as Buildable;
			int characterIndex = Character.getSerializedIndex(mSelectable as Character);
			if (buildable == null && characterIndex < 0)
			{
				return;
			}
			serialize(parent, "interaction");
			XmlNode node = parent.LastChild;
			if (buildable != null)
			{
				Serialization.serializeInt(node, "buildable-id", buildable.getId());
			}
			else
			{
				Serialization.serializeInt(node, "character-index", characterIndex);
			}
		}

		/// <summary>
		/// Starts a saved interaction again, once every construction and character is read.
		/// </summary>
		public static void deserialize(Character character, XmlNode node)
		{
			Interaction interaction = (Interaction)Activator.CreateInstance(Type.GetType(typeof(Interaction).Namespace + "." + Serialization.deserializeType(node)));
			Selectable selectable;
			if (node["buildable-id"] != null)
			{
				int id = Serialization.deserializeInt(node["buildable-id"]);
				selectable = (Selectable)ConstructionComponent.find(id) ?? Construction.getConstructions().Find(construction => construction.getId() == id);
			}
			else
			{
				selectable = Character.getCharacters()[Serialization.deserializeInt(node["character-index"])];
			}
			interaction.init(character, selectable);
			interaction.deserialize(node);
			interaction.postInit();
		}

		/// <summary>
		/// Appends a node named name, typed with the class name, to parent.
		/// </summary>
		protected virtual void serialize(XmlNode parent, string name)
		{
			XmlNode node = Serialization.createNode(parent, name, GetType().Name);
			Serialization.serializeFloat(node, "time", mTime);
		}

		protected virtual void deserialize(XmlNode node)
		{
			mTime = Serialization.deserializeFloat(node["time"]);
		}
	}
}
