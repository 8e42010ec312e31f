using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// The ship that brings the guests of a visitor event, in the state the event describes, and
	/// takes off once each of them is back aboard (or dead).
	/// </summary>
	public class VisitorShip : LandingShip
	{
		private VisitorEvent mVisitorEvent;
		private List<Character> mGuests = new List<Character>();

		public VisitorShip(Module landingPad, VisitorEvent visitorEvent) : base(landingPad, visitorEvent.getShipSize(), Enumerable.Repeat(SpecializationList.VisitorInstance, visitorEvent.getVisitorCount()).ToList())
		{
			mVisitorEvent = visitorEvent;
		}

		public VisitorShip(XmlNode node) : this(findLandingPad(node), deserializeVisitorEvent(node))
		{
			deserialize(node);
		}

		private static VisitorEvent deserializeVisitorEvent(XmlNode node)
		{
			VisitorEvent visitorEvent = new VisitorEvent();
			visitorEvent.deserialize(node["visitor-event"]);
			return visitorEvent;
		}

		/// <summary>
		/// The guests are named by their places among the saved characters; the dead are not saved
		/// and wait for nothing.
		/// </summary>
		public override void serialize(XmlNode parent, string name)
		{
			base.serialize(parent, name);
			XmlNode node = parent.LastChild;
			mVisitorEvent.serialize(node, "visitor-event");
			Serialization.serializeList(node, "guests", mGuests.ConvertAll(Character.getSerializedIndex).FindAll(index => index >= 0));
		}

		protected override void deserialize(XmlNode node)
		{
			base.deserialize(node);
			foreach (int index in Serialization.deserializeList<int>(node["guests"]))
			{
				mGuests.Add(Character.getCharacters()[index]);
			}
		}

		protected override void onPassengerLanded(Character character)
		{
			mVisitorEvent.getVisitorEventType().setStatus((Guest)character);
			mGuests.Add(character);
		}

		public override bool isDone()
		{
			return isLanded() && mGuests.TrueForAll(guest => guest.isDestroyed() || guest.isDead());
		}

		public override string getName()
		{
			return StringList.get("visitor_ship");
		}

		public override Texture2D getIcon()
		{
			return ResourceList.StaticIcons.Visitor;
		}
	}
}
