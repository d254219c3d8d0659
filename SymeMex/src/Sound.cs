/*
 * Wraps loaded sound effects, giving each Sound its own playback instance.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace SymeMex
{
    public class SoundEntry
    {
        public SoundEffect Sound;
        public SoundEntry()
        { }
    }

    public class Sound
    {
        SoundEffectInstance SoundInstance;
        public Sound(SoundEntry entry)
        {
            // entry.Sound must already be loaded, because an instance is created from it here.
            SoundInstance = entry.Sound.CreateInstance();
        }

    }
}
