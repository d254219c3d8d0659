/*
 * Shows a stage's intro popup: the stage name, best and gold times, its goals, and a star that is
 * drawn in full only when the stage's gold flag is set, all over a backdrop that fades in. The
 * constructor builds the texts and goal items from stage.Entry. Activate then creates the
 * background strip, loads the flower content into its own content manager and starts flowerRise.
 * Update widens the strip and spawns flowers while flowerRise moves. A left click fades the
 * elements out and calls ExitScreen, and Draw ties every element's visibility to the transition
 * value while the screen transitions in or out.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using SymeMex;

namespace DalbeNix
{
	/// <summary>
	/// Activate has to run with instancePreserved false before Update, Draw or Unload, because
	/// background and content are only created there.
	/// </summary>
	class Begin : GameScreen
	{
		public Text Name, Time, GoldTime;
		MapSprite background;
		public Text Limits;
		public Sprite DescriptionImage;
		public Text Description;

        LineGrid<TextListed> times = new LineGrid<TextListed>(false, ListDirection.Down, 20, ImageOrigin.Top, 200, 30);
        LineGrid<Goal> Goals = new LineGrid<Goal>(false, ListDirection.Down, 1, ImageOrigin.Top, 60, 120);

        public Flowers flowers;
        Sprite Star = new Sprite(Textures.Stage.CompletedStar);

        /// <summary>
        /// Copied from stage.Entry.Gold in the constructor; it chooses between drawing the star in
        /// full and drawing it as white at 0.3 alpha.
        /// </summary>
        bool Gold;

        /// <summary>
        /// Starts at 0 and is moved to 1 in Activate; Update spawns flowers only while this is
        /// still moving.
        /// </summary>
        FloatManager flowerRise = new FloatManager(0);

        ContentManager content;

        public Begin(Stage stage)
			: base()
		{
            flowers = new Flowers(BaseGame.Graphics, AnimationManager);

			Popup = true;
			AlwaysUpdating = true;
			TransitionInTime = 1;
			TransitionOutTime = 1;

			// Name starts transparent and fades to light blue over one unit of time; Draw reuses
			// the same blue while the screen transitions.
			Name = new Text(BaseGame.Font4, AnimationManager, Script.Stage + " " + stage.Entry.Level);
			Name.Position = new Vector2(0, 100 + Rectangle.Top);
            Name.ColorFromTo(Color.TransparentWhite, new Color(85, 204, 235), 1);
            // Vertical positions are offsets from the screen rectangle's top: the name sits at
            // 100, the best time at 200, the gold time at 250 and the goals at 350.
            Time = new Text(BaseGame.Font3, "Best Time: " + Times.FormatTime(stage.Entry.Time));
			Time.Position = new Vector2(0, 200 + Rectangle.Top);
            Time.Scale = 0.9f;
            GoldTime = new Text(BaseGame.Font3, "Gold Time: " + Times.FormatTime(stage.Entry.TimeGold));
			GoldTime.Position = new Vector2(0, 250 + Rectangle.Top);
            GoldTime.Color = CyraRen.ToColor("EDCE66");
            GoldTime.Scale = 0.9f;
            Limits = new Text(BaseGame.Font, stage.Entry.Limits);
			Limits.Position = new Vector2(0, - 100);
			Limits.Color = Color.Red;

			DescriptionImage = new Sprite(stage.Entry.DescriptionImage);
			DescriptionImage.Position = new Vector2(0, 100);
			Description = new Text(BaseGame.Font2, stage.Entry.Description);
			Description.Position = new Vector2(0, 200);
			Description.Color = new Color(112, 112, 112);

            // One Goal is made for each condition in the stage entry, and each is stacked downward
            // in the Goals grid.
            foreach (var condition in stage.Entry.Goals.Items)
            {
                Goal goal = new Goal(condition, stage, true);
                Goals.AddItem(goal);
            }
            Goals.Position = new Vector2(0, 350 + Rectangle.Top);
            times.Items.Clear();
            times.Position = new Vector2(0, 350 + Rectangle.Top);

            Star.Position = new Vector2(0, 150);
            Star.Scale = 0.7f;
            if (stage.Entry.Gold)
            {
                Gold = true;
            }
		}

        public override void Activate(bool instancePreserved)
        {
			// Only a fresh instance builds the background, the content manager and the flower
			// rise, so a preserved instance keeps its current strip, flowers and animation.
			if (!instancePreserved)
			{
                // The strip starts 200 wide and as tall as the screen rectangle, and Update grows
                // it from there.
                background = new MapSprite(Textures.Stage.Begin, 0, 0, 200, Rectangle.Rectangle.Height, AnimationManager);
                background.Setup3Horizontal(100, 100);
                background.Update();
                background.ColorFromTo(Color.TransparentWhite, Color.White, 1);
                // A separate content manager is created here for the flower textures; Unload
                // releases them.
                content = new ContentManager(ScreenManager.Game.Services, "Content");
                flowers.LoadContent(content);

                AnimationManager.AddAnimation(flowerRise);
                // Moves flowerRise from 0 to 1; the duration scales with screen width, so a width of 1000
                // gives one unit.
                flowerRise.MoveTo(1, 1 * Width / 1000);
            }
        }

		public override void Layout()
		{
		}

		public override void Unload()
		{
			// Relies on content having been created by an Activate call with instancePreserved
			// false.
			content.Unload();
		}

		public override void Update()
		{
			// The strip grows by 5 per update until it reaches the current layout's Begin value
			// plus 200. With High (Begin 400) that is 600, which takes 80 updates from the
			// starting 200; with Low it is 500.
			if(background.Width < Layouts.Current.Begin + 200)
			{
				background.Width += 5;
			}
            background.Update();

            if (flowerRise.Moving)
            {
                // Flowers spawn at two points 200 either side of centre, rising from the bottom
                // edge by flowerRise.Value times the screen height while flowerRise is still moving.
                flowers.Trigger(-200, Rectangle.Bottom - flowerRise.Value * Height);
                flowers.Trigger(200, Rectangle.Bottom - flowerRise.Value * Height);
            }
            flowers.Update(BaseGame.GameTime);
        }

		public override void HandleInput()
		{
			// A left click fades the background over 4 and the three texts over 1, then ExitScreen
			// begins the screen's own transition out.
			if(BaseGame.LeftClick)
			{
				background.ColorTo(Color.TransparentWhite, 4);
				Name.ColorTo(Color.TransparentWhite, 1);
				Time.ColorTo(Color.TransparentWhite, 1);
				GoldTime.ColorTo(Color.TransparentWhite, 1);
				ExitScreen();
			}
		}

		public override void Draw()
		{
            SpriteBatch spriteBatch = BaseGame.SpriteBatch;
            // With SpriteSortMode.BackToFront, sprites are ordered by layer depth when End is
            // called, not by the order of the calls below.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.BackToFront, SaveStateMode.None, BaseGame.Camera.GetTransform());
            // The backdrop is black combined with half the transition value, so at a value of 1 it
            // uses 0.5 while the popup elements use the full value.
            spriteBatch.Draw(BaseGame.Blank, Rectangle.Rectangle, CyraRen.By(Color.Black, TransitionInOut.Value / 2f));

            // During either transition, each element's colour or opacity follows
            // TransitionInOut.Value every frame; outside transitions the elements draw with their
            // own colours.
            if (TransitioningOut || TransitioningIn)
			{
                flowers.Draw(spriteBatch, TransitionInOut.Value);
				// Background and Name colours are assigned directly here, so while the screen
				// transitions, the transition value replaces the fades started in the constructor
				// and in HandleInput.
				background.Color = CyraRen.By(Color.White, TransitionInOut.Value);
				background.Draw(spriteBatch);
				Name.Color = CyraRen.By(new Color(85, 204, 235), TransitionInOut.Value);
				Name.Draw(spriteBatch);
				Time.DrawOpacity(spriteBatch, TransitionInOut.Value);
				GoldTime.DrawOpacity(spriteBatch, TransitionInOut.Value);
				Goals.Opacity = TransitionInOut.Value;
				Goals.Draw(spriteBatch);
                if (Gold)
                {
                    Star.DrawColored(spriteBatch, CyraRen.By(Star.Color, TransitionInOut.Value));

                }
                else
                {
                    // Without gold, the star stays white at 0.3 alpha and is then also scaled by
                    // the transition value.
                    Star.DrawColored(spriteBatch, CyraRen.By(new Color(1f, 1f, 1f, 0.3f), TransitionInOut.Value));
                }
            }
			else
			{
                flowers.Draw(spriteBatch);
				background.Draw(spriteBatch);
				Name.Draw(spriteBatch);
				Time.Draw(spriteBatch);
				GoldTime.Draw(spriteBatch);
				Goals.Draw(spriteBatch);
                if (Gold)
                {
                    Star.Draw(spriteBatch);
                }
                else
                {
                    Star.DrawColored(spriteBatch, new Color(1f, 1f, 1f, 0.3f));
                }
			}

			// While transitioning in, a second black layer at 1 minus the transition value covers
			// the popup, so it starts fully covered and clears as the value rises to 1.
			if (TransitioningIn)
			{
                spriteBatch.Draw(BaseGame.Blank, Rectangle.Rectangle, CyraRen.By(Color.Black, 1f - TransitionInOut.Value));

			}
			spriteBatch.End();
		}
	}
}
