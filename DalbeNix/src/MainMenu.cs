/*
 * Main menu screen that builds a sky scene with sun rays, drifting clouds, swaying flowers and
 * text buttons, then sends button clicks on to other screens. Activate creates every sprite and
 * button and registers layout rules. Update animates the scene and pushes a profile-creation
 * screen while no profile exists. HandleInput turns clicks into screen changes. Draw paints the
 * scene back to front and, during a transition, covers it with a full-screen black rectangle.
 * Layout rescales cloud positions when the layout switches between Low and High.
 */
#region Using Declarations
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SymeMex;
using Microsoft.Xna.Framework.Content;
#endregion

namespace DalbeNix
{
	internal class MainMenu : GameScreen
	{
		/// <summary>
		/// The fade-in time (2.0) is set twice as long as the fade-out time (1.0).
		/// </summary>
		public MainMenu()
		{
			TransitionInTime = 2.0f;
			TransitionOutTime = 1.0f;
		}

		Sprite background;
		Sprite foreground;
		TextButton ButtonArcade;
		TextButton ButtonOptions;
		TextButton ButtonExit;
		TextButton Testing;

		TextButton Credits;

		Sprite Sun;
		Sprite Ray;

		Sprite cloud;
		Sprite cloud2;
		Sprite cloud3;

		TextButton ProfileButton;

		/// <summary>
		/// Five flower sprites, each drawn at several offsets; Update steps all five to one shared
		/// frame.
		/// </summary>
		InstancedSprite Flowers1, Flowers2, Flowers3, Flowers4, Flowers5;

