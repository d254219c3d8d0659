/*
 * Builds the game's whole static catalogue the first time the Data type is touched. Numeric ratios
 * and chained price and profit figures are computed first. Products, animals, plants and factories
 * are then registered into shared lists, and the static constructor finishes by overriding factory
 * level counts and product prices, building the multi-level Storage and appending every stage.
 * Each Add helper appends to its list and stamps the entry's Index with its list position, and
 * factories name their inputs and output by int positions into Products, which SetProducts
 * resolves and links to a Producer. Order matters throughout: static field initializers run top to
 * bottom before the static constructor, so each list must sit above its first Add call, products
 * must exist before the factories that index them, and Storage exists only once the constructor
 * has built it.
 */
using System;
using System.Collections.Generic;

namespace DalbeNix
{
	/// <summary>
	/// Everything here is static shared state, so the first access to any member runs all field
	/// initializers below in textual order and then the static constructor, exactly once.
	/// </summary>
	public static class Data
	{
		/// <summary>
		/// Filled only by the static constructor, in the order the stage blocks appear; each
		/// entry's first constructor argument is its 1-based position from the counter a.
		/// </summary>
		public static List<StageEntry> Stages=new List<StageEntry>();
		/// <summary>
		/// Appended by AddAnimal, so Chicken sits at index 0, Sheep at 1 and Cow at 2; every
		/// StartingAnimals array below holds three counts, matching these three entries.
		/// </summary>
		public static List<AnimalEntry> Animals=new List<AnimalEntry>();
		/// <summary>
		/// Appended by AddFactory: twenty-one factory types, from Mill at index 0 to Cakemaker at
		/// 20. Storage is never added here.
		/// </summary>
		public static List<FactoryType> Factories=new List<FactoryType>();
		/// <summary>
		/// Appended by AddPlant: Grass 0, Wheat 1, Corn 2, Bamboo 3, SugarBeet 4, Strawberry 5.
		/// </summary>
		public static List<PlantType> Plants=new List<PlantType>();
		/// <summary>
		/// Must be declared and created above every AddProduct initializer; if it came later,
		/// AddProduct would run while this field was still null and the Add call would throw during
		/// type initialization.
		/// </summary>
		public static List<ProductEntry> Products=new List<ProductEntry>();

		/// <summary>
		/// Built directly rather than through AddProduct, so it is not in Products and gets no
		/// Index here; stages use it as a goal item next to real products.
		/// </summary>
		public static ProductEntry Money=new ProductEntry("Money",Textures.Products.Money,1);

		public static int ProductsTotal=0;

		public static int Stars=0;

		/// <summary>
		/// Each animal costs ten times the previous one: Chicken 150, Sheep 150*10=1500, Cow
		/// 1500*10=15000.
		/// </summary>
		public static int AnimalRatio=10;
		/// <summary>
		/// An animal's raw product profit is its price divided by this: Egg 150/7.5=20, Wool
		/// 1500/7.5=200, Milk 15000/7.5=2000.
		/// </summary>
		public static float AnimalProductRatio=7.5f;
		/// <summary>
		/// A crop's profit is its price divided by this, then rounded: Wheat 25/3.7≈6.76 becomes 7,
		/// Corn 100/3.7≈27.03 becomes 27.
		/// </summary>
		public static float PlantProductRatio=3.7f;
		/// <summary>
		/// Each crop costs four times the previous one: Wheat 25, Corn 100, Bamboo 400, SugarBeet
		/// 1600, Strawberry 6400.
		/// </summary>
		public static int PlantProfitRatio=4;
		/// <summary>
		/// Doubles each factory's working time into the last FactoryType/FactoryEntry constructor
		/// argument, for example Mill 450 becomes 900.
		/// </summary>
		public static float QualityTimeRatio=2.0f;
		public static float QualityPriceRatio=1.7f;

		/// <summary>
		/// Base of the whole crop chain: WheatPrice is derived from it, and it is GrassPlant's
		/// level 1 price.
		/// </summary>
		public static int GrassPrice=10;

		public static int ChickenPrice=150;
		/// <summary>
		/// An int divided by a float is float division, so 150/7.5f is exactly 20 before
		/// Math.Round. Math.Round with no mode rounds an exact .5 to the even neighbour, which
		/// holds for every rounded profit below.
		/// </summary>
		public static int EggProfit=(int)Math.Round(ChickenPrice/AnimalProductRatio);
		public static int OmeletteProfit=(int)Math.Round(EggProfit*1.5f);

		/// <summary>
		/// 10*2+5=25; every later crop price multiplies up from this.
		/// </summary>
		public static int WheatPrice=GrassPrice*2+5;
		/// <summary>
		/// 25/3.7≈6.76, rounded to 7.
		/// </summary>
		public static int WheatProfit=(int)Math.Round(WheatPrice/PlantProductRatio);
		/// <summary>
		/// Processed products multiply the profit of their input: 7*3=21.
		/// </summary>
		public static int FlourProfit=(int)Math.Round(WheatProfit*3.0f);
		/// <summary>
		/// 21*2.4=50.4, rounded to 50.
		/// </summary>
		public static int BreadProfit=(int)Math.Round(FlourProfit*2.4);
		/// <summary>
		/// Products with several inputs multiply the sum of the input profits: (21+20)*2.3=94.3,
		/// rounded to 94.
		/// </summary>
		public static int PastaProfit=(int)Math.Round((FlourProfit+EggProfit)*2.3);

		/// <summary>
		/// 25*4=100.
		/// </summary>
		public static int CornPrice=WheatPrice*PlantProfitRatio;
		/// <summary>
		/// 100/3.7≈27.03, rounded to 27.
		/// </summary>
		public static int CornProfit=(int)Math.Round(CornPrice/PlantProductRatio);
		/// <summary>
		/// 27*2.8=75.6, rounded to 76.
		/// </summary>
		public static int CornOilProfit=(int)Math.Round(CornProfit*2.8);
		/// <summary>
		/// (21+76)*3.3=320.1, rounded to 320.
		/// </summary>
		public static int TortillaProfit=(int)Math.Round((FlourProfit+CornOilProfit)*3.3);

		/// <summary>
		/// 150*10=1500.
		/// </summary>
		public static int SheepPrice=ChickenPrice*AnimalRatio;
		/// <summary>
		/// 1500/7.5=200.
		/// </summary>
		public static int WoolProfit=(int)Math.Round(SheepPrice/AnimalProductRatio);
		/// <summary>
		/// A factor of 1.0 leaves yarn profit equal to wool profit, 200.
		/// </summary>
		public static int YarnProfit=(int)Math.Round(WoolProfit*1.0f);
		/// <summary>
		/// 200*3=600, and clothes below double that to 1200.
		/// </summary>
		public static int FabricProfit=(int)Math.Round(YarnProfit*3.0f);
		public static int ClothesProfit=(int)Math.Round(FabricProfit*2.0f);

		/// <summary>
		/// 100*4=400.
		/// </summary>
		public static int BambooPrice=CornPrice*PlantProfitRatio;
		/// <summary>
		/// 400/3.7≈108.1, rounded to 108.
		/// </summary>
		public static int BambooProfit=(int)Math.Round(BambooPrice/PlantProductRatio);
		/// <summary>
		/// 108*2.3=248.4, rounded to 248.
		/// </summary>
		public static int FluteProfit=(int)Math.Round(BambooProfit*2.3);
		/// <summary>
		/// Kite and lamp share the input sum 108+600=708; 708*2.2=1557.6, rounded to 1558.
		/// </summary>
		public static int KiteProfit=(int)Math.Round((BambooProfit+FabricProfit)*2.2);
		/// <summary>
		/// 708*2.8=1982.4, rounded to 1982.
		/// </summary>
		public static int LampProfit=(int)Math.Round((BambooProfit+FabricProfit)*2.8);

		/// <summary>
		/// 400*4=1600.
		/// </summary>
		public static int SugarBeetPrice=BambooPrice*PlantProfitRatio;
		/// <summary>
		/// 1600/3.7≈432.4, rounded to 432.
		/// </summary>
		public static int SugarBeetProfit=(int)Math.Round(SugarBeetPrice/PlantProductRatio);
		/// <summary>
		/// 432*2.3=993.6, rounded to 994.
		/// </summary>
		public static int SugarProfit=(int)Math.Round(SugarBeetProfit*2.3);

		/// <summary>
		/// 1500*10=15000.
		/// </summary>
		public static int CowPrice=SheepPrice*AnimalRatio;
		/// <summary>
		/// 15000/7.5=2000, and butter below keeps the same 2000 through its 1.0 factor.
		/// </summary>
		public static int MilkProfit=(int)Math.Round(CowPrice/AnimalProductRatio);
		public static int ButterProfit=(int)Math.Round(MilkProfit*1.0f);
		/// <summary>
		/// Corncob and popcorn share the input sum 2000+27=2027; 2027*2.2=4459.4, rounded to 4459.
		/// </summary>
		public static int CornCobProfit=(int)Math.Round((ButterProfit+CornProfit)*2.2);
		/// <summary>
		/// 2027*2.6=5270.2, rounded to 5270.
		/// </summary>
		public static int PopCornProfit=(int)Math.Round((ButterProfit+CornProfit)*2.6);

		/// <summary>
		/// (20+2000+994)*1.7=5123.8, rounded to 5124.
		/// </summary>
		public static int IcecreamProfit=(int)Math.Round((EggProfit+MilkProfit+SugarProfit)*1.7);

		/// <summary>
		/// 1600*4=6400, the top of the crop chain.
		/// </summary>
		public static int StrawberryPrice=SugarBeetPrice*PlantProfitRatio;
		/// <summary>
		/// 6400/3.7≈1729.7, rounded to 1730.
		/// </summary>
		public static int StrawberryProfit=(int)Math.Round(StrawberryPrice/PlantProductRatio);
		/// <summary>
		/// Jam and syrup share the input sum 1730+994=2724; 2724*2.1=5720.4, rounded to 5720.
		/// </summary>
		public static int JamProfit=(int)Math.Round((StrawberryProfit+SugarProfit)*2.1);
		/// <summary>
		/// 2724*2.9=7899.6, rounded to 7900.
		/// </summary>
		public static int SyrupProfit=(int)Math.Round((StrawberryProfit+SugarProfit)*2.9);
		/// <summary>
		/// (21+2000+5720)*1.6=12385.6, rounded to 12386.
		/// </summary>
		public static int TartProfit=(int)Math.Round((FlourProfit+ButterProfit+JamProfit)*1.6);
		/// <summary>
		/// Milkshake builds on other processed profits: (5124+2000+7900)*1.3=19531.2, rounded to
		/// 19531.
		/// </summary>
		public static int MilkshakeProfit=(int)Math.Round((IcecreamProfit+MilkProfit+SyrupProfit)*1.3);
		/// <summary>
		/// Six raw or first-stage profits summed, 2000+994+21+2000+20+1730=6765, times 4.8 gives
		/// 32472.
		/// </summary>
		public static int CakeProfit=(int)Math.Round((ButterProfit+SugarProfit+FlourProfit+MilkProfit+EggProfit+StrawberryProfit)*4.8f);

		/// <summary>
		/// The four derived ratios below read SpeedRatio once, during type initialization;
		/// assigning SpeedRatio later does not change them or any value already built from them.
		/// </summary>
		public static float SpeedRatio=1.0f;
		/// <summary>
		/// 0.5*1=0.5; multiplies each animal's hunger figure, so Chicken's 13 becomes 6.5.
		/// </summary>
		public static float AnimalEatSpeedRatio=0.5f*Data.SpeedRatio;
		/// <summary>
		/// This ratio divides rather than multiplies: 0.8/1=0.8, and animal speeds are divided by
		/// it, so 50 becomes 62.5 and 300 becomes 375.
		/// </summary>
		public static float AnimalSpeedRatio=0.8f/Data.SpeedRatio;
		/// <summary>
		/// 0.5; every crop's grow value 30 becomes 15.
		/// </summary>
		public static float PlantSpeedRatio=0.5f*Data.SpeedRatio;
		/// <summary>
		/// 0.5; factory times such as 15 become 7.5 before AddFactory multiplies them by 60.
		/// </summary>
		public static float FactorySpeedRatio=0.5f*Data.SpeedRatio;

