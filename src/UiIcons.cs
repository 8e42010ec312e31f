/*
 * Holds the set of textures used to draw the UI. load replaces some of them with recolored
 * versions from Util.applyColor.
 */
using System;
using UnityEngine;

namespace Planetbase
{
    /// <summary>
    /// Serializable set of UI textures. The nine Icon, IconBig, Active and Highlight fields are
    /// never touched by load.
    /// </summary>
    [Serializable]
    public class UiIcons
    {
        public Texture2D Box;
        public Texture2D Scrollbar;
        public Texture2D ScrollbarBackground;
        public Texture2D Tooltip;
        public Texture2D BigBox;
        public Texture2D BigBoxInverted;
        public Texture2D Icon;
        public Texture2D IconBig;
        public Texture2D Button;
        public Texture2D ButtonHover;
        public Texture2D ButtonActive;
        public Texture2D ButtonHighlight;
        public Texture2D ButtonExtra;
        public Texture2D ButtonExtraHover;
        public Texture2D ButtonExtraActive;
        public Texture2D ButtonBig;
        public Texture2D ButtonBigHover;
        public Texture2D ButtonBigActive;
        public Texture2D ButtonBigHighlight;
        public Texture2D ButtonBigText;
        public Texture2D ButtonBigTextHover;
        public Texture2D ButtonBigTextActive;
        public Texture2D ButtonSwitch;
        public Texture2D ButtonSwitchHover;
        public Texture2D ButtonSwitchActive;

        /// <summary>
        /// Recolors 16 of the 25 textures and stores each result back in the same field. A second
        /// call would pass the already recolored textures through applyColor again.
        /// </summary>
        public void load()
        {
            BigBox = Util.applyColor(BigBox);
            BigBoxInverted = Util.applyColor(BigBoxInverted);
            Box = Util.applyColor(Box);
            Scrollbar = Util.applyColor(Scrollbar);
            ScrollbarBackground = Util.applyColor(ScrollbarBackground);
            Tooltip = Util.applyColor(Tooltip);
            Button = Util.applyColor(Button);
            ButtonHover = Util.applyColor(ButtonHover);
            ButtonExtra = Util.applyColor(ButtonExtra);
            ButtonExtraHover = Util.applyColor(ButtonExtraHover);
            ButtonBig = Util.applyColor(ButtonBig);
            ButtonBigHover = Util.applyColor(ButtonBigHover);
            ButtonBigText = Util.applyColor(ButtonBigText);
            ButtonBigTextHover = Util.applyColor(ButtonBigTextHover);
            ButtonSwitch = Util.applyColor(ButtonSwitch);
            ButtonSwitchHover = Util.applyColor(ButtonSwitchHover);
        }
    }
}
