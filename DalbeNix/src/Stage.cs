/*
 * Runs one playable farm level as a game screen. The constructor copies the StageEntry's starting
 * money, product counts and level caps into the shared static Data tables. Activate then builds
 * the plant and factory grids, the purchase menus, the animals, the goals, the seasonal scenery
 * and the ambient sounds, and Layout places and rescales them for the current layout. Each frame,
 * Update drives sound, sway, weather, storage filling, animals, products and goal completion.
 * HandleInput turns clicks into purchases and product pickups, and Draw renders everything in
 * three sprite batches. Construction must come before Activate, and Activate before Layout, Update
 * or Draw, because those later calls use the objects Activate creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using SymeMex;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Content;

namespace DalbeNix {
  public class Stage : GameScreen {

    /// <summary>
    /// Animals holds every live animal in creation order and drives their updates, depth and
    /// drawing. Chickens, sheep and cows are also kept in their own species list, so Update can
    /// drop the oldest of them when the matching Data count falls below the list size.
    /// </summary>
    public List<Animal> Animals = new List<Animal>(),
                        Chickens = new List<Animal>(),
                        Sheep = new List<Animal>(),
                        Cows = new List<Animal>();
    /// <summary>
    /// Products lying on the field waiting to be clicked into storage; Update removes any that has
    /// lain there more than 30 seconds.
    /// </summary>
    public List<Product> Products = new List<Product>();
    public List<Gatherer> Gatherers = new List<Gatherer>();
    public List<Goal> Goals = new List<Goal>();
    public List<Butterfly> Butterflies = new List<Butterfly>();

    private Sprite background,
                  backgroundWide;
    /// <summary>
    /// The constructor builds only one of Rain and Snow with graphics, chosen by season, and makes
    /// the other with its parameterless constructor. Both fields are therefore set, as Update reads
    /// Rain.Raining and Snow.Snowing in every season.
    /// </summary>
    public Rain Rain;
    public Snow Snow;
    public LineGrid<Listed> Factories;
    public LineGrid<Listed> Plants;
    public Menu<PlantItem> PlantMenu;
    public Menu<FactoryItem> FactoryMenu;
    public ToolSelect Tools;

    private Song music;
    private bool Completed = false;
    private AnimalButton buttoncow,
                         buttonsheep,
                         buttonchick,
                         buttonhedgehog;
    public Menu<AnimalButton> AnimalMenu;
    public Menu<Goal> GoalsMenu;
    public Sprite food;

    private InstancedSprite Flowers1,
                            Flowers2,
                            Flowers3,
                            Bushes;
    public StageEntry Entry;
    /// <summary>
    /// Static, and assigned in Activate only when pixel shaders are supported; otherwise it keeps
    /// whatever value it already had.
    /// </summary>
    public static FadeEffect FadeEffect;
    ContentManager content;
    public Tooltip Tooltip;

    public bool Gold = true,
                begin = false;

    public string TimeWord = "";

    private Sprite Menu;
    private MapSprite MoneyMenu;
    private TextButton MenuButton;
    public Sprite Money;
    public Text MoneyNum;
    /// <summary>
    /// Resting tint of the money icon, the money text and menu prices; a failed purchase flashes
    /// them red and then returns them to this color.
    /// </summary>
    private Color gold = CyraRen.ToColor("EDCE66");

    private AudioListener listener = new AudioListener();
    /// <summary>
    /// The bird sound is placed in 3D by emitter, which Update sweeps left and right at depth -1 in
    /// front of the listener at the origin.
    /// </summary>
    private AudioEmitter emitter = new AudioEmitter(),
                         emitter2 = new AudioEmitter();

    private PerlinNoise noise = new PerlinNoise(BaseGame.Random.Next(1000000));
    /// <summary>
    /// volume is the bird loudness before the Nature option is applied, and bounces between 0 and 1
    /// in Update; daynight bounces between 0 and 1 in Draw.
    /// </summary>
    private float volume,
                  daynight;
    private int musicindex = 1;
    private float emitterspeed = 0.002f,
                  volumespeed = 0.01f,
                  blur = 0.0015f;
    private Random r = new Random(0);

    private float daynightmove = 0.001f;

    /// <summary>
    /// Only writes the entry's rules into the shared Data tables and creates the weather objects;
    /// sprites and lists are made later in Activate.
    /// </summary>
    public Stage(StageEntry entry) {
      TransitionInTime = 1f;
      TransitionOutTime = 1f;
      Entry = entry;

      if (entry.Season == Season.Winter) {
        Snow = new Snow(BaseGame.Graphics, AnimationManager, Width, Height, 3000, 10f);
        Rain = new Rain();
      } else {
        Rain = new Rain(BaseGame.Graphics, AnimationManager, Width, Height, 3000, 4f);
        Snow = new Snow();
      }

      Data.Money.Count = entry.Money;

      // Every product count is reset, and products whose index lies beyond StartingProducts stay
      // at 0. Example: StartingProducts {5, 2} with four product types gives counts 5, 2, 0, 0.
      for (int i = 0; i < Data.Products.Count; i++) {
        ProductEntry product = Data.Products[i];
        product.Count = 0;
        if (entry.StartingProducts.Length > i) {
          product.Count = entry.StartingProducts[i];
        }
      }
      // A negative cap restores the type's default maximum level. Types whose index lies past the
      // end of MaxFactoryLevels keep whatever cap they already had.
      for (int i = 0; i < Data.Factories.Count; i++) {
        FactoryType factory = Data.Factories[i];
        if (entry.MaxFactoryLevels.Length > i) {
          if (entry.MaxFactoryLevels[i] >= 0) {
            factory.SetMaxLevel(entry.MaxFactoryLevels[i]);
          } else {
            factory.ResetMaxLevel();
          }
        }
      }
      for (int i = 0; i < Data.Plants.Count; i++) {
        PlantType plant = Data.Plants[i];
        if (entry.MaxPlantLevels.Length > i) {
          if (entry.MaxPlantLevels[i] >= 0) {
            plant.SetMaxLevel(entry.MaxPlantLevels[i]);
          } else {
            plant.ResetMaxLevel();
          }
          // PlantLevels is read with the same index as MaxPlantLevels, so it must be at least as
          // long; a negative level starts the plant at level 1.
          if (entry.PlantLevels[i] >= 0) {
            plant.SetLevel(entry.PlantLevels[i]);
          } else {
            plant.SetLevel(1);
          }
        }
      }
      // Storage follows the same convention, where a negative value restores the default cap.
      if (entry.MaxStorageLevel >= 0) {
        Data.Storage.SetMaxLevel(entry.MaxStorageLevel);
      } else {
        Data.Storage.ResetMaxLevel();
      }

    }
    /// <summary>
    /// Everything is built only on the first activation; when the instance is preserved, the
    /// objects from the earlier call are kept as they are.
    /// </summary>
    public override void Activate(bool instancePreserved) {
      if (!instancePreserved) {
        // A ContentManager owned by this screen, so Unload frees only what was loaded through it
        // here: the fade effect and the weather content.
        content = new ContentManager(ScreenManager.Game.Services, "Content");
        Tooltip = new Tooltip(Textures.Stage.UI, 40, 40, AnimationManager);
        Tooltip.Color = CyraRen.ToColor("d9e9f3");
        if (BaseGame.SupportsPixelShader) {
          FadeEffect = new FadeEffect(content);
        }
        Money = new Sprite(Textures.Products.Money, AnimationManager, ImageOrigin.TopRight);
        Money.Scale = 0.5f;
        MoneyNum = new Text(BaseGame.Font, AnimationManager, Data.Money.Count.ToString(), ImageOrigin.TopRight);
        MoneyNum.Color = gold;

        // Tiles are added column by column from StartingPlants[column, line], into a grid with
        // PlantLines lines. A negative id places an empty tile that can be planted later.
        Plants = new LineGrid<Listed>(true, ListDirection.LeftToRight, Entry.PlantLines, ImageOrigin.LeftUp, 112, 112, 0, 0, 10, 10);
        for (int j = 0; j < Entry.PlantColumns; j++) {
          for (int i = 0; i < Entry.PlantLines; i++) {
            if (Entry.StartingPlants[j, i] >= 0) {
              Plants.AddItem(new Plant(Data.Plants[Entry.StartingPlants[j, i]].Current, this));
            } else {
              Plants.AddItem(new EmptyPlantTile(this));
            }
          }
        }
        // Factories form one row, one tile per StartingFactories slot. A null slot gives an empty
        // tile, Data.Storage.Index gives a Storage, and any other non-negative index gives a
        // Factory at the slot's level. A non-null slot with some other negative index adds no
        // tile.
        Factories = new LineGrid<Listed>(true, ListDirection.LeftToRight, 1, ImageOrigin.LeftDown, 160, 180, 0, 0, 0, 0);
        for (int i = 0; i < Entry.StartingFactories.Length; i++) {
          StartingFactory factory = Entry.StartingFactories[i];
          if (factory != null) {
            if (factory.Index == Data.Storage.Index) {
              Factories.AddItem(new Storage(Data.Storage, this, factory.Level));
            } else if (factory.Index >= 0) {
              Factories.AddItem(new Factory(Data.Factories[factory.Index], this, factory.Level));
            }
          } else {
            Factories.AddItem(new EmptyFactoryTile(this));
          }
        }
        Tools = new ToolSelect(this);
        // A flag of 1 in Entry.Storage or Entry.Factories makes that building buyable, and each
        // offered building grows the menu background by 72 pixels.
        FactoryMenu = new Menu<FactoryItem>(AnimationManager, 0, 0, 300, 100, 3, Textures.Stage.UI, 36, 36, true);
        if (Entry.Storage == 1) {
          FactoryMenu.list.AddItem(new FactoryItem(Data.Storage, this, AnimationManager));
          FactoryMenu.Sprites.Height += 72;
        }
        for (int i = 0; i < Entry.Factories.Length; i++) {
          if (Entry.Factories[i] == 1) {
            FactoryMenu.list.AddItem(new FactoryItem(Data.Factories[i], this, AnimationManager));
            FactoryMenu.Sprites.Height += 72;
          }
        }
        FactoryMenu.Active = false;

        AnimalMenu = new Menu<AnimalButton>(AnimationManager, 0, 0, 100, 100, 1, Textures.Stage.UI, 40, 40, false, ListDirection.LeftToRight, ImageOrigin.LeftUp);
        PlantMenu = new Menu<PlantItem>(AnimationManager, 0, 0, 450, 100, 1, Textures.Stage.UI, 36, 36, true);
        // Each unlocked plant adds a PlantItem, growing the plant menu by 100 pixels. It also adds
        // an AnimalButton built from the plant type, so these buttons sit in AnimalMenu ahead of
        // the animal buttons added later.
        for (int i = 0; i < Entry.Plants.Length; i++) {
          if (Entry.Plants[i] == 1) {
            PlantMenu.list.AddItem(new PlantItem(this, Data.Plants[i], AnimationManager));
            PlantMenu.Sprites.Height += 100;

            AnimalButton button = new AnimalButton(this, Data.Plants[i], AnimationManager, 102, 96, ImageOrigin.Center);
            button.Active = true;
            AnimalMenu.list.AddItem(button);
          }
        }
        PlantMenu.Active = false;

        #region Animals
        // Each type's count in Data is reset and then raised once per animal spawned, so the Data
        // counts match the spawned animals. Example: StartingAnimals {2, 0, 1} spawns two animals
        // of the first type and one of the third, with counts 2, 0 and 1.
        for (int i = 0; i < Entry.StartingAnimals.Length; i++) {
          Data.Animals[i].Count = 0;
          if (Entry.StartingAnimals[i] > 0) {
            for (int j = 0; j < Entry.StartingAnimals[i]; j++) {
              Animal animal = new Animal(Data.Animals[i], this);
              Animals.Add(animal);
              Data.Animals[i].Count++;
              if (animal.Entry == Data.Chicken) {
                Chickens.Add(animal);
              } else if (animal.Entry == Data.Sheep) {
                Sheep.Add(animal);
              } else if (animal.Entry == Data.Cow) {
                Cows.Add(animal);
              }
            }
          }
        }
        #endregion
        // Each goal goes both into Goals, which Update checks for completion, and into GoalsMenu
        // for display.
        GoalsMenu = new Menu<Goal>(AnimationManager, 0, 0, 60, 120, 5, Textures.Stage.UI, 40, 40, false, ListDirection.BottomUp, ImageOrigin.RightUp);
        foreach (ItemCount<Counted> itemcount in Entry.Goals.Items) {
          Goal goal = new Goal(itemcount, this);
          Goals.Add(goal);
          GoalsMenu.list.AddItem(goal);
        }
        // Background, bushes and flower textures are chosen by season. Flowers start on frame 0
        // until Update drives their sway.
        if (Entry.Season == Season.Summer) {
          background = new Sprite(Textures.Stage.SummerBackground);
          backgroundWide = new Sprite(Textures.Stage.SummerBackgroundWide);
          Bushes = new InstancedSprite(new Sprite(Textures.Stage.SummerBush, ImageOrigin.TopLeft));
          Flowers1 = new InstancedSprite(new Sprite(Textures.Stage.SummerFlower1, ImageOrigin.TopLeft));
          Flowers2 = new InstancedSprite(new Sprite(Textures.Stage.SummerFlower2, ImageOrigin.TopLeft));
          Flowers3 = new InstancedSprite(new Sprite(Textures.Stage.SummerFlower3, ImageOrigin.TopLeft));
          Flowers1.Sprite.StepTo(0);
          Flowers2.Sprite.StepTo(0);
          Flowers3.Sprite.StepTo(0);
        } else if (Entry.Season == Season.Autumn) {
          background = new Sprite(Textures.Stage.AutumnBackground);
          backgroundWide = new Sprite(Textures.Stage.AutumnBackgroundWide);
          Bushes = new InstancedSprite(new Sprite(Textures.Stage.AutumnBush, ImageOrigin.TopLeft));
          Flowers1 = new InstancedSprite(new Sprite(Textures.Stage.AutumnFlower1, ImageOrigin.TopLeft));
          Flowers2 = new InstancedSprite(new Sprite(Textures.Stage.AutumnFlower2, ImageOrigin.TopLeft));
          Flowers3 = new InstancedSprite(new Sprite(Textures.Stage.AutumnFlower3, ImageOrigin.TopLeft));
          Flowers1.Sprite.StepTo(0);
          Flowers2.Sprite.StepTo(0);
          Flowers3.Sprite.StepTo(0);
        } else if (Entry.Season == Season.Winter) {
          background = new Sprite(Textures.Stage.WinterBackground);
          backgroundWide = new Sprite(Textures.Stage.WinterBackgroundWide);
          Bushes = new InstancedSprite(new Sprite(Textures.Stage.WinterBush, ImageOrigin.TopLeft));
          Flowers1 = new InstancedSprite(new Sprite(Textures.Stage.WinterFlower1, ImageOrigin.TopLeft));
          Flowers2 = new InstancedSprite(new Sprite(Textures.Stage.WinterFlower2, ImageOrigin.TopLeft));
          Flowers3 = new InstancedSprite(new Sprite(Textures.Stage.WinterFlower3, ImageOrigin.TopLeft));
          Flowers1.Sprite.StepTo(0);
          Flowers2.Sprite.StepTo(0);
          Flowers3.Sprite.StepTo(0);
        } else if (Entry.Season == Season.Spring) {
          background = new Sprite(Textures.Stage.SpringBackground);
          backgroundWide = new Sprite(Textures.Stage.SpringBackgroundWide);
          Bushes = new InstancedSprite(new Sprite(Textures.Stage.SpringBush, ImageOrigin.TopLeft));
          Flowers1 = new InstancedSprite(new Sprite(Textures.Stage.SpringFlower1, ImageOrigin.TopLeft));
          Flowers2 = new InstancedSprite(new Sprite(Textures.Stage.SpringFlower2, ImageOrigin.TopLeft));
          Flowers3 = new InstancedSprite(new Sprite(Textures.Stage.SpringFlower3, ImageOrigin.TopLeft));
          Flowers1.Sprite.StepTo(0);
          Flowers2.Sprite.StepTo(0);
          Flowers3.Sprite.StepTo(0);
        }
        food = new Sprite(Textures.Stage.Food, ImageOrigin.TopCenter);
        food.Depth = 1;
        // The food sprite shows the grass stock in steps of five. Example: a count of 42 gives 42
        // / 5 + 1 = 9, a count from 1 to 4 gives 1, and counts from 94 up all give 19.
        int frame = 0;
        if (Data.Grass.Count >= 95) {
          frame = 19;
        } else if (Data.Grass.Count == 0) {
          frame = 0;
        } else {
          frame = Data.Grass.Count / 5 + 1;
        }
        food.StepTo(frame);

        #region Animal buttons
        // Entry.Animals slots 0, 1 and 2 unlock chicken, sheep and cow. The hedgehog button is
        // always added, and Entry.Hedgehogs gatherers start on the field.
        buttonchick = new AnimalButton(this, Data.Chicken, AnimationManager, 102, 96, ImageOrigin.Center);
        if (Entry.Animals[0] == 1) {
          buttonchick.Active = true;
          AnimalMenu.list.AddItem(buttonchick);
        }
        buttonsheep = new AnimalButton(this, Data.Sheep, AnimationManager, 102, 96, ImageOrigin.Center);
        if (Entry.Animals[1] == 1) {
          buttonsheep.Active = true;
          AnimalMenu.list.AddItem(buttonsheep);
        }
        buttoncow = new AnimalButton(this, Data.Cow, AnimationManager, 102, 96, ImageOrigin.Center);
        if (Entry.Animals[2] == 1) {
          buttoncow.Active = true;
          AnimalMenu.list.AddItem(buttoncow);
        }
        buttonhedgehog = new AnimalButton(this, AnimationManager, 102, 96, ImageOrigin.Center);
        buttonhedgehog.Active = true;
        AnimalMenu.list.AddItem(buttonhedgehog);
        for (int i = 0; i < Entry.Hedgehogs; i++) {
          Gatherers.Add(new Gatherer(this));
        }
        #endregion

        Tooltip.Hide(0);

        // Menu music pauses while stage music starts after 1.5 seconds. The bird starts at a
        // random volume scaled by the Nature option, and its 3D position is applied before it
        // plays.
        Sounds.MenuMusic.Pause(1f);
        listener.Position = Vector3.Zero;
        emitter.Position = new Vector3(0f, 0f, -1f);
        emitter2.Position = new Vector3(0f, 0f, -1f);

        Sounds.Music.PlayDelayed(1.5f);
        Sounds.Wind.Volume = 1f * Options.Nature;
        Sounds.Wind.Play(1f);
        Sounds.Bird.Volume = (float)BaseGame.Random.NextDouble() * Options.Nature;
        Sounds.Bird.Instance.Apply3D(listener, emitter);
        Sounds.Bird.Play(1f);
        volume = Sounds.Bird.Volume;
        Menu = new Sprite(Textures.Stage.UI, ImageOrigin.TopCenter);
        Menu.Color = Color.LightCoral;
        MoneyMenu = new MapSprite(Textures.Stage.UI, 0, 0, 100, 100, AnimationManager, ImageOrigin.TopRight);
        MoneyMenu.Setup3x3(40, 40);
        MoneyMenu.Color = Color.LightBlue;

        MenuButton = new TextButton(BaseGame.Font, AnimationManager, 1.1f, Script.Menu, ImageOrigin.Center);
        // roll is 0 to 99. The values 0 to 10 (11 of them) give three butterflies, 11 to 49 give
        // two, and 50 to 99 give one.
        int roll = BaseGame.Random.Next(0, 100);
        if (roll <= 10) {
          Butterflies.Add(new Butterfly(this));
          Butterflies.Add(new Butterfly(this));
          Butterflies.Add(new Butterfly(this));
        } else if (roll < 50) {
          Butterflies.Add(new Butterfly(this));
          Butterflies.Add(new Butterfly(this));
        } else {
          Butterflies.Add(new Butterfly(this));
        }
        // Only the weather object built with graphics loads its content; the placeholder one is
        // left alone.
        if (Entry.Season == Season.Winter) {
          Snow.LoadContent(content);
        } else {
          Rain.LoadContent(content);
        }
      }
    }
    /// <summary>
    /// Shows floating text at a position. It fades and grows in over 0.5 s, holds for 2 s, then
    /// fades and shrinks over 0.5 s; the 3 passed to EndAnimation equals that 0.5 + 2 + 0.5.
    /// </summary>
    public void ShowNotice(string notice, Color color, Vector2 position) {
      Text text = new Text(BaseGame.Font6, notice);
      AnimationManager.AddDrawableAnimation(new SingleDrawableAnimation(text, text));
      text.Position = position;
      // Starts fully transparent and at zero scale, so the first queued steps bring it in.
      text.Color = CyraRen.By(color, 0);
      text.Scale = 0;
      text.ColorTo(color, 0.5f);
      text.ScaleTo(1, 0.5f);
      text.AddColor(color, 2);
      text.AddScale(1, 2f);
      text.AddColor(CyraRen.By(color, 0), 0.5f);
      text.AddScale(0, 0.5f);
      AnimationManager.AddAnimation(new EndAnimation(text, 3));
    }
    /// <summary>
    /// Sizes the tool layer to the screen and places the grids and menus from Layouts.Current
    /// before moving field objects and scattering flowers.
    /// </summary>
    public override void Layout() {
      Tools.Width = Width;
      Tools.Height = Height;
      Tools.UpdateRectangle();
      Tools.Layout();
      Tools.UpdateAll();
      Plants.Layout(Layouts.Current.Plants);
      Factories.Layout(Layouts.Current.Factories);
      FactoryMenu.Layout(Layouts.Current.FactoriesMenu);
      PlantMenu.Layout(Layouts.Current.PlantsMenu);
      GoalsMenu.Layout(Layouts.Current.GoalsMenu);
      AnimalMenu.Layout(Layouts.Current.AnimalsMenu);
      // With more than four goals, a wide screen (inner ratio above 1.3) keeps five goals visible
      // and shifts the goals panel 40 pixels right and the animal panel 25 left. Narrower screens
      // show three goals.
      GoalsMenu.list.Limit = 5;
      if (GoalsMenu.list.Items.Count > 4) {
        if (BaseGame.Resolution.InnerRatio > 1.3f) {
          GoalsMenu.list.Limit = 5;
          GoalsMenu.list.UpdateRectangles();
          GoalsMenu.Sprites.Position = new Vector2(GoalsMenu.Sprites.Position.X + 40, GoalsMenu.Sprites.Position.Y);
          AnimalMenu.Sprites.Position = new Vector2(AnimalMenu.Sprites.Position.X - 25, AnimalMenu.Sprites.Position.Y);
          AnimalMenu.Update();
          GoalsMenu.Update();
        } else {
          GoalsMenu.list.Limit = 3;
          GoalsMenu.list.UpdateRectangles();
          GoalsMenu.Update();
        }
      }
      food.Position = Layouts.Current.FoodPosition;
      // When switching between the Low and High layouts, the positions of animals, products and
      // gatherers are scaled by 3/4 or 4/3, including the start and end of any move in progress.
      // Example: (400, 300) becomes (300, 225) and then about (400, 300) again.
      if (Layouts.Current == Layouts.Low && Layouts.Previous == Layouts.High) {
        foreach (Animal animal in Animals) {
          animal.Sprites.Position *= 0.75f;
          animal.Sprites.PositionChange.Start *= 0.75f;
          animal.Sprites.PositionChange.End *= 0.75f;
        }
        foreach (Product product in Products) {
          product.Sprite.Position *= 0.75f;
        }
        foreach (Gatherer gatherer in Gatherers) {
          gatherer.Sprites.Position *= 0.75f;
          gatherer.Sprites.PositionChange.Start *= 0.75f;
          gatherer.Sprites.PositionChange.End *= 0.75f;
        }
      } else if (Layouts.Current == Layouts.High && Layouts.Previous == Layouts.Low) {
        foreach (Animal animal in Animals) {
          animal.Sprites.Position *= 1.333333f;
          animal.Sprites.PositionChange.Start *= 1.333333f;
          animal.Sprites.PositionChange.End *= 1.333333f;
        }
        foreach (Product product in Products) {
          product.Sprite.Position *= 1.333333f;
        }
        foreach (Gatherer gatherer in Gatherers) {
          gatherer.Sprites.Position *= 1.333333f;
          gatherer.Sprites.PositionChange.Start *= 1.333333f;
          gatherer.Sprites.PositionChange.End *= 1.333333f;
        }
      }

      Data.Storage.Items.Layout(Layouts.Current.StorageList);
      // Bushes take the layout's spot list as is; the flower spots are redistributed below.
      Bushes.Instances = Layouts.Current.Bushes;
      Flowers1.Instances.Clear();
      Flowers2.Instances.Clear();
      Flowers3.Instances.Clear();
      // Seeded with the level number, so every Layout call for a level gives the same flower
      // pattern, independent of BaseGame.Random. This local r hides the r field.
      Random r = new Random(Entry.Level);
      List<InstancedSprite> flowerSets = new List<InstancedSprite>();
      // setChoice 0 uses one random set, 1 uses two different sets, and 2 uses all three.
      int setChoice = r.Next(3);
      if (setChoice == 0) {
        int firstSet = r.Next(3);
        if (firstSet == 0) {
          flowerSets.Add(Flowers1);
        } else if (firstSet == 1) {
          flowerSets.Add(Flowers2);
        } else {
          flowerSets.Add(Flowers3);
        }
      } else if (setChoice == 1) {
        int firstSet = r.Next(3);
        if (firstSet == 0) {
          flowerSets.Add(Flowers1);
        } else if (firstSet == 1) {
          flowerSets.Add(Flowers2);
        } else {
          flowerSets.Add(Flowers3);
        }
        // The second set is one of the two not taken first: secondSet 0 takes the lower-numbered
        // of them, and 1 the higher.
        int secondSet = r.Next(2);
        if (firstSet == 0) {
          if (secondSet == 0) {
            flowerSets.Add(Flowers2);
          } else {
            flowerSets.Add(Flowers3);
          }
        } else if (firstSet == 1) {
          if (secondSet == 0) {
            flowerSets.Add(Flowers1);
          } else {
            flowerSets.Add(Flowers3);
          }
        } else {
          if (secondSet == 0) {
            flowerSets.Add(Flowers1);
          } else {
            flowerSets.Add(Flowers2);
          }
        }
      } else if (setChoice == 2) {
        flowerSets.Add(Flowers1);
        flowerSets.Add(Flowers2);
        flowerSets.Add(Flowers3);
      }
      // Spring scatters over the layout's MoreFlowers spots, autumn and winter over LessFlowers,
      // and any other season over Flowers.
      if (Entry.Season == Season.Spring) {
        foreach (var spot in Layouts.Current.MoreFlowers) {
          float roll = (float)r.NextDouble();
          // Each flower spot picks one of the chosen sets; setIndex is clamped since rounding of the
          // float can reach flowerSets.Count.
          int setIndex = (int)(roll * flowerSets.Count);
          if (setIndex >= flowerSets.Count) {
            setIndex = flowerSets.Count - 1;
          }
          flowerSets[setIndex].Instances.Add(spot);
        }
      }
      else if (Entry.Season == Season.Autumn || Entry.Season == Season.Winter) {
        foreach (var spot in Layouts.Current.LessFlowers) {
          float roll = (float)r.NextDouble();
          int setIndex = (int)(roll * flowerSets.Count);
          if (setIndex >= flowerSets.Count) {
            setIndex = flowerSets.Count - 1;
          }
          flowerSets[setIndex].Instances.Add(spot);
        }
      }
      else {
        foreach (var spot in Layouts.Current.Flowers) {
          float roll = (float)r.NextDouble();
          int setIndex = (int)(roll * flowerSets.Count);
          if (setIndex >= flowerSets.Count) {
            setIndex = flowerSets.Count - 1;
          }
          flowerSets[setIndex].Instances.Add(spot);
        }
      }
      // In winter Rain is only the placeholder, so resizing it is skipped.
      if (Entry.Season == Season.Winter) { return; }
      Rain.SetSize(Width, Height);
    }
    /// <summary>
    /// Releases the assets loaded through this screen's ContentManager.
    /// </summary>
    public override void Unload() {
      content.Unload();
    }
    public void Save() {

    }
    public void Load() {

    }
    public override void Update() {
      // Moves the bird emitter 0.002 per frame and reverses it past x = 1 or x = -1, so a sweep
      // across takes about 1000 frames.
      if (emitter.Position.X > 1) {
        emitterspeed = -0.002f;
      } else if (emitter.Position.X < -1) {
        emitterspeed = 0.002f;
      }
      emitter.Position = new Vector3(emitter.Position.X + emitterspeed, emitter.Position.Y, emitter.Position.Z);
      Sounds.Bird.Instance.Apply3D(listener, emitter);

      // One noise value per frame drives the flowers, the bushes and the wind volume, so they sway
      // together.
      float sway = SimplexNoise.noise(AnimationManager.CountFrames * 0.01f, 1, 1);
      if (sway < 0) {
        sway = 0.347f + sway;
      } else {
        sway = 0.347f + sway;
      }
      // Maps noise in [-0.347, 0.347] onto [0, 1]. Example: noise 0.1 gives 0.447 / 0.694 ≈ 0.644.
      // Values outside that range are caught by the frame clamps below.
      sway = sway / 0.694f;
      // Example: with 10 frames and sway = 0.55 the frame is 5; sway below 0 or at 1 and above is
      // clamped to frame 0 or 9.
      int frame = (int)(Flowers1.Sprite.CurrentAnimation.Frames.Length * sway);
      if (frame < 0) {
        frame = 0;
      } else if (frame > Flowers1.Sprite.CurrentAnimation.Frames.Length - 1) {
        frame = Flowers1.Sprite.CurrentAnimation.Frames.Length - 1;
      }
      Flowers1.Sprite.StepTo(frame);
      Flowers2.Sprite.StepTo(frame);
      Flowers3.Sprite.StepTo(frame);
      // Bushes can have a different frame count from the flowers, so their frame is computed again
      // from the same sway.
      frame = (int)(Bushes.Sprite.CurrentAnimation.Frames.Length * sway);
      if (frame < 0) {
        frame = 0;
      } else if (frame > Bushes.Sprite.CurrentAnimation.Frames.Length - 1) {
        frame = Bushes.Sprite.CurrentAnimation.Frames.Length - 1;
      }
      Bushes.Sprite.StepTo(frame);
      Sounds.Wind.Volume = sway * Options.Nature;

      // volume zigzags between 0 and 1, moving a tenth as fast at or below 0.1 so the bird lingers
      // near silence. Example: going from 1 down to 0.1 takes about 90 frames, and from 0.1 to 0
      // about 100.
      if (volume >= 1) {
        volumespeed = -0.01f;
      } else if (volume <= 0) {
        volumespeed = 0.01f;
      }
      if (volume <= 0.1f) {
        volume += volumespeed / 10;
      } else {
        volume += volumespeed;
      }
      if (volume > 1) {
        Sounds.Bird.Volume = 1f * Options.Nature;
      } else if (volume < 0) {
        Sounds.Bird.Volume = 0;
      } else {
        Sounds.Bird.Volume = volume * 1f * Options.Nature;
      }
      // While it rains, the rain volume follows Rain.Power and the bird is muted, overriding the
      // value set just above. The rain loop is started once and stopped when the rain ends.
      if (Rain.Raining) {
        Sounds.Rain.Volume = Rain.Power.Value * Options.Nature;
        Sounds.Bird.Volume = 0;
        if (Sounds.Rain.Instance.State != SoundState.Playing) {
          Sounds.Rain.Play();
        }
      } else if (Sounds.Rain.Instance.State == SoundState.Playing) {
        Sounds.Rain.Stop();
      }

      // ProductsTotal counts every stored product except grass; it is the number compared with
      // storage capacity and spread across the storages below.
      int count = 0;
      foreach (ProductEntry product in Data.Products) {
        if (product != Data.Grass) {
          count += product.Count;
        }
      }
      Data.ProductsTotal = count;

      // While the gold time lasts, TimeWord counts down, and afterwards it shows elapsed time.
      // Example: TimeGold 120 at 100 seconds shows 20; at 125 seconds it shows 125.
      if (AnimationManager.Current < Entry.TimeGold + 1) {
        TimeWord = Times.FormatTime(Entry.TimeGold - AnimationManager.Current);
      } else {
        TimeWord = Times.FormatTime(AnimationManager.Current);
      }

      // The stage counts as completed only when every goal's condition passes; with no goals it is
      // complete at once.
      this.Completed = true;
      foreach (Goal goal in this.Goals) {
        if (!goal.Condition.Check()) {
          this.Completed = false;
        }
      }
      if (this.Completed) {
        bool newGold = false;
        Entry.Completed = true;
        // Entry.Time keeps the fastest clear, with 0 meaning no time is recorded yet.
        if (AnimationManager.Current < Entry.Time || Entry.Time == 0) {
          Entry.Time = (int)AnimationManager.Current;
        }
        // The local newGold flag is set only on the first gold clear, so the Completed screen can
        // tell a new gold from a repeated one; the profile is saved before that screen is pushed.
        if (AnimationManager.Current < Entry.TimeGold + 1) {
          if (Entry.Gold == false) {
            newGold = true;
          }
          Entry.Gold = true;
        }
        BaseGame.Profiles.Save();
        ScreenManager.AddScreen(new Completed(this, newGold), PlayerIndex.One);
      }
      // Same grass-to-frame rule as in Activate, so the food sprite follows the grass stock each
      // frame.
      frame = 0;
      if (Data.Grass.Count >= 95) {
        frame = 19;
      } else if (Data.Grass.Count == 0) {
        frame = 0;
      } else {
        frame = Data.Grass.Count / 5 + 1;
      }
      food.StepTo(frame);
      Tooltip.Update();
      PlantMenu.Update();
      FactoryMenu.Update();
      Plants.Update();
      Factories.Update();

      // Stored products are spread across storage buildings in list order, each filled to its
      // Space before the next. Example: 25 products with spaces 10 and 20 give Stored 10 and 15.
      // Data.Storage.Capacity becomes the sum of their spaces.
      int unstored = Data.ProductsTotal;
      Data.Storage.Capacity = 0;
      foreach (Listed listed in Factories.Items) {
        if (listed is Storage) {
          Storage storage = listed as Storage;
          Data.Storage.Capacity += storage.Current.Space;
          if (unstored > storage.Current.Space) {
            storage.Stored = storage.Current.Space;
            unstored -= storage.Current.Space;
          } else {
            storage.Stored = unstored;
            unstored = 0;
          }
        }
      }
      // Depth falls as the sprite moves down the screen, so lower objects draw in front in the
      // BackToFront batch; i * 0.0000001 breaks ties. Example: with height 600 and Y = 0 the depth
      // is 1 - 300 / 600 = 0.5.
      for (int i = 0; i < Animals.Count; i++) {
        Animal animal = Animals[i];
        animal.Update();
        animal.Sprites.Depth = 1 - (animal.Sprites.Position.Y + Rectangle.Height / 2f) / Rectangle.Height + i * 0.0000001f;
      }
      int excess;
      // When a species count in Data falls below its list, the oldest animals of that species are
      // removed from both lists. Example: five chickens with a count of 3 loses the first two.
      if (Chickens.Count > Data.Chicken.Count) {
        excess = Chickens.Count - Data.Chicken.Count;
        for (int i = 0; i < excess; i++) {
          Animals.Remove(Chickens[0]);
          Chickens.RemoveAt(0);
        }
      }
      if (Sheep.Count > Data.Sheep.Count) {
        excess = Sheep.Count - Data.Sheep.Count;
        for (int i = 0; i < excess; i++) {
          Animals.Remove(Sheep[0]);
          Sheep.RemoveAt(0);
        }
      }
      if (Cows.Count > Data.Cow.Count) {
        excess = Cows.Count - Data.Cow.Count;
        for (int i = 0; i < excess; i++) {
          Animals.Remove(Cows[0]);
          Cows.RemoveAt(0);
        }
      }

      // Each product ages by the frame's elapsed seconds. After 30 seconds it is removed, and a
      // copy of its sprite fades out over 1 second with 2 passed to EndAnimation; i-- keeps the
      // index on the next product after RemoveAt.
      for (int i = 0; i < Products.Count; i++) {
        Product product = Products[i];
        product.Update();
        product.Time += (float)BaseGame.GameTime.ElapsedGameTime.TotalSeconds;
        product.Sprite.Depth = 1 - (product.Sprite.Position.Y + Rectangle.Height / 2f) / Rectangle.Height + i * 0.0000001f;
        if (product.Time > 30) {
          product.Sprite.Color = Color.White;
          Products.RemoveAt(i);
          i--;
          Sprite sprite = new Sprite(product.Entry.Texture, AnimationManager, ImageOrigin.TopLeft, true);
          sprite.Position = product.Sprite.Position;
          sprite.AddColor(Color.TransparentWhite, 1);
          AnimationManager.AddAnimation(new EndAnimation(sprite, 2));
        }
      }
      for (int i = 0; i < Gatherers.Count; i++) {
        Gatherer gatherer = Gatherers[i];
        gatherer.Sprites.Depth = 1 - (gatherer.Sprites.Position.Y + Rectangle.Height / 2f) / Rectangle.Height + i * 0.0000001f;
        gatherer.Update();
      }
      AnimalMenu.Update();
      GoalsMenu.Update();
      // Butterflies are updated from a copy, so a Butterfly.Update that adds to or removes from
      // Butterflies does not break the enumeration.
      List<Butterfly> butterflies = new List<Butterfly>();
      foreach (Butterfly butterfly in Butterflies) {
        butterflies.Add(butterfly);
      }
      foreach (Butterfly butterfly in butterflies) {
        butterfly.Update();
      }
      // There is a 1 in 2000 chance per frame, only under four butterflies and in dry weather. A
      // group of three needs fewer than two present and a pair fewer than three, so the count
      // never passes four.
      int roll = BaseGame.Random.Next(0, 2000);
      if (roll == 1111 && Butterflies.Count < 4) {
        if (!Rain.Raining && !Snow.Snowing) {
          roll = BaseGame.Random.Next(0, 100);
          if (roll <= 10 && Butterflies.Count < 2) {
            Butterflies.Add(new Butterfly(this));
            Butterflies.Add(new Butterfly(this));
            Butterflies.Add(new Butterfly(this));
          } else if (roll < 40 && Butterflies.Count < 3) {
            Butterflies.Add(new Butterfly(this));
            Butterflies.Add(new Butterfly(this));
          } else {
            Butterflies.Add(new Butterfly(this));
          }
        }
      }

      // When the power has finished its queued moves, a new schedule is queued. Full coverage
      // ramps up over 2 s and holds for TimeGold. Otherwise there is a random dry wait, a 10 s
      // ramp up, a hold for the covered time, a 10 s ramp down and dry time for the rest.
      if (Entry.Season == Season.Winter) {
        if (!Snow.Power.Moving && Entry.RainCoverage > 0 && Entry.RainPower > 0) {
          if (Entry.RainCoverage >= 1) {
            Snow.Power.MoveTo(Entry.RainPower, 2);
            Snow.Power.AddMove(Entry.RainPower, Entry.TimeGold);
          } else {
            // Example: TimeGold 300 and distribution 0.5 give total 150; coverage 0.4 gives cover
            // 60 plus or minus up to 7.5. first is then drawn from [0, 90), and if it is 30 the
            // dry tail is 150 - 90 = 60.
            float total = Entry.TimeGold * Entry.RainDistribution;
            float cover = Entry.RainCoverage * total;
            if (BaseGame.Random.Next(2) == 0) {
              cover -= (float)BaseGame.Random.NextDouble() * 0.05f * total;
            } else {
              cover += (float)BaseGame.Random.NextDouble() * 0.05f * total;
            }
            float first = (float)BaseGame.Random.NextDouble() * (total - cover);
            Snow.Power.MoveTo(0, first);
            Snow.Power.AddMove(Entry.RainPower, 10);
            Snow.Power.AddMove(Entry.RainPower, cover);
            Snow.Power.AddMove(0, 10);
            if (total - (first + cover) > 0) {
              Snow.Power.AddMove(0, total - (first + cover));
            }
          }
        }
        Snow.Update(BaseGame.GameTime);
      } else {
        if (!Rain.Power.Moving && Entry.RainCoverage > 0 && Entry.RainPower > 0) {
          if (Entry.RainCoverage >= 1) {
            Rain.Power.MoveTo(Entry.RainPower, 2);
            Rain.Power.AddMove(Entry.RainPower, Entry.TimeGold);
          } else {
            float total = Entry.TimeGold * Entry.RainDistribution;
            float cover = Entry.RainCoverage * total;
            if (BaseGame.Random.Next(2) == 0) {
              cover -= (float)BaseGame.Random.NextDouble() * 0.05f * total;
            } else {
              cover += (float)BaseGame.Random.NextDouble() * 0.05f * total;
            }
            float first = (float)BaseGame.Random.NextDouble() * (total - cover);
            Rain.Power.MoveTo(0, first);
            Rain.Power.AddMove(Entry.RainPower, 10);
            Rain.Power.AddMove(Entry.RainPower, cover);
            Rain.Power.AddMove(0, 10);
            if (total - (first + cover) > 0) {
              Rain.Power.AddMove(0, total - (first + cover));
            }
          }
        }
        Rain.Update(BaseGame.GameTime);
      }
      MoneyNum.SetText(Data.Money.Count.ToString());


      // Tutorial checks run only for levels 1 to 7, and only until that level has been completed
      // once.
      if (Entry.Level == 1 && !Entry.Completed) {
        StageTutorial1.Check(this);
      } else if (Entry.Level == 2 && !Entry.Completed) {
        StageTutorial2.Check(this);
      } else if (Entry.Level == 3 && !Entry.Completed) {
        StageTutorial3.Check(this);
      } else if (Entry.Level == 4 && !Entry.Completed) {
        StageTutorial4.Check(this);
      } else if (Entry.Level == 5 && !Entry.Completed) {
        StageTutorial5.Check(this);
      } else if (Entry.Level == 6 && !Entry.Completed) {
        StageTutorial6.Check(this);
      } else if (Entry.Level == 7 && !Entry.Completed) {
        StageTutorial7.Check(this);
      }
      Tools.BaseUpdate();
      Tools.Update();
    }
    /// <summary>
    /// Reads keyboard and mouse each frame. The plant and factory menus get the click first, the
    /// field products next, and the plant grid last, after any pickup has captured the mouse.
    /// </summary>
    public override void HandleInput() {
      // Compared with the previous keyboard state, so Space or Escape opens the screen once per
      // press rather than every frame it is held.
      if (BaseGame.KeyboardState.IsKeyDown(Keys.Space) && BaseGame.PreviousKeyboard.IsKeyUp(Keys.Space)) {
        ScreenManager.AddScreen(new Selling(this), PlayerIndex.One);
      }
      if (BaseGame.KeyboardState.IsKeyDown(Keys.Escape) && BaseGame.PreviousKeyboard.IsKeyUp(Keys.Escape)) {
        ScreenManager.AddScreen(new Pause(this), PlayerIndex.One);
      }
      PlantMenu.HandleInput();
      FactoryMenu.HandleInput();
      // A click inside the open plant menu on an item tries to buy it, and a click anywhere else
      // closes the menu.
      if (PlantMenu.Active && BaseGame.LeftClick) {
        if (PlantMenu.Rectangle.Contains(BaseGame.MousePoint)) {
          if (PlantMenu.list.Selected != null) {
            PlantEntry entry = PlantMenu.list.Selected.Entry.Current;
            if (entry.Conditions.Check()) {
              // The conditions are checked before the tile is swapped, and paid only after the
              // swap. When they fail, the money and the item's price flash red for 0.3 s and then
              // return to gold.
              Plants.ExchangeItem(Plants.Selected, new Plant(entry, this));
              PlantMenu.Hide();
              entry.Conditions.Pay();
            } else {
              Money.Colors.Clear();
              Money.ColorTo(Color.Red, 0.3f);
              Money.AddColor(gold, 0.3f);
              MoneyNum.Colors.Clear();
              MoneyNum.ColorTo(Color.Red, 0.3f);
              MoneyNum.AddColor(gold, 0.3f);
              PlantMenu.list.Selected.Price.Colors.Clear();
              PlantMenu.list.Selected.Price.ColorTo(Color.Red, 0.3f);
              PlantMenu.list.Selected.Price.AddColor(gold, 0.3f);
            }
            PlantMenu.DeselectAll();
            PlantMenu.list.DefocusAll();
            Tooltip.Hide(0);
            // Either outcome clears the menu selection, hides the tooltip and resets the
            // mouse-still counter.
            BaseGame.MouseStill = 0;
          }
        } else {
          PlantMenu.Hide();
        }
      }
      if (FactoryMenu.Active && BaseGame.LeftClick) {
        if (FactoryMenu.Rectangle.Contains(BaseGame.MousePoint)) {
          if (FactoryMenu.list.Selected != null) {
            // A temporary Storage or Factory is built first so its current level's conditions can
            // be checked before anything is paid. Change is called only after it has replaced the
            // selected tile.
            if (FactoryMenu.list.Selected.IsStorage) {
              StorageType entry = FactoryMenu.list.Selected.StorageType;
              Storage storage = new Storage(entry, this);
              if (storage.Current.Conditions.Check()) {
                Factories.ExchangeItem(Factories.Selected, storage);
                FactoryMenu.Hide();
                entry.Current.Conditions.Pay();
                storage.Change();
              } else {
                Money.Colors.Clear();
                Money.ColorTo(Color.Red, 0.3f);
                Money.AddColor(gold, 0.3f);
                MoneyNum.Colors.Clear();
                MoneyNum.ColorTo(Color.Red, 0.3f);
                MoneyNum.AddColor(gold, 0.3f);
                FactoryMenu.list.Selected.Price.Colors.Clear();
                FactoryMenu.list.Selected.Price.ColorTo(Color.Red, 0.3f);
                FactoryMenu.list.Selected.Price.AddColor(gold, 0.3f);
              }
              FactoryMenu.DeselectAll();
              FactoryMenu.list.DefocusAll();
            } else {
              FactoryType entry = FactoryMenu.list.Selected.Entry;
              Factory factory = new Factory(entry, this);
              if (factory.Current.Conditions.Check()) {
                Factories.ExchangeItem(Factories.Selected, factory);
                FactoryMenu.Hide();
                entry.Current.Conditions.Pay();
                factory.Change();
              } else {
                Money.Colors.Clear();
                Money.ColorTo(Color.Red, 0.3f);
                Money.AddColor(gold, 0.3f);
                MoneyNum.Colors.Clear();
                MoneyNum.ColorTo(Color.Red, 0.3f);
                MoneyNum.AddColor(gold, 0.3f);
                FactoryMenu.list.Selected.Price.Colors.Clear();
                FactoryMenu.list.Selected.Price.ColorTo(Color.Red, 0.3f);
                FactoryMenu.list.Selected.Price.AddColor(gold, 0.3f);
              }
              FactoryMenu.DeselectAll();
              FactoryMenu.list.DefocusAll();
            }
            Tooltip.Hide(0);
            BaseGame.MouseStill = 0;
          }
        } else {
          FactoryMenu.Hide();
        }
      }
      MenuButton.HandleInput();
      if (MenuButton.Click) {
        ScreenManager.AddScreen(new Pause(this), PlayerIndex.One);
      }
      Tooltip.HandleInput();
      Factories.HandleInput();
      GoalsMenu.HandleInput();
      AnimalMenu.HandleInput();

      // Hovered products turn purple. A left click that no other control has captured collects the
      // product if storage capacity exceeds the current total; otherwise every storage flashes
      // red.
      bool click = false;
      for (int i = 0; i < Products.Count; i++) {
        Product product = Products[i];
        if (product.Sprite.SimpleCheckHit(BaseGame.MousePosition)) {
          product.Sprite.Color = Color.Purple;
          if (BaseGame.LeftClick && !BaseGame.MouseCaptured) {
            if (Data.Storage.Capacity > Data.ProductsTotal) {
              product.Sprite.Color = Color.White;
              Products.RemoveAt(i);
              i--;
              Sprite sprite = new Sprite(product.Entry.Texture, AnimationManager, ImageOrigin.TopLeft, true);
              sprite.Position = product.Sprite.Position;
              // The collected sprite flies to the first storage with free room and fades out; if
              // none has room, it only fades in place.
              foreach (Listed listed in Factories.Items) {
                if (listed is Storage) {
                  Storage storage = listed as Storage;
                  if (storage.Current.Space - storage.Stored > 0) {
                    sprite.AnimateTo(storage.Rectangle.Center, Color.White, 0.4f, 1);
                    break;
                  }
                }
              }

              sprite.AddColor(Color.TransparentWhite, 0.7f);
              AnimationManager.AddAnimation(new EndAnimation(sprite, 1.7f));
              product.Entry.Count++;
              click = true;
            } else {
              foreach (Listed listed in Factories.Items) {
                if (listed is Storage) {
                  Storage storage = listed as Storage;
                  storage.Sprites.Colors.Clear();
                  storage.Sprites.ColorTo(Color.Red, 0.3f);
                  storage.Sprites.AddColor(Color.White, 0.3f);
                }
              }
            }
          }
        } else {
          product.Sprite.Color = Color.White;
        }
      }
      // The pickup sound plays once per frame. MouseCaptured is then set so Plants.HandleInput,
      // which runs after, ignores the same click.
      if (click) {
        Sounds.Product.Play();
        BaseGame.MouseCaptured = true;
      }
      Plants.HandleInput();
    }
    public override void Deactivate() {
      base.Deactivate();
    }
    /// <summary>
    /// Uses three batches with the camera transform. The first is immediate, for background, dirt
    /// and plants. The second is sorted back to front by the depths set in Update, for field
    /// objects. The last is immediate again, for factories, effects, weather and HUD, so those draw
    /// over the field.
    /// </summary>
    public override void Draw() {
      SpriteBatch batch = BaseGame.SpriteBatch;
      batch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None, BaseGame.Camera.GetTransform());

      // The wide background is used when the inner aspect ratio exceeds 4:3.
      if (BaseGame.Resolution.InnerRatio > 800.0f/600.0f) {
        backgroundWide.DrawInRectangleProportional(batch, Rectangle.Rectangle, true);
      } else {
        background.DrawInRectangleProportional(batch, Rectangle.Rectangle, true);
      }
      // A dirt patch is drawn under the center of every plant tile, empty or planted, before the
      // plants themselves.
      foreach (Listed listed in Plants.Items) {
        Sprite.Draw(batch, Textures.Plants.Dirt, new Vector2(listed.Rectangle.Center.X, listed.Rectangle.Center.Y), Color.White);
      }
      Plants.Draw(batch);
      batch.End();
      batch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.BackToFront, SaveStateMode.None, BaseGame.Camera.GetTransform());
      food.Draw(batch);
      // The grass count is drawn at a fixed offset from the food sprite.
      Text.Draw(batch, BaseGame.Font, Data.Grass.Count.ToString(), new Vector2(food.Position.X + 250 - 30, food.Position.Y - 100 + 20), Color.LightGreen, 1, ImageOrigin.LeftCenter);
      Flowers1.Draw(batch);
      Flowers2.Draw(batch);
      Flowers3.Draw(batch);
      Bushes.Draw(batch);
      foreach (Animal animal in Animals) {
        animal.Draw(batch);
      }
      foreach (Gatherer gatherer in Gatherers) {
        gatherer.Draw(batch);
      }
      for (int i = 0; i < Products.Count; i++) {
        Product product = Products[i];
        product.Draw(batch);
      }
      batch.End();
      batch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None, BaseGame.Camera.GetTransform());
      Factories.Draw(batch);
      this.AnimationManager.Draw(batch);
      foreach (Butterfly butterfly in Butterflies) {
        butterfly.Draw(batch);
      }
      if (Entry.Season == Season.Winter) {
        Snow.Draw(batch);
      } else {
        Rain.Draw(batch);
      }
      // daynight bounces between 0 and 1 by 0.001 per drawn frame.
      if (daynight > 1) {
        daynightmove = -0.001f;
      } else if (daynight < 0) {
        daynightmove = 0.001f;
      }
      daynight += daynightmove;

      // The money panel widens with the number, at 130 pixels plus the text width. The money, menu
      // and button positions are all anchored to the bottom right of the goals panel.
      MoneyMenu.Width = 100 + MoneyNum.Width + 50 - 20;
      MoneyMenu.Position = new Vector2(GoalsMenu.Rectangle.Right - 65, GoalsMenu.Rectangle.Bottom + 10);
      MoneyMenu.Update();
      MoneyMenu.Draw(batch);
      Vector2 moneyPosition = new Vector2(GoalsMenu.Rectangle.Right - 120 - MoneyNum.Width, GoalsMenu.Rectangle.Bottom + 10);
      Money.DrawInPosition(batch, moneyPosition);
      MoneyNum.Position = new Vector2(GoalsMenu.Rectangle.Right - 120, GoalsMenu.Rectangle.Bottom + 20);
      MoneyNum.Draw(batch);
      Menu.Position = new Vector2(GoalsMenu.Rectangle.Right - 65, GoalsMenu.Rectangle.Bottom + 60);
      Menu.Draw(batch);
      MenuButton.Position = new Vector2(GoalsMenu.Rectangle.Right - 65, GoalsMenu.Rectangle.Bottom);
      MenuButton.Draw(batch);
      // Animal buttons that show an upgrade get a light cyan panel drawn 115 pixels below their
      // center, behind the button.
      foreach (AnimalButton button in AnimalMenu.list.Items) {
        if (button.UpgradeShown) {
          Menu.DrawColoredInPosition(batch, new Vector2(button.Rectangle.Center.X, button.Rectangle.Center.Y + 115), Color.LightCyan);
        }
      }

      AnimalMenu.Draw(batch);
      GoalsMenu.Draw(batch);
      // The time text is gold while the gold time lasts and white afterwards, matching the
      // countdown or elapsed value in TimeWord.
      if (AnimationManager.Current < Entry.TimeGold + 1) {
        Text.Draw(batch, BaseGame.Font, TimeWord, new Vector2(GoalsMenu.Rectangle.Center.X, GoalsMenu.Rectangle.Bottom), Color.Gold, 1.2f, ImageOrigin.TopCenter);
      } else {
        Text.Draw(batch, BaseGame.Font, TimeWord, new Vector2(GoalsMenu.Rectangle.Center.X, GoalsMenu.Rectangle.Bottom), Color.White, 1.2f, ImageOrigin.TopCenter);
      }
      PlantMenu.Draw(batch);
      FactoryMenu.Draw(batch);
      Tooltip.Draw(batch);
      // A full-screen black overlay with alpha 1 - TransitionInOut.Value fades the stage in and
      // out; it is drawn last so it covers everything.
      batch.Draw(BaseGame.Blank, Rectangle.Rectangle, CyraRen.By(Color.Black, 1 - TransitionInOut.Value));
      batch.End();
    }
  }

}
