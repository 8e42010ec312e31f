namespace Planetbase
{
	public class GuiDefinitions
	{
		/// <summary>
		/// Called when a GUI control is used; the parameter is whatever the control was given.
		/// </summary>
		public delegate void Callback(object parameter);
	}
}
