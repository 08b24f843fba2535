/*
 * A ball rolls right from (8, 48) and drifts down a pixel per step once X reaches 26. At X 176 it
 * drops 2 per update, and at row 170 it restarts at the start point.
 */
using System.Drawing;

using Pyjamarama.Game;

namespace Pyjamarama.Events
{
  public class RollingBall : RoomEvent
  {
    static readonly Point StartPoint = new Point(8, 48);

    public RollingBall()
    {
    }

    public override void Initialise(IGameContainer game)
    {
      // Clear followed by Add builds a fresh ball on each Initialise, so there is exactly one
      // mobile at index 0.
      this.Clear();
      this.Add(new Mobile { Position = StartPoint, StartFrame = 0x8d, Frame = 0x8d, EndFrame = 0x90, HitPoints = 10, Loop = true, Enabled = true });
    }

    public override void Update(IGameContainer game)
    {
      var p = this[0].Position;
      // Tracing from the start: X hits 176 after 84 steps with Y at 124, then 23 drops of 2 reach
      // 170.
      if(p.X == 176)
      {
        p.Y += 2;
        if(p.Y >= 170)
        {
          p = StartPoint;
        }
      }
      else
      {
        p.X += 2;
        if(p.X >= 26)
        {
          p.Y++;
        }
      }

      this[0].Position = p;

      base.Update(game);
    }
  }
}
