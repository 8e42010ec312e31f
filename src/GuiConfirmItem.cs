namespace Planetbase
{
	/// <summary>
	/// An OK and a cancel button. OK calls the callback with the parameter; cancel cancels the
	/// window.
	/// </summary>
	public class GuiConfirmItem : GuiWindowItem
	{
		public GuiConfirmItem(GuiDefinitions.Callback callback, object parameter, int flags = 0)
		{
			mCallback = callback;
			mParameter = parameter;
		}

		public void invokeCallback()
		{
			mCallback(mParameter);
		}

		private GuiDefinitions.Callback mCallback;
		private object mParameter;
	}
}