		public override void Activate(bool instancePreserved)
		{
			// Building happens only when the instance is not preserved; a preserved instance keeps
			// its sprites, buttons and cloud positions as they were.
			if (!instancePreserved)
			{
				background = new Sprite(new TextureEntry(TextureCreator.SolidColor(ScreenManager.GraphicsDevice, Color.BlanchedAlmond, 1, 1)));
				background = new Sprite(new TextureEntry(TextureCreator.Gradient
					(ScreenManager.GraphicsDevice, new[]
					{
						new GradientStop(0, new Color(129, 174, 194)),
						new GradientStop(0.2f, new Color(195, 222, 233)),
						new GradientStop(0.5f, Color.White)
					}, 1024, 1024, GradientOrientation.Horizontal)));

				background = new Sprite(Textures.MainMenu.Sky);
				Sun = new Sprite(Textures.MainMenu.Sun);
				// Sprite positions are offsets from the screen rectangle's top-left corner.
				Sun.Position = new Vector2(680 + Rectangle.Left, 240 + Rectangle.Top);

				Ray = new Sprite(Textures.MainMenu.Ray, ImageOrigin.Center);
				Ray.Position = new Vector2(680 + Rectangle.Left, 240 + Rectangle.Top);

				cloud = new Sprite(Textures.MainMenu.Cloud);
				cloud.Position = new Vector2(480 + Rectangle.Left, 250 + Rectangle.Top);

				cloud2 = new Sprite(Textures.MainMenu.Cloud);
				cloud2.Position = new Vector2(100 + Rectangle.Left, 150 + Rectangle.Top);
				cloud2.Scale = 0.8f;

				cloud3 = new Sprite(Textures.MainMenu.Cloud);
				cloud3.Position = new Vector2(720 + Rectangle.Left, 80 + Rectangle.Top);
				cloud3.Scale = 0.6f;

				foreground = new Sprite(Textures.MainMenu.RoundGrass);

				// Each menu button starts at the right edge, and a TextPositionRule is also
				// registered for its Content further down.
				ButtonArcade = new TextButton(BaseGame.Font4, AnimationManager, 1.2f, Script.Play, ImageOrigin.Left);
				ButtonArcade.SetPosition(new Vector2(Rectangle.Right, 200));
				ButtonArcade.SetColor(new Color(140, 202, 212));
				ButtonArcade.Coloring =	true;
				ButtonArcade.ColorFrom = new Color(140, 202, 212);
				ButtonArcade.ColorTo = new Color(212, 167, 140);

				ButtonOptions = new TextButton(BaseGame.Font4, AnimationManager, 1.2f, Script.OptionsButton, ImageOrigin.Left);
				ButtonOptions.SetPosition(new Vector2(Rectangle.Right, 300));
				ButtonOptions.SetColor(new Color(140, 202, 212));
				ButtonOptions.Coloring = true;
				ButtonOptions.ColorFrom = new Color(140, 202, 212);
				ButtonOptions.ColorTo = new Color(212, 167, 140);
				ButtonExit = new TextButton(BaseGame.Font4, AnimationManager, 1.2f, Script.ExitGame, ImageOrigin.Left);
				ButtonExit.SetPosition(new Vector2(Rectangle.Right, 400));
				ButtonExit.SetColor(new Color(140, 202, 212));
				ButtonExit.Coloring = true;
				ButtonExit.ColorFrom = new Color(140, 202, 212);
				ButtonExit.ColorTo = new Color(212, 167, 140);

				Testing = new TextButton(BaseGame.Font4, AnimationManager, 1.2f, "Testing", ImageOrigin.Center);
				Testing.SetPosition(new Vector2(Rectangle.Right, 500));
				Testing.SetColor(new Color(212, 167, 140));
				Testing.Coloring = true;
				Testing.ColorFrom = new Color(212, 167, 140);
				Testing.ColorTo = new Color(212, 167, 140);

				Credits = new TextButton(BaseGame.Font3, AnimationManager, 1.2f, Script.Credits, ImageOrigin.Left);
				Credits.SetPosition(new Vector2(Rectangle.Left, 500));
				Credits.SetColor(Color.White);
				Credits.Coloring = true;
				Credits.ColorFrom = Color.White;
				Credits.ColorTo = Color.LightCyan;

				// The profile button shows the current profile's name, or "No Profile" when none
				// is selected; Draw resets this text every frame.
				if(BaseGame.Profiles.CurrentProfile != null)
					ProfileButton = new TextButton(BaseGame.Font3, AnimationManager, 1.0f, 1.1f, BaseGame.Profiles.CurrentProfile.Name, ImageOrigin.Right);
				else
					ProfileButton = new TextButton(BaseGame.Font3, AnimationManager, 1.0f, 1.1f, "No Profile", ImageOrigin.Right);
				ProfileButton.Coloring = true;
				ProfileButton.ColorTo = Color.LightCoral;
				ProfileButton.SetPosition(new Vector2(Rectangle.Right - 300.0f, Rectangle.Top + 50.0f));

				// Layout rules go to the screen through AddItem, one for the sun, one for the ray
				// and one for each button's text; their offsets are written in 256ths.
				AddItem(new PositionRule(Sun, 0, 70.0f / 256, ImageOrigin.Bottom));
				AddItem(new PositionRule(Ray, 0, 70.0f / 256, ImageOrigin.Bottom));

				AddItem(new TextPositionRule(ProfileButton.Content, -60.0f / 256, 0, ImageOrigin.Right));
				AddItem(new TextPositionRule(ButtonArcade.Content, 0, -75.0f / 256, ImageOrigin.Left));
				AddItem(new TextPositionRule(ButtonOptions.Content, 0, -50.0f / 256, ImageOrigin.Left));
				AddItem(new TextPositionRule(ButtonExit.Content, 0, -25.0f / 256, ImageOrigin.Left));
				AddItem(new TextPositionRule(Testing.Content, 0, -100.0f / 256, ImageOrigin.Left));
				AddItem(new TextPositionRule(Credits.Content, 0, -7.5f / 256, ImageOrigin.BottomLeft));

				Flowers1 = new InstancedSprite(new Sprite(Textures.Stage.SummerFlower1, ImageOrigin.BottomCenter));
				Flowers2 = new InstancedSprite(new Sprite(Textures.Stage.SpringFlower1, ImageOrigin.BottomCenter));
				Flowers3 = new InstancedSprite(new Sprite(Textures.Stage.SummerFlower3, ImageOrigin.BottomCenter));
				Flowers4 = new InstancedSprite(new Sprite(Textures.Stage.SpringFlower2, ImageOrigin.BottomCenter));
				Flowers5 = new InstancedSprite(new Sprite(Textures.Stage.WinterFlower1, ImageOrigin.BottomCenter));

				// Every flower starts on frame 0 until Update picks a frame from noise.
				Flowers1.Sprite.StepTo(0);
				Flowers2.Sprite.StepTo(0);
				Flowers3.Sprite.StepTo(0);
				Flowers4.Sprite.StepTo(0);
				Flowers5.Sprite.StepTo(0);

				// Each flower kind gets three instances at fixed offsets, so fifteen flowers are
				// drawn from five sprites.
				Flowers1.Instances.Add(new SpriteInstance(Vector2.Zero, 1));
				Flowers1.Instances.Add(new SpriteInstance(new Vector2(150, 200), 1));
				Flowers1.Instances.Add(new SpriteInstance(new Vector2(-300, 90), 1));

				Flowers2.Instances.Add(new SpriteInstance(new Vector2(-230, -80), 1));
				Flowers2.Instances.Add(new SpriteInstance(new Vector2(50, 230), 1));
				Flowers2.Instances.Add(new SpriteInstance(new Vector2(-50, 60), 1));

				Flowers3.Instances.Add(new SpriteInstance(new Vector2(0, -100), 1));
				Flowers3.Instances.Add(new SpriteInstance(new Vector2(-100, 350), 1));
				Flowers3.Instances.Add(new SpriteInstance(new Vector2(250, 100), 1));

				Flowers4.Instances.Add(new SpriteInstance(new Vector2(-400, 150), 1));
				Flowers4.Instances.Add(new SpriteInstance(new Vector2(-50, 450), 1));
				Flowers4.Instances.Add(new SpriteInstance(new Vector2(170, 300), 1));

				Flowers5.Instances.Add(new SpriteInstance(new Vector2(-80, 150), 1));
				Flowers5.Instances.Add(new SpriteInstance(new Vector2(-150, -20), 1));
				Flowers5.Instances.Add(new SpriteInstance(new Vector2(-300, 400), 1));
			}
		}

