using DalbeNix;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using SymeMex;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The game's faded sounds (Sounds.cs): what Play, Stop and Pause leave pending.
    /// </summary>
    public class SoundTests
    {
        [Fact]
        public void PlayCallsOffAPendingFadeOutStopSoALaterPauseOnlyPauses()
        {
            // Looped and faded through an animation manager, as the music is: played again
            // before its fade-out stop ends, then paused.
            SoundEffect effect = new ContentManager(null, "Content").Load<SoundEffect>("Sounds/31600__chimemaker__chimes");
            DalbeNix.Sound sound = new DalbeNix.Sound(effect, new AnimationManager());
            sound.Instance.IsLooped = true;
            sound.Play();
            sound.Stop(1f);
            sound.Play(1f);
            sound.Pause();
            sound.Update();
            Assert.Equal(SoundState.Paused, sound.Instance.State);
        }
    }
}
