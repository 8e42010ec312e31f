/*
 * Asks the player to confirm leaving the game. It pauses game time in init and unpauses it in
 * destroy, and reports itself as an exclusive window.
 */
namespace Planetbase
{
    public class GuiConfirmExitGameWindow : GuiConfirmWindow
    {
        public GuiConfirmExitGameWindow(GuiDefinitions.Callback okCallback) : base(StringList.get("confirm_exit"), okCallback)
        {
        }

        public override void init()
        {
            // Pause gameplay
            Singleton<TimeManager>.getInstance().pause();
        }

        public override void destroy()
        {
            Singleton<TimeManager>.getInstance().unpause();
        }

        public override Exclusivity getExclusivity()
        {
            return Exclusivity.Exclusive;
        }
    }
}