		/// <summary>
		/// Upgrade costs in the five-argument AddPlant: level 2 costs base price times 10 and level
		/// 3 times 20, so Wheat gives 250 and 500. The Grass overload passes its own level price
		/// and ignores both.
		/// </summary>
		public static int PlantLevelRatio=10;
		public static int PlantLevelRatio2=20;
		/// <summary>
		/// Multiplies a factory's profit into its level 1, 2 and 3 constructor argument: Mill's
		/// profit 14 gives 70, 84 and 98.
		/// </summary>
		public static int FactoryPriceRatio=5;
		public static int FactoryPriceRatio2=6;
		public static int FactoryPriceRatio3=7;

		/// <summary>
		/// Registration order fixes each product's Index: Grass 0, Egg 1, Wheat 2 and so on through
		/// Cake 29, so inserting a line here shifts the Index of every later product. Grass is
		/// priced at 1.0 through the float overload.
		/// </summary>
		public static ProductEntry Grass=AddProduct(Script.Grass,Textures.Products.Grass,1.0f);
		/// <summary>
		/// Animal products carry only their profit as price, not the animal's price: 20.
		/// </summary>
		public static ProductEntry Egg=AddProduct(Script.Egg,Textures.Products.Egg,EggProfit);
		/// <summary>
		/// Crops are priced as crop price plus crop profit: 25+7=32, the same value the static
		/// constructor later writes.
		/// </summary>
		public static ProductEntry Wheat=AddProduct(Script.Wheat,Textures.Products.Wheat,WheatPrice+WheatProfit);
		/// <summary>
		/// Processed products add the raw crop price to their own profit: 25+21=46.
		/// </summary>
		public static ProductEntry Flour=AddProduct(Script.Flour,Textures.Products.Flour,WheatPrice+FlourProfit);
		public static ProductEntry Bread=AddProduct(Script.Bread,Textures.Products.Bread,WheatPrice+BreadProfit);
		/// <summary>
		/// 20+25+94=139; the static constructor later replaces it with 140.
		/// </summary>
		public static ProductEntry Pasta=AddProduct(Script.Pasta,Textures.Products.Pasta,EggProfit+WheatPrice+PastaProfit);
		public static ProductEntry Corn=AddProduct(Script.Corn,Textures.Products.Corn,CornPrice+CornProfit);
		public static ProductEntry Oil=AddProduct(Script.Oil,Textures.Products.Oil,CornPrice+CornOilProfit);
		/// <summary>
		/// 25+100+320=445, later replaced with 450.
		/// </summary>
		public static ProductEntry Tortilla=AddProduct(Script.Tortilla,Textures.Products.Tortilla,WheatPrice+CornPrice+TortillaProfit);
		public static ProductEntry Wool=AddProduct(Script.Wool,Textures.Products.Wool,WoolProfit);
		public static ProductEntry Yarn=AddProduct(Script.Yarn,Textures.Products.Yarn,WoolProfit+YarnProfit);
		public static ProductEntry Fabric=AddProduct(Script.Fabric,Textures.Products.Fabric,WoolProfit+FabricProfit);
		public static ProductEntry Clothes=AddProduct(Script.Clothes,Textures.Products.Clothes,WoolProfit+ClothesProfit);
		/// <summary>
		/// 400+108=508, later replaced with 510.
		/// </summary>
		public static ProductEntry Bamboo=AddProduct(Script.Bamboo,Textures.Products.Bamboo,BambooPrice+BambooProfit);//flute, kite, lamp
		public static ProductEntry Flute=AddProduct(Script.Flute,Textures.Products.Flute,BambooPrice+FluteProfit);
		/// <summary>
		/// Kite adds WoolProfit, not FabricProfit, as its wool share: 400+200+1558=2158, later
		/// replaced with 2200.
		/// </summary>
		public static ProductEntry Kite=AddProduct(Script.Kite,Textures.Products.Kite,BambooPrice+WoolProfit+KiteProfit);
		public static ProductEntry Lamp=AddProduct(Script.Lamp,Textures.Products.Lamp,BambooPrice+WoolProfit+LampProfit);
		/// <summary>
		/// 1600+432=2032, later replaced with 2030.
		/// </summary>
		public static ProductEntry SugarBeet=AddProduct(Script.Sugarbeet,Textures.Products.SugarBeet,SugarBeetPrice+SugarBeetProfit);
		public static ProductEntry Sugar=AddProduct(Script.Sugar,Textures.Products.Sugar,SugarBeetPrice+SugarProfit);
		public static ProductEntry Milk=AddProduct(Script.Milk,Textures.Products.Milk,MilkProfit);
		public static ProductEntry Butter=AddProduct(Script.Butter,Textures.Products.Butter,ButterProfit+MilkProfit);
		public static ProductEntry Corncob=AddProduct(Script.Corncob,Textures.Products.CornCob,MilkProfit+CornPrice+CornCobProfit);
		/// <summary>
		/// 2000+20+1600+5124=8744, later replaced with 8800.
		/// </summary>
		public static ProductEntry Icecream=AddProduct(Script.Icecream,Textures.Products.Icecream,MilkProfit+EggProfit+SugarBeetPrice+IcecreamProfit);
		public static ProductEntry Popcorn=AddProduct(Script.Popcorn,Textures.Products.Popcorn,MilkProfit+CornPrice+PopCornProfit);
		public static ProductEntry Strawberry=AddProduct(Script.Strawberry,Textures.Products.Strawberry,StrawberryPrice+StrawberryProfit);
		public static ProductEntry Jam=AddProduct(Script.Jam,Textures.Products.Jam,JamProfit+StrawberryPrice+SugarBeetPrice);
		/// <summary>
		/// 12386+25+2000+6400+1600=22411, later replaced with 23000.
		/// </summary>
		public static ProductEntry Tart=AddProduct(Script.Tart,Textures.Products.Tart,TartProfit+WheatPrice+MilkProfit+StrawberryPrice+SugarBeetPrice);
		public static ProductEntry Syrup=AddProduct(Script.Syrup,Textures.Products.Syrup,SyrupProfit+StrawberryPrice+SugarBeetPrice);
		/// <summary>
		/// MilkProfit and SugarBeetPrice each appear twice in this sum:
		/// 19531+2000+20+1600+2000+6400+1600=33151, later replaced with 34000.
		/// </summary>
		public static ProductEntry Milkshake=AddProduct(Script.Milkshake,Textures.Products.Milkshake,MilkshakeProfit+MilkProfit+EggProfit+SugarBeetPrice+MilkProfit+StrawberryPrice+SugarBeetPrice);
		/// <summary>
		/// 32472+2000+1600+25+2000+20+6400=44517, later replaced with 45000.
		/// </summary>
		public static ProductEntry Cake=AddProduct(Script.Cake,Textures.Products.Cake,CakeProfit+MilkProfit+SugarBeetPrice+WheatPrice+MilkProfit+EggProfit+StrawberryPrice);

		/// <summary>
		/// Chicken goes in at Animals index 0 with speed 50/0.8=62.5, run value 300/0.8=375, hunger
		/// 13*0.5=6.5 and the food values 1 and 2. It references Data.Egg, so it must stay below
		/// the product lines.
		/// </summary>
		public static AnimalEntry Chicken=AddAnimal(Script.Chicken,Textures.Animals.Chick,50/Data.AnimalSpeedRatio,300/Data.AnimalSpeedRatio,Data.Egg,ChickenPrice,13*Data.AnimalEatSpeedRatio,1,2);
		/// <summary>
		/// Index 1; hunger 16*0.5=8, with food values 2 and 4, twice the chicken's.
		/// </summary>
		public static AnimalEntry Sheep=AddAnimal(Script.Sheep,Textures.Animals.Sheep,50/Data.AnimalSpeedRatio,300/Data.AnimalSpeedRatio,Data.Wool,SheepPrice,16*Data.AnimalEatSpeedRatio,2,4);
		/// <summary>
		/// Index 2; hunger 19*0.5=9.5, with food values 4 and 8.
		/// </summary>
		public static AnimalEntry Cow=AddAnimal(Script.Cow,Textures.Animals.Cow,50/Data.AnimalSpeedRatio,300/Data.AnimalSpeedRatio,Data.Milk,CowPrice,19*Data.AnimalEatSpeedRatio,4,8);

		/// <summary>
		/// Grass uses the seven-argument overload: base 10, level price 1000, product count 5 and
		/// grow 30*0.5=15. Its levels give prices 10, 20 and 30, upgrade costs 0, 1000 and 2000,
		/// and counts 5, 10 and 5*3+1=16.
		/// </summary>
		public static PlantType GrassPlant=AddPlant(Script.Grass,Textures.Plants.Grass,Data.Grass,GrassPrice,1000,5,30*Data.PlantSpeedRatio);
		/// <summary>
		/// Wheat uses the five-argument overload: prices 25, 25+25/2=37 (integer division) and 50,
		/// upgrade costs 0, 250 and 500, counts 1, 2 and 3.
		/// </summary>
		public static PlantType WheatPlant=AddPlant(Script.Wheat,Textures.Plants.Wheat,Data.Wheat,WheatPrice,30*Data.PlantSpeedRatio);
		public static PlantType CornPlant=AddPlant(Script.Corn,Textures.Plants.Corn,Data.Corn,CornPrice,30*Data.PlantSpeedRatio);
		public static PlantType BambooPlant=AddPlant(Script.Bamboo,Textures.Plants.Bamboo,Data.Bamboo,BambooPrice,30*Data.PlantSpeedRatio);
		public static PlantType SugarBeetPlant=AddPlant(Script.Sugarbeet,Textures.Plants.SugarBeet,Data.SugarBeet,SugarBeetPrice,30*Data.PlantSpeedRatio);
		/// <summary>
		/// The same rules at the top of the chain: prices 6400, 9600 and 12800, upgrade costs 0,
		/// 64000 and 128000.
		/// </summary>
		public static PlantType StrawberryPlant=AddPlant(Script.Strawberry,Textures.Plants.Strawberry,Data.Strawberry,StrawberryPrice,30*Data.PlantSpeedRatio);

