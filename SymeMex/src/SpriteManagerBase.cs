/*
 * Animates a sprite's position, scale and colour over time, each as a separate channel. A caller
 * anchors the clock with Begin, starts steps with the To or FromTo methods or queues them with the
 * Add methods, then calls Update with a rising clock value each tick. Each channel has a Change
 * holding its start, end and First..Last window, a flag saying whether a step is running, and a
 * queue of Move steps. Update eases each running value between Start and End; once the clock
 * passes Last it snaps to End and starts that channel's next queued step. Rotation is stored but
 * never animated here.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SymeMex
{
        /// <summary>
        /// Same eased position, scale and colour animation as FullSpriteManagerBase but without
        /// pose frames.
        /// </summary>
        public class SpriteManagerBase : Animation, FullSprite, Positioned, Rotated, Scaled, Colored
        {
                #region Fields

                /// <summary>
                /// The clock that every new step is timed from. Only Begin and Update change it, so
                /// a To call made between ticks starts at the last Update's time, not at the moment
                /// of the call.
                /// </summary>
                public float CurrentTime;

                #region Animation Manager

                /// <summary>
                /// One Change per channel holds Start, End and the First..Last window that Update
                /// reads back to compute progress.
                /// </summary>
                public Change<Vector2> PositionChange = new Change<Vector2>(Vector2.Zero, Vector2.Zero, 0);
                public Change<float> ScaleChange = new Change<float>(1f, 1f, 0);
                public Change<Color> ColorChange = new Change<Color>(Color.White, Color.White, 0);

                /// <summary>
                /// Each flag is true from a To or FromTo call until Update sees the clock pass that
                /// channel's Last. While it is false, Update ignores the Change and only checks the
                /// queue.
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
                /// Pending steps per channel, played first in, first out. Each Move supplies only a
                /// target value and a length; the start value is whatever the channel holds when
                /// the step begins.
                /// </summary>
                public Queue<Move<Vector2>> Positions = new Queue<Move<Vector2>>();
                public Queue<Move<float>> Scales = new Queue<Move<float>>();
                public Queue<Move<Color>> Colors = new Queue<Move<Color>>();

                #endregion


                #endregion


                #region Contructors
                /* Constructors handle the initialization of the single sprite.
                And the base constructor will be used in child classes, to initialize 
                some of the single sprite fields that will be used always */
                public SpriteManagerBase()
                {
                    Rotation = 0f;
                    Scale = 1f;
                    Color = Color.White;
                    Position = Vector2.Zero;
                    // The Changes are rebuilt from the values just set, with zero length. While
                    // the flags stay false, Update never interpolates them.
                    PositionChange = new Change<Vector2>(Position, Position, 0);
                    ScaleChange = new Change<float>(Scale, Scale, 0);
                    ColorChange = new Change<Color>(Color, Color, 0);
                    StartTime = 0f;
                    // State is written here and in Begin but is not read by Update.
                    State = AnimationState.NotStarted;
                }
                #endregion


                #region INHERITED METHODS


                #region Animation Control

                /// <summary>
                /// Writes the values directly without stopping running steps. A channel whose flag
                /// is set overwrites its value on the next Update.
                /// </summary>
                public void Set(Vector2 position, Color color, float scale)
                {
                    Position = position;
                    Scale = scale;
                    Color = color;
                }

                /// <summary>
                /// keepothers is ignored; each channel gets one more queued step.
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
                /// With keepothers false, all three queues are cleared and the three channels
                /// restart together from their current values, with the same length.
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

                public void ScaleTo(float scale, float length, bool keepothers)
                {
                    if (!keepothers) Scales.Clear();
                    // The current Scale becomes the start, so calling this mid-step restarts from
                    // wherever the eased value has reached.
                    ScaleChange.Set(Scale, scale, length, CurrentTime);
                    Scaling = true;
                }

                public void ScaleTo(float scale, float length)
                {
                    ScaleTo(scale, length, false);
                }

                public void ScaleFromTo(float fromscale, float toscale, float length, bool keepothers)
                {
                    // Assigning Scale first makes the jump visible at once and makes ScaleChange
                    // start from fromscale.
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
                    if(!keepothers)Positions.Clear();
                    PositionChange.Set(Position, position, length, CurrentTime);
                    Moving = true;
                }

                /// <summary>
                /// Always clears queued positions, unlike ScaleTo with two arguments which passes
                /// false.
                /// </summary>
                public void MoveTo(Vector2 position, float length)
                {
                    Positions.Clear();
                    PositionChange.Set(Position, position, length, CurrentTime);
                    Moving = true;
                }

                public void MoveFromTo(Vector2 fromposition, Vector2 toposition, float length, bool keepothers)
                {
                    // Position jumps to fromposition before the Change is set, so the move starts
                    // there rather than at the eased position.
                    Position = fromposition;
                    if (!keepothers) Positions.Clear();
                    PositionChange.Set(Position, toposition, length, CurrentTime);
                    Moving = true;
                }

                public void MoveFromTo(Vector2 fromposition, Vector2 toposition, float length)
                {
                    MoveFromTo(fromposition, toposition, length, false);
                }

                /// <summary>
                /// Only enqueues. If no move is running, the next Update dequeues it and starts it
                /// from the position at that tick.
                /// </summary>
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
                /// Has the same effect as ColorTo with keepothers false, although it does not
                /// delegate to it.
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
                /// Sets CurrentTime so following To calls start their timing from Current.
                /// </summary>
                public void Begin(float Current)
                {
                    CurrentTime = Current;
                    State = AnimationState.Animating;
                }

                #endregion

                #region Update Animation

                /// <summary>
                /// Advances each channel to Current; a finished step dequeues the next queued one
                /// with keepothers true so the remaining queue survives.
                /// </summary>
                public void Update(float Current)
                {
                    // Every channel is checked on each call, and the channels advance
                    // independently, so a queue on one channel never waits for the others.
                    CurrentTime = Current;

                    if (Scaling)
                    {
                        // The test is strict, so at Current equal to Last the interpolation branch
                        // still runs with t of 1 and lands on End. Only a later tick ends the
                        // step.
                        if (Current > ScaleChange.Last)
                        {
                            // Snapping to End settles the value exactly, whatever the last eased
                            // tick produced, before the step is dropped.
                            Scale = ScaleChange.End;
                            Scaling = false;
                            if (Scales.Count != 0)
                            {
                                Move<float> dec = Scales.Dequeue();
                                // The next step is timed from this tick's Current rather than from
                                // the old Last, so any time by which the tick overshot Last is
                                // added to the chain.
                                ScaleTo(dec.Value, dec.Length, true);
                            }
                        }
                        else
                        {
                            // Progress 0..1 across the step; a zero-length step divides by zero.
                            float t = (Current - ScaleChange.First) / (ScaleChange.Last - ScaleChange.First);
                            // QuadInOut receives the progress, the start, the change End minus
                            // Start, and a duration of 1 that matches t's range.
                            Scale = Easings.QuadInOut(t, ScaleChange.Start
                                , ScaleChange.End - ScaleChange.Start, 1f);
                        }
                    }
                    else if (Scales.Count != 0)
                    {
                        // An idle channel with queued steps starts the first one here, timed from
                        // this tick.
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
                            // Colour blends linearly with Color.Lerp, rather than with the quad
                            // easing used for scale and position.
                            float t = (Current - ColorChange.First) / (ColorChange.Last - ColorChange.First);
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
                                // Same hand-off as the scale channel: the new move starts from the
                                // End position just snapped to.
                                MoveTo(dec.Value, dec.Length, true);
                            }
                        }
                        else
                        {
                            // Both axes share t and ease in and out together.
                            float t = (Current - PositionChange.First) / (PositionChange.Last - PositionChange.First);
                            Position = new Vector2(Easings.QuadInOut(t, PositionChange.Start.X, PositionChange.End.X - PositionChange.Start.X, 1f),
                                Easings.QuadInOut(t, PositionChange.Start.Y, PositionChange.End.Y - PositionChange.Start.Y, 1f));
                        }
                    }
                    else
                    {
                        // Written as a nested if rather than else if, but it behaves like the
                        // other channels: queued moves start only when no move is running.
                        if (Positions.Count != 0)
                        {
                            Move<Vector2> dec = Positions.Dequeue();
                            MoveTo(dec.Value, dec.Length, true);
                        }
                    }
                }
                #endregion

                #endregion



        }
}
