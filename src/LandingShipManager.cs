using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// Brings the ships that land on the colony's landing pad, one at a time and as the landing
	/// permissions allow: colonists (of the specializations in the shares set), merchants, the
	/// guests of a visitor event once its transmission is answered, and intruders. Each kind has its
	/// own countdown; one that is due waits for an operational landing pad with no ship on it.
	/// </summary>
	public class LandingShipManager
	{
		private GuiDefinitions.Callback mOpenWindow;
		private List<LandingShip> mShips = new List<LandingShip>();
		private VisitorEvent mAcceptedEvent;
		private bool mIntruders;
		private float mColonistTime = GameplayConstants.ColonistShipPeriod;
		private float mMerchantTime = GameplayConstants.MerchantShipPeriod;
		private float mEventTime = GameplayConstants.EventPeriod;
		private float mIntruderTime = GameplayConstants.IntruderPeriod + Random.Range(-GameplayConstants.IntruderPeriodVariance, GameplayConstants.IntruderPeriodVariance);

		/// <summary>
		/// openWindow shows a window (transmissions, merchants) in the game's GUI.
		/// </summary>
		public LandingShipManager(GuiDefinitions.Callback openWindow)
		{
			mOpenWindow = openWindow;
		}

		public List<LandingShip> getShips()
		{
			return mShips;
		}

		public void update(float timeStep)
		{
			foreach (LandingShip ship in mShips.ToArray())
			{
				bool landed = ship.isLanded();
				ship.update(timeStep);
				if (!landed && ship.isLanded() && ship is MerchantShip)
				{
					mOpenWindow(new GuiMerchantWindow((MerchantShip)ship));
				}
				if (ship.isDone())
				{
					ship.destroy();
					mShips.Remove(ship);
				}
			}

			// A click on a merchant ship not traded with yet opens its window again.
			MerchantShip merchantShip = Selection.getSelected() as MerchantShip;
			if (merchantShip != null && !merchantShip.isTraded())
			{
				Selection.setSelected(null);
				mOpenWindow(new GuiMerchantWindow(merchantShip));
			}

			if (mIntruders && Character.getCountOfSpecialization(SpecializationList.IntruderInstance) == 0)
			{
				mIntruders = false;
				MessageLog.getInstance().addMessage(Message.IntrudersKilled);
			}

			mColonistTime -= timeStep;
			mMerchantTime -= timeStep;
			mEventTime -= timeStep;
			mIntruderTime -= timeStep;
			Module landingPad = Module.findOperational(TypeList<ModuleType, ModuleTypeList>.find<ModuleTypeLandingPad>());
			if (landingPad != null && mShips.Count == 0)
			{
				land(landingPad);
			}
		}

		/// <summary>
		/// The accepted visitors land first, then whichever ship is due: one not allowed to land
		/// (colonists also while welfare is below MinStatusForColonistLanding) is turned away and
		/// comes again after a full period.
		/// </summary>
		private void land(Module landingPad)
		{
			LandingPermissions permissions = Colony.getInstance().getLandingPermissions();
			if (mAcceptedEvent != null)
			{
				mShips.Add(new VisitorShip(landingPad, mAcceptedEvent));
				mAcceptedEvent = null;
			}
			else if (mColonistTime <= 0.0f)
			{
				mColonistTime = GameplayConstants.ColonistShipPeriod;
				if (permissions.areColonistsAllowed() && getShareTotal(permissions) > 0 && Colony.getInstance().getWelfareIndicator().getRatio() >= GameplayConstants.MinStatusForColonistLanding)
				{
					List<Specialization> colonists = new List<Specialization>();
					for (int i = Random.Range(2, 6); i > 0; --i)
					{
						colonists.Add(pickColonistSpecialization(permissions));
					}
					mShips.Add(new LandingShip(landingPad, LandingShip.Size.Small, colonists));
				}
			}
			else if (mMerchantTime <= 0.0f)
			{
				mMerchantTime = GameplayConstants.MerchantShipPeriod;
				if (permissions.areMerchantsAllowed())
				{
					mShips.Add(new MerchantShip((MerchantCategory)Random.Range(0, 3), Random.Range(10, 31), landingPad));
				}
			}
			else if (mEventTime <= 0.0f)
			{
				// Transmissions come through an operational radio antenna.
				mEventTime = GameplayConstants.EventPeriod;
				if (permissions.areVisitorsAllowed() && Module.findOperational(TypeList<ModuleType, ModuleTypeList>.find<ModuleTypeRadioAntenna>()) != null)
				{
					List<VisitorEventType> eventTypes = TypeList<VisitorEventType, VisitorEventTypeList>.get();
					VisitorEvent visitorEvent = new VisitorEvent(eventTypes[Random.Range(0, eventTypes.Count)], Random.Range(GameplayConstants.MinEventVisitorCount, GameplayConstants.MaxEventVisitorCount + 1));
					mOpenWindow(new GuiTransmissionWindow(visitorEvent, onTransmissionAccepted, visitorEvent));
				}
			}
			else if (mIntruderTime <= 0.0f && Character.getCountOfType<Colonist>() > 0)
			{
				mIntruderTime = GameplayConstants.IntruderPeriod + Random.Range(-GameplayConstants.IntruderPeriodVariance, GameplayConstants.IntruderPeriodVariance);
				landIntruders(landingPad, Random.Range(2, 5));
			}
		}

		/// <summary>
		/// Armed intruders land, and the colony is warned.
		/// </summary>
		public void landIntruders(Module landingPad, int count)
		{
			List<Specialization> intruders = new List<Specialization>();
			for (int i = 0; i < count; ++i)
			{
				intruders.Add(SpecializationList.IntruderInstance);
			}
			mShips.Add(new LandingShip(landingPad, LandingShip.Size.Small, intruders));
			mIntruders = true;
			MessageLog.getInstance().addMessage(Message.Intruders);
		}

		private static int getShareTotal(LandingPermissions permissions)
		{
			int total = 0;
			foreach (Specialization specialization in SpecializationList.getColonistSpecializations())
			{
				total += permissions.getSpecializationPercentage(specialization).get();
			}
			return total;
		}

		/// <summary>
		/// A colonist specialization drawn by the shares set in the landing permissions.
		/// </summary>
		private static Specialization pickColonistSpecialization(LandingPermissions permissions)
		{
			int pick = Random.Range(0, getShareTotal(permissions));
			foreach (Specialization specialization in SpecializationList.getColonistSpecializations())
			{
				pick -= permissions.getSpecializationPercentage(specialization).get();
				if (pick < 0)
				{
					return specialization;
				}
			}
			return null;
		}

		/// <summary>
		/// OK on the transmission closes it; the visitors land as soon as the pad is free.
		/// </summary>
		private void onTransmissionAccepted(object parameter)
		{
			mOpenWindow(null);
			mAcceptedEvent = (VisitorEvent)parameter;
		}

		public void serialize(XmlNode parent, string name)
		{
			XmlNode node = Serialization.createNode(parent, name);
			Serialization.serializeFloat(node, "colonist-time", mColonistTime);
			Serialization.serializeFloat(node, "merchant-time", mMerchantTime);
			Serialization.serializeFloat(node, "event-time", mEventTime);
			Serialization.serializeFloat(node, "intruder-time", mIntruderTime);
			Serialization.serializeBool(node, "intruders", mIntruders);
			if (mAcceptedEvent != null)
			{
				mAcceptedEvent.serialize(node, "accepted-event");
			}
			XmlNode shipsNode = Serialization.createNode(node, "ships");
			foreach (LandingShip ship in mShips)
			{
				ship.serialize(shipsNode, "ship");
			}
		}

		/// <summary>
		/// Read after the constructions and characters, which the ships stand on and wait for. Each
		/// ship node names its class, whose constructor from a node builds and reads it.
		/// </summary>
		public void deserialize(XmlNode node)
		{
			mColonistTime = Serialization.deserializeFloat(node["colonist-time"]);
			mMerchantTime = Serialization.deserializeFloat(node["merchant-time"]);
			mEventTime = Serialization.deserializeFloat(node["event-time"]);
			mIntruderTime = Serialization.deserializeFloat(node["intruder-time"]);
			mIntruders = Serialization.deserializeBool(node["intruders"]);
			if (node["accepted-event"] != null)
			{
				mAcceptedEvent = new VisitorEvent();
				mAcceptedEvent.deserialize(node["accepted-event"]);
			}
			foreach (XmlNode shipNode in node["ships"].ChildNodes)
			{
				mShips.Add((LandingShip)System.Activator.CreateInstance(System.Type.GetType(typeof(LandingShip).Namespace + "." + Serialization.deserializeType(shipNode)), shipNode));
			}
		}

		public void destroy()
		{
			foreach (LandingShip ship in mShips)
			{
				ship.destroy();
			}
			mShips.Clear();
		}
	}
}
