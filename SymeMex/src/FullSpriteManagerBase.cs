/*
 * Drives a sprite's timed animation: pose frames from a texture entry, plus position, scale and
 * colour changes, all measured against CurrentTime. Callers set Entry and an animation, call Begin
 * with the clock, then call Update each tick with the new time. Each property has an active Change
 * window, with Start and End values and First and Last times, and a queue of Move steps. To and
 * FromTo calls replace the active window and Add calls enqueue. Update interpolates the active
 * window, snaps to its End once the time passes Last, then starts the next queued step, while pose
 * runs restart when they finish so they loop.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace SymeMex
{
        public class FullSpriteManagerBase : Animation, FullSprite, Positioned, Rotated, Scaled, Colored
        {
                /// <summary>
                /// Clock value last passed to Begin or Update; every Set call here stamps the new
                /// change window with it, so a To call made before the clock is advanced starts its
                /// window at the older time.
                /// </summary>
                public float CurrentTime = 0f;

                #region Animation Manager

                /// <summary>
                /// Pose run: Start and End are indexes into CurrentAnimation.Frames, and First and
                /// Last are the times the run covers; Update reads First and Last to decide whether
                /// to restart or to pick a frame.
                /// </summary>
                public Change<int> SpriteChange = new Change<int>(0,0,0);
                public Change<Vector2> PositionChange = new Change<Vector2>(Vector2.Zero, Vector2.Zero, 0);
                public Change<float> ScaleChange = new Change<float>(1f,1f,0);
                public Change<Color> ColorChange = new Change<Color>(Color.White, Color.White, 0);

                /// <summary>
                /// Set by the To and FromTo calls and cleared by Update once the matching change
                /// passes Last; while a flag is false, Update starts the next queued step of that
                /// kind instead of interpolating.
                /// </summary>
                public bool Moving = false;
                public bool Scaling = false;
                public bool Coloring = false;
                #endregion

                #region Position, Color, Scale, Rotation and State

                public Vector2 Position { get; set; } // The Position of the Sprite
                public float Rotation { get; set; } 
                public float Scale { get; set; }
                public Color Color { get; set; }
                public float StartTime { get; set; }
                public AnimationState State { get; set; } // Is the animation NotStarted, Playing or Animating
                #endregion

                #region Special Animation Management

                /// <summary>
                /// Pending steps, each a target value and a duration; Update takes one of a kind
                /// only when no change of that kind is active, and the To calls without keepothers
                /// empty them.
                /// </summary>
                public Queue<SpriteAnimation> SpriteChanges = new Queue<SpriteAnimation>();
                public Queue<Move<Vector2>> Positions = new Queue<Move<Vector2>>();
                public Queue<Move<float>> Scales = new Queue<Move<float>>();
                public Queue<Move<Color>> Colors = new Queue<Move<Color>>();

                #endregion

                #region Multiple Frame

                /// <summary>
                /// When false, Update leaves CurrentPose and currentrect as they were last set.
                /// </summary>
                public bool IsMultiplePoses = false; // Does this sprite have multiple animation states?

                public int CurrentPose = 0; // Current Sprite Frame

                #endregion

                #region Current Animation

                /// <summary>
                /// Position within CurrentAnimation.Frames reached by the last Update, truncated;
                /// CurrentPose is the value stored at that position and currentrect the source
                /// rectangle for that pose.
                /// </summary>
                public int currentframe = 0;
                public Rect currentrect;
                SpriteAnimation currentanimation;
                public SpriteAnimation CurrentAnimation
                {
                    get { return currentanimation; }
                }

                /// <summary>
                /// Duration Update divides elapsed time by for the pose run; it is the animation's
                /// own Length unless a timed overload or FinishSpriteAnimation replaced it.
                /// </summary>
                public float CurrentAnimationLength;

                /// <summary>
                /// Source of animations and pose rectangles; it must be set before any
                /// SetCurrentAnimation, AddNextAnimation or pose Update.
                /// </summary>
                public TextureEntry Entry;

                /// <summary>
                /// Restarts the pose sequence at frame 0 from the current CurrentTime, using the
                /// animation's own Length; the index must be valid in Entry.Animations and Entry
                /// must already be set.
                /// </summary>
                public void SetCurrentAnimation(int index)
                {
                    currentanimation = Entry.Animations[index];
                    SpriteChange.Set(0, CurrentAnimation.Frames.Length-1, 
                        CurrentAnimation.Length, CurrentTime);
                    CurrentPose = CurrentAnimation.Frames[SpriteChange.Start];
                    currentrect = Entry.PosesRectangles[CurrentPose];

                    CurrentAnimationLength = CurrentAnimation.Length;
                }

                /// <summary>
                /// Takes the animation object directly, but Entry still supplies the pose
                /// rectangles, so the animation's frame values must be valid pose indexes in Entry.
                /// </summary>
                public void SetCurrentAnimation(SpriteAnimation animation)
                {
                    currentanimation = animation;
                    SpriteChange.Set(0, CurrentAnimation.Frames.Length-1,
                        CurrentAnimation.Length, CurrentTime);
                    CurrentPose = CurrentAnimation.Frames[SpriteChange.Start];
                    currentrect = Entry.PosesRectangles[CurrentPose];

                    CurrentAnimationLength = CurrentAnimation.Length;

                }

                /// <summary>
                /// Plays the animation over time instead of its own Length; the length is stored
                /// before Set so the new run uses it.
                /// </summary>
                public void SetCurrentAnimation(int index, float time)
                {
                    currentanimation = Entry.Animations[index];
                    CurrentAnimationLength = time;
                    SpriteChange.Set(0, CurrentAnimation.Frames.Length - 1,
                        CurrentAnimationLength, CurrentTime);

                    CurrentPose = CurrentAnimation.Frames[SpriteChange.Start];
                    currentrect = Entry.PosesRectangles[CurrentPose];
                }

                /// <summary>
                /// Object form of the timed overload; MultipleSprite.SetSprite uses it to copy a
                /// sprite's animation and stored length.
                /// </summary>
                public void SetCurrentAnimation(SpriteAnimation animation, float time)
                {
                    currentanimation = animation;
                    CurrentAnimationLength = time;
                    SpriteChange.Set(0, CurrentAnimation.Frames.Length - 1,
                        CurrentAnimationLength, CurrentTime);
                    CurrentPose = CurrentAnimation.Frames[SpriteChange.Start];
                    currentrect = Entry.PosesRectangles[CurrentPose];

                }

                /// <summary>
                /// Example for a run 2 long with 1 left: time 0.5 gives Length 1, Last now+0.5 and
                /// First now-0.5, so Update's progress stays 0.5 and the remaining half plays in
                /// 0.5. The call expects time left before Last; at Last the divisor is zero.
                /// </summary>
                public void FinishSpriteAnimation(float time)
                {
                        // Rescales the remaining frame run so it ends time units from CurrentTime; the
                        // new length keeps the ratio of the old length to the time that was left
                        // before SpriteChange.Last.
                        float Length = (CurrentAnimationLength * time) / ((SpriteChange.Last)-CurrentTime);
                    CurrentAnimationLength =  Length;
                    SpriteChange.Last = CurrentTime + time;
                    SpriteChange.First = SpriteChange.Last - Length;
                }

                /// <summary>
                /// Only queues the animation in SpriteChanges; what is playing does not change.
                /// </summary>
                public void AddNextAnimation(int index)
                {
                    SpriteChanges.Enqueue(Entry.Animations[index]);
                }

                #endregion



                /// <summary>
                /// Fraction by which the frame index passed currentframe in the last Update; reset
                /// to 0 each tick and left 0 when the run restarts or poses are off, so faded
                /// drawing then shows one pose.
                /// </summary>
                public float frameblend;

                /// <summary>
                /// Change windows start with equal start and end values and zero length, taken from
                /// the defaults set just above; the Moving, Scaling and Coloring flags stay false
                /// until a To call.
                /// </summary>
                public FullSpriteManagerBase()
                {
                    Rotation = 0f;
                    Scale = 1f;
                    Color = Color.White;
                    Position = Vector2.Zero;
                    SpriteChange = new Change<int>(0, 0, 0);
                    PositionChange = new Change<Vector2>(Position, Position, 0);
                    ScaleChange = new Change<float>(Scale, Scale, 0);
                    ColorChange = new Change<Color>(Color, Color, 0);
                    StartTime = 0f;
                    State = AnimationState.NotStarted;

                }

                #region Animation Control

                /// <summary>
                /// Writes the values directly without touching active changes or queues; if a
                /// matching flag is still true, the next Update overwrites the value set here.
                /// </summary>
                public void Set(Vector2 position, Color color, float scale)
                {
                    Position = position;
                    Scale = scale;
                    Color = color;
                }

                /// <summary>
                /// Queues one step of each kind with the same duration; each step starts on a later
                /// Update when its own kind is idle, so the three may not begin together.
                /// </summary>
                public void Add(Vector2 position, Color color, float scale, float length, bool keepothers)
                {
                    AddPosition(position, length);
                    AddScale(scale, length);
                    AddColor(color, length);

                }

                public void Add(Vector2 position, Color color, float scale, float length)
                {
                    Add(position, color, scale, length, false);
                }

                /// <summary>
                /// Starts all three changes at once from the current values; with keepothers false
                /// each of the three queues is emptied first.
                /// </summary>
                public void AnimateTo(Vector2 position, Color color, float scale, float length, bool keepothers)
                {
                    MoveTo(position, length, keepothers);
                    ScaleTo(scale, length, keepothers);
                    ColorTo(color, length, keepothers);
                }

                public void AnimateTo(Vector2 position, Color color, float scale, float length)
                {
                    AnimateTo(position, color, scale, length, false);
                }

                /// <summary>
                /// The change starts from the current Scale, so when Update chains queued steps
                /// each step begins at the value the previous one ended on.
                /// </summary>
                public void ScaleTo(float scale, float length, bool keepothers)
                {
                    if (!keepothers) Scales.Clear();
                    ScaleChange.Set(Scale, scale, length, CurrentTime);
                    Scaling = true;
                }

                public void ScaleTo(float scale, float length)
                {
                    ScaleTo(scale, length, false);
                }

                /// <summary>
                /// Scale jumps to fromscale first so the change starts there rather than at the
                /// current value.
                /// </summary>
                public void ScaleFromTo(float fromscale, float toscale, float length, bool keepothers)
                {
                    Scale = fromscale;
                    if (!keepothers) Scales.Clear();
                    ScaleChange.Set(Scale, toscale, length, CurrentTime);
                    Scaling = true;
                }

                public void ScaleFromTo(float fromscale, float toscale, float length)
                {
                    ScaleFromTo(fromscale, toscale, length, false);
                }

                public void AddScale(float scale, float length)
                {
                    Scales.Enqueue(new Move<float>(scale, length));
                }

                public void MoveTo(Vector2 position, float length, bool keepothers)
                {
                    if (!keepothers) Positions.Clear();
                    PositionChange.Set(Position, position, length, CurrentTime);
                    Moving = true;
                }

                /// <summary>
                /// Always empties the queue, the same as passing keepothers false.
                /// </summary>
                public void MoveTo(Vector2 position, float length)
                {
                    Positions.Clear();
                    PositionChange.Set(Position, position, length, CurrentTime);
                    Moving = true;
                }

                public void MoveFromTo(Vector2 fromposition, Vector2 toposition, float length, bool keepothers)
                {
                    Position = fromposition;
                    if (!keepothers) Positions.Clear();
                    PositionChange.Set(Position, toposition, length, CurrentTime);
                    Moving = true;
                }

                public void MoveFromTo(Vector2 fromposition, Vector2 toposition, float length)
                {
                    MoveFromTo(fromposition, toposition, length, false);
                }

                public void AddPosition(Vector2 position, float length)
                {
                    Positions.Enqueue(new Move<Vector2>(position, length));
                }

                public void ColorTo(Color color, float length, bool keepothers)
                {
                    if (!keepothers) Colors.Clear();
                    ColorChange.Set(Color, color, length, CurrentTime);
                    Coloring = true;
                }

                /// <summary>
                /// Always empties the queue, the same as passing keepothers false.
                /// </summary>
                public void ColorTo(Color color, float length)
                {
                    Colors.Clear();
                    ColorChange.Set(Color, color, length, CurrentTime);
                    Coloring = true;
                }

                public void ColorFromTo(Color fromcolor, Color tocolor, float length, bool keepothers)
                {
                    Color = fromcolor;
                    if (!keepothers) Colors.Clear();
                    ColorChange.Set(Color, tocolor, length, CurrentTime);
                    Coloring = true;
                }

                public void ColorFromTo(Color fromcolor, Color tocolor, float length)
                {
                    ColorFromTo(fromcolor, tocolor, length, false);
                }

                public void AddColor(Color color, float length)
                {
                    Colors.Enqueue(new Move<Color>(color, length));
                }

                #endregion

                #region Begin Animation

                /// <summary>
                /// Only records the clock and state; the changes are timed from CurrentTime, so Begin
                /// should run before any To call to anchor them at the right time.
                /// </summary>
                public void Begin(float Current)
                {
                    CurrentTime = Current;
                    State = AnimationState.Animating;
                }


                #endregion
                #region Update Animation                

                /// <summary>
                /// Advances every animation to Current in a fixed order: pose, scale, colour,
                /// position. For each property a tick either interpolates the active change or,
                /// once Current passes Last, assigns the End value and starts at most one queued
                /// step, which is first interpolated on a later tick.
                /// </summary>
                public void Update(float Current)
                {
                    CurrentTime = Current;

                    frameblend = 0;

                    if (IsMultiplePoses)
                    {
                        // Once the pose run has passed Last, show the final frame and restart the
                        // run, so pose animations loop; scale, colour and movement go on this tick.
                        if (Current > SpriteChange.Last)
                        {
                            CurrentPose = CurrentAnimation.Frames[SpriteChange.End];
                            currentrect = Entry.PosesRectangles[CurrentPose];
                            // The restart uses CurrentAnimationLength, so a length set by a timed
                            // overload or FinishSpriteAnimation carries into every later loop.
                            SpriteChange.Set(0, CurrentAnimation.Frames.Length-1, CurrentAnimationLength, CurrentTime);
                        }
                        else
                        {
                            // Linear frame index from elapsed time; with 5 frames halfway through,
                            // frame is 2.0, so pose index 2 shows and frameblend is 0.
                            float progress = (Current - SpriteChange.First) / CurrentAnimationLength;
                            float frame = Easings.Linear(progress, 0f, CurrentAnimation.Frames.Length - 1, 1f);
                            currentframe = (int)(frame);
                            CurrentPose = CurrentAnimation.Frames[currentframe];
                            currentrect = Entry.PosesRectangles[CurrentPose];
                            frameblend = frame - currentframe;
                        }
                    }
                    if (Scaling)
                    {
                        // Strict comparison: at exactly Last the interpolation branch still runs,
                        // with t of 1.
                        if (Current > ScaleChange.Last)
                        {
                            Scale = ScaleChange.End;
                            Scaling = false;
                            if (Scales.Count != 0)
                            {
                                Move<float> dec = Scales.Dequeue();
                                // keepothers is true so starting this step leaves the rest of the
                                // queue in place.
                                ScaleTo(dec.Value, dec.Length, true);
                            }
                        }
                        else
                        {
                            // Fraction of the window elapsed, 0 at First and 1 at Last; QuadInOut
                            // receives it with the start value and the change from Start to End
                            // over a duration of 1.
                            float t = (Current - ScaleChange.First) / (ScaleChange.Last - ScaleChange.First);
                            Scale = Easings.QuadInOut(t, ScaleChange.Start, ScaleChange.End - ScaleChange.Start, 1f);
                        }
                    }
                    else if (Scales.Count != 0)
                    {
                        // Idle with a queue: the next step starts now, timed from this tick.
                        Move<float> dec = Scales.Dequeue();
                        ScaleTo(dec.Value, dec.Length, true);
                    }
                    if (Coloring)
                    {
                        if (Current > ColorChange.Last)
                        {
                            Color = ColorChange.End;
                            Coloring = false;
                            if (Colors.Count != 0)
                            {
                                Move<Color> dec = Colors.Dequeue();
                                ColorTo(dec.Value, dec.Length, true);
                            }
                        }
                        else
                        {
                            float t = (Current - ColorChange.First) / (ColorChange.Last - ColorChange.First);
                            // Colour uses a straight linear blend, unlike scale and position,
                            // which go through QuadInOut.
                            Color = Color.Lerp(ColorChange.Start, ColorChange.End, t);
                        }
                    }
                    else if (Colors.Count != 0)
                    {
                        Move<Color> dec = Colors.Dequeue();
                        ColorTo(dec.Value, dec.Length, true);
                    }
                    if (Moving)
                    {
                        if (Current > PositionChange.Last)
                        {
                            Position = PositionChange.End;
                            Moving = false;
                            if (Positions.Count != 0)
                            {
                                Move<Vector2> dec = Positions.Dequeue();
                                MoveTo(dec.Value, dec.Length, true);
                            }
                        }
                        else
                        {
                            float t = (Current - PositionChange.First) / (PositionChange.Last - PositionChange.First);
                            // Each axis is eased separately with the same t.
                            Position = new Vector2(Easings.QuadInOut(t, PositionChange.Start.X, PositionChange.End.X - PositionChange.Start.X, 1f),
                                Easings.QuadInOut(t, PositionChange.Start.Y, PositionChange.End.Y - PositionChange.Start.Y, 1f));
                        }
                    }
                    else
                    {
                        if (Positions.Count != 0)
                        {
                            Move<Vector2> dec = Positions.Dequeue();
                            MoveTo(dec.Value, dec.Length, true);
                        }
                    }
                }

                #endregion


        }
}
