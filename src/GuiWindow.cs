using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// A window made of GuiWindowItems under a root label holding its title and icon. GameGui shows
	/// one at a time and GuiRenderer draws it.
	/// </summary>
	public class GuiWindow
	{
		/// <summary>
		/// How much of the rest of the GUI and game the open window blocks.
		/// </summary>
		public enum Exclusivity
		{
			None,
			PartiallyExclusive,
			Exclusive
		}

		public GuiWindow() : this(new GuiLabelItem(string.Empty))
		{
		}

		public GuiWindow(GuiLabelItem rootItem)
		{
			mRootItem = rootItem;
		}

		/// <summary>
		/// Called by GameGui when the window is shown.
		/// </summary>
		public virtual void init()
		{
		}

		/// <summary>
		/// Called by GameGui when the window is closed or replaced.
		/// </summary>
		public virtual void destroy()
		{
		}

		/// <summary>
		/// Called once per update cycle while the window is shown.
		/// </summary>
		public virtual void update()
		{
		}

		/// <summary>
		/// Closing the window: the cancel callback receives the window.
		/// </summary>
		public virtual void onCancel()
		{
			if (mOnCancelCallback != null)
			{
				mOnCancelCallback(this);
			}
		}

		public virtual Exclusivity getExclusivity()
		{
			return Exclusivity.None;
		}

		public virtual float getWidth()
		{
			return Screen.height * 0.5f;
		}

		public GuiDefinitions.Callback getOnCancelCallback()
		{
			return mOnCancelCallback;
		}

		public void setOnCancelCallback(GuiDefinitions.Callback onCancelCallback)
		{
			mOnCancelCallback = onCancelCallback;
		}

		public GuiLabelItem getRootItem()
		{
			return mRootItem;
		}

		/// <summary>
		/// Id of the help item the window links to, or null.
		/// </summary>
		public string getHelpId()
		{
			return mHelpId;
		}

		/// <summary>
		/// A row editing a whole number in steps: name, a "-" button, the value and a "+" button.
		/// The value stays between 0 and max. With an enabled switch, the name is its checkbox.
		/// </summary>
		protected GuiRowItem createAmountRow(string name, Texture2D icon, RefInt amount, int step, int max, RefBool enabled = null)
		{
			GuiRowItem row = new GuiRowItem(4);
			GuiLabelItem value = new GuiLabelItem(amount.get().ToString());
			GuiLabelItem decrease = new GuiLabelItem("-");
			GuiLabelItem increase = new GuiLabelItem("+");
			decrease.addCallback(delegate { amount.set(Mathf.Max(amount.get() - step, 0)); value.setText(amount.get().ToString()); });
			increase.addCallback(delegate { amount.set(Mathf.Min(amount.get() + step, max)); value.setText(amount.get().ToString()); });
			row.addChild((enabled != null) ? createCheckbox(name, icon, enabled) : new GuiLabelItem(name, icon));
			row.addChild(decrease);
			row.addChild(value);
			row.addChild(increase);
			return row;
		}

		protected GuiLabelItem createCheckbox(string text, Texture2D icon, RefBool value)
		{
			GuiLabelItem checkbox = new GuiLabelItem(text, icon);
			checkbox.addCheckbox(value);
			return checkbox;
		}

		protected GuiLabelItem mRootItem;
		protected string mHelpId;
		private GuiDefinitions.Callback mOnCancelCallback;
	}
}
