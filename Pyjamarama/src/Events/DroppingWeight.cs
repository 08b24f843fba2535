/*
 * A rope and a weight hang still for 100 updates, then both drop 2 pixels per update until each
 * reaches its own stop row. Item.Y holds that stop row. Update counts down and starts the drop,
 * and Mobile_Updated clears the velocity once the stop row is reached.
 */
using System.Drawing;

using Pyjamarama.Game;

namespace Pyjamarama.Events
{
  public class DroppingWeight : RoomEvent
  {
    const int PositionX = 136;
    const int PositionY = 48;

    const int CountFrom = 100;

    const int Rope = 127;
    const int Weight = 128;

    /// <summary>
    /// Y is the stop row, not the position: 112 for the rope and 128 for the weight.
    /// </summary>
    class Item : Mobile
    {
      public int Y { get; set; }
    }

    int CountDown { get; set; }

    public DroppingWeight()
    {
      Mobile weight = new Item
      {
        Enabled = true,
        Loop = true,
        StartFrame = Rope,
        Y = 112,
        HitPoints = 2
      };
      weight.Updated += Mobile_Updated;
      Add(weight);

      // Y = Weight reuses the frame constant as the stop row, giving the value 128.
      weight = new Item
      {
        Enabled = true,
        Loop = true,
        StartFrame = Weight,
        Y = Weight,
        HitPoints = 2
      };
      weight.Updated += Mobile_Updated;
      Add(weight);

    }

    public override void Initialise(IGameContainer game)
    {
      base.Initialise(game);
      this[0].Position = new Point(PositionX, PositionY);
      this[1].Position = new Point(PositionX, 64);
      // clear the velocity for the weight
      this[0].Velocity = new Point(0, 0);
      this[1].Velocity = new Point(0, 0);
      CountDown = CountFrom;
    }

    public override void Update(IGameContainer game)
    {
      base.Update(game);

      // Counting down from 100, the drop starts on the 100th update after Initialise. Later calls
      // take the count below zero, so the drop starts only once per Initialise.
      if(--CountDown == 0)
      {
        this[0].Velocity = new Point(0, 2);
        this[1].Velocity = new Point(0, 2);
      }
    }

    public void Mobile_Updated(object sender, System.EventArgs e)
    {
      Item item = sender as Item;

      if(item != null)
      {
        // The rope goes from 48 to 112 and the weight from 64 to 128, each in 32 steps of 2, so
        // both stop together on exact rows.
        if(item.Position.Y >= item.Y)
        {
          item.Velocity = Point.Empty;
        }
      }
    }
  }
}
