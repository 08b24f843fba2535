/*
 * A hand appears in certain rooms, plays its animation, hides and repeats after a pause.
 * Initialise looks up the current room in Data for the position and starts a 48-update countdown.
 * Update counts down and enables the mobile when the count hits zero, and runs base.Update only
 * while the count is zero. When the mobile is left disabled after an update, Mobile_Updated
 * restarts the countdown.
 */
using System.Collections.Generic;
using System.Drawing;

using Pyjamarama.Game;

namespace Pyjamarama.Events
{
  public class Hand : RoomEvent
  {
    const int StartFrame = 0xad;
    const int EndFrame = 0xb3;

    class HandData
    {
      public HandData(int room, int x, int y)
      {
        Room = room;
        Position = new Point(x, y);
      }

      public int Room { get; private set; }
      public Point Position { get; private set; }
    }

    const int CountDownStart = 48;

    /// <summary>
    /// Each entry pairs a room number, compared against game.Person.Room, with the hand's position
    /// in that room.
    /// </summary>
    static IList<HandData> Data = new List<HandData>(new HandData[]
    {
      new HandData(0x02, 0x68, 0xa8),
      new HandData(0x09, 0x40, 0xa8),
      new HandData(0x0d, 0x60, 0xa8),
      new HandData(0x10, 0xa0, 0xa8),
      new HandData(0x14, 0xa8, 0xa8),
      new HandData(0x18, 0x88, 0x78),
      new HandData(0x1B, 0x20, 0x90),
      new HandData(0x0C, 0xD8, 0x88)

    });

    public int CountDown { get; set; }

    public Hand()
    {
      Mobile mobile = new Mobile
      {
        Enabled = false,
        StartFrame = StartFrame,
        Frame = StartFrame,
        EndFrame = EndFrame,
        HitPoints = 2,
        Frequency = 3,
        Loop = false
      };
      mobile.Updated += Mobile_Updated;
      Add(mobile);
    }

    public override void Initialise(IGameContainer game)
    {
      int currentRoom = game.Person.Room;

      foreach(var item in Data)
      {
        // There is no break, so if a room appeared twice the last entry would win; with no match
        // the position stays as it was.
        if(currentRoom == item.Room)
        {
          this[0].Position = item.Position;
          this[0].Frame = StartFrame;
        }
      }
      CountDown = CountDownStart;
    }

    public override void Update(IGameContainer game)
    {
      // This guard stops the count at zero and keeps it there while the animation plays.
      if(CountDown > 0)
      {
        if(--CountDown == 0)
        {
          this[0].Enabled = true;
          this[0].Frame = StartFrame;
        }
      }
      // This is checked after the decrement, so base.Update also runs on the same update that
      // enables the hand.
      if(CountDown == 0)
      {
        base.Update(game);
      }
    }

    private void Mobile_Updated(object sender, System.EventArgs e)
    {
      IAnimation animation = sender as IAnimation;
      // A disabled sender here restarts the 48-update wait, and Update re-enables the hand when
      // the wait ends.
      if(animation != null && !animation.Enabled)
      {
        CountDown = CountDownStart; // wait before restarting animation
      }
    }
  }
}