		/// <summary>
		/// Each (int) product conversion must give a valid position in Products, because
		/// SetProducts indexes Products with it. Mill's profit is 21-7=14, and its time is
		/// 15*0.5=7.5, which AddFactory turns into 450 and a quality time of 900.
		/// </summary>
		public static FactoryType Mill=Data.AddFactory(Script.Flour,Textures.Factories.Mill,(int)Wheat,(int)Flour,FlourProfit-WheatProfit,15f*FactorySpeedRatio);
		public static FactoryType Oven=Data.AddFactory(Script.Bread,Textures.Factories.Oven,(int)Flour,(int)Bread,BreadProfit-FlourProfit,15f*FactorySpeedRatio);
		/// <summary>
		/// Two inputs pick the two-input overload; profit 94-21-20=53, time 25*0.5=12.5, giving 750
		/// and 1500.
		/// </summary>
		public static FactoryType Pastamaker=Data.AddFactory(Script.Pasta,Textures.Factories.PastaMaker,(int)Flour,(int)Egg,(int)Pasta,PastaProfit-FlourProfit-EggProfit,25f*FactorySpeedRatio);
		public static FactoryType Oilmaker=Data.AddFactory(Script.Oil,Textures.Factories.OilMaker,(int)Corn,(int)Oil,CornOilProfit-CornProfit,20f*FactorySpeedRatio);
		/// <summary>
		/// Passes the whole YarnProfit, 200, because yarn's profit is not stacked on top of wool's.
		/// </summary>
		public static FactoryType Spinnery=Data.AddFactory(Script.Yarn,Textures.Factories.Spinning,(int)Wool,(int)Yarn,YarnProfit,20f*FactorySpeedRatio);
		/// <summary>
		/// 320-21-76=223; time 30*0.5=15 gives 900 and 1800, the same as every factory below that
		/// uses 30f.
		/// </summary>
		public static FactoryType Tortillamaker=Data.AddFactory(Script.Tortilla,Textures.Factories.TortillaMaker,(int)Flour,(int)Oil,(int)Tortilla,TortillaProfit-FlourProfit-CornOilProfit,30f*FactorySpeedRatio);
		public static FactoryType Weaving=Data.AddFactory(Script.Fabric,Textures.Factories.Weaving,(int)Yarn,(int)Fabric,FabricProfit-YarnProfit,20f*FactorySpeedRatio);
		public static FactoryType Flutemaker=Data.AddFactory(Script.Flute,Textures.Factories.FluteMaker,(int)Bamboo,(int)Flute,FluteProfit-BambooProfit,30f*FactorySpeedRatio);
		public static FactoryType Kitemaker=Data.AddFactory(Script.Kite,Textures.Factories.KiteMaker,(int)Bamboo,(int)Fabric,(int)Kite,KiteProfit-BambooProfit-FabricProfit,30f*FactorySpeedRatio);
		public static FactoryType Sewing=Data.AddFactory(Script.Clothes,Textures.Factories.Sewing,(int)Fabric,(int)Clothes,ClothesProfit-FabricProfit,20f*FactorySpeedRatio);
		/// <summary>
		/// 994-432=562.
		/// </summary>
		public static FactoryType Sugarmaker=Data.AddFactory(Script.Sugar,Textures.Factories.SugarMaker,(int)SugarBeet,(int)Sugar,SugarProfit-SugarBeetProfit,30f*FactorySpeedRatio);
		public static FactoryType Lampmaker=Data.AddFactory(Script.Lamp,Textures.Factories.LampMaker,(int)Bamboo,(int)Fabric,(int)Lamp,LampProfit-BambooProfit-FabricProfit,30f*FactorySpeedRatio);
		/// <summary>
		/// Like Spinnery, passes the whole product profit, 2000.
		/// </summary>
		public static FactoryType Buttermaker=Data.AddFactory(Script.Butter,Textures.Factories.ButterMaker,(int)Milk,(int)Butter,ButterProfit,30f*FactorySpeedRatio);
		/// <summary>
		/// Corn first, then Butter; that order carries through SetProducts into ProductsNeeded and
		/// the Producer's product list.
		/// </summary>
		public static FactoryType Corncobmaker=Data.AddFactory(Script.Corncob,Textures.Factories.CornCobMaker,(int)Corn,(int)Butter,(int)Corncob,CornCobProfit-ButterProfit-CornProfit,30f*FactorySpeedRatio);
		/// <summary>
		/// Egg, Milk and Sugar pick the three-input overload; profit 5124-994=4130.
		/// </summary>
		public static FactoryType Icecreammaker=Data.AddFactory(Script.Icecream,Textures.Factories.IcecreamMaker,(int)Egg,(int)Milk,(int)Sugar,(int)Icecream,IcecreamProfit-SugarProfit,30f*FactorySpeedRatio);
		public static FactoryType Popcornmaker=Data.AddFactory(Script.Popcorn,Textures.Factories.PopCornMaker,(int)Corn,(int)Butter,(int)Popcorn,PopCornProfit-ButterProfit-CornProfit,30f*FactorySpeedRatio);
		public static FactoryType Jammaker=Data.AddFactory(Script.Jam,Textures.Factories.JamMaker,(int)Strawberry,(int)Sugar,(int)Jam,JamProfit-SugarProfit-StrawberryProfit,30f*FactorySpeedRatio);
		/// <summary>
		/// Flour, Butter and Jam as inputs; profit 12386-5720-21=6645.
		/// </summary>
		public static FactoryType Tartmaker=Data.AddFactory(Script.Tart,Textures.Factories.TartMaker,(int)Flour,(int)Butter,(int)Jam,(int)Tart,TartProfit-JamProfit-FlourProfit,30f*FactorySpeedRatio);
		public static FactoryType Syrupmaker=Data.AddFactory(Script.Syrup,Textures.Factories.SyrupMaker,(int)Strawberry,(int)Sugar,(int)Syrup,SyrupProfit-SugarProfit-StrawberryProfit,30f*FactorySpeedRatio);
		/// <summary>
		/// 19531-5124-7900+2000+20=8527.
		/// </summary>
		public static FactoryType Milkshakemaker=Data.AddFactory(Script.Milkshake,Textures.Factories.MilkshakeMaker,(int)Icecream,(int)Milk,(int)Syrup,(int)Milkshake,MilkshakeProfit-IcecreamProfit-SyrupProfit+MilkProfit+EggProfit,30f*FactorySpeedRatio);
		/// <summary>
		/// The only six-input factory; profit 32472-994-21-2000-1730=27727.
		/// </summary>
		public static FactoryType Cakemaker=Data.AddFactory(Script.Cake,Textures.Factories.CakeMaker,(int)Butter,(int)Sugar,(int)Flour,(int)Milk,(int)Egg,(int)Strawberry,(int)Cake,CakeProfit-SugarProfit-FlourProfit-ButterProfit-StrawberryProfit,30f*FactorySpeedRatio);

		/// <summary>
		/// Stays null until the static constructor assigns it; no field initializer above may read
		/// it.
		/// </summary>
		public static StorageType Storage;

		/// <summary>
		/// Runs after every field initializer, so all named entries already exist. It overrides
		/// factory level counts and product prices, builds Storage, and only then builds stages,
		/// some of which read Storage.Current.
		/// </summary>
		static Data()
		{
			// Writes the first condition's Count on each factory's three levels. Levels[0] to
			// Levels[2] exist because AddFactory always builds exactly three; the values rise per
			// level, here 80, 90 and 100.
			Mill.Levels[0].Conditions[0].Count=80;
			Mill.Levels[1].Conditions[0].Count=90;
			Mill.Levels[2].Conditions[0].Count=100;
			Oven.Levels[0].Conditions[0].Count=170;
			Oven.Levels[1].Conditions[0].Count=190;
			Oven.Levels[2].Conditions[0].Count=210;
			Pastamaker.Levels[0].Conditions[0].Count=310;
			Pastamaker.Levels[1].Conditions[0].Count=350;
			Pastamaker.Levels[2].Conditions[0].Count=390;
			Oilmaker.Levels[0].Conditions[0].Count=290;
			Oilmaker.Levels[1].Conditions[0].Count=320;
			Oilmaker.Levels[2].Conditions[0].Count=360;
			Spinnery.Levels[0].Conditions[0].Count=1200;
			Spinnery.Levels[1].Conditions[0].Count=1300;
			Spinnery.Levels[2].Conditions[0].Count=1500;
			Tortillamaker.Levels[0].Conditions[0].Count=1300;
			Tortillamaker.Levels[1].Conditions[0].Count=1500;
			Tortillamaker.Levels[2].Conditions[0].Count=1600;
			Weaving.Levels[0].Conditions[0].Count=2400;
			Weaving.Levels[1].Conditions[0].Count=2700;
			Weaving.Levels[2].Conditions[0].Count=3000;
			Flutemaker.Levels[0].Conditions[0].Count=830;
			Flutemaker.Levels[1].Conditions[0].Count=940;
			Flutemaker.Levels[2].Conditions[0].Count=1000;
			Kitemaker.Levels[0].Conditions[0].Count=5100;
			Kitemaker.Levels[1].Conditions[0].Count=5700;
			Kitemaker.Levels[2].Conditions[0].Count=6400;
			Sewing.Levels[0].Conditions[0].Count=3600;
			Sewing.Levels[1].Conditions[0].Count=4000;
			Sewing.Levels[2].Conditions[0].Count=4500;
			Sugarmaker.Levels[0].Conditions[0].Count=3300;
			Sugarmaker.Levels[1].Conditions[0].Count=3700;
			Sugarmaker.Levels[2].Conditions[0].Count=4200;
			Lampmaker.Levels[0].Conditions[0].Count=7600;
			Lampmaker.Levels[1].Conditions[0].Count=8600;
			Lampmaker.Levels[2].Conditions[0].Count=9500;
			Buttermaker.Levels[0].Conditions[0].Count=12000;
			Buttermaker.Levels[1].Conditions[0].Count=14000;
			Buttermaker.Levels[2].Conditions[0].Count=15000;
			Corncobmaker.Levels[0].Conditions[0].Count=15000;
			Corncobmaker.Levels[1].Conditions[0].Count=16000;
			Corncobmaker.Levels[2].Conditions[0].Count=18000;
			Icecreammaker.Levels[0].Conditions[0].Count=25000;
			Icecreammaker.Levels[1].Conditions[0].Count=28000;
			Icecreammaker.Levels[2].Conditions[0].Count=31000;
			Popcornmaker.Levels[0].Conditions[0].Count=20000;
			Popcornmaker.Levels[1].Conditions[0].Count=22000;
			Popcornmaker.Levels[2].Conditions[0].Count=24000;
			Jammaker.Levels[0].Conditions[0].Count=18000;
			Jammaker.Levels[1].Conditions[0].Count=20000;
			Jammaker.Levels[2].Conditions[0].Count=22000;
			Tartmaker.Levels[0].Conditions[0].Count=40000;
			Tartmaker.Levels[1].Conditions[0].Count=44000;
			Tartmaker.Levels[2].Conditions[0].Count=49000;
			Syrupmaker.Levels[0].Conditions[0].Count=31000;
			Syrupmaker.Levels[1].Conditions[0].Count=34000;
			Syrupmaker.Levels[2].Conditions[0].Count=38000;
			Milkshakemaker.Levels[0].Conditions[0].Count=51000;
			Milkshakemaker.Levels[1].Conditions[0].Count=57000;
			Milkshakemaker.Levels[2].Conditions[0].Count=64000;
			Cakemaker.Levels[0].Conditions[0].Count=165000;
			Cakemaker.Levels[1].Conditions[0].Count=186000;
			Cakemaker.Levels[2].Conditions[0].Count=207000;

			// These assignments replace the prices the formulas passed to AddProduct; the formulas
			// still drive plant prices and factory profit arguments. Grass and Money are not
			// reassigned and keep 1.0 and 1.
			Egg.Price=20;
			Wheat.Price=32;
			Flour.Price=46;
			Bread.Price=75;
			Pasta.Price=140;
			Corn.Price=127;
			Oil.Price=176;
			Tortilla.Price=450;
			Wool.Price=200;
			Yarn.Price=400;
			Fabric.Price=800;
			Clothes.Price=1400;
			Bamboo.Price=510;
			Flute.Price=650;
			Kite.Price=2200;
			Lamp.Price=2600;
			SugarBeet.Price=2030;
			Sugar.Price=2600;
			Milk.Price=2000;
			Butter.Price=4000;
			Corncob.Price=6600;
			Icecream.Price=8800;
			Popcorn.Price=7400;
			Strawberry.Price=8130;
			Jam.Price=14000;
			Tart.Price=23000;
			Syrup.Price=16000;
			Milkshake.Price=34000;
			Cake.Price=45000;

			// Level 1 is created with the type, and each AddLevel appends the next level, numbered
			// 2 through 5, each with its own pair of numbers.
			Storage=new StorageType(1,Script.Storage,Textures.Factories.Storage,10,100);
			Storage.AddLevel(new StorageEntry(2,Script.Storage,Textures.Factories.Storage,20,200));
			Storage.AddLevel(new StorageEntry(3,Script.Storage,Textures.Factories.Storage,40,600));
			Storage.AddLevel(new StorageEntry(4,Script.Storage,Textures.Factories.Storage,70,1500));
			Storage.AddLevel(new StorageEntry(5,Script.Storage,Textures.Factories.Storage,100,2200));
			// Storage is not in Factories, so its Index is set by hand rather than from a list
			// position.
			Storage.Index=99;

			// Counts 1 to 77 across the stages below; after the last stage it holds 78.
			int a=1;
			// Both variables are reassigned with new objects in every block, so no stage shares
			// its StageEntry or StartingFactory array with another.
			StageEntry e;
			StartingFactory[] l;

			// Throughout, the fifth and sixth arguments match the row and column counts of the
			// StartingPlants grid, and the seventh matches the StartingFactory array length; keep
			// them in step when editing. Here ChickenPrice*3=450.
			e=new StageEntry(a++,"Stage 1",90f,ChickenPrice*3,2,3,1,true);
			// No factory is allowed yet, so the third argument is null.
			e.SetAllowedUpTo(Chicken,GrassPlant,null);
			// One count per entry of Animals.
			e.StartingAnimals.Set(new int[]{0,0,0});
			// A 2 by 3 grid, matching the 2 and 3 passed to the constructor.
			e.StartingPlants.Set(new int[,]{{-1,-1,-1},{-1,-1,-1}});
			l=new StartingFactory[1];
			// Array slots that are never assigned stay null; here the single slot holds Storage.
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Summer,0f);
			e.Story=1;
			// Goals alternate item and count; the item can be a ProductEntry, an AnimalEntry or
			// Money.
			e.SetGoals(new object[]{Egg,5});
			Stages.Add(e);

