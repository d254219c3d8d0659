namespace SymeMex
{
    /// <summary>
    /// An animation driven by an external frame or time value passed into Begin and Update.
    /// </summary>
    public interface Animation
    {
        float StartTime { get; set; }
        AnimationState State { get; set; }

        void Begin(float Current);
        void Update(float Current);
    }

    /// <summary>
    /// Lifecycle of an animation from before start to finish.
    /// </summary>
    public enum AnimationState
    {
        NotStarted, Animating, Paused, Ended,
        // Both mean finished: the manager drops the animation on its next update.
        Dead = Ended, Stopping = Ended
    }

    public enum AnimationType
    {
        Forwards, ForwardsBackwards
    }
}
