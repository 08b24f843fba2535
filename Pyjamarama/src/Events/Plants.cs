/*
 * Two plants on row 168, at X 72 and 168, animate and can harm the person. On every Update they
 * get Frequency 100000 and 0 hit points while the bucket flag is set and BucketIndex is carried or
 * lies in the current room's slot. Otherwise they get Frequency 1 and 8 hit points.
 */
using Pyjamarama.Game;

using System.Drawing;

namespace Pyjamarama.Events
{
  public class Plants : RoomEvent
  {
    const int StartFrame = 0x75;
    const int EndFrame = 0x7A;
    const int BucketIndex = 0x10;

    public Plants()
    {
      int x = 72;
      int y = 168;
      for(int i = 0; i < 2; i++)
      {
        Add(new Mobile { Enabled = true, Loop = true, StartFrame = StartFrame, Frame = StartFrame, EndFrame = EndFrame, Position = new Point(x, y) });
        x = 168;
      }
    }

    public override void Update(IGameContainer game)
    {
      const int NoPlants = 100000;
      // This is evaluated on each update, so the plants follow the bucket at once.
      bool needsWatering = game.Flags[FlagsNames.Bucket].Value > 0 && (game.Person.Inventory.IsCarrying(BucketIndex) || game.Rooms[game.Person.Room].Slot.ObjectIndex == BucketIndex);
      int frequency = needsWatering ? NoPlants : 1;
      int hitPoints = needsWatering ? 0 : 8;

      this[0].Frequency = frequency;
      this[1].Frequency = frequency;
      this[0].HitPoints = hitPoints;
      this[1].HitPoints = hitPoints;

      base.Update(game);
    }
  }
}
