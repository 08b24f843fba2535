/*
 * Six invaders in two rows of three move left at 2 pixels per update within LimitBounds.
 * Initialise places them from initData on row 48 when the laser gun flag is set and LaserGun is
 * either carried or in the current room's slot. Otherwise they go on row 112.
 */
using System.Drawing;
using ZXSpectrum;
using Pyjamarama.Game;

namespace Pyjamarama.Events
{
  public class Invaders : RoomEvent
  {
    const int LaserGun = 0xd;
    const int MaxInvaders = 6;
    struct Invader
    {
      public int X;
      public int DX;
      public int Yoffset;
      public Invader(int x, int dx, int y)
      {
        this.X = x;
        this.DX = dx;
        this.Yoffset = y;
      }
    }

    /// <summary>
    /// initData is read by index for each invader, so it needs MaxInvaders entries. X values 220,
    /// 196 and 172 repeat with a Y offset of 0 or 24.
    /// </summary>
    static Invader[] initData = new Invader[]
    {
      new Invader(220, -2, 0),
      new Invader(196, -2, 0),
      new Invader(172, -2, 0),
      new Invader(220, -2, 24),
      new Invader(196, -2, 24),
      new Invader(172, -2, 24),
    };

    const int HighY = 48;
    const int LowY = 112;

    public Invaders()
    {
      for(int i = 0; i < MaxInvaders; i++)
      {
        Mobile mobile = new Mobile
        {
          Enabled = true,
          Loop = true,
          StartFrame = 0x99,
          EndFrame = 0x9b,
          LimitBounds = new Rectangle(50, 0, 184, 512),
          HitPoints = 3,
          Frequency = 3
        };

        Add(mobile);
      }
    }

    public override void Initialise(IGameContainer game)
    {
      base.Initialise(game);
      var laserGun = game.Flags[FlagsNames.LaserGun].Value != 0;
      var isCarrying = game.Person.Inventory.IsCarrying(LaserGun);
      var isRoomGun = game.Rooms[game.Person.Room].Slot.ObjectIndex == LaserGun;
      // For example, with the high row the two rows sit at 48 and 72; otherwise they sit at 112
      // and 136.
      int y = laserGun && (isCarrying || isRoomGun) ? HighY : LowY;

      for(int i = 0; i < MaxInvaders; i++)
      {
        this[i].Position = new Point(initData[i].X, initData[i].Yoffset + y);
        // Velocity is also reset here, so each Initialise restarts every invader moving left.
        this[i].Velocity = new Point(initData[i].DX, 0);
      }
    }

    public override void Update(IGameContainer game)
    {
      base.Update(game);
    }
  }
}
