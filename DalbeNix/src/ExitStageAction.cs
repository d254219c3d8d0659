/*
 * Confirmation action that stops the music, wind, bird and rain sounds, starts the menu music, and
 * tells the pause screen to leave the stage by setting its exit flag.
 */
using System;
using SymeMex;
using Action = SymeMex.Action;

namespace DalbeNix
{
    public class ExitStageAction : Action
    {
        private Pause PauseScreen;
        private Stage Stage;

        public ExitStageAction(Pause pausescreen, Stage stage)
        {
            PauseScreen = pausescreen;
            Stage = stage;
        }

        public void Execute()
        {
            Sounds.Music.Stop(1);
            Sounds.Wind.Stop(1);
            Sounds.Bird.Stop(1);
            Sounds.Rain.Stop(1);
            Sounds.MenuMusic.Play(1);

            PauseScreen.exit = true;
        }
    }
}
