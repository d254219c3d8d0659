/*
 * Confirmation action that clears a stage's factory slot at a stored index by placing an
 * EmptyFactoryTile there, then hides the stage tooltip and plays the factory sound.
 */
using System;
using SymeMex;
using Action = SymeMex.Action;

namespace DalbeNix
{
    public class DeleteFactoryAction : Action
    {
        private Stage Stage;
        private int Index;

        public DeleteFactoryAction(Stage stage, int index)
        {
            Stage = stage;
            Index = index;
        }

        public void Execute()
        {
            Stage.Factories.SetItem(Index, new EmptyFactoryTile(Stage));
            Stage.Tooltip.Hide(0);
            Sounds.Factory.Play();
        }
    }
}