		/// <summary>
		/// Cloud positions are scaled by 0.75 going from High to Low and by 1/0.75 going back, so a
		/// round trip restores them: X 480 becomes 360, then 480 again. Other transitions leave the
		/// clouds alone.
		/// </summary>
		public override void Layout()
		{
			if (Layouts.Current == Layouts.Low && Layouts.Previous == Layouts.High)
			{
				cloud.Position *= 0.75f;
				cloud2.Position *= 0.75f;
				cloud3.Position *= 0.75f;
			}
			else if (Layouts.Current == Layouts.High && Layouts.Previous == Layouts.Low)
			{
				cloud.Position *= 1 / 0.75f;
				cloud2.Position *= 1 / 0.75f;
				cloud3.Position *= 1 / 0.75f;
			}
		}

		public override void Unload()
		{
		}

		public override void Update()
		{
			// While no profile exists and no transition is running, the profile-creation screen is
			// pushed over this one.
			if (BaseGame.Profiles.Profiles.Count == 0 && !TransitionInOut.Moving)
				ScreenManager.AddScreen(new AddProfile(false), PlayerIndex.One);
			// Noise is sampled along the frame count times 0.01, so the value changes slowly and
			// the flowers sway smoothly instead of jumping.
			float sway = SimplexNoise.noise(AnimationManager.CountFrames * 0.01f, 1, 1);
			if (sway < 0)
			    sway = 0.347f + sway;
			else
			    sway = 0.347f + sway;
			// Shifting by 0.347 and dividing by 0.694 maps frame noise value of -0.347 to 0 and 0.347
			// to 1; 0 becomes 0.5, which with 8 frames gives index 4.
			sway /= 0.694f;
			// The frame index is sized from Flowers1's animation and applied to all five sprites,
			// so they sway in step.
			int frame = (int)((Flowers1.Sprite.CurrentAnimation.Frames.Length * sway));
			// Noise outside -0.347..0.347 gives a sway outside 0..1, and the clamp keeps the index
			// valid; for example, a sway of exactly 1 with 8 frames gives 8, which is clamped to
			// 7.
			if (frame < 0)
				frame = 0;
			else if (frame > Flowers1.Sprite.CurrentAnimation.Frames.Length - 1)
				frame = Flowers1.Sprite.CurrentAnimation.Frames.Length - 1;

			Flowers1.Sprite.StepTo(frame);
			Flowers2.Sprite.StepTo(frame);
			Flowers3.Sprite.StepTo(frame);
			Flowers4.Sprite.StepTo(frame);
			Flowers5.Sprite.StepTo(frame);

			Flowers1.Update();
			Flowers2.Update();
			Flowers3.Update();
			Flowers4.Update();
			Flowers5.Update();

			// Button Update runs here every frame; ProfileButton is updated in Draw instead.
			ButtonArcade.Update();
			ButtonOptions.Update();
			ButtonExit.Update();
			Credits.Update();

			// The ray turns by 0.002 per update, and Draw fans its extra copies out from this
			// angle.
			Ray.Rotation -= 0.002f;
			if (Ray.Rotation <= float.MinValue)
				Ray.Rotation = 0;

			// Clouds drift left at 5, 4 and 3 units per update, nearest fastest. Once a cloud is a
			// full scaled width past the left edge, it reappears a scaled width beyond the right
			// edge at the same height. Example: width 200 at scale 0.8 wraps when X ≤ Left − 160.
			cloud.Position = new Vector2(cloud.Position.X - 5, cloud.Position.Y);
			if (cloud.Position.X <= Rectangle.Left - cloud.Entry.Width * cloud.Scale)
				cloud.Position = new Vector2(Rectangle.Right + cloud.Entry.Width * cloud.Scale, cloud.Position.Y);

			cloud2.Position = new Vector2(cloud2.Position.X - 4, cloud2.Position.Y);
			if (cloud2.Position.X <= Rectangle.Left - cloud2.Entry.Width * cloud2.Scale)
				cloud2.Position = new Vector2(Rectangle.Right + cloud2.Entry.Width * cloud2.Scale, cloud2.Position.Y);

			cloud3.Position = new Vector2(cloud3.Position.X - 3, cloud3.Position.Y);
			if (cloud3.Position.X <= Rectangle.Left - cloud3.Entry.Width * cloud3.Scale)
				cloud3.Position = new Vector2(Rectangle.Right + cloud3.Entry.Width * cloud3.Scale, cloud3.Position.Y);
		}

