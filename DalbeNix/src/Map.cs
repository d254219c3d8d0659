/*
 * Builds the chapter map screen: eight Area pages, each holding up to ten StageButtons, sit in a
 * horizontal LineGrid inside a Scroller. The Map constructor splits the global Data.Stages list
 * into chapters of ten, sets the stars each chapter needs, and scrolls to the first unlocked
 * chapter that still has an unfinished stage. Each frame Map.Update recounts gold stages into the
 * shared Data.Stars and enables or disables stage buttons in order of completion. Each Area reads
 * Data.Stars to set its Unlocked flags, and those flags decide which stage buttons take clicks and
 * which parts of the page are dimmed. A click on a stage button sends the ScreenManager to a new
 * Stage screen, with a story splash first when the stage has one.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using SymeMex;

namespace DalbeNix
{
    /// <summary>
    /// Full-screen map screen that owns the chapter list, its scroller and the back button.
    /// </summary>
    public class Map : GameScreen
    {
        Sprite background;

        /// <summary>
        /// Each item is one Area page, laid out side by side on a horizontal line with a per-item
        /// width of 1200.
        /// </summary>
        public LineGrid<Area> list;



        public Scroller scroller;

        private SpriteButton BackButton;
        private Text Back = new Text(BaseGame.Font, Script.Back, ImageOrigin.Center);

        /// <summary>
        /// Amount added to scrollSpeed on each HandleInput call while the cursor stays in an edge
        /// zone.
        /// </summary>
        private float scrollAcceleration = 0.1f;

        /// <summary>
        /// Current edge-scroll speed in pixels per frame, reset to 10 when the cursor leaves the
        /// edge zones.
        /// </summary>
        private float scrollSpeed = 10f;

        public Map()
        {



            TransitionInTime = 1f;
            TransitionOutTime = 1f;



            // The 1200 here matches the page width that the final ScrollX = count * 1200 relies
            // on.
            list = new LineGrid<Area>(false, ListDirection.Horizontal, 1, ImageOrigin.TopLeft, 1200, Rectangle.Rectangle.Height);

            BackButton = new SpriteButton(Textures.Map.Back1, Textures.Map.Back2,AnimationManager);
            BackButton.Padding = new Margin(0,0, 50, 50);
            Back.Scale = 1.1f;
            Back.UpdateOrigin();


            #region Stages
            // Stage i of the global list goes to chapter i / 10, so chapter n holds indices
            // 10(n-1) to 10n-1.
            int firstStage = 0;
            int stagesPerChapter = 10;
            // The fourth argument is the total gold stars needed to unlock the chapter: 0 here, so
            // chapter 1 is unlocked from the start, because Data.Stars is counted up from zero.
            Area area = new Area(1, "Summer", this, 0, Textures.Map.Area1);
            for (int i = firstStage; i < firstStage + stagesPerChapter; i++)
            {
                // With fewer stages than a chapter's range, the chapter gets only the stages that
                // exist, or none at all.
                if (i < Data.Stages.Count)
                {
                    // X steps 98 per stage from 150, and Y alternates between two rows 110 apart.
                    // For example, local index 3 gives x = 444 and the upper row. The chapter
                    // offsets are multiples of ten, so (i - firstStage) % 2 has the same parity as
                    // the local index.
                    area.Stages.Add(new StageButton(this,Data.Stages[i], new Vector2((i - firstStage) * 98 + 150, Rectangle.Rectangle.Height - 100 - (i - firstStage) % 2 * 110), AnimationManager));
                }
            }
            // UpdateLayout must run after all of the area's stages are added, because it rebuilds
            // its rules from the current Stages list.
            list.AddItem(area);
            area.UpdateLayout();

            area = new Area(2, "Autumn", this, 2, Textures.Map.Area2);
            for (int i = firstStage + stagesPerChapter; i < firstStage + stagesPerChapter * 2; i++)
            {
                if (i < Data.Stages.Count)
                {
                    // The x offset subtracts the chapter start, so each chapter's first button
                    // goes back to x = 150.
                    area.Stages.Add(new StageButton(this, Data.Stages[i], new Vector2((i - stagesPerChapter - firstStage) * 98 + 150, Rectangle.Rectangle.Height - 100 - (i - firstStage) % 2 * 110), AnimationManager));
                }
            }
            list.AddItem(area);
            area.UpdateLayout();

            area = new Area(3, "Winter", this, 5, Textures.Map.Area3);
            for (int i = firstStage + stagesPerChapter * 2; i < firstStage + stagesPerChapter * 3; i++)
            {
                if (i < Data.Stages.Count)
                {
                    area.Stages.Add(new StageButton(this, Data.Stages[i], new Vector2((i - stagesPerChapter * 2 - firstStage) * 98 + 150, Rectangle.Rectangle.Height - 100 - (i - firstStage) % 2 * 110), AnimationManager));
                }
            }
            list.AddItem(area);
            area.UpdateLayout();

            area = new Area(4, "Spring", this, 9, Textures.Map.Area4);
            for (int i = firstStage + stagesPerChapter * 3; i < firstStage + stagesPerChapter * 4; i++)
            {
                if (i < Data.Stages.Count)
                {
                    area.Stages.Add(new StageButton(this, Data.Stages[i], new Vector2((i - stagesPerChapter * 3 - firstStage) * 98 + 150, Rectangle.Rectangle.Height - 100 - (i - firstStage) % 2 * 110), AnimationManager));
                }
            }
            list.AddItem(area);
            area.UpdateLayout();

            area = new Area(5, "Summer", this, 14, Textures.Map.Area5);
            for (int i = firstStage + stagesPerChapter * 4; i < firstStage + stagesPerChapter * 5; i++)
            {
                if (i < Data.Stages.Count)
                {
                    area.Stages.Add(new StageButton(this, Data.Stages[i], new Vector2((i - stagesPerChapter * 4 - firstStage) * 98 + 150, Rectangle.Rectangle.Height - 100 - (i - firstStage) % 2 * 110), AnimationManager));
                }
            }
            list.AddItem(area);
            area.UpdateLayout();

            area = new Area(6, "Autumn", this, 20, Textures.Map.Area6);
            for (int i = firstStage + stagesPerChapter * 5; i < firstStage + stagesPerChapter * 6; i++)
            {
                if (i < Data.Stages.Count)
                {
                    area.Stages.Add(new StageButton(this, Data.Stages[i], new Vector2((i - stagesPerChapter * 5 - firstStage) * 98 + 150, Rectangle.Rectangle.Height - 100 - (i - firstStage) % 2 * 110), AnimationManager));
                }
            }
            list.AddItem(area);
            area.UpdateLayout();

            area = new Area(7, "Winter", this, 27, Textures.Map.Area7);
            for (int i = firstStage + stagesPerChapter * 6; i < firstStage + stagesPerChapter * 7; i++)
            {
                if (i < Data.Stages.Count)
                {
                    area.Stages.Add(new StageButton(this, Data.Stages[i], new Vector2((i - stagesPerChapter * 6 - firstStage) * 98 + 150, Rectangle.Rectangle.Height - 100 - (i - firstStage) % 2 * 110), AnimationManager));
                }
            }
            list.AddItem(area);
            area.UpdateLayout();

            // This overload marks the area as Final, so 35 stars unlock its first stages and 44
            // stars unlock its last stage. Its UpdateLayout reads Stages[Count - 1], so the
            // chapter needs at least one stage.
            area = new Area(8, "Spring", this, 35,44, Textures.Map.Area8);
            for (int i = firstStage + stagesPerChapter * 7; i < firstStage + stagesPerChapter * 8; i++)
            {
                if (i < Data.Stages.Count)
                {
                    area.Stages.Add(new StageButton(this, Data.Stages[i], new Vector2((i - stagesPerChapter * 7 - firstStage) * 98 + 150, Rectangle.Rectangle.Height - 100 - (i - firstStage) % 2 * 110), AnimationManager));
                }
            }
            list.AddItem(area);
            area.UpdateLayout();
            #endregion
            // Applies the current layout's area sizing once every page is in the list, before the
            // scroller wraps it.
            list.Layout(Layouts.Current.Areas);
            scroller = new Scroller(list, new Vector2(0, 0), Rectangle.Rectangle.Width, Rectangle.Rectangle.Height, ImageOrigin.TopLeft);

            Back.Position = new Vector2(Rectangle.Left, Rectangle.Top);
            Back.UpdateOrigin();

            BackButton.Position = new Vector2(Rectangle.Left + 80, Rectangle.Top + 50);

            // Data.Stars is the number of stages with a gold result. For example, three gold
            // stages give 3, enough for chapter 2 (2 needed) but not chapter 3 (5 needed).
            Data.Stars = 0;
            foreach (StageEntry stage in Data.Stages)
            {
                if (stage.Gold)
                {
                    Data.Stars++;
                }
            }


            // Data.Stars must be counted before this loop, because chapter.Update() sets Unlocked from
            // it. Locked chapters never add to count.
            int count = 0;
            bool done = false;
            // Locked chapters are passed over without stopping, so a locked chapter between two
            // unlocked ones never adds to count.
            foreach (Area chapter in list.Items)
            {
                // Update is needed here so that Unlocked reflects the star total just counted,
                // before the flag is read.
                chapter.Update();
                if (chapter.Unlocked)
                {
                    foreach (StageButton stageButton in chapter.Stages)
                    {
                        if (!stageButton.Stage.Completed)
                        {
                            done = true;
                            break;
                        }
                    }
                    if (done)
                    {
                        break;
                    }
                    count++;
                }
            }

            // Scrolls by whole pages: two fully completed unlocked chapters give count = 2 and
            // ScrollX = 2400, the start of the third page.
            scroller.ScrollX = count * 1200;
        }

        public override void Activate(bool instancePreserved)
        {
            if (!instancePreserved)
            {
                // Makes a 1x1 half-transparent black texture, only when the screen is not restored
                // from a preserved instance.
                background = new Sprite(new TextureEntry(TextureCreator.SolidColor(ScreenManager.GraphicsDevice, new Color(0f, 0f, 0f, 0.5f), 1, 1)));
            }
        }

        /// <summary>
        /// Repeats the constructor's placement so the back button, its label and the scroller
        /// follow the current screen rectangle after a resize.
        /// </summary>
        public override void Layout()
        {
            Back.Position = new Vector2(Rectangle.Left, Rectangle.Top);
            Back.UpdateOrigin();

            BackButton.Position = new Vector2(Rectangle.Left + 80, Rectangle.Top + 50);
            scroller.SetSize(new Vector2(0, 0), Rectangle.Rectangle.Width, Rectangle.Rectangle.Height, ImageOrigin.TopLeft);
        }

        public override void Unload()
        {

        }

        public override void Update()
        {
            // Recounted every frame so that the star display and the Area unlock checks follow
            // gold results as they change.
            Data.Stars = 0;
            foreach (StageEntry stage in Data.Stages)
            {
                if (stage.Gold)
                {
                    Data.Stars++;
                }
            }

            scroller.Update();

            // Holds the last stage seen in an unlocked chapter, across chapter borders, so the
            // first stage of a chapter compares with the last stage of the unlocked chapter before
            // it.
            StageEntry previous = null;
            foreach (Area chapter in list.Items)
            {
                if (chapter.Unlocked)
                {
                    foreach (StageButton stageButton in chapter.Stages)
                    {
                        // The very first stage of the first unlocked chapter, and any stage
                        // already completed, stay active. Activate is called only on a state
                        // change.
                        if (previous == null || stageButton.Stage.Completed)
                        {
                            if (!stageButton.Button.Active)
                            {
                                stageButton.Button.Activate();
                            }
                        }
                        else
                        {
                            // An uncompleted stage opens only when the stage before it is
                            // completed. For example, with stages 1 and 2 done, stage 3 is active
                            // and stage 4 is disabled.
                            if (previous.Completed)
                            {
                                if (!stageButton.Button.Active)
                                {
                                    stageButton.Button.Activate();
                                }
                            }
                            else
                            {
                                if (stageButton.Button.Active)
                                {
                                    stageButton.Button.DeActivate();
                                }
                            }
                        }

                        // Stages in locked chapters are skipped, so their buttons keep their state
                        // and do not become previous.
                        previous = stageButton.Stage;
                    }
                }
            }

            MapTutorial.Check(this);
        }

        public override void HandleInput()
        {
            list.HandleInput();

            // The left zone is the 50-pixel strip at the left edge, but not its top 50 pixels. The
            // right zone is checked only when the left one fails, so the left zone wins.
            if (BaseGame.MousePosition.X - Rectangle.Left < 50 && BaseGame.MousePosition.Y - Rectangle.Top > 50)
            {
                // While the cursor stays in an edge zone the speed grows by scrollAcceleration each frame, from 10
                // up to a cap of 20. At 0.1 per frame it reaches the cap after about 100 frames.
                // Leaving both zones resets it to 10.
                scrollSpeed += scrollAcceleration;
                if (scrollSpeed > 20)
                {
                    scrollSpeed = 20;
                }
                // The cast truncates, so speeds from 10.0 to 10.9 all move 10 pixels per frame.
                scroller.ScrollX -= (int)scrollSpeed;
            }
            else if (Rectangle.Right - BaseGame.MousePosition.X < 50)
            {
                // Shares scrollSpeed with the left branch, so moving straight from one edge to the
                // other keeps the built-up speed.
                scrollSpeed += scrollAcceleration;
                if (scrollSpeed > 20)
                {
                    scrollSpeed = 20;
                }
                scroller.ScrollX += (int)scrollSpeed;
            }
            else
            {
                scrollSpeed = 10;
            }

            BackButton.HandleInput();
            // Leaving the screen is left to ExitScreen and the screen manager.
            if (BackButton.Click)
            {
                ExitScreen();
            }
        }

        public override void Draw()
        {
            SpriteBatch spriteBatch = BaseGame.SpriteBatch;
            // Immediate sort mode draws in call order, so later calls land on top of earlier ones.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None, BaseGame.Camera.GetTransform());

            scroller.Draw(spriteBatch);

            // Star icon and gold-stage count drawn at the top, over the scrolled pages.
            Sprite.Draw(spriteBatch, Textures.Map.Star, new Vector2(0, Rectangle.Top), Color.White, ImageOrigin.Top, 0.5f);
            Text.Draw(spriteBatch, BaseGame.Font3, Data.Stars.ToString(), new Vector2(0, Rectangle.Top), Color.Gold, 1, ImageOrigin.Center);

            BackButton.Draw(spriteBatch);
            Back.Draw(spriteBatch);
            // Drawn last over the whole screen rectangle, with strength taken from 1 -
            // TransitionInOut.Value, so it covers everything drawn before it during the screen
            // transition.
            spriteBatch.Draw(BaseGame.Blank, Rectangle.Rectangle, CyraRen.By(Color.Black, 1 - TransitionInOut.Value));

            spriteBatch.End();
        }
    }

    /// <summary>
    /// One clickable stage marker on an Area page, with a gold or completed badge and a goals panel
    /// shown while hovered.
    /// </summary>
    public class StageButton : Tooltiped
    {
        public Vector2 Position;
        public StageEntry Stage;
        public ColorButton Button;
        LineGrid<TextListed> times = new LineGrid<TextListed>(false, ListDirection.Horizontal, 20, ImageOrigin.TopRight, 200, 30);
        Sprite Star, Completed;

        Menu<Goal> GoalsMenu;

        Map Map;

        /// <summary>
        /// True only while the cursor is over an active button, and set again on every HandleInput
        /// call.
        /// </summary>
        public bool Details;

        public StageButton(Map map, StageEntry stage, Vector2 position, AnimationManager animationmanager)
        {
            Map = map;
            Stage = stage;
            Position = position;

            Button = new ColorButton(Textures.Map.MapButton, animationmanager, Color.Green, Color.Red, Script.Stage + " " + stage.Level, BaseGame.Font);
            Button.Position = Position;
            // Buttons start disabled. Map.Update enables them later by the completion order.
            Button.DeActivate(0);

            Star = new Sprite(Textures.Map.Star);
            Completed = new Sprite(Textures.Map.Completed);

            // The goals panel is smaller in the Low layout (45 by 90 cells, 30-pixel margins) than
            // in the High layout (60 by 120, 40-pixel margins).
            if (Layouts.Current == Layouts.High)
            {
                GoalsMenu = new Menu<Goal>(animationmanager, BaseGame.Resolution.Inner.Rectangle.Left + 300, BaseGame.Resolution.Inner.Rectangle.Top + 200, 60, 120, 1, Textures.Stage.UI, 40, 40, false, ListDirection.Horizontal, ImageOrigin.Bottom);
                // A single goal gets wider side margins, 110 instead of 80 in High and 75 instead
                // of 60 in Low.
                if (stage.Goals.Items.Count == 1)
                {
                    GoalsMenu.SetLimits(new MarginF(110, 40, 110, 80), new Margin(20));
                }
                else
                {
                    GoalsMenu.SetLimits(new MarginF(80, 40, 80, 80), new Margin(20));
                }
            }
            else if (Layouts.Current == Layouts.Low)
            {
                GoalsMenu = new Menu<Goal>(animationmanager, BaseGame.Resolution.Inner.Rectangle.Left + 300, BaseGame.Resolution.Inner.Rectangle.Top + 200, 45, 90, 1, Textures.Stage.UI, 30, 30, false, ListDirection.Horizontal, ImageOrigin.Bottom);
                if (stage.Goals.Items.Count == 1)
                {
                    GoalsMenu.SetLimits(new MarginF(75, 30, 75, 22), new Margin(15));
                }
                else
                {
                    GoalsMenu.SetLimits(new MarginF(60, 30, 60, 22), new Margin(15));
                }
            }

            // One Goal entry per counted goal of the stage, in the stage's own order.
            foreach (ItemCount<Counted> count in stage.Goals.Items)
            {
                Goal goal = new Goal(count, null, true);
                GoalsMenu.list.AddItem(goal);
            }

            GoalsMenu.Update();
        }



        public void LoadData()
        {
        }

        public void Update()
        {
            Button.Update();
            // Both badges sit at the same offset from the button, taken from the current layout's
            // StageBadge value.
            Star.Position = new Vector2(Button.Position.X - Layouts.Current.StageBadge.X, Button.Position.Y - Layouts.Current.StageBadge.Y);
            Completed.Position = new Vector2(Button.Position.X - Layouts.Current.StageBadge.X, Button.Position.Y - Layouts.Current.StageBadge.Y);
        }

        public void HandleInput()
        {
            Button.HandleInput();

            // Hover alone shows details, but only while the button is active, so disabled stages
            // show no goals or times.
            if (Button.sprite.SimpleCheckHit(BaseGame.MousePosition) && Button.Active)
            {
                Details = true;
                // Places the panel half the button sprite's height above the sprite's position,
                // then updates it so its Rectangle is current for Draw.
                GoalsMenu.Sprites.Position = new Vector2(Button.sprite.Position.X, Button.sprite.Position.Y - Button.sprite.Entry.Height / 2);
                GoalsMenu.Update();
            }
            else
            {
                Details = false;
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            Button.Draw(spriteBatch);
            // Gold takes precedence, so at most one badge is drawn: the star for a gold stage,
            // otherwise the completed mark.
            if (Stage.Gold)
            {
                Star.Draw(spriteBatch);
            }
            else if (Stage.Completed)
            {
                Completed.Draw(spriteBatch);
            }

            if (Details)
            {
                GoalsMenu.Draw(spriteBatch);
                // Both times are placed from the bottom of GoalsMenu.Rectangle, so they move with
                // the panel set in HandleInput.
                Text.Draw(spriteBatch, BaseGame.Font, "Best Time: " + Times.FormatTime(Stage.Time), new Vector2(GoalsMenu.Rectangle.Center.X, GoalsMenu.Rectangle.Bottom - 35), Color.White, 1, ImageOrigin.Bottom);
                Text.Draw(spriteBatch, BaseGame.Font, "Gold Time: " + Times.FormatTime(Stage.TimeGold), new Vector2(GoalsMenu.Rectangle.Center.X, GoalsMenu.Rectangle.Bottom - 5), Color.Gold, 1, ImageOrigin.Bottom);
            }
        }

        public void DrawTooltip(SpriteBatch spritebatch, Rectangle rect, float opacity)
        {

        }
    }

    /// <summary>
    /// This is one chapter page. Its unlocked state comes from the global star total compared with
    /// StarsRequired, and also with FinalStarsRequired when Final is set.
    /// </summary>
    public class Area : LayoutBoxListed
    {
        /// <summary>
        /// Page image stretched over the whole area rectangle in Draw.
        /// </summary>
        Sprite background;

        public bool Unlocked;
        /// <summary>
        /// Used only when Final is set. It gates the last stage by FinalStarsRequired alone.
        /// </summary>
        public bool FinalUnlocked;

        public int StarsRequired;
        public int FinalStarsRequired;

        Map Map;

        public bool Final;

        /// <summary>
        /// Shown as the "Chapter n" label.
        /// </summary>
        int Chapter = 1;

        string Season;

        public List<StageButton> Stages = new List<StageButton>();

        /// <summary>
        /// Constructor for an ordinary chapter: one star threshold for every stage, and Final stays
        /// false.
        /// </summary>
        public Area(int chapter, string season, Map map, int stars, TextureEntry texture)
        {
            Map = map;
            StarsRequired = stars;

            Active = true;
            InView = true;

            background = new Sprite(texture);

            Chapter = chapter;
            Season = season;
        }

        /// <summary>
        /// Constructor for a Final chapter, whose last stage has its own threshold, finalStars.
        /// </summary>
        public Area(int chapter, string season, Map map, int stars, int finalStars, TextureEntry texture)
        {
            Map = map;
            StarsRequired = stars;
            FinalStarsRequired = finalStars;

            Active = true;
            InView = true;

            background = new Sprite(texture);

            Final = true;

            Chapter = chapter;
            Season = season;
        }

        // puts all needed layoutrules in this layoutbox
        public void UpdateLayout()
        {
            // Positions are fractions of a 1200 by 1024 page measured from the bottom-left. For
            // example, i = 3 gives x = 444/1200 = 0.37 and y = -220/1024, the upper row.
            if (Final)
            {
                // Clear drops earlier rules, so calling this again after Stages changes does not
                // duplicate them.
                Clear();
                for (int i = 0; i < Stages.Count - 1; i++)
                {
                    StageButton stage = Stages[i];
                    AddItem(new PositionRuleListed(stage.Button, (150 + i * 98) / 1200f, (-100 - (i % 2) * 120) / 1024f, ImageOrigin.BottomLeft));
                    AddItem(new TextPositionRuleListed(stage.Button.Content, (150 + i * 98) / 1200f, (-100 - (i % 2) * 120) / 1024f, ImageOrigin.BottomLeft));
                }
                // The last stage is taken out of the zigzag and put at x = 800/1200, which is
                // where the right 400-pixel lock overlay in Draw begins.
                StageButton finalStage = Stages[Stages.Count - 1];
                AddItem(new PositionRuleListed(finalStage.Button, 800 / 1200f, -220 / 1024f, ImageOrigin.BottomLeft));
                AddItem(new TextPositionRuleListed(finalStage.Button.Content, 800 / 1200f, -220 / 1024f, ImageOrigin.BottomLeft));
            }
            else
            {
                Clear();
                for (int i = 0; i < Stages.Count; i++)
                {
                    StageButton stage = Stages[i];
                    AddItem(new PositionRuleListed(stage.Button, (150 + i * 98) / 1200f, (-100 - (i % 2) * 120) / 1024f, ImageOrigin.BottomLeft));
                    AddItem(new TextPositionRuleListed(stage.Button.Content, (150 + i * 98) / 1200f, (-100 - (i % 2) * 120) / 1024f, ImageOrigin.BottomLeft));
                }
            }
        }

        /// <summary>
        /// Updates every stage button, then recomputes both unlock flags from the current
        /// Data.Stars. The flags are never latched, so a lower star total locks the chapter again.
        /// </summary>
        public override void Update()
        {
            foreach (StageButton stageButton in Stages)
            {
                stageButton.Update();
            }

            // For area 8, 40 stars give Unlocked true (35 needed) and FinalUnlocked false (44
            // needed).
            if (Final)
            {
                if (Data.Stars >= FinalStarsRequired)
                {
                    FinalUnlocked = true;
                }
                else
                {
                    FinalUnlocked = false;
                }
            }

            if (Data.Stars >= StarsRequired)
            {
                Unlocked = true;
            }
            else
            {
                Unlocked = false;
            }

        }

        /// <summary>
        /// Only buttons of unlocked parts get HandleInput, so locked stages neither show details
        /// nor take clicks.
        /// </summary>
        public override void HandleInput()
        {

            // In a Final area the two groups are checked separately, and the last stage can be
            // entered when FinalUnlocked is true even while Unlocked is false.
            if (Final)
            {
                if (Unlocked)
                {
                    // The last stage is left out of this loop and handled under FinalUnlocked. This
                    // way the second threshold alone decides whether it can be entered.
                    for (int i = 0; i < Stages.Count - 1; i++)
                    {
                        StageButton stageButton = Stages[i];
                        stageButton.HandleInput();
                        if (stageButton.Button.Click)
                        {
                            BaseGame.MouseStill = 0;
                            // The Stage screen wraps the clicked entry and also goes to the Begin
                            // screen. Resetting MouseStill first ties it to the click.
                            Stage stage = new Stage(stageButton.Stage);
                            // A positive Story number adds a splash of that story image, loaded
                            // from the Low folder when 2048 textures are not supported.
                            if (stageButton.Stage.Story > 0)
                            {
                                if (BaseGame.Supports2048Textures)
                                {
                                    BaseGame.ScreenManager.GoTo(stage, new Begin(stage), new SplashScreen(new TextureEntry("Story/s" + stageButton.Stage.Story), true));
                                }
                                else
                                {
                                    BaseGame.ScreenManager.GoTo(stage, new Begin(stage), new SplashScreen(new TextureEntry("Low/Story/s" + stageButton.Stage.Story), true));
                                }
                            }
                            else
                            {
                                BaseGame.ScreenManager.GoTo(stage, new Begin(stage));
                            }
                        }
                    }
                }

                if (FinalUnlocked)
                {
                    // Reads the last element, so a Final area needs at least one stage here as
                    // well.
                    StageButton finalStage = Stages[Stages.Count - 1];
                    finalStage.HandleInput();
                    if (finalStage.Button.Click)
                    {
                        BaseGame.MouseStill = 0;
                        Stage stage = new Stage(finalStage.Stage);

                        if (finalStage.Stage.Story > 0)
                        {
                            if (BaseGame.Supports2048Textures)
                            {
                                BaseGame.ScreenManager.GoTo(stage, new Begin(stage), new SplashScreen(new TextureEntry("Story/s" + finalStage.Stage.Story), true));
                            }
                            else
                            {
                                BaseGame.ScreenManager.GoTo(stage, new Begin(stage), new SplashScreen(new TextureEntry("Low/Story/s" + finalStage.Stage.Story), true));
                            }
                        }
                        else
                        {
                            BaseGame.ScreenManager.GoTo(stage, new Begin(stage));
                        }


                    }
                }
            }
            else if (Unlocked)
            {
                // Every stage of an ordinary unlocked chapter gets input. Several clicks in one
                // frame each call GoTo in list order.
                foreach (StageButton sb in Stages)
                {
                    sb.HandleInput();
                    if (sb.Button.Click)
                    {
                        BaseGame.MouseStill = 0;
                        Stage stage = new Stage(sb.Stage);
                        if (sb.Stage.Story > 0)
                        {
                            if (BaseGame.Supports2048Textures)
                            {
                                BaseGame.ScreenManager.GoTo(stage, new Begin(stage), new SplashScreen(new TextureEntry("Story/s" + sb.Stage.Story), true));
                            }
                            else
                            {
                                BaseGame.ScreenManager.GoTo(stage, new Begin(stage), new SplashScreen(new TextureEntry("Low/Story/s" + sb.Stage.Story), true));
                            }
                        }
                        else
                        {
                            BaseGame.ScreenManager.GoTo(stage, new Begin(stage));
                        }
                    }
                }
            }
            
        }

        public override void Draw(SpriteBatch spriteBatch)
        {

            background.DrawInRectangle(spriteBatch, Rectangle.Rectangle);

            Text.Draw(spriteBatch, BaseGame.Font, "Chapter " + Chapter, new Vector2(Rectangle.Left + 80, Rectangle.Top + 135), Color.White);
            Text.Draw(spriteBatch, BaseGame.Font, Season, new Vector2(Rectangle.Left + 80, Rectangle.Top + 320), Color.White);

            // Odd indices (the upper row) are drawn first and even indices second, so where they
            // overlap the lower row's button, badge and details draw over the upper row.
            for (int i = 1; i < Stages.Count; i += 2)
            {
                Stages[i].Draw(spriteBatch);
            }
            for (int i = 0; i < Stages.Count; i += 2)
            {
                Stages[i].Draw(spriteBatch);
            }

            // A Final page is dimmed in two parts: the left part up to width - 400 while Unlocked
            // is false, and the right 400 pixels (from x + 800) while FinalUnlocked is false. Each
            // part shows the stars it needs at its center.
            if (Final)
            {
                if (!Unlocked)
                {
                    Rectangle rect = new Rectangle(Rectangle.Rectangle.X, Rectangle.Rectangle.Y, Rectangle.Rectangle.Width - 400, Rectangle.Rectangle.Height);
                    Sprite.Draw(spriteBatch, new TextureEntry(BaseGame.Blank), rect, new Color(0f, 0f, 0f, 0.5f));
                    Sprite.Draw(spriteBatch, Textures.Map.Star, new Vector2(rect.Center.X, rect.Center.Y), Color.White, ImageOrigin.Right, 0.7f);
                    Text.Draw(spriteBatch, BaseGame.Font4, StarsRequired.ToString(), new Vector2(rect.Center.X, rect.Center.Y), Color.Gold, 1, ImageOrigin.Left);
                }
                if (!FinalUnlocked)
                {
                    Rectangle rect = new Rectangle(Rectangle.Rectangle.X + 800, Rectangle.Rectangle.Y, 400, Rectangle.Rectangle.Height);
                    Sprite.Draw(spriteBatch, new TextureEntry(BaseGame.Blank), rect, new Color(0f, 0f, 0f, 0.5f));
                    Sprite.Draw(spriteBatch, Textures.Map.Star, new Vector2(rect.Center.X, rect.Center.Y), Color.White, ImageOrigin.Right, 0.7f);
                    Text.Draw(spriteBatch, BaseGame.Font4, FinalStarsRequired.ToString(), new Vector2(rect.Center.X, rect.Center.Y), Color.Gold, 1, ImageOrigin.Left);
                }
            }
            else if (!Unlocked)
            {
                // An ordinary locked page is dimmed in full, with the star icon right-aligned and
                // the required count left-aligned at the same center point.
                Sprite.Draw(spriteBatch, new TextureEntry(BaseGame.Blank), Rectangle.Rectangle, new Color(0f, 0f, 0f, 0.5f));
                Sprite.Draw(spriteBatch, Textures.Map.Star, Rectangle.Center, Color.White, ImageOrigin.Right, 0.7f);
                Text.Draw(spriteBatch, BaseGame.Font4, StarsRequired.ToString(), Rectangle.Center, Color.Gold, 1, ImageOrigin.Left);
            }

        }
    }
}
