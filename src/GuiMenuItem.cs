/*
 * Models a clickable menu entry: an icon, a tooltip, and a callback that is invoked with a stored
 * parameter. When the parameter is a ModuleType, the item requires that type's required module,
 * but the requirement also counts as met once a module of the parameter's own type is built. One
 * constructor also registers a keyboard shortcut and appends the key to the tooltip. That shortcut
 * runs the callback only while the requirements are met and the item is enabled.
 */
using UnityEngine;

namespace Planetbase
{
    public class GuiMenuItem
    {
        /// <summary>
        /// These are bit flags tested with hasFlag. Each uses its own bit, so they can be combined
        /// with |.
        /// </summary>
        public const int FlagMenuSwitch = (1 << 0);
        public const int FlagInfo = (1 << 1);
        public const int FlagSilent = (1 << 2);

        /// <summary>
        /// This constructor leaves both required module types null, so areRequirementsMet returns
        /// true until setRequiredModuleType is called.
        /// </summary>
        public GuiMenuItem(Texture2D icon, string tooltip, GuiDefinitions.Callback callback, int flags = 0)
        {
            setIcon(icon);
            mTooltip = tooltip;
            mCallback = callback;
            mParameter = null;
            mFlags = flags;
        }

        /// <summary>
        /// A ModuleType parameter sets the requirements: its own type becomes the alternative and
        /// its getRequiredModuleType result the main requirement. Any other parameter, including
        /// null, leaves both unset.
        /// </summary>
        public GuiMenuItem(Texture2D icon, string tooltip, GuiDefinitions.Callback callback, object parameter, int flags)
        {
            setIcon(icon);
            mTooltip = tooltip;
            mCallback = callback;
            mParameter = parameter;
            mFlags = flags;

            ModuleType moduleType = parameter as ModuleType;
            if (moduleType != null)
            {
                mAlternativeRequiredModuleType = moduleType;
                mRequiredModuleType = moduleType.getRequiredModuleType();
            }
        }

        public GuiMenuItem(Texture2D icon, string tooltip, KeyCode shortcut, GuiDefinitions.Callback callback, object parameter = null, int flags = 0)
        {
            setIcon(icon);
            mTooltip = tooltip + " (" + Util.buildHighlighted(Util.keycodeToString(shortcut)) + ")";
            mCallback = callback;
            mParameter = parameter;
            // The shortcut is registered once here. onShortcut ignores the parameter it receives
            // and invokes the callback with mParameter instead.
            Singleton<ShortcutManager>.getInstance().addShortcut(shortcut, onShortcut);
            mFlags = flags;

            ModuleType moduleType = parameter as ModuleType;
            if (moduleType != null)
            {
                mAlternativeRequiredModuleType = moduleType;
                mRequiredModuleType = moduleType.getRequiredModuleType();
            }
        }

        public void onShortcut(object parameter)
        {
            // Both the module requirement and the enabled state must allow the shortcut, otherwise
            // the key press does nothing.
            if (areRequirementsMet() && isEnabled())
            {
                invokeCallback();
            }
        }

        public void setEnabled(bool enabled)
        {
            mEnabled = enabled;
        }

        /// <summary>
        /// With no main requirement there is nothing to meet. Otherwise a built alternative is
        /// enough; failing that, the main type must be built. For example, an item whose parameter
        /// module is already built stays available even while its required module is not.
        /// </summary>
        public bool areRequirementsMet()
        {
            if (mRequiredModuleType != null)
            {
                if (mAlternativeRequiredModuleType != null && Module.isModuleTypeBuilt(mAlternativeRequiredModuleType))
                {
                    return true;
                }
                return Module.isModuleTypeBuilt(mRequiredModuleType);
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// This replaces both requirements. A null requiredModuleType removes the requirement
        /// entirely, even when an alternative is passed.
        /// </summary>
        public void setRequiredModuleType(ModuleType requiredModuleType, ModuleType alternativeRequiredModuleType = null)
        {
            mRequiredModuleType = requiredModuleType;
            mAlternativeRequiredModuleType = alternativeRequiredModuleType;
        }

        public bool isEnabled()
        {
            return mEnabled;
        }

        public Texture2D getIcon()
        {
            return mIcon;
        }

        public string getTooltip()
        {
            return mTooltip;
        }

        public void setTooltip(string tooltip)
        {
            mTooltip = tooltip;
        }

        public void invokeCallback()
        {
            mCallback(mParameter);
        }

        /// <summary>
        /// Icons narrower than GuiStyles.getIconSize() are replaced by a rescaled square copy of
        /// that size. Only the width is checked, and icons at or above the size are kept as given.
        /// </summary>
        public void setIcon(Texture2D icon)
        {
            mIcon = icon;
            int desiredSize = GuiStyles.getIconSize();
            if (mIcon.width < desiredSize)
            {
                mIcon = Util.createRescaled(mIcon, desiredSize, desiredSize);
            }
        }

        public bool hasFlag(int flag)
        {
            return !((mFlags & flag) == 0);
        }

        /// <summary>
        /// Highlighting also enables the item, while clearing the highlight leaves mEnabled as it
        /// was.
        /// </summary>
        public void setHighlighted(bool highlighted)
        {
            if (highlighted)
            {
                mEnabled = true;
            }
            mHighlighted = highlighted;
        }

        public bool isHighlighted()
        {
            return mHighlighted;
        }

        public ModuleType getRequiredModuleType()
        {
            return mRequiredModuleType;
        }

        /// <summary>
        /// This returns null when the parameter is not a ModuleType; getComponentType behaves the
        /// same way for ComponentType.
        /// </summary>
        public ModuleType getModuleType()
        {
            return mParameter as ModuleType;
        }

        public ComponentType getComponentType()
        {
            return mParameter as ComponentType;
        }

        public object getParameter()
        {
            return mParameter;
        }

        private Texture2D mIcon;
        private string mTooltip;
        private GuiDefinitions.Callback mCallback;
        private bool mEnabled = true;
        private bool mHighlighted;

        private int mFlags;
        private object mParameter;
        private ModuleType mRequiredModuleType;
        private ModuleType mAlternativeRequiredModuleType;
    }
}
