using UnityEngine;
using UnityEngine.Audio;

namespace Planetbase
{
    /// <summary>
    /// A UI sound: lowest priority, not positional, routed to the Ui mixer group.
    /// </summary>
    [System.Serializable]
    public class BasicSoundDefinition : SoundDefinition
    {
        public BasicSoundDefinition()
        {
        }
        
        // Get priority.
        public override int getPriority()
        {
            return 0;
        }

        // Whether the sound is 3d.
        public override bool is3D()
        {
            return false;
        }

        // Get mixer group (if any).
        public override AudioMixerGroup getMixerGroup()
        {
            return MixerGroups.getInstance().Ui;
        }
    }
}
