/*
 * Confirmation action that removes one profile from BaseGame.Profiles and then re-applies
 * whichever profile is current afterward, skipping that step when none remains current.
 */
using System;
using System.Collections.Generic;
using SymeMex;
using Action = SymeMex.Action;

namespace DalbeNix
{
    public class DeleteProfileAction : Action
    {
        private Profile Profile;

        public DeleteProfileAction(Profile profile)
        {
            Profile = profile;
        }

        public void Execute()
        {
            BaseGame.Profiles.Remove(Profile);
            if (BaseGame.Profiles.CurrentProfile!=null)
            {
                BaseGame.Profiles.CurrentProfile.Apply();
            }
        }
    }
}