		public override void HandleInput()
		{
			// Every button reads input before any Click is tested, so all of them hold this
			// frame's state.
			ProfileButton.HandleInput();
			ButtonArcade.HandleInput();
			ButtonOptions.HandleInput();
			ButtonExit.HandleInput();
			Credits.HandleInput();

			// The else-if chain lets at most one of these four buttons act per frame, and Arcade
			// and Options do nothing without a current profile.
			if (ButtonArcade.Click)
			{
				if(BaseGame.Profiles.CurrentProfile != null)
					GoTo(new Map());
			}
			else if (ButtonOptions.Click)
			{
				if (BaseGame.Profiles.CurrentProfile != null)
					ScreenManager.AddScreen(new OptionsMenu(), PlayerIndex.One);
			}
			else if (ButtonExit.Click)
			{
				BaseGame.Game.Exit();
			}
			else if (Credits.Click)
			{
				// The credits art comes from the full-size path when 2048 textures are supported,
				// and from the Low path otherwise.
				if (BaseGame.Supports2048Textures)
					GoTo(new SplashScreen(new TextureEntry("Story/credits"), new TextureEntry("Story/credits2"), true));
				else
					GoTo(new SplashScreen(new TextureEntry("Low/Story/credits"), new TextureEntry("Low/Story/credits2"), true));
			}

			// This is checked outside the chain, so it can fire alongside another button; it needs
			// at least one stored profile and no transition under way.
			if (ProfileButton.Click && BaseGame.Profiles.Profiles.Count > 0 && !TransitionInOut.Moving)
				ScreenManager.AddScreen(new Profiles(), PlayerIndex.One);
		}

		public override void Draw()
		{
			SpriteBatch sb = BaseGame.SpriteBatch;

			// Immediate sort mode draws in call order, so the order below sets the layering, from
			// the sky at the back to the buttons at the front.
			sb.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None, BaseGame.Camera.GetTransform());

			background.DrawInRectangleProportional(sb, Rectangle.Rectangle, true);

			// The ray is drawn 16 times, each copy 0.4 further round. Rotation is then reduced by
			// 15 × 0.4 = 6.0, so the spin set in Update is left unchanged.
			int count = 15;
			float increment = 0.4f;
			Ray.Draw(sb);
			for (int i = 0; i < count; i++)
			{
				Ray.Rotation += increment;
				Ray.Draw(sb);
			}
			Ray.Rotation -= count * increment;

			Sun.Draw(sb);

			foreground.DrawInRectangleProportional(sb, Rectangle.Rectangle, true);

			Flowers1.Draw(sb);
			Flowers2.Draw(sb);
			Flowers3.Draw(sb);
			Flowers4.Draw(sb);
			Flowers5.Draw(sb);

			// Clouds are drawn from the smallest (cloud3) to the largest, so nearer clouds overlap
			// farther ones.
			cloud3.Draw(sb);
			cloud2.Draw(sb);
			cloud.Draw(sb);

			ButtonArcade.Draw(sb);
			ButtonOptions.Draw(sb);
			ButtonExit.Draw(sb);
			Credits.Draw(sb);

			// The text is reset each frame, so a profile chosen or created on another screen shows
			// here without rebuilding the menu.
			if(BaseGame.Profiles.CurrentProfile != null)
				ProfileButton.Content.SetText(BaseGame.Profiles.CurrentProfile.Name);
			else
				ProfileButton.Content.SetText("No Profile");
			ProfileButton.Update();
			ProfileButton.Draw(sb);

			// During either transition, a full-screen black rectangle is drawn over the finished
			// scene, with its colour derived from 1 − TransitionInOut.Value.
			if (TransitioningIn)
				sb.Draw(BaseGame.Blank, Rectangle.Rectangle, Color.Black.By(1.0f - TransitionInOut.Value));
			else if (TransitioningOut)
				sb.Draw(BaseGame.Blank, Rectangle.Rectangle, Color.Black.By(1.0f - TransitionInOut.Value));

			sb.End();
		}
	}
}
