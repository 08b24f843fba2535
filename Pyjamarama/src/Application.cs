using System.Drawing;
using System;
using System.IO;
using System.Reflection;
using Platform;
using Pyjamarama.Game;

namespace Pyjamarama
{
	/// <summary>
	/// Global properties for the game. These are fixed values.
	/// </summary>
	internal class Application
	{
        // Constructor: Private.
        private Application() { }
		
		#region Properties
        // Singleton object to this class.
		private static Application Singleton
		{ get; set; }

        // Screen property.
        private IScreen Screen
        {  get; set; }

        // Image library.
        private IImageLibrary ImageLibrary
        { get; set; }

        // Sound Library.
        private ISoundLibrary SoundLibrary
        { get; set; }

        // Tiles.
        private ITiles Tiles
        { get; set; }

        // Bitmaps.
        private IBitmaps Bitmaps
        { get; set; }

        // The furniture.
        private IFurniture Furniture
        { get; set; }

        // Energy bar bitmaps.
        private IEnergyBitmaps Energy
        { get; set; }

        // The actual game that has registered with this object.
        internal IGame Game
        { get; private set; }

        // The game form.
        private IPlatform GameForm { get; set; }

        // Messages.
        private IMessages Messages
        { get; set; }

        // Keyboard.
        internal static IKeyboard Keyboard { get; private set; }
		#endregion Properties		

        // Method used by the game to get the registered service object of the specified type.
        public static object GetService<T>()
        {
            // GetService only works after RegisterGame has created the singleton; any earlier call
            // throws.
            if (Singleton == null)
                throw new NullReferenceException("Application must be registered by Application.RegisterGame first.");

            object ret = null;

            Type t = typeof(T);

            // Types are matched exactly against this fixed list. Any other type leaves ret null
            // and throws below.
            if (t == typeof(IApplication))
                ret = Singleton;
            else if (t == typeof(IGame))
                ret = Singleton.Game;
            else if (t == typeof(ITiles))
                ret = Singleton.Tiles;
            else if (t == typeof(IBitmaps))
                ret = Singleton.Bitmaps;
            else if (t == typeof(IEnergyBitmaps))
                ret = Singleton.Energy;
            else if (t == typeof(IScreen))
                ret = Singleton.Screen;
            else if (t == typeof(IMessages))
                ret = Singleton.Messages;
            else if (t == typeof(IFurniture))
                ret = Singleton.Furniture;
            else if (t == typeof(IImageLibrary))
                ret = Singleton.ImageLibrary;
            else if (t == typeof(ISoundLibrary))
                ret = Singleton.SoundLibrary;

            // This also throws for a listed type whose service is still unset. For example,
            // Furniture is only assigned near the end of RegisterGame.
            if (ret == null)
                throw new ArgumentNullException(string.Format("Type {0} cannot be cast for the Application service provider.", typeof(T).Name));

            return ret;
        }

        // A method to register the game actually being played and then kick it off.
        public static void RegisterGame(IGame game)
        {
            if (game == null)
                throw new ArgumentNullException("game");

            // A repeat call reuses the existing singleton and overwrites every service on it.
            if (Singleton == null)
                Singleton = new Application();

            var directory = Directory.GetCurrentDirectory();
            var resources = Path.Combine(directory, @"resources");
            // The platform assembly and the resources folder are both located from the current
            // working directory.
            var plat = Path.Combine(directory, @"Pal.dll");

            Singleton.Game = game;
            // The named type must implement IPlatform. Otherwise 'as' yields null and the calls
            // that follow fail.
            var platform = Assembly.LoadFrom(plat).CreateInstance("Pal.GameForm") as IPlatform;
            Singleton.GameForm = platform;

            // Both libraries must be deserialized before Tiles, Bitmaps and EnergyBitmaps are
            // initialised, because those read their images by name from the image library.
            platform.Initialise(game);
            platform.ImageLibrary.Deserialize(resources);
            platform.SoundLibrary.Deserialize(resources);

            // Initialise the resources.
            platform.Tiles.Initialise(platform.ImageLibrary["tiles"], new Size(8, 8), 32);
            platform.Bitmaps.Initialise(platform.ImageLibrary["bitmaps"], new Size(16, 16), 8);
            platform.EnergyBitmaps.Initialise(platform.ImageLibrary["energy"], new Size(24, 32), 1);
            Keyboard = platform.Keyboard;

            Singleton.Screen = platform.Screen;
            Singleton.Bitmaps = platform.Bitmaps;
            Singleton.Tiles = platform.Tiles;
            Singleton.Energy = platform.EnergyBitmaps;
            Singleton.ImageLibrary = platform.ImageLibrary;
            Singleton.SoundLibrary = platform.SoundLibrary;

            // Every service is assigned before Game.Initialise below, because the acts fetch them
            // through GetService during their own initialisation.
            Singleton.Messages = new Messages();
            Singleton.Furniture = new Furniture();

            // Initialise the game.
            Singleton.Game.Initialise();

            // Start the game running.
            platform.Run();
        }

        // Method called to create an IImage object. The type is actually platform dependant
        // this just creates an object in the Platform for the user to draw to.
        public static IImage CreateImage(int width, int height) { return new Pal.ImageWrapper(width, height); }
	}
}
