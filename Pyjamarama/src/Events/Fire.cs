/*
 * A single animated fire at (224, 152). Its start frame and whether it does harm depend on whether
 * FireExtinguisher is carried when the room is initialised.
 */
using System.Drawing;
using ZXSpectrum;

using Pyjamarama.Game;

namespace Pyjamarama.Events
{
  public class Fire : RoomEvent
  {
    const int TileLast = 0x86;
    const int TileFirst = 0x81;
    const int FireExtinguisher = 0xa;

    public Fire()
    {
      Add(new Mobile { Enabled = true, Loop = true, StartFrame = TileFirst, EndFrame = TileLast, Position = new Point(224, 152) });
    }

    public override void Initialise(IGameContainer game)
    {
      if(game.Person.Inventory.IsCarrying(FireExtinguisher))
      {
        // TileFirst + 4 is 0x85, and with 0 hit points the fire does no harm. This is checked only
        // here, so picking the item up inside the room changes nothing until the next Initialise.
        this[0].StartFrame = TileFirst + 4;
        this[0].HitPoints = 0;
      }
      else
      {
        this[0].StartFrame = TileFirst;
        this[0].HitPoints = 0x10;
      }
      base.Initialise(game);
    }
  }
}
