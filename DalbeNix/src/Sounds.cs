/*
 * Loads and drives the game's audio: named music and ambience loops, single-instance effects,
 * pooled effects, and three wrappers around XNA SoundEffectInstance. Init must run before Load,
 * because it creates the ContentManager that Load reads from. Update, called each frame, ticks the
 * shared AnimationManager behind every animated Sound's fade and copies the music and effects
 * options into most of the sounds. Sound plays one instance with a 0–1 fade whose end point
 * carries out a deferred play, pause or stop. InstancedSound keeps a pool so one effect can
 * overlap itself, and MultiSound steps through a list of instances.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using SymeMex;

namespace DalbeNix
{
    public static class Sounds
    {
        /// <summary>
        /// All Sounds created in Load share this manager; their fade transitions move only when
        /// Update ticks it.
        /// </summary>
        static AnimationManager AnimationManager = new AnimationManager();
        static ContentManager Content;

        public static Sound Music, Wind, Bird, Rain, Fanfare, Clapping, Star;

        static SoundEffect cash;
        /// <summary>
        /// Cash is a bare instance with no fade; Update sets its volume directly.
        /// </summary>
        public static SoundEffectInstance Cash;

        public static Sound MenuMusic;

        public static InstancedSound Button, Upgrade, Dig, Product, Water, Factory, Work;

        public static void Init(Game game)
        {
            // Asset paths passed to Load are resolved under the "Content" root.
            Content = new ContentManager(game.Services, "Content");
        }
        public static void Load()
        {
            Music = new Sound(Content.Load<SoundEffect>("Sounds/In The Sunshine_140BPM_10FULLSONG_572_01"), AnimationManager);
            Music.Instance.IsLooped = true;

            Wind = new Sound(Content.Load<SoundEffect>("Sounds/78955__fieldrecorder__aspen-tree-in-strong-wind"), AnimationManager);
            Wind.Instance.IsLooped = true;

            Bird = new Sound(Content.Load<SoundEffect>("Sounds/17185__birdsoundfan__nightingale-song-3"), AnimationManager);
            Bird.Instance.IsLooped = true;

            Rain = new Sound(Content.Load<SoundEffect>("Sounds/136971__rainsampler__ambiance-heavy-rain-loop"), AnimationManager);
            Rain.Instance.IsLooped = true;

            Fanfare = new Sound(Content.Load<SoundEffect>("Sounds/78822__brassplayer__fanfare-1"), AnimationManager);

            Clapping = new Sound(Content.Load<SoundEffect>("Sounds/31169__crowdtaper__approx-850-enthusiast-audience"), AnimationManager);

            Star = new Sound(Content.Load<SoundEffect>("Sounds/31600__chimemaker__chimes"),AnimationManager);
            // This 0.5 lasts only until the first Update, which sets Star's Volume to
            // Options.Effects.
            Star.Volume = 0.5f;
            Star.Instance.IsLooped = true;

            cash = Content.Load<SoundEffect>("Sounds/91924__tillrecorder__till-with-bell");
            Cash = cash.CreateInstance();

            // An inner volume of 0.6 makes MenuMusic's output 0.6 × Volume × transition. The
            // Volume of 0 set here is replaced by Options.Music on the next Update.
            MenuMusic = new Sound(Content.Load<SoundEffect>("Sounds/THE GIRL IN A SUMMER DRESS"), AnimationManager, 0.6f);
            MenuMusic.Instance.IsLooped = true;
            MenuMusic.Volume = 0f;

            // The second argument is the pool size, which is how many copies may sound at once;
            // for example, up to 12 Upgrade chimes can overlap.
            Button = new InstancedSound(Content.Load<SoundEffect>("Sounds/29485__uidesigner__btn305"), 3);
            Upgrade = new InstancedSound(Content.Load<SoundEffect>("Sounds/80921__chimebuilder__buttonchime02up"), 12);
            Dig = new InstancedSound(Content.Load<SoundEffect>("Sounds/2590__foleyartist__bush11"), 10);
            Factory = new InstancedSound(Content.Load<SoundEffect>("Sounds/33675__crashrecorder__crash"), 2);
            // These per-effect volumes hold only until the next Update, which sets every idle
            // pooled instance to Options.Effects.
            Factory.SetVolume(0.4f);
            Work = new InstancedSound(Content.Load<SoundEffect>("Sounds/60005__swooshmaker__swosh-18"), 8);
            Work.SetVolume(0.7f);
            Product = new InstancedSound(Content.Load<SoundEffect>("Sounds/30341__uidesigner__waterdrop24"), 1);
            Product.SetVolume(0.1f);
            Water = new InstancedSound(Content.Load<SoundEffect>("Sounds/30340__uidesigner__water15"), 10);
            Water.SetVolume(0.6f);
        }
        public static void Update()
        {

            // The manager is ticked first so that this frame's Sound updates read current
            // transition values.
            AnimationManager.Update(BaseGame.GameTime);

            // The Volume setter already calls Update, so these sounds recompute their instance
            // volume here; the explicit Update calls below repeat that work and apply any fade-end
            // actions.
            Music.Volume = Options.Music;
            MenuMusic.Volume = Options.Music;
            Cash.Volume = Options.Effects;

            Button.SetVolume(Options.Effects);
            Upgrade.SetVolume(Options.Effects);
            Dig.SetVolume(Options.Effects);
            Factory.SetVolume(Options.Effects);
            Work.SetVolume(Options.Effects);
            Product.SetVolume(Options.Effects);
            Water.SetVolume(Options.Effects);

            MenuMusic.Update();
            Music.Update();
            // Wind, Bird and Rain keep their own Volume; only their transitions change their
            // loudness here.
            Wind.Update();
            Bird.Update();
            Rain.Update();

            Clapping.Volume = Options.Effects;
            Clapping.Update();

            Fanfare.Volume = Options.Effects;
            Fanfare.Update();

            Star.Volume= Options.Effects;
            Star.Update();
        }
    }
    /// <summary>
    /// Holds a fixed pool of instances of one effect. A Play request while every instance is busy
    /// is dropped.
    /// </summary>
    public class InstancedSound
    {
        List<SoundEffectInstance> Instances = new List<SoundEffectInstance>();
        public SoundEffect Effect;

        public InstancedSound(SoundEffect effect, int instances)
        {
            Effect = effect;

            // A pool size below 1 is raised to 1, so there is always at least one instance.
            if (instances < 1)
                instances = 1;

            for (int a = 0; a < instances; a++)
            {
                SoundEffectInstance instance = Effect.CreateInstance();
                Instances.Add(instance);
            }
        }
        public InstancedSound(SoundEffect instance) : this(instance, 1) { }

        /// <summary>
        /// Starts the first instance that is not playing. With a pool of 3 and all three playing,
        /// the call does nothing.
        /// </summary>
        public void Play()
        {
            foreach (SoundEffectInstance instance in Instances)
            {
                if (instance.State != SoundState.Playing)
                {
                    instance.Play();
                    break;
                }
            }
        }
        public void Stop()
        {
            foreach (SoundEffectInstance instance in Instances)
            {
                if (instance.State != SoundState.Stopped)
                {
                    instance.Stop();
                }
            }
        }

        /// <summary>
        /// Only instances that are not playing take the new volume, so a sound already under way
        /// keeps its starting volume until it ends.
        /// </summary>
        public void SetVolume(float volume)
        {
            foreach (SoundEffectInstance instance in Instances)
            {
                if (instance.State != SoundState.Playing)
                {
                    instance.Volume = volume;
                }
            }
        }
    }
    /// <summary>
    /// Wraps one instance whose output is InnerVolume × Volume × Transition.Value. Non-animated
    /// sounds keep Transition at 1 and act at once. Animated ones register Transition with an
    /// AnimationManager; the Playing, Pausing and Stopping flags record which action Update
    /// performs when a fade reaches its end.
    /// </summary>
    public class Sound
    {
        public SoundEffect Effect;
        public SoundEffectInstance Instance;

        /// <summary>
        /// A fixed per-sound scale set at construction, kept separate from the Volume set by
        /// options.
        /// </summary>
        float InnerVolume = 1f;

        bool Animated;

        public FloatManager Transition;

        float volume = 1f;
        public float Volume
        {
            get { return volume; }
            set
            {
                volume = value;
                Update();
            }
        }

        bool Playing, Pausing, Stopping;
        public Sound(SoundEffect effect, float vol)
        {
            Effect = effect;
            Instance = effect.CreateInstance();

            // This transition is never registered with an animation manager, so it stays at 1 and
            // the sound is always at full fade.
            Transition = new FloatManager(1f);

            InnerVolume = vol;
        }
        public Sound(SoundEffect effect) : this(effect, 1f) { }

        public Sound(SoundEffect effect, AnimationManager anim, float vol)
        {
            Effect = effect;
            Instance = effect.CreateInstance();

            // Animated sounds start silent at 0 until Play or PlayDelayed raises the transition.
            Transition = new FloatManager(0f);
            anim.AddAnimation(Transition);

            InnerVolume = vol;

            Animated = true;
        }

        public Sound(SoundEffect effect, AnimationManager anim) : this(effect, anim, 1f) { }

        /// <summary>
        /// Begins playback at once and fades in over the given time; a negative time leaves the
        /// transition where it was. A pending fade-out pause or stop is called off.
        /// </summary>
        public void Play(float time)
        {
            if (Animated)
            {
                Pausing = false;
                Stopping = false;
                if (time > 0f)
                {
                    Transition.MoveTo(1f, time);
                }
                else if (time == 0f)
                    Transition.Value = 1f;
            }

            Instance.Play();
        }
        public void Play()
        {
            Play(0f);
        }
        /// <summary>
        /// With a positive time, the transition fades up and Instance.Play is held back until
        /// Update sees it reach 1. Zero plays at once. For an animated sound, a negative time
        /// changes nothing.
        /// </summary>
        public void PlayDelayed(float time)
        {
            if (Animated)
            {
                if (time > 0f)
                {
                    Transition.MoveTo(1f, time);
                    Pausing = false;
                    Stopping = false;
                    Playing = true;
                }
                else if (time == 0f)
                {
                    Transition.Value = 1f;
                    Instance.Play();
                }
            }
            else
                Instance.Play();
        }

        /// <summary>
        /// With a positive time, the sound fades down and Update calls Instance.Stop once the
        /// transition reaches 0; zero stops at once. Pause follows the same pattern and ends in
        /// Instance.Pause.
        /// </summary>
        public void Stop(float time)
        {
            if (Animated)
            {
                if (time > 0f)
                {
                    Transition.MoveTo(0f, time);
                    Pausing = false;
                    Stopping = true;
                    Playing = false;
                }
                else if (time == 0f)
                {
                    Transition.Value = 0f;
                    Instance.Stop();
                }
            }
            else
                Instance.Stop();
        }
        public void Stop()
        {
            Stop(0f);
        }

        public void Pause(float time)
        {
            if (Animated)
            {
                if (time > 0f)
                {
                    Transition.MoveTo(0f, time);
                    Pausing = true;
                    Stopping = false;
                    Playing = false;
                }
                else if (time == 0f)
                {
                    Transition.Value = 0f;
                    Instance.Pause();
                }
            }
            else
                Instance.Pause();
        }
        public void Pause()
        {
            Pause(0f);
        }

        public void Update()
        {
            // Example: InnerVolume 0.6, Volume 0.5 and a half-finished fade at 0.5 give 0.6 × 0.5
            // × 0.5 = 0.15.
            Instance.Volume = InnerVolume * Volume * Transition.Value;

            // At 0, a pending pause or stop is carried out once and all flags are cleared; Pausing
            // is checked before Stopping.
            if (Transition.Value <= 0f)
            {
                if (Pausing)
                {
                    Instance.Pause();
                    Pausing = false;
                    Stopping = false;
                    Playing = false;
                }
                else if (Stopping)
                {
                    Instance.Stop();
                    Pausing = false;
                    Stopping = false;
                    Playing = false;
                }
            }
            else if (Transition.Value >= 1f)
            {
                if (Playing)
                {
                    Instance.Play();
                    Pausing = false;
                    Stopping = false;
                    Playing = false;
                }
            }
        }
    }

    /// <summary>
    /// Plays a list of instances one after another. While Playing, Update starts the next instance
    /// when the current one stops, and wraps to the first after the last. The constructors add one
    /// instance; more can be added through the public Sounds list.
    /// </summary>
    public class MultiSound
    {
        public List<SoundEffectInstance> Sounds = new List<SoundEffectInstance>();
        public SoundEffectInstance CurrentSound;

        float InnerVolume = 1f;

        bool Animated;

        public FloatManager Transition;

        private float volume = 1f;
        public float Volume
        {
            get { return volume; }
            set
            {
                volume = value;
                Update();
            }
        }

        bool Playing, Pausing, Stopping;
        public MultiSound(SoundEffect effect, float vol)
        {
            Sounds.Add(effect.CreateInstance());
            CurrentSound = Sounds[0];

            Transition = new FloatManager(1f);

            InnerVolume = vol;
        }
        public MultiSound(SoundEffect effect) : this(effect, 1f) { }

        public MultiSound(SoundEffect effect, AnimationManager anim, float vol)
        {
            Sounds.Add(effect.CreateInstance());
            CurrentSound = Sounds[0];

            Transition = new FloatManager(0f);
            anim.AddAnimation(Transition);

            InnerVolume = vol;

            Animated = true;
        }

        public MultiSound(SoundEffect effect, AnimationManager anim) : this(effect, anim, 1f) { }

        public void Play(float time)
        {
            if (Animated)
            {
                Pausing = false;
                Stopping = false;
                if (time > 0f)
                {
                    Transition.MoveTo(1f, time);
                }
                else if (time == 0f)
                    Transition.Value = 1f;
            }

            CurrentSound.Play();
            // Playing is set so that Update advances through the list; during a timed fade-out it
            // stays true until the transition reaches 0.
            Playing = true;
        }
        public void Play()
        {
            Play(0f);
        }

        public void Stop(float time)
        {
            if (Animated)
            {
                if (time > 0f)
                {
                    Transition.MoveTo(0f, time);
                    Pausing = false;
                    Stopping = true;
                }
                else if (time == 0f)
                {
                    Transition.Value = 0f;
                    CurrentSound.Stop();
                    Playing = false;
                }
            }
            else
            {
                CurrentSound.Stop();
                Playing = false;
            }
        }
        public void Stop()
        {
            Stop(0f);
        }

        public void Pause(float time)
        {
            if (Animated)
            {
                if (time > 0f)
                {
                    Transition.MoveTo(0f, time);
                    Pausing = true;
                    Stopping = false;
                }
                else if (time == 0f)
                {
                    Transition.Value = 0f;
                    CurrentSound.Pause();
                    Playing = false;
                }
            }
            else
            {
                CurrentSound.Pause();
                Playing = false;
            }
        }
        public void Pause()
        {
            Pause(0f);
        }

        public void Update()
        {
            if (Playing)
            {
                if (CurrentSound.State == SoundState.Stopped)
                {
                    // Example with three instances: index 2 has stopped, so i wraps to 0 and the
                    // first instance starts.
                    int i = Sounds.IndexOf(CurrentSound);

                    if (i < Sounds.Count - 1)
                        i++;
                    else
                        i = 0;

                    CurrentSound = Sounds[i];

                    CurrentSound.Play();
                }
            }

            // Every instance gets the same volume, so the next one in the sequence starts at the
            // current faded level.
            foreach (SoundEffectInstance sound in Sounds)
            {
                sound.Volume = InnerVolume * Volume * Transition.Value;
            }

            if (Transition.Value <= 0f)
            {
                if (Pausing)
                {
                    CurrentSound.Pause();
                    Pausing = false;
                    Stopping = false;
                    Playing = false;
                }
                else if (Stopping)
                {
                    CurrentSound.Stop();
                    Pausing = false;
                    Stopping = false;
                    Playing = false;
                }
            }
        }
    }
}
