/*
 * Three looping guardians move up and down between two rows. The constructor gives each one a
 * downward velocity of 2 and hooks Mobile_Updated, which flips the vertical velocity whenever a
 * guardian sits exactly on row 48 or 170. Initialise sets where each one starts.
 */
using System.Drawing;

using Pyjamarama.Game;


namespace Pyjamarama.Events
{
  public class Angels : RoomEvent
  {
    const int StartFrame = 0x93;
    const int EndFrame = 0x99;

    public Angels()
    {
      for(int i = 0; i < 3; i++)
      {
        var guardian = new Mobile
        {
          Enabled = true,
          StartFrame = StartFrame,
          Frame = StartFrame,
          EndFrame = EndFrame,
          Velocity = new Point(0, 2),
          HitPoints = 4,
          Loop = true
        };
        guardian.Updated += Mobile_Updated;
        Add(guardian);
      }
    }

    public override void Initialise(IGameContainer game)
    {
      // Indexes follow the Add order in the constructor, so this[0] to this[2] are the three
      // guardians.
      this[0].Position = new Point(120, 50);
      this[1].Position = new Point(56, 100);
      this[2].Position = new Point(184, 80);
    }

    private void Mobile_Updated(object sender, System.EventArgs e)
    {
      IMobile mob = sender as IMobile;

      if(mob != null)
      {
        // The test is exact, so Y must land on 48 or 170. The even start rows 50, 100 and 80 with
        // a step of 2 keep Y on even values; for example, 50 reaches 170 after 60 steps.
        if(mob.Position.Y == 170 || mob.Position.Y == 48)
        {
          var velocity = mob.Velocity;
          velocity.Y = -velocity.Y;
          mob.Velocity = velocity; 
        }
      }
    }
  }
}
