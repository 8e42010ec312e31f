using System.Xml;
using UnityEngine;
namespace Planetbase
{
	/// <summary>
	/// A visitor event that may trigger when there space for visitors or more visitors to come.
	/// </summary>
	public class VisitorEvent
	{
		public VisitorEvent(VisitorEventType eventType = null, int visitorCount = 0)
		{
			mEventType = eventType;
			mVisitorCount = visitorCount;
		}

		public VisitorEventType getVisitorEventType()
		{
			return mEventType;
		}

		public int getVisitorCount()
		{
			return mVisitorCount;
		}

		/// <summary>
		/// Under 9 visitors come in a small ship, 9 or more in a large one; 8 gives Small, 9 gives
		/// Large.
		/// </summary>
		public LandingShip.Size getShipSize()
		{
			if(mVisitorCount < 9)
			{
				return LandingShip.Size.Small;
			}
			else
			{
				return LandingShip.Size.Large;
			}
		}

		/// <summary>
		/// Get a description of the event.
		/// </summary>
		/// <returns>The description.</returns>
		public string getDescription()
		{
			// Both the amount word and the visitor type are highlighted after formatting, so the
			// localized string must contain them verbatim.
			string visitorAmount = getVisitorCountToString(mVisitorCount);
			string visitorType = mEventType.getVisitorDescription().ToLower();
			string description = StringList.get("visitor_event_description", visitorAmount, visitorType);
			description = Util.highlightWord (description, visitorAmount, GuiStyles.UiColorMainHex);
			description = Util.highlightWord (description, visitorType, GuiStyles.UiColorMainHex);
			return description;
		}

		/// <summary>
		/// Get a forecast for how many colonists is incoming.
		/// </summary>
		/// <returns>Description of how many colonists is incoming.</returns>
		public string getVisitorCountToString(int count)
		{
			if(count < 9)
			{
				return StringList.get("visitor_amount_small");
			}
			else if(count < 12)
			{
				return StringList.get("visitor_amount_medium");
			}
			else
			{
				return StringList.get("visitor_amount_large");
			}
		}

		/// <summary>
		/// Serialize the visitor event to the specified xml-node.
		/// </summary>
		public void serialize(XmlNode parent, string name)
		{
			// This missing might not be an issue if the event is a new event and not a saved one.
			if(mEventType == null)
			{
				// The node then has no type, and deserialize assigns the default.
				UnityEngine.Debug.LogWarning("Event type is null in event: " + name);
			}
			XmlNode eventNode = Serialization.createNode(parent, name, mEventType == null ? null : mEventType.GetType().Name);
			Serialization.serializeInt(eventNode, "visitor-count", mVisitorCount);
		}

		/// <summary>
		/// Deserialize the visitor event from the specified xml-node.
		/// </summary>
		public void deserialize(XmlNode node)
		{
			// Use default event if type cannot be found.
			mEventType = TypeList<VisitorEventType, VisitorEventTypeList>.find(Serialization.deserializeType(node));
			if(mEventType == null)
			{
				UnityEngine.Debug.LogWarning("Event type is null in event: " + Serialization.deserializeType(node) + ", assigning default " + typeof(VisitorEventSpatialAccidentVictims).Name);
				mEventType = TypeList<VisitorEventType, VisitorEventTypeList>.find<VisitorEventSpatialAccidentVictims>();
			}
			mVisitorCount = Serialization.deserializeInt(node["visitor-count"]);
		}

		private VisitorEventType mEventType;
		private int mVisitorCount;
	}
}
