using System;

namespace DalbeNix
{
#if WINDOWS || XBOX
    /// <summary>
    /// The main class.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                return;
            }

            if (!args[0].Equals("b8c097icown98217xj9m"))
            {
                return;
            }

            using (Game1 game = new Game1())
            {
                game.Run();
            }
        }
    }
#endif
}
