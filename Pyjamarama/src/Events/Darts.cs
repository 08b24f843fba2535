/*
 * Two darts fly right at 2 pixels per update, one from (8, 136) and one from (120, 168).
 * Mobile_Updating wraps each dart back to X 8, on the same row, once it reaches 240 or more.
 */
using System.Drawing;

using Pyjamarama.Game;

namespace Pyjamarama.Events
{
  public class Darts : RoomEvent
  {
    public Darts()
    {
      for(int i = 0; i < 2; i++)
      {
        Mobile mobile = new Mobile
        {
          Enabled = true,
          Loop = true,
          Frame = 0x90,
          StartFrame = 0x90,
          EndFrame = 0x93,
          Frequency = 2,
          Velocity = new Point(2, 0),
          HitPoints = 1
        };
        mobile.Updating += Mobile_Updating;
        Add(mobile);
      }
    }

    public override void Initialise(IGameContainer game)
    {
      base.Initialise(game);
      this[0].Position = new Point(8, 136);
      this[1].Position = new Point(120, 168);
    }

    private void Mobile_Updating(object sender, System.EventArgs e)
    {
      var mobile = sender as IMobile;

      if(mobile != null)
      {
        var position = mobile.Position;
        // Using >= rather than == still wraps a dart whose X skips past 240.
        if(position.X >= 240)
        {
          position.X = 8;
          mobile.Position = position;
        }
      }
    }
  }
}
