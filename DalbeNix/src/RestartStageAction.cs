/*
 * Confirmation action that stops the music, wind, bird and rain sounds and sets the pause screen's
 * restart flag. Unlike exiting, it starts no menu music.
 */
using System;
using SymeMex;
using Action = SymeMex.Action;

namespace DalbeNix
{
    public class RestartStageAction : Action
    {
        private Pause PauseScreen;
        private Stage Stage;

        public RestartStageAction(Pause pausescreen, Stage stage)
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

            PauseScreen.restart = true;
        }
    }
}
