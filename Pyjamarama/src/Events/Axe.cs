/*
 * A single looping axe mobile moves with velocity (1, 4) inside its LimitBounds, and
 * Mobile_Updated sends it back to (8, 152) once its X reaches 232.
 */
using System.Drawing;

using Pyjamarama.Game;

namespace Pyjamarama.Events
{
  public class Axe : RoomEvent
  {
    public Axe()
    {
      const int StartFrame = 0xb3;
      const int EndFrame = 0xbb;
      const int Velocity = 4;
      Mobile mobile = new Mobile
      {
        Enabled = true,
        Loop = true,
        Frame = StartFrame,
        StartFrame = StartFrame,
        EndFrame = EndFrame,
        Velocity = new Point(1, Velocity),
        Frequency = 2,
        HitPoints = 5,
        LimitBounds = new Rectangle(-16, Room.TopMargin, 512, 120)
      };
      mobile.Updated += Mobile_Updated;
      Add(mobile);
    }

    public override void Initialise(IGameContainer game)
    {
      base.Initialise(game);
      this[0].Position = new Point(100, 58);
    }

    private void Mobile_Updated(object sender, System.EventArgs e)
    {
      Point p = this[0].Position;
      // This reads this[0] rather than the sender, which works because the constructor adds
      // exactly one mobile.
      if(p.X >= 232)
      {
        // Any X of 232 or more triggers the jump, so an overshoot past 232 is still caught.
        this[0].Position = new Point(8, 152);
      }
    }
  }
}
