/*
 * Two books fall one pixel per update and wrap back up, hurting the person unless CrashHelmet is
 * carried. Mobile_Updating sets the hit points before each update, and Mobile_Updated moves a book
 * that reaches row 128 back to row 70.
 */
using System.Drawing;

using Pyjamarama.Game;

namespace Pyjamarama.Events
{
  public class Books : RoomEvent
  {
    const int CrashHelmet = 0xf;

    public Books()
    {
      const int BookTile = 0x7a;
      int frame = BookTile;
      for(int i = 0; i < 2; i++)
      {
        Mobile mobile = new Mobile { Enabled = true, StartFrame = frame, Loop = true, Velocity = new Point(0, 1) };
        mobile.Updated += Mobile_Updated;
        mobile.Updating += Mobile_Updating;
        Add(mobile);
        // This is set after the first Add, so the first book uses BookTile and the second uses
        // BookTile + 77, which is 0xc7.
        frame = BookTile + 77;
      }
    }

    public override void Initialise(IGameContainer game)
    {
      base.Initialise(game);
      this[0].Position = new Point(112, 88);
      this[1].Position = new Point(112, 119);
    }

    private void Mobile_Updating(object sender, Mobile.MobileEventArgs e)
    {
      IGameContainer game = e.Game;
      Mobile mobile = sender as Mobile;

      if(mobile != null)
      {
        // The hit points are recomputed on every update, so picking up or dropping the helmet
        // takes effect at once.
        int hitPoints = 0x10;
        if(game.Person.Inventory.IsCarrying(CrashHelmet))
        {
          hitPoints = 0;
        }
        mobile.HitPoints = hitPoints;
      }
    }

    private void Mobile_Updated(object sender, System.EventArgs e)
    {
      Mobile mobile = sender as Mobile;

      if(mobile != null)
      {
        Point p = mobile.Position;
        // A book starting at Y 119 reaches 128 after 9 one-pixel steps and then restarts at 70.
        if(p.Y >= 128)
        {
          p.Y = 70;
          mobile.Position = p;
        }
      }
    }
  }
}
