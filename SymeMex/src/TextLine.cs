using System;
using System.Collections.Generic;
using SymeMex;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SymeMex
{
    /// <summary>
    /// A single editable line of text. When selected it is drawn as up to three spans: before,
    /// selected and after.
    /// </summary>
    public class TextLine
    {
        public MeasuredFont Font;
        public Vector2 Position = new Vector2(0, 0);
        public string Line = "";
        public string SelectedText = "";
        public List<Text> Spans = new List<Text>();

        /// <summary>
        /// SetState refuses growth only when the length is exactly Limit.
        /// </summary>
        public int Limit = -1;//Anywhere between -1 and infinity, set to -1 to not limit

        public Texture2D selectbox; //Sprite rectangle for the selected region to be put on top of
        public bool Selected; //If text is currently selected
        public int SelectStart; //Position of the start of the selection
        public int SelectEnd; //Position of the end of the selection
        public Rectangle selectrect; //Rectangle for selection box

        public int Caret; //position of ur cursor
        public float CaretX; //Location of ur cursor
        public int LineHeight;

        public TextLine(MeasuredFont font, string text, Vector2 position, int limit)
        {
            this.Limit = limit;
            this.Font = font;
            Line = text;
            Spans.Add(new Text(font, text, ImageOrigin.Left));
            Spans[0].Position = position;
            this.Position = position;
            selectbox = TextureCreator.SolidColor(BaseGame.Graphics.GraphicsDevice, Color.White, 1, 1);
            SetCaret(0);
            // Height is taken from a sample containing tall, short and descending glyphs.
            LineHeight = (int)Font.SpriteFont.MeasureString("We3|").Y;
        }

        public TextLine(MeasuredFont font, string text, Vector2 position) : this(font, text, position, -1)
        {
            
        }

        public void SetState(TextState state)
        {
            // At the limit, any state with longer text is dropped whole, caret included.
            if (Line.Length == Limit && Limit >= 0 && state.Text.Length > Line.Length)
                return;
            // SetText also deselects, so any change of text clears the selection. The caret is
            // placed again on the new text, even at the same index.
            if (Line != state.Text)
            {
                SetText(state.Text);
                SetCaret(state.Caret);
            }
            else if (Caret != state.Caret)
                SetCaret(state.Caret);
        }

        /// <summary>
        /// Sets the text on the line
        /// </summary>
        /// <param name="text">The text string</param>
        public void SetText(string text)
        {
            Line = text;
            Deselect();
        }

        /// <summary>
        /// Gets an index in text based on x position on screen
        /// </summary>
        /// <param name="x">Position x on screen</param>
        /// <returns>Index relative to string</returns>
        public int GetPosition(float x)
        {
            int pos = 0;
            float f = 0;
            for (int i = 0; i < Line.Length; i++)
            {
                f += Font.Widths[(int)Line[i]] + Font.SpriteFont.Spacing;
                if (f >= x - Position.X)
                {
                    if (f - (x - Position.X) < Font.Widths[Line[i]] / 2 + Font.SpriteFont.Spacing)
                    {
                        pos = i + 1;
                        break;
                    }
                    pos = i;
                    break;
                }
                if (i == Line.Length - 1)
                {
                    pos = Line.Length;
                }
            }
            return pos;
        }

        /// <summary>
        /// Sets the gfx cursor to a specific spot in the text
        /// </summary>
        /// <param name="pos">The mathematical position in the string</param>
        public void SetCaret(int pos)
        {
            Caret = pos;
            float f = -Font.SpriteFont.Spacing;
            if (pos != 0)
            {
                // Uses MeasureString here, unlike GetPosition, which adds up cached widths.
                float f2 = Font.SpriteFont.MeasureString(Line.Substring(0, pos)).X;
                f += f2 + Font.SpriteFont.Spacing;
            }
            f = Position.X + f + Font.SpriteFont.Spacing;
            // Half a spacing to the left puts the caret in the gap between glyphs.
            CaretX = f - Font.SpriteFont.Spacing / 2;
        }

        /// <summary>
        /// Deselects the text to start and end points
        /// </summary>
        public void Deselect()
        {
            Spans.Clear();
            Spans.Add(new Text(Font, Line, ImageOrigin.Left));
            Spans[0].Position = Position;
            Selected = false;
            SelectedText = "";
        }

        public void SelectAll()
        {
            Select(0, Line.Length);
        }

        /// <summary>
        /// Changes a block of text to another color for the sake of highlighting
        /// </summary>
        /// <param name="start">Starting point in the string</param>
        /// <param name="end">Ending point in the string</param>
        public void Select(int start, int end)
        {
            if (start == end)
            {
                Deselect();
                return;
            }
            if (start > end)
            {
                int b = start;
                start = end;
                end = b;
            }
            Spans.Clear();
            //Makes sure that they are there when they need to be there
            float current = -Font.SpriteFont.Spacing;
            if (start != 0)
            {
                Text t = new Text(Font, Line.Substring(0, start), ImageOrigin.Left);
                t.Position = new Vector2(Position.X, Position.Y);
                Spans.Add(t);
                current += t.Width + Font.SpriteFont.Spacing;
            }
            Text t2 = new Text(Font, Line.Substring(start, end - start), ImageOrigin.Left);
            t2.Position = new Vector2(Position.X + current + Font.SpriteFont.Spacing, Position.Y);
            t2.Color = Color.White;
            // Widened by one spacing and centred vertically on the span, since the spans sit at
            // Position.Y.
            selectrect = new Rectangle((int)(t2.Position.X - Font.SpriteFont.Spacing / 2),
                (int)(t2.Position.Y) - t2.Height / 2, t2.Width + (int)Font.SpriteFont.Spacing, t2.Height);
            Spans.Add(t2);
            SelectedText = t2.GetText();
            current += t2.Width;
            if (end < Line.Length)
            {
                t2 = new Text(Font, Line.Substring(end, Line.Length - end), ImageOrigin.Left);
                // Two spacings: one between the first span and the selection, one between the
                // selection and the rest.
                t2.Position = new Vector2(Position.X + current + Font.SpriteFont.Spacing * 2, Position.Y);
                Spans.Add(t2);
            }
            Selected = true;
            SelectStart = start;
            SelectEnd = end;
        }

        /// <summary>
        /// Receive input and parse it to text
        /// </summary>
        /// <param name="key">The key that was pressed</param>
        public void Input(Keys key)
        {
            if (key != Keys.None)
            {
                // With a selection the key replaces it; the new text from SetState then clears the
                // selection.
                TextState newState;
                if (Selected)
                    newState = KeyboardText.AddKeyToText(key, Line, SelectStart, SelectEnd);
                else
                    newState = KeyboardText.AddKeyToText(key, Line, Caret);
                SetState(newState);
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            if (Selected)
            {
                spriteBatch.Draw(selectbox, selectrect, Color.LightCyan);
            }
            // The caret is 3 pixels wide and always drawn, selected or not.
            spriteBatch.Draw(selectbox, new Rectangle((int)CaretX, (int)Position.Y-LineHeight/2, 3, LineHeight), Color.Black);
            foreach (Text span in Spans)
            {
                span.Draw(spriteBatch);
            }
        }

        public void DrawOpacity(SpriteBatch spriteBatch, float opacity)
        {
            if (Selected)
            {
                spriteBatch.Draw(selectbox, selectrect, CyraRen.By(Color.LightCyan, opacity));
            }
            spriteBatch.Draw(selectbox, new Rectangle((int)CaretX, (int)Position.Y - LineHeight / 2, 3, LineHeight), CyraRen.By(Color.Black, opacity));
            foreach (Text span in Spans)
            {
                span.DrawColored(spriteBatch, CyraRen.By(span.Color, opacity));
            }
        }
    }
}