			// The name label says Stage 4 while a gives 2; labels skip 2, 3, 7 and 19, so the two
			// numbers drift apart. WheatPrice*2+100=150, and slot 1 of the factory array is left
			// null.
			e=new StageEntry(a++,"Stage 4",140f,WheatPrice*2+100,2,3,2);
			e.SetAllowedUpTo(Chicken,WheatPlant,null);
			e.StartingAnimals.Set(new int[]{2,0,0});
			e.StartingPlants.Set(new int[,]{{(int)GrassPlant,-1,-1},{(int)GrassPlant,-1,-1}});
			l=new StartingFactory[2];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			// Pairs a product position with a count: Grass with 100.
			e.StartingProducts.SetSome(new int[]{(int)Grass,100});
			e.SetClimate(Season.Summer,0f);
			e.SetGoals(new object[]{Wheat,11});
			Stages.Add(e);

			// ChickenPrice+GrassPrice*4=150+40=190.
			e=new StageEntry(a++,"Stage 5",210f,ChickenPrice+GrassPrice*4,2,3,3);
			e.SetAllowedUpTo(Chicken,WheatPlant,Mill);
			e.StartingAnimals.Set(new int[]{2,0,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1},{-1,-1,-1}});
			l=new StartingFactory[3];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.StartingProducts.SetSome(new int[]{(int)Grass,20});
			e.SetClimate(Season.Summer,0f);
			e.SetGoals(new object[]{Flour,10});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 6",300f,180,2,3,3);
			e.SetAllowedUpTo(Chicken,WheatPlant,Mill);
			e.StartingAnimals.Set(new int[]{1,0,0});
			// Cells can hold plant conversions; cells marked -1 hold none of them.
			e.StartingPlants.Set(new int[,]{{(int)WheatPlant,(int)WheatPlant,-1},{(int)WheatPlant,(int)WheatPlant,-1}});
			l=new StartingFactory[3];
			l[0]=Storage;
			l[1]=Mill;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Summer,0f);
			e.SetGoals(new object[]{Flour,15,Egg,5});
			Stages.Add(e);

			// The same FactoryType objects are placed in two slots each, so slots 1 and 3 refer to
			// the same Mill.
			e=new StageEntry(a++,"Stage 8",300f,0,2,3,5);
			e.SetAllowedUpTo(Chicken,WheatPlant,Oven);
			e.StartingAnimals.Set(new int[]{10,0,0});
			e.StartingPlants.Set(new int[,]{{(int)GrassPlant,(int)WheatPlant,-1},{(int)GrassPlant,(int)WheatPlant,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			l[1]=Mill;
			l[2]=Oven;
			l[3]=Mill;
			l[4]=Oven;
			e.StartingFactories.Set(l);
			e.StartingProducts.SetSome(new int[]{(int)Grass,20});
			e.SetClimate(Season.Summer,0f);
			e.SetGoals(new object[]{Bread,8,Egg,25});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 9",210f,0,2,3,5);
			e.SetAllowedUpTo(Chicken,WheatPlant,Pastamaker);
			e.StartingAnimals.Set(new int[]{0,1,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1},{-1,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.StartingProducts.SetSome(new int[]{(int)Grass,4});
			e.SetClimate(Season.Summer,0f);
			e.SetGoals(new object[]{Pasta,5});
			Stages.Add(e);

			// Reads Storage.Current, which works only because Storage was built above.
			// WheatPrice*8 adds 200 to the storage level's first condition count, and no animal or
			// plant grid is set.
			e=new StageEntry(a++,"Stage 10",420f,Storage.Current.Conditions[0].Count+WheatPrice*8,2,5,8);
			e.SetAllowedUpTo(Chicken,WheatPlant,Pastamaker);
			l=new StartingFactory[8];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Summer,0f);
			e.SetGoals(new object[]{Money,1500});
			Stages.Add(e);

			// GrassPrice*2=20.
			e=new StageEntry(a++,"Stage 11",300f,GrassPrice*2,2,3,5);
			e.SetAllowedUpTo(Chicken,CornPlant,Pastamaker);
			e.StartingAnimals.Set(new int[]{4,0,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1},{-1,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			l[1]=Mill;
			l[2]=Mill;
			l[3]=Mill;
			l[4]=Mill;
			e.StartingFactories.Set(l);
			e.StartingProducts.SetSome(new int[]{(int)Grass,4});
			e.SetClimate(Season.Summer,1f);
			e.SetGoals(new object[]{Pasta,5,Flour,5,Corn,3});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 12",360f,300,2,4,3);
			e.SetAllowedUpTo(Chicken,CornPlant,Pastamaker);
			e.StartingAnimals.Set(new int[]{10,0,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1},{-1,-1,-1,-1}});
			l=new StartingFactory[3];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Summer,0f);
			e.SetGoals(new object[]{Corn,8,Egg,33});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 13",260f,110,2,3,3);
			e.SetAllowedUpTo(Chicken,CornPlant,Oilmaker);
			e.StartingAnimals.Set(new int[]{0,1,0});
			e.StartingPlants.Set(new int[,]{{-1,(int)WheatPlant,(int)CornPlant},{(int)WheatPlant,(int)WheatPlant,(int)CornPlant}});
			l=new StartingFactory[3];
			// No slot is assigned, so all three entries are null, with no Storage; stages 31, 39
			// and 50 do the same.
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Summer,0f);
			e.SetGoals(new object[]{Oil,6,Bread,5});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 14",320f,1600,2,3,5);
			e.SetAllowedUpTo(Sheep,CornPlant,Oilmaker);
			e.StartingAnimals.Set(new int[]{0,0,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1},{-1,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			// The eight Story values are set on stages 1, 14, 25, 35, 45, 55, 65 and 75, and each
			// of those is the first stage of a new season in the SetClimate calls.
			e.SetClimate(Season.Autumn,0.5f,0.5f);
			e.Story=2;
			e.SetGoals(new object[]{Sheep,5});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 15",360f,100,2,4,5);
			e.SetAllowedUpTo(Sheep,CornPlant,Oilmaker);
			e.StartingAnimals.Set(new int[]{0,10,0});
			e.StartingPlants.Set(new int[,]{{(int)GrassPlant,-1,-1,-1},{(int)GrassPlant,-1,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Autumn,0.3f);
			e.SetGoals(new object[]{Oil,50,Wool,50});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 16",600f,0,2,4,5);
			e.SetAllowedUpTo(Sheep,CornPlant,Oilmaker);
			e.StartingAnimals.Set(new int[]{0,1,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1},{-1,-1,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.StartingProducts.SetSome(new int[]{(int)Grass,8});
			e.SetClimate(Season.Autumn,0f);
			e.SetGoals(new object[]{Wool,20,Pasta,20});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 17",570f,0,2,3,5);
			e.SetAllowedUpTo(Sheep,CornPlant,Spinnery);
			e.StartingAnimals.Set(new int[]{0,1,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1},{-1,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			l[1]=Pastamaker;
			l[2]=Pastamaker;
			l[3]=Pastamaker;
			l[4]=Pastamaker;
			e.StartingFactories.Set(l);
			e.StartingProducts.SetSome(new int[]{(int)Grass,4});
			e.SetClimate(Season.Autumn,0.3f,0.5f);
			e.SetGoals(new object[]{Yarn,20});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 18",600f,100,2,5,5,true,2);
			e.SetAllowedUpTo(Sheep,CornPlant,Tortillamaker);
			e.StartingAnimals.Set(new int[]{30,0,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1,-1},{-1,-1,-1,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.StartingProducts.SetSome(new int[]{(int)Grass,4});
			e.SetClimate(Season.Autumn,0f);
			// Goals can mix products and animals, here thirty chickens.
			e.SetGoals(new object[]{Yarn,10,Tortilla,10,Chicken,30});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 20",390f,100,2,3,5);
			e.SetAllowedUpTo(Sheep,CornPlant,Tortillamaker);
			e.StartingAnimals.Set(new int[]{0,3,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1},{-1,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.StartingProducts.SetSome(new int[]{(int)Grass,4});
			e.SetClimate(Season.Autumn,1f);
			e.SetGoals(new object[]{Tortilla,10,Bread,20});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 21",330f,0,2,2,8);
			e.SetAllowedUpTo(Sheep,CornPlant,Tortillamaker);
			e.StartingAnimals.Set(new int[]{0,10,0});
			e.StartingPlants.Set(new int[,]{{-1,-1},{-1,-1}});
			l=new StartingFactory[8];
			l[0]=Storage;
			l[1]=Spinnery;
			l[2]=Spinnery;
			l[3]=Spinnery;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Autumn,0.5f);
			// The name is read from Spinnery's current level now, during construction, so the text
			// does not follow later changes to that name.
			e.SetInfo(Fabric.Texture,"Description","No "+Spinnery.Current.Name+" Upgrade");
			e.SetGoals(new object[]{Yarn,50});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 22",600f,0,2,3,5);
			e.SetAllowedUpTo(Sheep,CornPlant,Tortillamaker);
			e.StartingAnimals.Set(new int[]{0,1,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1},{-1,-1,-1}});
			l=new StartingFactory[5];
			// Slots can hold leveled variants through L2 and L3 instead of the base type.
			l[0]=Storage.L2;
			l[1]=Pastamaker.L2;
			l[2]=Tortillamaker.L2;
			l[3]=Oven.L2;
			l[4]=Spinnery.L2;
			e.StartingFactories.Set(l);
			e.StartingProducts.SetSome(new int[]{(int)Grass,4});
			e.SetClimate(Season.Autumn,0f);
			e.SetInfo(Fabric.Texture,"Description","No Plant Upgrades");
			e.SetGoals(new object[]{Pasta,10,Tortilla,10,Bread,10,Yarn,10});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 23",510f,600,2,3,5);
			e.SetAllowedUpTo(Sheep,BambooPlant,Tortillamaker);
			e.StartingAnimals.Set(new int[]{2,5,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1},{-1,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage.L3;
			l[1]=Pastamaker.L3;
			l[2]=Pastamaker.L3;
			l[3]=Mill.L2;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Autumn,0f);
			e.SetInfo(Fabric.Texture,"Description","No "+CornPlant.Current.Name);
			e.SetGoals(new object[]{Bamboo,40,Sheep,10});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 24",360f,200,2,5,4,true,3);
			e.SetAllowedUpTo(Sheep,BambooPlant,Tortillamaker);
			e.StartingAnimals.Set(new int[]{30,0,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1,-1},{-1,-1,-1,-1,-1}});
			l=new StartingFactory[4];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.StartingProducts.SetSome(new int[]{(int)Grass,1100});
			e.SetClimate(Season.Autumn,0.3f,0.7f);
			e.SetInfo(Fabric.Texture,"Description","No "+Chicken.Name+"\nNo "+GrassPlant.Current.Name+" Upgrade");
			e.SetGoals(new object[]{Chicken,20,Wheat,20,Corn,20,Bamboo,20});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 25",450f,200,2,2,6);
			e.SetAllowedUpTo(Sheep,BambooPlant,Weaving);
			e.StartingAnimals.Set(new int[]{0,1,0});
			e.StartingPlants.Set(new int[,]{{-1,-1},{-1,-1}});
			l=new StartingFactory[6];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Winter,1f);
			e.SetInfo(Fabric.Texture,"Description","No "+CornPlant.Current.Name);
			e.Story=3;
			e.SetGoals(new object[]{Fabric,10});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 26",490f,2000,2,4,6);
			e.SetAllowedUpTo(Sheep,BambooPlant,Weaving);
			e.StartingAnimals.Set(new int[]{0,0,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1},{-1,-1,-1,-1}});
			l=new StartingFactory[6];
			l[0]=Storage.L3;
			e.StartingFactories.Set(l);
			e.StartingProducts.SetSome(new int[]{(int)Grass,50});
			e.SetClimate(Season.Winter,0.7f);
			e.SetInfo(Fabric.Texture,"Description","No Tool Upgrades\nNo Plant Upgrades");
			e.SetGoals(new object[]{Fabric,10,Bread,20});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 27",320f,0,2,4,5);
			e.SetAllowedUpTo(Cow,BambooPlant,Flutemaker);
			e.StartingAnimals.Set(new int[]{0,6,0});
			e.StartingPlants.Set(new int[,]{{(int)BambooPlant,(int)BambooPlant,(int)BambooPlant,-1},{(int)BambooPlant,(int)BambooPlant,(int)BambooPlant,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.StartingProducts.SetSome(new int[]{(int)Grass,40});
			e.SetClimate(Season.Winter,0.3f,0.3f);
			e.SetInfo(Fabric.Texture,"Description","Max "+Storage.Current.Name+" Level 3");
			e.SetGoals(new object[]{Flute,20,Wheat,40});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 28",540f,0,2,5,5);
			e.SetAllowedUpTo(Cow,BambooPlant,Flutemaker);
			e.StartingAnimals.Set(new int[]{10,0,0});
			e.StartingPlants.Set(new int[,]{{(int)GrassPlant,(int)BambooPlant,(int)BambooPlant,-1,-1},{(int)GrassPlant,(int)BambooPlant,(int)BambooPlant,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.StartingProducts.SetSome(new int[]{(int)Grass,4});
			e.SetClimate(Season.Winter,0f);
			e.SetGoals(new object[]{Egg,250});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 29",420f,0,2,4,5);
			e.SetAllowedUpTo(Sheep,BambooPlant,Flutemaker);
			e.StartingAnimals.Set(new int[]{0,0,1});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1},{-1,-1,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.StartingProducts.SetSome(new int[]{(int)Grass,100});
			e.SetClimate(Season.Winter,0.5f);
			e.SetGoals(new object[]{Flute,60});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 30",600f,2000,2,3,5);
			e.SetAllowedUpTo(Sheep,BambooPlant,Kitemaker);
			e.StartingAnimals.Set(new int[]{0,0,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1},{-1,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Spinnery.L3;
			l[1]=Spinnery.L3;
			l[2]=Spinnery.L3;
			l[3]=Spinnery.L3;
			l[4]=Spinnery.L3;
			e.StartingFactories.Set(l);
			// Pairs a plant position with a level: BambooPlant at level 3.
			e.PlantLevels.SetSome(new int[]{(int)BambooPlant,3});
			e.SetClimate(Season.Winter,0f);
			e.SetGoals(new object[]{Flute,20,Kite,20});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 31",480f,5000,2,5,5);
			e.SetAllowedUpTo(Sheep,BambooPlant,Kitemaker);
			e.StartingAnimals.Set(new int[]{0,0,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1,-1},{-1,-1,-1,-1,-1}});
			l=new StartingFactory[5];
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Winter,0f);
			e.SetGoals(new object[]{Money,15000,Fabric,20});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 32",360f,0,2,4,5,true);
			e.SetAllowedUpTo(Sheep,BambooPlant,Sewing);
			e.StartingAnimals.Set(new int[]{0,15,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1},{-1,-1,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.StartingProducts.SetSome(new int[]{(int)Grass,30});
			e.SetClimate(Season.Winter,0.4f,0.5f);
			e.SetGoals(new object[]{Clothes,20,Sheep,20});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 33",540f,3000,2,4,5);
			e.SetAllowedUpTo(Sheep,SugarBeetPlant,Sewing);
			e.StartingAnimals.Set(new int[]{0,0,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1},{-1,-1,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.StartingProducts.SetSome(new int[]{(int)Grass,1000});
			e.SetClimate(Season.Winter,1f);
			e.SetGoals(new object[]{SugarBeet,10,Kite,10,Chicken,10});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 34",420f,0,2,4,5);
			e.SetAllowedUpTo(Sheep,SugarBeetPlant,Sewing);
			e.StartingAnimals.Set(new int[]{0,0,1});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1},{-1,-1,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.StartingProducts.SetSome(new int[]{(int)Grass,8});
			e.SetClimate(Season.Winter,0.7f);
			e.SetGoals(new object[]{SugarBeet,50});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 35",500f,3000,2,4,5);
			e.SetAllowedUpTo(Sheep,SugarBeetPlant,Sugarmaker);
			e.StartingAnimals.Set(new int[]{0,0,0});
			e.StartingPlants.Set(new int[,]{{(int)SugarBeetPlant,-1,-1,-1},{(int)SugarBeetPlant,-1,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			l[1]=Spinnery.L3;
			l[2]=Weaving.L3;
			l[3]=Sewing.L3;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Spring,0f);
			e.SetInfo(Fabric.Texture,"Description","No Tool Upgrades");
			e.Story=4;
			e.SetGoals(new object[]{Sugar,15,Kite,7});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 36",420f,0,2,3,5);
			e.SetAllowedUpTo(Sheep,SugarBeetPlant,Sugarmaker);
			e.StartingAnimals.Set(new int[]{0,0,1});
			e.StartingPlants.Set(new int[,]{{(int)GrassPlant,(int)GrassPlant,(int)GrassPlant},{(int)GrassPlant,(int)GrassPlant,(int)GrassPlant}});
			l=new StartingFactory[5];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Spring,0f);
			e.SetGoals(new object[]{Flour,10,Oil,10,Flute,10,Sugar,10});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 37",570f,0,2,4,4);
			e.SetAllowedUpTo(Sheep,SugarBeetPlant,Sugarmaker);
			e.StartingAnimals.Set(new int[]{0,3,0});
			e.StartingPlants.Set(new int[,]{{(int)GrassPlant,(int)GrassPlant,(int)GrassPlant,-1},{(int)GrassPlant,(int)GrassPlant,(int)GrassPlant,-1}});
			l=new StartingFactory[4];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Spring,0.2f);
			e.SetGoals(new object[]{Bread,20,Tortilla,20,Egg,20});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 38",870f,1200,2,3,5);
			e.SetAllowedUpTo(Sheep,SugarBeetPlant,Lampmaker);
			e.StartingAnimals.Set(new int[]{0,0,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1},{-1,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			l[1]=Oilmaker.L3;
			l[2]=Oilmaker.L3;
			l[3]=Oilmaker.L3;
			l[4]=Oilmaker.L3;
			e.StartingFactories.Set(l);
			e.PlantLevels.SetSome(new int[]{(int)CornPlant,3});
			e.SetClimate(Season.Spring,0.4f);
			e.SetGoals(new object[]{Kite,15,Lamp,15});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 39",210f,4000,2,3,5);
			e.SetAllowedUpTo(Cow,SugarBeetPlant,Lampmaker);
			e.StartingAnimals.Set(new int[]{0,0,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1},{-1,-1,-1}});
			l=new StartingFactory[5];
			e.StartingFactories.Set(l);
			// Applies level 3 to every plant rather than the pairs that SetSome takes.
			e.PlantLevels.SetAll(3);
			e.SetClimate(Season.Spring,0f);
			e.SetGoals(new object[]{Cow,7});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 40",560f,0,2,3,5);
			e.SetAllowedUpTo(Cow,SugarBeetPlant,Lampmaker);
			e.StartingAnimals.Set(new int[]{0,0,1});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1},{-1,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage.L3;
			e.StartingFactories.Set(l);
			e.StartingProducts.SetSome(new int[]{(int)Grass,24});
			e.SetClimate(Season.Spring,0f);
			e.SetGoals(new object[]{Milk,20,Clothes,10});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 41",510f,0,2,4,5);
			e.SetAllowedUpTo(Cow,SugarBeetPlant,Lampmaker);
			e.StartingAnimals.Set(new int[]{0,0,0});
			e.StartingPlants.Set(new int[,]{{(int)SugarBeetPlant,(int)SugarBeetPlant,-1,-1},{(int)SugarBeetPlant,(int)SugarBeetPlant,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Spring,0f);
			e.SetGoals(new object[]{Lamp,10,Pasta,10});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 42",520f,100,2,3,5);
			e.SetAllowedUpTo(Cow,SugarBeetPlant,Buttermaker);
			e.StartingAnimals.Set(new int[]{0,6,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1},{-1,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage.L3;
			l[1]=Spinnery.L3;
			l[2]=Weaving.L3;
			l[3]=Sewing.L3;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Spring,0.5f);
			e.SetGoals(new object[]{Butter,30});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 43",420f,5000,2,5,7);
			e.SetAllowedUpTo(Cow,SugarBeetPlant,Buttermaker);
			e.StartingAnimals.Set(new int[]{0,0,1});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1,-1},{-1,-1,-1,-1,-1}});
			l=new StartingFactory[7];
			l[0]=Storage.L3;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Spring,0.5f);
			e.SetGoals(new object[]{Money,50000,Cow,3});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 44",600f,0,2,4,5);
			e.SetAllowedUpTo(Cow,SugarBeetPlant,Buttermaker);
			e.StartingAnimals.Set(new int[]{0,0,0});
			e.StartingPlants.Set(new int[,]{{(int)SugarBeetPlant,(int)SugarBeetPlant,-1,-1},{(int)SugarBeetPlant,(int)SugarBeetPlant,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			l[1]=Sugarmaker;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Spring,0f);
			e.SetGoals(new object[]{Tortilla,10,Butter,10,Sugar,10});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 45",480f,10000,2,5,8);
			e.SetAllowedUpTo(Cow,SugarBeetPlant,Buttermaker);
			e.StartingAnimals.Set(new int[]{1,1,1});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1,-1},{-1,-1,-1,-1,-1}});
			l=new StartingFactory[8];
			l[0]=Storage.L3;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Summer,0f);
			e.Story=5;
			e.SetGoals(new object[]{Chicken,30,Sheep,20,Cow,10});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 46",520f,100,2,3,5);
			e.SetAllowedUpTo(Cow,SugarBeetPlant,Corncobmaker);
			e.StartingAnimals.Set(new int[]{0,0,1});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1},{-1,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			l[1]=Corncobmaker;
			l[2]=Buttermaker;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Summer,0f);
			e.SetGoals(new object[]{Corncob,10,Money,90000});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 47",520f,20000,2,4,2);
			e.SetAllowedUpTo(Cow,SugarBeetPlant,Corncobmaker);
			e.StartingAnimals.Set(new int[]{0,0,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1},{-1,-1,-1,-1}});
			l=new StartingFactory[2];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Summer,0f);
			e.SetGoals(new object[]{Corncob,10,Oil,10});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 48",400f,0,2,4,5);
			e.SetAllowedUpTo(Cow,SugarBeetPlant,Corncobmaker);
			e.StartingAnimals.Set(new int[]{0,0,2});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1},{-1,-1,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.StartingProducts.SetSome(new int[]{(int)Grass,32});
			e.PlantLevels.SetSome(new int[]{(int)GrassPlant,3});
			e.SetClimate(Season.Summer,0.3f);
			e.SetGoals(new object[]{Milk,20,Bread,40,Wool,40});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 49",730f,100,2,4,5);
			e.SetAllowedUpTo(Cow,SugarBeetPlant,Icecreammaker);
			e.StartingAnimals.Set(new int[]{10,0,1});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1},{-1,-1,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			l[1]=Sugarmaker.L3;
			l[2]=Icecreammaker;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Summer,0f);
			e.SetGoals(new object[]{Icecream,30,Cow,5});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 50",740f,30000,2,5,5);
			e.SetAllowedUpTo(Cow,SugarBeetPlant,Icecreammaker);
			e.StartingAnimals.Set(new int[]{0,0,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1,-1},{-1,-1,-1,-1,-1}});
			l=new StartingFactory[5];
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Summer,0f);
			e.SetGoals(new object[]{Kite,10,Icecream,10});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 51",540f,0,2,5,5);
			e.SetAllowedUpTo(Cow,SugarBeetPlant,Icecreammaker);
			e.StartingAnimals.Set(new int[]{0,0,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,(int)StrawberryPlant,-1,-1},{-1,-1,(int)StrawberryPlant,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Summer,0f);
			e.SetGoals(new object[]{Wool,250});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 52",600f,400,2,5,7);
			e.SetAllowedUpTo(Cow,SugarBeetPlant,Icecreammaker);
			e.StartingAnimals.Set(new int[]{0,0,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1,-1},{-1,-1,-1,-1,-1}});
			l=new StartingFactory[7];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.PlantLevels.SetAll(3);
			e.SetClimate(Season.Summer,0f);
			e.SetGoals(new object[]{Oil,15,Butter,15,Corncob,15});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 53",540f,500,2,3,5,true,3);
			e.SetAllowedUpTo(Cow,SugarBeetPlant,Popcornmaker);
			e.StartingAnimals.Set(new int[]{0,30,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1},{-1,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			l[1]=Popcornmaker;
			e.StartingFactories.Set(l);
			e.PlantLevels.SetSome(new int[]{(int)GrassPlant,3});
			e.SetClimate(Season.Summer,0f);
			e.SetGoals(new object[]{Popcorn,20,Egg,50});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 54",440f,100,2,5,7);
			e.SetAllowedUpTo(Cow,SugarBeetPlant,Popcornmaker);
			e.StartingAnimals.Set(new int[]{0,0,3});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1,-1},{-1,-1,-1,-1,-1}});
			l=new StartingFactory[7];
			l[0]=Storage;
			l[1]=Spinnery.L3;
			l[2]=Weaving.L3;
			l[3]=Sewing.L3;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Summer,0f);
			e.SetGoals(new object[]{Pasta,10,Fabric,10,Popcorn,10});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 55",480f,100,2,3,5);
			e.SetAllowedUpTo(Cow,SugarBeetPlant,Popcornmaker);
			e.StartingAnimals.Set(new int[]{0,0,0});
			e.StartingPlants.Set(new int[,]{{(int)SugarBeetPlant,(int)SugarBeetPlant,(int)SugarBeetPlant},{(int)SugarBeetPlant,(int)SugarBeetPlant,(int)SugarBeetPlant}});
			l=new StartingFactory[5];
			l[0]=Storage;
			l[1]=Sugarmaker.L3;
			l[2]=Sugarmaker.L3;
			l[3]=Sugarmaker.L3;
			l[4]=Sugarmaker.L3;
			e.StartingFactories.Set(l);
			e.PlantLevels.SetSome(new int[]{(int)SugarBeetPlant,3});
			e.SetClimate(Season.Autumn,1f);
			e.Story=6;
			e.SetGoals(new object[]{Flour,20,Sugar,20,Icecream,20});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 56",420f,0,2,4,4);
			e.SetAllowedUpTo(Cow,StrawberryPlant,Popcornmaker);
			e.StartingAnimals.Set(new int[]{0,7,0});
			e.StartingPlants.Set(new int[,]{{(int)StrawberryPlant,-1,-1,-1},{(int)StrawberryPlant,-1,-1,-1}});
			l=new StartingFactory[4];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.StartingProducts.SetSome(new int[]{(int)Grass,50});
			e.SetClimate(Season.Autumn,1f);
			e.SetGoals(new object[]{Strawberry,30});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 57",560f,0,2,4,5);
			e.SetAllowedUpTo(Cow,StrawberryPlant,Popcornmaker);
			e.StartingAnimals.Set(new int[]{0,0,4});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1},{-1,-1,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.StartingProducts.SetSome(new int[]{(int)Grass,50});
			e.SetClimate(Season.Autumn,0.2f);
			e.SetGoals(new object[]{Corncob,15,Popcorn,15});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 58",720f,0,2,4,5);
			e.SetAllowedUpTo(Cow,StrawberryPlant,Popcornmaker);
			e.StartingAnimals.Set(new int[]{0,0,0});
			e.StartingPlants.Set(new int[,]{{(int)StrawberryPlant,(int)StrawberryPlant,-1,-1},{(int)StrawberryPlant,(int)StrawberryPlant,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			l[1]=Sugarmaker.L3;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Autumn,0f);
			e.SetGoals(new object[]{Icecream,30,Strawberry,10});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 59",600f,0,2,4,5,true,5);
			e.SetAllowedUpTo(Cow,StrawberryPlant,Popcornmaker);
			e.StartingAnimals.Set(new int[]{50,0,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1},{-1,-1,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage.L3;
			e.StartingFactories.Set(l);
			e.PlantLevels.SetSome(new int[]{(int)GrassPlant,3});
			e.SetClimate(Season.Autumn,0f);
			e.SetGoals(new object[]{Wool,20,Yarn,20,Fabric,20,Clothes,20});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 60",500f,5000,2,4,5);
			e.SetAllowedUpTo(Cow,StrawberryPlant,Jammaker);
			e.StartingAnimals.Set(new int[]{0,0,0});
			e.StartingPlants.Set(new int[,]{{(int)SugarBeetPlant,(int)SugarBeetPlant,-1,-1},{(int)SugarBeetPlant,(int)SugarBeetPlant,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			l[1]=Jammaker;
			l[2]=Sugarmaker;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Autumn,0.6f);
			e.SetGoals(new object[]{Jam,10,Sugar,5,Strawberry,5});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 61",720f,0,2,4,6);
			e.SetAllowedUpTo(Cow,StrawberryPlant,Jammaker);
			e.StartingAnimals.Set(new int[]{0,0,0});
			e.StartingPlants.Set(new int[,]{{(int)BambooPlant,(int)BambooPlant,(int)BambooPlant,-1},{(int)BambooPlant,(int)BambooPlant,(int)BambooPlant,-1}});
			l=new StartingFactory[6];
			l[0]=Storage;
			l[1]=Flutemaker.L3;
			l[2]=Flutemaker.L3;
			l[3]=Flutemaker.L3;
			l[4]=Flutemaker.L3;
			l[5]=Flutemaker.L3;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Autumn,1f);
			e.SetGoals(new object[]{Tortilla,30,Pasta,30});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 62",480f,20000,2,5,5,true,4);
			e.SetAllowedUpTo(Cow,StrawberryPlant,Jammaker);
			e.StartingAnimals.Set(new int[]{25,0,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1,-1},{-1,-1,-1,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.StartingProducts.SetSome(new int[]{(int)Grass,120});
			e.PlantLevels.SetSome(new int[]{(int)GrassPlant,3});
			e.SetClimate(Season.Autumn,1f);
			e.SetGoals(new object[]{Jam,10,Chicken,25});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 63",170f,50000,2,5,7);
			e.SetAllowedUpTo(Cow,StrawberryPlant,Jammaker);
			e.StartingAnimals.Set(new int[]{0,0,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1,-1},{-1,-1,-1,-1,-1}});
			l=new StartingFactory[7];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Autumn,0f);
			e.SetGoals(new object[]{Money,200000});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 64",390f,0,2,5,6);
			e.SetAllowedUpTo(Cow,StrawberryPlant,Tartmaker);
			e.StartingAnimals.Set(new int[]{0,0,3});
			e.StartingPlants.Set(new int[,]{{(int)GrassPlant,(int)WheatPlant,(int)WheatPlant,(int)StrawberryPlant,(int)StrawberryPlant},{(int)GrassPlant,(int)WheatPlant,(int)WheatPlant,(int)StrawberryPlant,(int)StrawberryPlant}});
			l=new StartingFactory[6];
			l[0]=Storage;
			l[1]=Mill;
			l[2]=Buttermaker;
			l[3]=Jammaker;
			e.StartingFactories.Set(l);
			e.StartingProducts.SetSome(new int[]{(int)Grass,24});
			e.SetClimate(Season.Autumn,1f);
			e.SetGoals(new object[]{Tart,10});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 65",350f,0,2,4,5);
			e.SetAllowedUpTo(Cow,StrawberryPlant,Tartmaker);
			e.StartingAnimals.Set(new int[]{0,0,2});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1},{-1,-1,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			l[1]=Icecreammaker.L2;
			e.StartingFactories.Set(l);
			e.StartingProducts.SetSome(new int[]{(int)Grass,30});
			e.SetClimate(Season.Winter,0f);
			e.Story=7;
			e.SetGoals(new object[]{Bread,20,Cow,10});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 66",660f,20000,2,4,5);
			e.SetAllowedUpTo(Cow,StrawberryPlant,Tartmaker);
			e.StartingAnimals.Set(new int[]{0,0,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1},{-1,-1,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			l[1]=Tartmaker;
			l[2]=Buttermaker.L3;
			l[3]=Popcornmaker.L3;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Winter,0.5f);
			e.SetGoals(new object[]{Tart,20,Popcorn,10});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 67",520f,0,2,4,5,true,4);
			e.SetAllowedUpTo(Cow,StrawberryPlant,Tartmaker);
			e.StartingAnimals.Set(new int[]{0,20,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1},{-1,-1,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.StartingProducts.SetSome(new int[]{(int)Grass,800});
			e.SetClimate(Season.Winter,0.4f,0.6f);
			e.SetGoals(new object[]{Kite,60});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 68",440f,5000,2,3,5);
			e.SetAllowedUpTo(Cow,StrawberryPlant,Syrupmaker);
			e.StartingAnimals.Set(new int[]{10,0,0});
			e.StartingPlants.Set(new int[,]{{(int)GrassPlant,(int)SugarBeetPlant,(int)SugarBeetPlant},{(int)GrassPlant,(int)StrawberryPlant,(int)StrawberryPlant}});
			l=new StartingFactory[5];
			l[0]=Storage;
			l[1]=Jammaker;
			l[2]=Jammaker;
			l[3]=Jammaker;
			l[4]=Jammaker;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Winter,0.2f);
			e.SetGoals(new object[]{Syrup,10,Egg,90});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 69",230f,0,2,5,5);
			e.SetAllowedUpTo(Cow,StrawberryPlant,Syrupmaker);
			e.StartingAnimals.Set(new int[]{0,0,0});
			e.StartingPlants.Set(new int[,]{{(int)WheatPlant,(int)WheatPlant,(int)WheatPlant,(int)WheatPlant,(int)WheatPlant},{(int)WheatPlant,(int)WheatPlant,(int)WheatPlant,(int)WheatPlant,(int)WheatPlant}});
			l=new StartingFactory[5];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.PlantLevels.SetAll(3);
			e.SetClimate(Season.Winter,0f);
			e.SetGoals(new object[]{Wheat,15,Corn,15,Bamboo,15,SugarBeet,15,Strawberry,15});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 70",510f,0,2,4,5);
			e.SetAllowedUpTo(Cow,StrawberryPlant,Syrupmaker);
			e.StartingAnimals.Set(new int[]{0,0,0});
			e.StartingPlants.Set(new int[,]{{(int)StrawberryPlant,(int)StrawberryPlant,-1,-1},{(int)StrawberryPlant,(int)StrawberryPlant,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			l[1]=Syrupmaker.L3;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Winter,0.2f);
			e.SetGoals(new object[]{Syrup,10,Tart,10});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 71",490f,0,2,4,5);
			e.SetAllowedUpTo(Cow,StrawberryPlant,Syrupmaker);
			e.StartingAnimals.Set(new int[]{0,4,0});
			e.StartingPlants.Set(new int[,]{{(int)BambooPlant,(int)BambooPlant,-1,-1},{(int)BambooPlant,(int)BambooPlant,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			l[1]=Spinnery;
			l[2]=Weaving;
			l[3]=Lampmaker;
			l[4]=Lampmaker;
			e.StartingFactories.Set(l);
			e.StartingProducts.SetSome(new int[]{(int)Grass,32});
			e.SetClimate(Season.Winter,0.3f);
			e.SetGoals(new object[]{Tortilla,30,Sheep,30});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 72",320f,50000,2,5,8);
			e.SetAllowedUpTo(Cow,StrawberryPlant,Milkshakemaker);
			e.StartingAnimals.Set(new int[]{0,0,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1,-1},{-1,-1,-1,-1,-1}});
			l=new StartingFactory[8];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Winter,1f);
			e.SetGoals(new object[]{Milkshake,5});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 73",200f,900,2,4,5);
			e.SetAllowedUpTo(Cow,StrawberryPlant,Milkshakemaker);
			e.StartingAnimals.Set(new int[]{0,0,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1},{-1,-1,-1,-1}});
			l=new StartingFactory[5];
			l[0]=Storage;
			l[1]=Mill.L3;
			l[2]=Pastamaker.L3;
			l[3]=Oilmaker.L3;
			l[4]=Tortillamaker.L3;
			e.StartingFactories.Set(l);
			e.StartingProducts.SetSome(new int[]{(int)Grass,1000});
			e.SetClimate(Season.Winter,1f);
			// One of each of the three animals.
			e.SetGoals(new object[]{Chicken,1,Sheep,1,Cow,1});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 74",830f,0,2,5,7);
			e.SetAllowedUpTo(Cow,StrawberryPlant,Milkshakemaker);
			e.StartingAnimals.Set(new int[]{3,0,3});
			e.StartingPlants.Set(new int[,]{{(int)SugarBeetPlant,(int)SugarBeetPlant,(int)SugarBeetPlant,(int)GrassPlant,(int)GrassPlant},{(int)StrawberryPlant,(int)StrawberryPlant,(int)StrawberryPlant,(int)GrassPlant,(int)GrassPlant}});
			l=new StartingFactory[7];
			l[0]=Storage;
			l[1]=Sugarmaker;
			l[2]=Icecreammaker;
			l[3]=Syrupmaker;
			l[4]=Milkshakemaker;
			e.StartingFactories.Set(l);
			e.StartingProducts.SetSome(new int[]{(int)Grass,30});
			e.SetClimate(Season.Winter,0.3f);
			e.SetGoals(new object[]{Milkshake,30,Wool,30});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 75",210f,80000,2,5,8);
			e.SetAllowedUpTo(Cow,StrawberryPlant,Milkshakemaker);
			e.StartingAnimals.Set(new int[]{0,0,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1,-1},{-1,-1,-1,-1,-1}});
			l=new StartingFactory[8];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Spring,0f);
			e.Story=8;
			e.SetGoals(new object[]{Money,500000});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 76",470f,10000,2,5,8);
			e.SetAllowedUpTo(Cow,StrawberryPlant,Milkshakemaker);
			e.StartingAnimals.Set(new int[]{0,0,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1,-1},{-1,-1,-1,-1,-1}});
			l=new StartingFactory[8];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.StartingProducts.SetSome(new int[]{(int)Grass,30});
			e.SetClimate(Season.Spring,0.5f);
			e.SetGoals(new object[]{Egg,800});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 77",430f,0,2,5,8,true,3);
			e.SetAllowedUpTo(Cow,StrawberryPlant,Cakemaker);
			e.StartingAnimals.Set(new int[]{0,10,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1,-1},{-1,-1,-1,-1,-1}});
			l=new StartingFactory[8];
			l[0]=Storage;
			l[1]=Spinnery.L3;
			l[2]=Weaving.L3;
			l[3]=Sewing.L3;
			l[4]=Spinnery.L3;
			l[5]=Weaving.L3;
			l[6]=Sewing.L3;
			e.StartingFactories.Set(l);
			e.StartingProducts.SetSome(new int[]{(int)Grass,1000});
			e.SetClimate(Season.Spring,0f);
			e.SetGoals(new object[]{Cake,3});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 78",740f,125000,2,5,8);
			e.SetAllowedUpTo(Cow,StrawberryPlant,Cakemaker);
			e.StartingAnimals.Set(new int[]{0,0,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1,-1},{-1,-1,-1,-1,-1}});
			l=new StartingFactory[8];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Spring,0.3f);
			e.SetGoals(new object[]{Money,3000000});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 79",850f,0,2,5,8,true,7);
			e.SetAllowedUpTo(Cow,StrawberryPlant,Cakemaker);
			e.StartingAnimals.Set(new int[]{40,2,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1,-1},{-1,-1,-1,-1,-1}});
			l=new StartingFactory[8];
			// Two slots hold the same Storage.L3 value.
			l[0]=Storage.L3;
			l[1]=Storage.L3;
			e.StartingFactories.Set(l);
			e.StartingProducts.SetSome(new int[]{(int)Grass,2000});
			e.SetClimate(Season.Spring,0f);
			e.SetGoals(new object[]{Bread,30,Pasta,30,Flute,20,Kite,20,Corncob,20});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 80",560f,500000,2,5,8);
			e.SetAllowedUpTo(Cow,StrawberryPlant,Cakemaker);
			e.StartingAnimals.Set(new int[]{0,0,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1,-1},{-1,-1,-1,-1,-1}});
			l=new StartingFactory[8];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Spring,0f);
			e.SetGoals(new object[]{Cake,50});
			Stages.Add(e);

			e=new StageEntry(a++,"Stage 81",920f,50000,2,5,8);
			e.SetAllowedUpTo(Cow,StrawberryPlant,Cakemaker);
			e.StartingAnimals.Set(new int[]{0,0,0});
			e.StartingPlants.Set(new int[,]{{-1,-1,-1,-1,-1},{-1,-1,-1,-1,-1}});
			l=new StartingFactory[8];
			l[0]=Storage;
			e.StartingFactories.Set(l);
			e.SetClimate(Season.Spring,0f);
			// Set only here, on the last stage appended, which ends up as Stages[Stages.Count-1].
			e.Final=true;
			e.SetGoals(new object[]{Lamp,10,Popcorn,10,Tart,10,Milkshake,10,Cake,10});
			Stages.Add(e);
		}

		/// <summary>
		/// Wires one factory level: appends one input ItemCount and one output ItemCount, creates a
		/// fresh Producer and stores it on both the entry and the output product. AddFactory calls
		/// this once for each of the three levels, so the output product keeps the level 3 entry's
		/// Producer. Indexes outside Products make the List indexer throw
		/// ArgumentOutOfRangeException, and calling it twice on one entry appends a second set of
		/// items.
		/// </summary>
		public static void SetProducts(int level,FactoryEntry entry,int productneeded,int productneededcount,int productproduced,int productproducedcount,bool FirstQuality)
		{
			entry.ProductsNeeded.Items.Add(new ItemCount<ProductEntry>(Products[productneeded],productneededcount));
			entry.Products.Items.Add(new ItemCount<ProductEntry>(Products[productproduced],productproducedcount));
			// The Producer pairs the factory's texture and name with the output product's texture
			// and name.
			entry.Producer=new Producer(entry.Texture,entry.Name,Products[productproduced].Texture,Products[productproduced].Name);
			// Overwrites any earlier Producer on this product, so the last factory or level wired
			// for a product wins.
			Products[productproduced].Producer=entry.Producer;
			entry.Producer.AddProduct(Products[productneeded]);
		}

		/// <summary>
		/// Same wiring with two inputs, added in argument order to both ProductsNeeded and the
		/// Producer.
		/// </summary>
		public static void SetProducts(int level,FactoryEntry entry,int productneeded,int productneededcount,int productneeded2,int productneededcount2,int productproduced,int productproducedcount,bool FirstQuality)
		{
			entry.ProductsNeeded.Items.Add(new ItemCount<ProductEntry>(Products[productneeded],productneededcount));
			entry.ProductsNeeded.Items.Add(new ItemCount<ProductEntry>(Products[productneeded2],productneededcount2));
			entry.Products.Items.Add(new ItemCount<ProductEntry>(Products[productproduced],productproducedcount));
			entry.Producer=new Producer(entry.Texture,entry.Name,Products[productproduced].Texture,Products[productproduced].Name);
			Products[productproduced].Producer=entry.Producer;
			entry.Producer.AddProduct(Products[productneeded]);
			entry.Producer.AddProduct(Products[productneeded2]);
		}
		/// <summary>
		/// Same wiring with three inputs, in argument order.
		/// </summary>
		public static void SetProducts(int level,FactoryEntry entry,int productneeded,int productneededcount,int productneeded2,int productneededcount2,int productneeded3,int productneededcount3,int productproduced,int productproducedcount,bool FirstQuality)
		{
			entry.ProductsNeeded.Items.Add(new ItemCount<ProductEntry>(Products[productneeded],productneededcount));
			entry.ProductsNeeded.Items.Add(new ItemCount<ProductEntry>(Products[productneeded2],productneededcount2));
			entry.ProductsNeeded.Items.Add(new ItemCount<ProductEntry>(Products[productneeded3],productneededcount3));
			entry.Products.Items.Add(new ItemCount<ProductEntry>(Products[productproduced],productproducedcount));
			entry.Producer=new Producer(entry.Texture,entry.Name,Products[productproduced].Texture,Products[productproduced].Name);
			Products[productproduced].Producer=entry.Producer;
			entry.Producer.AddProduct(Products[productneeded]);
			entry.Producer.AddProduct(Products[productneeded2]);
			entry.Producer.AddProduct(Products[productneeded3]);
		}
		/// <summary>
		/// Same wiring with six inputs, in argument order; only Cakemaker reaches it.
		/// </summary>
		public static void SetProducts(int level,FactoryEntry entry,int productneeded,int productneededcount,int productneeded2,int productneededcount2,int productneeded3,int productneededcount3,int productneeded4,int productneededcount4,int productneeded5,int productneededcount5,int productneeded6,int productneededcount6,int productproduced,int productproducedcount,bool FirstQuality)
		{
			entry.ProductsNeeded.Items.Add(new ItemCount<ProductEntry>(Products[productneeded],productneededcount));
			entry.ProductsNeeded.Items.Add(new ItemCount<ProductEntry>(Products[productneeded2],productneededcount2));
			entry.ProductsNeeded.Items.Add(new ItemCount<ProductEntry>(Products[productneeded3],productneededcount3));
			entry.ProductsNeeded.Items.Add(new ItemCount<ProductEntry>(Products[productneeded4],productneededcount4));
			entry.ProductsNeeded.Items.Add(new ItemCount<ProductEntry>(Products[productneeded5],productneededcount5));
			entry.ProductsNeeded.Items.Add(new ItemCount<ProductEntry>(Products[productneeded6],productneededcount6));
			entry.Products.Items.Add(new ItemCount<ProductEntry>(Products[productproduced],productproducedcount));
			entry.Producer=new Producer(entry.Texture,entry.Name,Products[productproduced].Texture,Products[productproduced].Name);
			Products[productproduced].Producer=entry.Producer;
			entry.Producer.AddProduct(Products[productneeded]);
			entry.Producer.AddProduct(Products[productneeded2]);
			entry.Producer.AddProduct(Products[productneeded3]);
			entry.Producer.AddProduct(Products[productneeded4]);
			entry.Producer.AddProduct(Products[productneeded5]);
			entry.Producer.AddProduct(Products[productneeded6]);
		}

		/// <summary>
		/// Appends the product, stamps Index with its list position (Count-1, so Grass gets 0) and
		/// returns the same object the list holds. Index stays equal to the position only while
		/// nothing is inserted or removed before it.
		/// </summary>
		public static ProductEntry AddProduct(string name,SymeMex.TextureEntry texture,float price,bool Starter)
		{
			Products.Add(new ProductEntry(name,texture,price));
			Products[Products.Count-1].Index=Products.Count-1;
			return Products[Products.Count-1];
		}

		/// <summary>
		/// Forwards with false as the last argument.
		/// </summary>
		public static ProductEntry AddProduct(string name,SymeMex.TextureEntry texture,float price)
		{
			return Data.AddProduct(name,texture,price,false);
		}

		/// <summary>
		/// Builds level 1 at the base price with a product count of 1, then appends levels 2 and 3
		/// with counts 2 and 3. Prices use integer arithmetic: baseprice/2 truncates, so 25 gives
		/// 37, while 2*baseprice/2 evaluates left to right and equals baseprice, so level 3 costs
		/// exactly double.
		/// </summary>
		public static PlantType AddPlant(string name,SymeMex.TextureEntry texture,ProductEntry product,int baseprice,float grow)
		{
			Plants.Add(new PlantType(1,name,texture,product,baseprice,0,grow,1));
			// Upgrade cost is base times PlantLevelRatio: 25*10=250 for Wheat.
			Plants[Plants.Count-1].AddLevel(new PlantEntry(2,name,texture,product,baseprice+baseprice/2,baseprice*PlantLevelRatio,grow,2));
			// Upgrade cost is base times PlantLevelRatio2: 25*20=500 for Wheat.
			Plants[Plants.Count-1].AddLevel(new PlantEntry(3,name,texture,product,baseprice+2*baseprice/2,baseprice*PlantLevelRatio2,grow,3));
			Plants[Plants.Count-1].Index=Plants.Count-1;
			return Plants[Plants.Count-1];
		}

		/// <summary>
		/// Level prices are base times 2 and 3, upgrade costs are the level price and its double,
		/// and counts are productcount, twice it, and three times it plus one: for Grass 5, 10 and
		/// 16.
		/// </summary>
		public static PlantType AddPlant(string name,SymeMex.TextureEntry texture,ProductEntry product,int baseprice,int levelprice,int productcount,float grow)
		{
			Plants.Add(new PlantType(1,name,texture,product,baseprice,0,grow,productcount));
			Plants[Plants.Count-1].AddLevel(new PlantEntry(2,name,texture,product,baseprice*2,levelprice,grow,productcount*2));
			Plants[Plants.Count-1].AddLevel(new PlantEntry(3,name,texture,product,baseprice*3,levelprice*2,grow,productcount*3+1));
			Plants[Plants.Count-1].Index=Plants.Count-1;
			return Plants[Plants.Count-1];
		}

		/// <summary>
		/// Builds a three-level factory with one input. Each level is priced at profit times 5, 6
		/// and 7, runs for 60*time, and takes (int)(60*time*2) for quality, truncated toward zero.
		/// Each SetProducts call must follow the AddLevel that creates Levels[1] or Levels[2], or
		/// the index is out of range. The factory is appended and its Index stamped with its list
		/// position.
		/// </summary>
		public static FactoryType AddFactory(string name,List<SymeMex.TextureEntry> textures,int productneeded,int productproduced,int profit,float time,bool FirstQuality)
		{
			// Mill example: profit 14 gives 70, and time 7.5 gives 450 and a quality time of 900.
			FactoryType factory=new FactoryType(1,name,textures,profit*FactoryPriceRatio,60*time,(int)(60*time*QualityTimeRatio));
			SetProducts(1,factory.Levels[0],productneeded,1,productproduced,1,FirstQuality);
			factory.AddLevel(new FactoryEntry(2,name,textures,profit*FactoryPriceRatio2,60*time,(int)(60*time*QualityTimeRatio)));
			SetProducts(2,factory.Levels[1],productneeded,1,productproduced,1,FirstQuality);
			factory.AddLevel(new FactoryEntry(3,name,textures,profit*FactoryPriceRatio3,60*time,(int)(60*time*QualityTimeRatio)));
			SetProducts(3,factory.Levels[2],productneeded,1,productproduced,1,FirstQuality);
			Factories.Add(factory);
			Factories[Factories.Count-1].Index=Factories.Count-1;
			return Factories[Factories.Count-1];
		}

		/// <summary>
		/// Forwards with false as the last argument.
		/// </summary>
		public static FactoryType AddFactory(string name,List<SymeMex.TextureEntry> textures,int productneeded,int productproduced,int profit,float time)
		{
			return AddFactory(name,textures,productneeded,productproduced,profit,time,false);
		}

		/// <summary>
		/// Same three-level build with two inputs, each needed once per run at every level.
		/// </summary>
		public static FactoryType AddFactory(string name,List<SymeMex.TextureEntry> textures,int productneeded,int productneeded2,int productproduced,int profit,float time,bool FirstQuality)
		{
			FactoryType factory=new FactoryType(1,name,textures,profit*FactoryPriceRatio,60*time,(int)(60*time*QualityTimeRatio));
			SetProducts(1,factory.Levels[0],productneeded,1,productneeded2,1,productproduced,1,FirstQuality);
			factory.AddLevel(new FactoryEntry(2,name,textures,profit*FactoryPriceRatio2,60*time,(int)(60*time*QualityTimeRatio)));
			SetProducts(2,factory.Levels[1],productneeded,1,productneeded2,1,productproduced,1,FirstQuality);
			factory.AddLevel(new FactoryEntry(3,name,textures,profit*FactoryPriceRatio3,60*time,(int)(60*time*QualityTimeRatio)));
			SetProducts(3,factory.Levels[2],productneeded,1,productneeded2,1,productproduced,1,FirstQuality);
			Factories.Add(factory);
			Factories[Factories.Count-1].Index=Factories.Count-1;
			return Factories[Factories.Count-1];
		}

		/// <summary>
		/// Forwards with false as the last argument.
		/// </summary>
		public static FactoryType AddFactory(string name,List<SymeMex.TextureEntry> textures,int productneeded,int productneeded2,int productproduced,int profit,float time)
		{
			return AddFactory(name,textures,productneeded,productneeded2,productproduced,profit,time,false);
		}

		/// <summary>
		/// Same three-level build with three inputs.
		/// </summary>
		public static FactoryType AddFactory(string name,List<SymeMex.TextureEntry> textures,int productneeded,int productneeded2,int productneeded3,int productproduced,int profit,float time,bool FirstQuality)
		{
			FactoryType factory=new FactoryType(1,name,textures,profit*FactoryPriceRatio,60*time,(int)(60*time*QualityTimeRatio));
			SetProducts(1,factory.Levels[0],productneeded,1,productneeded2,1,productneeded3,1,productproduced,1,FirstQuality);
			factory.AddLevel(new FactoryEntry(2,name,textures,profit*FactoryPriceRatio2,60*time,(int)(60*time*QualityTimeRatio)));
			SetProducts(2,factory.Levels[1],productneeded,1,productneeded2,1,productneeded3,1,productproduced,1,FirstQuality);
			factory.AddLevel(new FactoryEntry(3,name,textures,profit*FactoryPriceRatio3,60*time,(int)(60*time*QualityTimeRatio)));
			SetProducts(3,factory.Levels[2],productneeded,1,productneeded2,1,productneeded3,1,productproduced,1,FirstQuality);
			Factories.Add(factory);
			Factories[Factories.Count-1].Index=Factories.Count-1;
			return Factories[Factories.Count-1];
		}

		/// <summary>
		/// Forwards with false as the last argument.
		/// </summary>
		public static FactoryType AddFactory(string name,List<SymeMex.TextureEntry> textures,int productneeded,int productneeded2,int productneeded3,int productproduced,int profit,float time)
		{
			return AddFactory(name,textures,productneeded,productneeded2,productneeded3,productproduced,profit,time,false);
		}

		/// <summary>
		/// Same three-level build with six inputs; every input and the output use a count of 1.
		/// </summary>
		public static FactoryType AddFactory(string name,List<SymeMex.TextureEntry> textures,int productneeded,int productneeded2,int productneeded3,int productneeded4,int productneeded5,int productneeded6,int productproduced,int profit,float time,bool FirstQuality)
		{
			FactoryType factory=new FactoryType(1,name,textures,profit*FactoryPriceRatio,60*time,(int)(60*time*QualityTimeRatio));
			SetProducts(1,factory.Levels[0],productneeded,1,productneeded2,1,productneeded3,1,productneeded4,1,productneeded5,1,productneeded6,1,productproduced,1,FirstQuality);
			factory.AddLevel(new FactoryEntry(2,name,textures,profit*FactoryPriceRatio2,60*time,(int)(60*time*QualityTimeRatio)));
			SetProducts(2,factory.Levels[1],productneeded,1,productneeded2,1,productneeded3,1,productneeded4,1,productneeded5,1,productneeded6,1,productproduced,1,FirstQuality);
			factory.AddLevel(new FactoryEntry(3,name,textures,profit*FactoryPriceRatio3,60*time,(int)(60*time*QualityTimeRatio)));
			SetProducts(3,factory.Levels[2],productneeded,1,productneeded2,1,productneeded3,1,productneeded4,1,productneeded5,1,productneeded6,1,productproduced,1,FirstQuality);
			Factories.Add(factory);
			Factories[Factories.Count-1].Index=Factories.Count-1;
			return Factories[Factories.Count-1];
		}

		/// <summary>
		/// Forwards with false as the last argument.
		/// </summary>
		public static FactoryType AddFactory(string name,List<SymeMex.TextureEntry> textures,int productneeded,int productneeded2,int productneeded3,int productneeded4,int productneeded5,int productneeded6,int productproduced,int profit,float time)
		{
			return AddFactory(name,textures,productneeded,productneeded2,productneeded3,productneeded4,productneeded5,productneeded6,productproduced,profit,time,false);
		}

		/// <summary>
		/// Appends the animal, stamps Index with its list position and returns it; the three calls
		/// above give Chicken 0, Sheep 1 and Cow 2.
		/// </summary>
		public static AnimalEntry AddAnimal(string name,List<SymeMex.TextureEntry> textures,float speed,float run,ProductEntry product,int price,float hungry,int food,int produceatfood)
		{
			Animals.Add(new AnimalEntry(name,textures,speed,run,product,price,hungry,food,produceatfood));
			Animals[Animals.Count-1].Index=Animals.Count-1;
			return Animals[Animals.Count-1];
		}
	}
}
