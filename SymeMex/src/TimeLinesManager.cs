/*
 * A game component that advances one current timeline per update and switches between timelines,
 * restarting the new one only when its StartType is Restart.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace SymeMex
{
    public class TimeLinesManager : GameComponent
    {
        public TimeLine CurrentTimeLine;

        public List<TimeLine> TimeLines = new List<TimeLine>();

        public TimeLinesManager(Game game)
            : base(game)
        {

        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            // CurrentTimeLine must be set through SetCurrentTimeLine before the first Update,
            // since it is used without a null check.
            CurrentTimeLine.Update(gameTime);
            base.Update(gameTime);
        }

        public void SetCurrentTimeLine(TimeLine timeline)
        {
            CurrentTimeLine = timeline;
            if (timeline.StartType == TimeLineStartType.Restart)
            {
                CurrentTimeLine.Restart();
            }
        }
    }
}
