/*
 * Declares the game's display wording as named string entries, grouped into collections of one
 * script.ini manager, and provides the popup that steps a player through positioned tutorial
 * hints. Script builds everything in static field initializers: first the manager, then the
 * collections registered with it, then the entries added to each collection. Load and Save
 * delegate to the manager. TutorialScreen keeps a queue of TutorialScript steps, shows the first
 * one on activation, advances one step per left click and exits when a click finds the queue
 * empty. Each step moves two highlight sprites to its point and places a padded text box
 * diagonally beside it.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using SymeMex;

namespace DalbeNix
{
    /// <summary>
    /// Static field initializers run in the order they are written, and this class depends on that
    /// order: Manager must come before the collections, and each collection before the entries
    /// added to it. Moving an entry above its collection would call AddEntry on a still-null field
    /// and break type initialization.
    /// </summary>
    public static class Script
    {
        public static IniManager Manager = new IniManager("script.ini");

        /// <summary>
        /// The string given to each IniCollection is the name it is registered under, and it need
        /// not match the field: the Stages field is registered as "Stage".
        /// </summary>
        public static IniCollection Animals = Manager.AddCollection(new IniCollection("Animals"));
        public static IniCollection Products = Manager.AddCollection(new IniCollection("Products"));
        public static IniCollection Tools = Manager.AddCollection(new IniCollection("Tools"));
        public static IniCollection MainMenu = Manager.AddCollection(new IniCollection("MainMenu"));
        public static IniCollection Profiles = Manager.AddCollection(new IniCollection("Profiles"));
        public static IniCollection Map = Manager.AddCollection(new IniCollection("Map"));
        public static IniCollection Stages = Manager.AddCollection(new IniCollection("Stage"));
        public static IniCollection Selling = Manager.AddCollection(new IniCollection("Selling"));
        public static IniCollection Options = Manager.AddCollection(new IniCollection("Options"));
        public static IniCollection Tutorials = Manager.AddCollection(new IniCollection("Tutorials"));
        public static IniCollection Story = Manager.AddCollection(new IniCollection("Story"));

        /** Animals **/
        public static IniStringEntry Chicken = Animals.AddEntry(new IniStringEntry("Chicken"));
        public static IniStringEntry Sheep = Animals.AddEntry(new IniStringEntry("Sheep"));
        public static IniStringEntry Cow = Animals.AddEntry(new IniStringEntry("Cow"));
        public static IniStringEntry Hedgehog = Animals.AddEntry(new IniStringEntry("Hedgehog"));

        /** Products **/
        public static IniStringEntry Grass = Products.AddEntry(new IniStringEntry("Grass"));
        public static IniStringEntry Egg = Products.AddEntry(new IniStringEntry("Egg"));

        public static IniStringEntry Wheat = Products.AddEntry(new IniStringEntry("Wheat"));
        public static IniStringEntry Flour = Products.AddEntry(new IniStringEntry("Flour"));
        public static IniStringEntry Bread = Products.AddEntry(new IniStringEntry("Bread"));
        public static IniStringEntry Pasta = Products.AddEntry(new IniStringEntry("Pasta"));

        public static IniStringEntry Corn = Products.AddEntry(new IniStringEntry("Corn"));
        public static IniStringEntry Oil = Products.AddEntry(new IniStringEntry("Oil"));
        public static IniStringEntry Tortilla = Products.AddEntry(new IniStringEntry("Tortilla"));

        public static IniStringEntry Wool = Products.AddEntry(new IniStringEntry("Wool"));
        public static IniStringEntry Yarn = Products.AddEntry(new IniStringEntry("Yarn"));
        public static IniStringEntry Fabric = Products.AddEntry(new IniStringEntry("Fabric"));
        public static IniStringEntry Clothes = Products.AddEntry(new IniStringEntry("Clothes"));

        public static IniStringEntry Bamboo = Products.AddEntry(new IniStringEntry("Bamboo"));
        public static IniStringEntry Flute = Products.AddEntry(new IniStringEntry("Flute"));
        public static IniStringEntry Kite = Products.AddEntry(new IniStringEntry("Kite"));
        public static IniStringEntry Lamp = Products.AddEntry(new IniStringEntry("Lamp"));

        public static IniStringEntry Sugarbeet = Products.AddEntry(new IniStringEntry("Sugarbeet"));
        public static IniStringEntry Sugar = Products.AddEntry(new IniStringEntry("Sugar"));
        public static IniStringEntry Milk = Products.AddEntry(new IniStringEntry("Milk"));
        public static IniStringEntry Butter = Products.AddEntry(new IniStringEntry("Butter"));

        public static IniStringEntry Corncob = Products.AddEntry(new IniStringEntry("Corncob"));
        public static IniStringEntry Icecream = Products.AddEntry(new IniStringEntry("Icecream"));
        public static IniStringEntry Popcorn = Products.AddEntry(new IniStringEntry("Popcorn"));

        public static IniStringEntry Strawberry = Products.AddEntry(new IniStringEntry("Strawberry"));
        public static IniStringEntry Jam = Products.AddEntry(new IniStringEntry("Jam"));
        public static IniStringEntry Tart = Products.AddEntry(new IniStringEntry("Tart"));
        public static IniStringEntry Syrup = Products.AddEntry(new IniStringEntry("Syrup"));
        public static IniStringEntry Milkshake = Products.AddEntry(new IniStringEntry("Milkshake"));
        public static IniStringEntry Cake = Products.AddEntry(new IniStringEntry("Cake"));

        /** Tools **/
        public static IniStringEntry Storage = Tools.AddEntry(new IniStringEntry("Storage"));

        /** Main Menu **/
        public static IniStringEntry Play = MainMenu.AddEntry(new IniStringEntry("Play"));
        /// <summary>
        /// Keys repeat across collections, so the fields need distinct names. This key matches the
        /// Options collection name, "Exit" is used again by ExitOptions, and "Cancel" is used by
        /// both CancelCreate and CancelSell.
        /// </summary>
        public static IniStringEntry OptionsButton = MainMenu.AddEntry(new IniStringEntry("Options"));
        public static IniStringEntry ExitGame = MainMenu.AddEntry(new IniStringEntry("Exit"));
        public static IniStringEntry Credits = MainMenu.AddEntry(new IniStringEntry("Credits"));

        /** Profile **/
        public static IniStringEntry Profile = Profiles.AddEntry(new IniStringEntry("Profile"));
        /// <summary>
        /// Keys may be whole phrases with spaces. Each string reaches IniStringEntry exactly as
        /// written, including "ALL" in capitals and the full sentence used for TexturesNotice.
        /// </summary>
        public static IniStringEntry NewProfile = Profiles.AddEntry(new IniStringEntry("New Profile"));
        public static IniStringEntry CreateNewProfile = Profiles.AddEntry(new IniStringEntry("Create A New Profile"));
        public static IniStringEntry Create = Profiles.AddEntry(new IniStringEntry("Create"));
        public static IniStringEntry CancelCreate = Profiles.AddEntry(new IniStringEntry("Cancel"));
        public static IniStringEntry DeleteProfile = Profiles.AddEntry(new IniStringEntry("Delete Profile"));

        /** Map **/
        public static IniStringEntry Back = Map.AddEntry(new IniStringEntry("Back"));
        /// <summary>
        /// Its key "Stage" is also the registered name of the Stages collection, yet this entry
        /// belongs to Map.
        /// </summary>
        public static IniStringEntry Stage = Map.AddEntry(new IniStringEntry("Stage"));

        /** Stage **/
        public static IniStringEntry Menu = Stages.AddEntry(new IniStringEntry("Menu"));
        public static IniStringEntry Complete = Stages.AddEntry(new IniStringEntry("Complete"));
        /// <summary>
        /// Prompt keys are full questions. Every Products entry except Grass, Egg, Wheat, Corn,
        /// Wool, Bamboo, Sugarbeet, Milk and Strawberry has a matching "Delete ... Tool?" prompt
        /// here, and Storage from Tools has its own prompt.
        /// </summary>
        public static IniStringEntry DeleteStorage = Stages.AddEntry(new IniStringEntry("Delete Storage?"));
        public static IniStringEntry DeleteFlour = Stages.AddEntry(new IniStringEntry("Delete Flour Tool?"));
        public static IniStringEntry DeleteBread = Stages.AddEntry(new IniStringEntry("Delete Bread Tool?"));
        public static IniStringEntry DeletePasta = Stages.AddEntry(new IniStringEntry("Delete Pasta Tool?"));
        public static IniStringEntry DeleteOil = Stages.AddEntry(new IniStringEntry("Delete Oil Tool?"));
        public static IniStringEntry DeleteTortilla = Stages.AddEntry(new IniStringEntry("Delete Tortilla Tool?"));
        public static IniStringEntry DeleteYarn = Stages.AddEntry(new IniStringEntry("Delete Yarn Tool?"));
        public static IniStringEntry DeleteFabric = Stages.AddEntry(new IniStringEntry("Delete Fabric Tool?"));
        public static IniStringEntry DeleteClothes = Stages.AddEntry(new IniStringEntry("Delete Clothes Tool?"));
        public static IniStringEntry DeleteFlute = Stages.AddEntry(new IniStringEntry("Delete Flute Tool?"));
        public static IniStringEntry DeleteKite = Stages.AddEntry(new IniStringEntry("Delete Kite Tool?"));
        public static IniStringEntry DeleteLamp = Stages.AddEntry(new IniStringEntry("Delete Lamp Tool?"));
        public static IniStringEntry DeleteSugar = Stages.AddEntry(new IniStringEntry("Delete Sugar Tool?"));
        public static IniStringEntry DeleteButter = Stages.AddEntry(new IniStringEntry("Delete Butter Tool?"));
        public static IniStringEntry DeleteCorncob = Stages.AddEntry(new IniStringEntry("Delete Corncob Tool?"));
        public static IniStringEntry DeleteIcecream = Stages.AddEntry(new IniStringEntry("Delete Icecream Tool?"));
        public static IniStringEntry DeletePopcorn = Stages.AddEntry(new IniStringEntry("Delete Popcorn Tool?"));
        public static IniStringEntry DeleteJam = Stages.AddEntry(new IniStringEntry("Delete Jam Tool?"));
        public static IniStringEntry DeleteTart = Stages.AddEntry(new IniStringEntry("Delete Tart Tool?"));
        public static IniStringEntry DeleteSyrup = Stages.AddEntry(new IniStringEntry("Delete Syrup Tool?"));
        public static IniStringEntry DeleteMilkshake = Stages.AddEntry(new IniStringEntry("Delete Milkshake Tool?"));
        public static IniStringEntry DeleteCake = Stages.AddEntry(new IniStringEntry("Delete Cake Tool?"));

        /** Selling **/
        public static IniStringEntry Sell = Selling.AddEntry(new IniStringEntry("Sell"));
        public static IniStringEntry CancelSell = Selling.AddEntry(new IniStringEntry("Cancel"));
        public static IniStringEntry Sum = Selling.AddEntry(new IniStringEntry("Sum"));
        public static IniStringEntry All = Selling.AddEntry(new IniStringEntry("ALL"));

        /** Options **/
        public static IniStringEntry Continue = Options.AddEntry(new IniStringEntry("Continue"));
        public static IniStringEntry Restart = Options.AddEntry(new IniStringEntry("Restart"));
        public static IniStringEntry ExitOptions = Options.AddEntry(new IniStringEntry("Exit"));
        public static IniStringEntry Music = Options.AddEntry(new IniStringEntry("Music"));
        public static IniStringEntry Nature = Options.AddEntry(new IniStringEntry("Nature"));
        public static IniStringEntry Effects = Options.AddEntry(new IniStringEntry("Effects"));
        public static IniStringEntry RestartNotice = Options.AddEntry(new IniStringEntry("Restart Stage?"));
        public static IniStringEntry ExitNotice = Options.AddEntry(new IniStringEntry("Exit Stage?"));
        public static IniStringEntry Yes = Options.AddEntry(new IniStringEntry("Yes"));
        public static IniStringEntry No = Options.AddEntry(new IniStringEntry("No"));
        public static IniStringEntry OK = Options.AddEntry(new IniStringEntry("OK"));
        public static IniStringEntry TexturesNotice = Options.AddEntry(new IniStringEntry("Your Computer does not support HD textures."));

        /// <summary>
        /// Reading Manager here forces Script's static initializers to have run, so every
        /// collection and entry above is registered before Manager.Load is called.
        /// </summary>
        public static void Load()
        {
            Manager.Load();
        }

        public static void Save()
        {
            Manager.Save();
        }
    }

    /// <summary>
    /// One tutorial step: the point the highlights move to and the text placed beside it.
    /// TutorialScreen.Draw applies the camera transform, so callers pass positions in that space,
    /// as StageTutorial1 does with stage element positions.
    /// </summary>
    public class TutorialScript
    {
        public Vector2 Position;
        public string Text;

        public TutorialScript(Vector2 position, string text)
        {
            Position = position;
            Text = text;
        }
    }

    /// <summary>
    /// A popup that shows its queued steps one at a time. Scripts must be filled before activation,
    /// because Activate is where the first step is shown; steps enqueued later appear only on later
    /// clicks.
    /// </summary>
    public class TutorialScreen : GameScreen
    {
        public MapSprite Background;
        public Text Text;
        public Queue<TutorialScript> Scripts = new Queue<TutorialScript>();
        public Sprite TutorialBack;
        public Sprite TutorialShow;

        /// <summary>
        /// These times govern input and drawing, because HandleInput ignores clicks and Draw fades
        /// every element while TransitionInOut is moving.
        /// </summary>
        public TutorialScreen()
        {
            TransitionInTime = 1f;
            TransitionOutTime = 1f;
            Popup = true;
        }

        /// <summary>
        /// Dequeue throws on an empty queue, so callers check Scripts.Count first, as Activate and
        /// HandleInput do. The time argument is how long the highlight sprites take to reach the
        /// step: Activate passes 0 and clicks pass 0.5.
        /// </summary>
        public void Next(float time)
        {
            TutorialScript step = Scripts.Dequeue();

            // Picks the diagonal for the text box, pointing toward zero on each axis. A negative X
            // sends the box to the +X side and any other X sends it to the -X side, and Y works
            // the same way; a coordinate of exactly zero counts as non-negative.
            int directionX = 0;
            int directionY = 0;
            if (step.Position.X < 0)
            {
                if (step.Position.Y < 0)
                {
                    directionX = 1;
                    directionY = 1;
                }
                else
                {
                    directionX = 1;
                    directionY = -1;
                }
            }
            else
            {
                if (step.Position.Y < 0)
                {
                    directionX = -1;
                    directionY = 1;
                }
                else
                {
                    directionX = -1;
                    directionY = -1;
                }
            }

            // SetText comes first so that the Width and Height read on the next lines belong to
            // this step's text.
            Text.SetText(step.Text);
            // Each axis is offset by half the text size plus 80. For a step at (-100, 50) with
            // text 200 by 40, directionX is 1 and directionY is -1, so the text goes to (-100 +
            // 180, 50 - 100) = (80, -50).
            Text.Position = new Vector2(step.Position.X + directionX * (Text.Width / 2 + 80), step.Position.Y + directionY * (Text.Height / 2 + 80));

            // The frame shares the text's position and is 80 larger in width and height; all three
            // values are set before Background.Update runs.
            Background.Position = new Vector2(step.Position.X + directionX * (Text.Width / 2 + 80), step.Position.Y + directionY * (Text.Height / 2 + 80));
            Background.Width = Text.Width + 80;
            Background.Height = Text.Height + 80;
            Background.Update();

            // Both highlights go to the step's own point, not to the offset box, so they mark the
            // thing being explained.
            TutorialBack.MoveTo(step.Position, time);
            TutorialShow.MoveTo(step.Position, time);
        }

        /// <summary>
        /// The sprites and text are built only for a fresh instance; a preserved instance keeps its
        /// objects and its current step. With an empty queue the text stays blank and the first
        /// click exits.
        /// </summary>
        public override void Activate(bool instancePreserved)
        {
            if (!instancePreserved)
            {
                // Next sets this frame's position, width and height for every step, so the sizes
                // given here last only until the first step is shown.
                Background = new MapSprite(Textures.Stage.UI, 0, 0, 380, 165, this.AnimationManager);
                Background.Setup3x3(40, 40);
                Background.Update();

                TutorialBack = new Sprite(Textures.Stage.TutorialBack, this.AnimationManager);
                TutorialBack.Scale = 5f;
                TutorialBack.Color = CyraRen.By(Color.Black, 0.5f);

                TutorialShow = new Sprite(Textures.Stage.TutorialShow, this.AnimationManager);

                Text = new Text(BaseGame.Font, "");
                Text.Color = CyraRen.ToColor("a5d6ef");

                if (Scripts.Count > 0)
                    Next(0);
            }
        }

        public override void Deactivate()
        {
            base.Deactivate();
        }

        public override void Unload()
        {
        }

        public override void Update()
        {
        }

        /// <summary>
        /// Clicks count only after the transition has stopped. Each click advances to the next step
        /// with a 0.5 move of the highlights, and a click with an empty queue closes the screen, so
        /// the last step stays up until it is clicked away.
        /// </summary>
        public override void HandleInput()
        {
            if (!TransitionInOut.Moving && BaseGame.LeftClick)
            {
                if (Scripts.Count > 0)
                    Next(0.5f);
                else
                    this.ExitScreen();
            }
        }

        public override void Draw()
        {
            SpriteBatch spriteBatch = BaseGame.SpriteBatch;
            // The camera transform applies to everything drawn here, so step positions are in the
            // space that the camera transforms.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None, BaseGame.Camera.GetTransform());

            // Both branches draw in the same order: the two highlights first, then the frame, then
            // the text on top. During a transition each element's opacity follows
            // TransitionInOut.Value.
            if (TransitionInOut.Moving)
            {
                TutorialBack.DrawOpacity(spriteBatch, TransitionInOut.Value);
                TutorialShow.DrawOpacity(spriteBatch, TransitionInOut.Value);

                Background.DrawOpacity(spriteBatch, TransitionInOut.Value);
                Text.DrawOpacity(spriteBatch, TransitionInOut.Value);
            }
            else
            {
                TutorialBack.Draw(spriteBatch);
                TutorialShow.Draw(spriteBatch);

                Background.Draw(spriteBatch);
                Text.Draw(spriteBatch);
            }

            spriteBatch.End();
        }
    }
}
