/*
 * A horizontal slider drawn as a three-part background sprite, with a fill sprite over it and a
 * centred text label. Completion, a fraction of the track width, sets the fill sprite's width, and
 * HandleInput sets Completion from the mouse x position when a click or drag is in the track.
 * Changed is true only on the frame of a click or of a drag's end in the track, not during the
 * drag. Set rebuilds both sprites for a new size and keeps the fill colour and the current
 * completion.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace SymeMex
{
    public class Slider : Positioned
    {
        public MapSprite Back;
        public MapSprite Sprite;
        /// <summary>
        /// The track used for hit tests and for mapping mouse x to Completion; its X and Y are the
        /// top-left corner worked out from a centre point.
        /// </summary>
        public RectangleF Rectangle = new RectangleF();
        public int Border;
        public Text Content;
        public bool Changed;

        private float completion = 1;

        public Vector2 Position { get; set; }
        public float Completion
        {
            get { return completion; }
            set 
            { 
                completion = value;
                // The fill starts at the background's left edge and is border*2 wide at zero; for
                // example, width 200, border 4 and a value of 0.5 give 108.
                Sprite.Width = value * Rectangle.Width + Border * 2;
                Sprite.Update();
            }
        }

        public Slider(int x, int y, int width, int height, TextureEntry textureback, TextureEntry texture, int border, string content, Color color, float value)
        {
            // x and y are the slider centre; integer division shifts an odd width or height half a
            // pixel left or up.
            Rectangle = new RectangleF(x - width / 2, y - height / 2, width, height);
            Back = new MapSprite(textureback, x - width / 2 - border, y, width + border * 2, textureback.RatedHeight, null, ImageOrigin.Left);
            Back.Setup3Horizontal(border, border);
            Back.Update();
            // The fill starts only border*2 wide; the Completion assignment at the end gives it
            // its real width, which is why Border has to be stored before that assignment.
            Sprite = new MapSprite(texture, x - width / 2 - border, y, border * 2, texture.RatedHeight, null, ImageOrigin.Left);
            Sprite.Setup3Horizontal(border, border);
            Sprite.Update();
            Border = border;
            Sprite.Color = color;
            Content = new Text(BaseGame.Font, content, ImageOrigin.Center);
            Content.Position = Rectangle.Center;
            Completion = value;
        }

        public Slider(int x, int y, int width, int height, TextureEntry textureback, TextureEntry texture, int border, string content, Color color)
            : this(x, y, width, height, textureback, texture, border, content, color, 0)
        {
        }

        public void Set(int x, int y, int width, int height, int border)
        {
            Rectangle = new RectangleF(x - width / 2, y - height / 2, width, height);
            Back = new MapSprite(Back.Sprite.Entry, x - width / 2 - border, y, width + border * 2, Back.Sprite.Entry.Height, null, ImageOrigin.Left);
            Back.Setup3Horizontal(border, border);
            Back.Update();
            // The fill colour is saved before the sprite is replaced, then applied to the new
            // sprite.
            Color c = Sprite.Color;
            Sprite = new MapSprite(Sprite.Sprite.Entry, x - width / 2 - border, y, border * 2, Sprite.Sprite.Entry.Height, null, ImageOrigin.Left);
            Sprite.Setup3Horizontal(border, border);
            Sprite.Update();
            Border = border;
            Sprite.Color = c;
            Content.Position = Rectangle.Center;
            Content.UpdateOrigin();
            // Assigning Completion to itself reruns the setter, so the new fill sprite gets its
            // width for the new track.
            Completion = Completion;
        }

        public void Update()
        {
            Back.Update();
            Sprite.Update();
        }

        public void HandleInput()
        {
            // Reset every call, so Changed holds only for the frame in which it was set.
            Changed = false;
            if (BaseGame.LeftClick)
            {
                if (Rectangle.Contains(BaseGame.MousePosition))
                {
                    // The clamp keeps the fraction between 0 and 1; for example, a left edge of
                    // 100, width 200 and mouse x 150 give 0.25.
                    float point = BaseGame.MousePosition.X - Rectangle.Left;
                    if (point < 0)
                        point = 0;
                    else if (point > Rectangle.Width)
                        point = Rectangle.Width;
                    Completion = point / Rectangle.Width;
                    Changed = true;
                }
            }
            else if (BaseGame.Dragging)
            {
                // The hit test uses DragPosition, while the value comes from the current
                // MousePosition, clamped to the track.
                if (Rectangle.Contains(BaseGame.DragPosition))
                {
                    float point = BaseGame.MousePosition.X - Rectangle.Left;
                    if (point < 0)
                        point = 0;
                    else if (point > Rectangle.Width)
                        point = Rectangle.Width;
                    // Changed is not set here, so listeners see the value only when the drag ends.
                    Completion = point / Rectangle.Width;
                }
            }
            else if (BaseGame.DragEnd)
            {
                if (Rectangle.Contains(BaseGame.DragPosition))
                {
                    float point = BaseGame.MousePosition.X - Rectangle.Left;
                    if (point < 0)
                        point = 0;
                    else if (point > Rectangle.Width)
                        point = Rectangle.Width;
                    Completion = point / Rectangle.Width;
                    Changed = true;
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Drawn in this order so the fill lies over the background and the label over both.
            Back.Draw(spriteBatch);
            Sprite.Draw(spriteBatch);
            Content.Draw(spriteBatch);
        }

        public void DrawOpacity(SpriteBatch spriteBatch, float opacity)
        {
            Back.DrawOpacity(spriteBatch, opacity);
            Sprite.DrawOpacity(spriteBatch, opacity);
            Content.DrawOpacity(spriteBatch, opacity);
        }
    }
}
