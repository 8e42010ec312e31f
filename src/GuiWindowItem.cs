using System.Collections.Generic;
namespace Planetbase
{
	/// <summary>
	/// An item that uses one row in the window.
	/// </summary>
	public class GuiWindowItem
	{
		public float getHeight()
		{
			return mHeight;
		}

		/// <summary>
		/// Each item adds its own height plus a quarter, then all children's totals; a 40 item with
		/// one 40 child gives 100.
		/// </summary>
		public virtual float calculateTotalHeight()
		{
			float height= mHeight + mHeight * 0.25f;
			foreach(GuiWindowItem item in mChildren)
			{
				height += item.calculateTotalHeight();
			}
			return height;
		}

		public void clear()
		{
			mChildren.Clear();
		}

		public void addChild(GuiWindowItem item)
		{
			mChildren.Add(item);
		}

		/// <summary>
		/// Remove the last added child, will do nothing if there are no children.
		/// </summary>
		public void removeLastChild()
		{
			if(mChildren.Count > 0)
			{
				mChildren.RemoveAt(mChildren.Count - 1);
			}
		}

		public List<GuiWindowItem> getChildren()
		{
			return mChildren;
		}

		/// <summary>
		/// Get the last child added as a child.
		/// </summary>
		/// <returns>The last child added.</returns>
		public GuiWindowItem getLastChild()
		{
			return mChildren[mChildren.Count - 1];
		}

		public void setHeight(float height)
		{
			mHeight = height;
		}

		public void setEnabled(bool enabled)
		{
			mEnabled = enabled;
		}

		public bool isEnabled()
		{
			return mEnabled;
		}

		public void setVisible(bool visible)
		{
			mVisible = visible;
		}

		public bool isVisible()
		{
			return mVisible;
		}

		/// <summary>
		/// Default height is the small icon size; subclasses override it in constructors.
		/// </summary>
		protected float mHeight = GuiStyles.getIconSizeSmall();

		private bool mEnabled = true;
		private bool mVisible = true;
		
		protected List<GuiWindowItem> mChildren= new List<GuiWindowItem>();
	}
}
