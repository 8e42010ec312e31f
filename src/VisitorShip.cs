using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// The ship that brings visitors and takes them back.
	/// </summary>
	public class VisitorShip : Selectable
	{
		private GameObject mObject;

		public VisitorShip(Vector3 position)
		{
			mObject = new GameObject();
			mObject.name = "Visitor Ship";
			mObject.transform.position = position;
			Ship.add(this);
		}

		public override Transform getTransform()
		{
			return mObject.transform;
		}

		public override bool isDestroyed()
		{
			return mObject == null;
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
