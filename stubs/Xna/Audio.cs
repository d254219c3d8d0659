// Stand-in for XNA Framework 3.1 (part of the game's build, not Microsoft's code):
// sound as a silent device that keeps its state, plus the names the game only imports.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Microsoft.Xna.Framework.Audio
{
    public enum SoundState
    {
        Playing, Paused, Stopped
    }

    /// <summary>
    /// A loaded sound; only its length is read from the wav file, nothing is played.
    /// </summary>
    public sealed class SoundEffect
    {
        internal readonly TimeSpan Duration;

        internal SoundEffect(string path)
        {
            // Walks the RIFF chunks for the byte rate ("fmt ") and the sample data size ("data").
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                reader.BaseStream.Position = 12;
                int byteRate = 0;
                while (reader.BaseStream.Position + 8 <= reader.BaseStream.Length)
                {
                    string id = Encoding.ASCII.GetString(reader.ReadBytes(4));
                    int size = reader.ReadInt32();
                    long next = reader.BaseStream.Position + size + (size & 1);
                    if (id == "fmt ")
                    {
                        reader.BaseStream.Position += 8;
                        byteRate = reader.ReadInt32();
                    }
                    else if (id == "data" && byteRate > 0)
                    {
                        Duration = TimeSpan.FromSeconds((double)size / byteRate);
                    }
                    reader.BaseStream.Position = next;
                }
            }
        }

        public SoundEffectInstance CreateInstance()
        {
            return new SoundEffectInstance(this);
        }
    }

    /// <summary>
    /// Keeps the state of a playing sound: a sound that is not looped stops by itself once its
    /// length has been played.
    /// </summary>
    public sealed class SoundEffectInstance
    {
        readonly SoundEffect effect;
        readonly Stopwatch played = new Stopwatch();
        SoundState state = SoundState.Stopped;

        internal SoundEffectInstance(SoundEffect effect)
        {
            this.effect = effect;
            Volume = 1f;
        }

        public float Volume { get; set; }
        public bool IsLooped { get; set; }

        public SoundState State
        {
            get
            {
                if (state == SoundState.Playing && !IsLooped && played.Elapsed >= effect.Duration)
                {
                    Stop();
                }
                return state;
            }
        }

        public void Play()
        {
            if (State == SoundState.Stopped)
            {
                played.Reset();
            }
            played.Start();
            state = SoundState.Playing;
        }

        public void Pause()
        {
            if (State == SoundState.Playing)
            {
                played.Stop();
                state = SoundState.Paused;
            }
        }

        public void Stop()
        {
            played.Reset();
            state = SoundState.Stopped;
        }

        public void Apply3D(AudioListener listener, AudioEmitter emitter)
        {
        }
    }

    public class AudioListener
    {
        public Vector3 Position { get; set; }
    }

    public class AudioEmitter
    {
        public Vector3 Position { get; set; }
    }
}

namespace Microsoft.Xna.Framework.Media
{
    public sealed class Song
    {
        Song()
        {
        }
    }
}

// Namespaces the game's files import without using anything from them.
namespace Microsoft.Xna.Framework.GamerServices
{
    internal static class NamespaceMarker
    {
    }
}

namespace Microsoft.Xna.Framework.Storage
{
    internal static class NamespaceMarker
    {
    }
}

namespace Microsoft.Xna.Framework.Net
{
    internal static class NamespaceMarker
    {
    }
}

namespace Microsoft.Xna.Framework.Design
{
    internal static class NamespaceMarker
    {
    }
}
