/*
 * Three ghosts drift diagonally inside a fixed LimitBounds rectangle, using frames 0xbb to 0xbf
 * and colour attribute 0x47. Each ghost takes its velocity from Directions by index, and
 * Initialise sets their start points.
 */
using System.Drawing;

using ZXSpectrum;

using Pyjamarama.Game;

namespace Pyjamarama.Events
{
  public class Ghosts : RoomEvent
  {
    private const int MaxGhosts = 3;

    /// <summary>
    /// Directions is indexed by ghost number, so it needs at least MaxGhosts entries; raising
    /// MaxGhosts alone would make the constructor throw.
    /// </summary>
    static Point[] Directions = new Point[] 
    {
      new Point(-2, -2),
      new Point(2, -2),
      new Point(2, 2)
    };

    private IColourPair colours;

    public Ghosts()
    {
      const int Ghost = 0xbb;
      colours = Palette.FromAttribute(0x47);

      for(int i = 0; i < MaxGhosts; i++)
      {
        Add(new Mobile
        {
          StartFrame = Ghost,
          EndFrame = Ghost + 4,
          Enabled = true,
          Loop = true,
          Frequency = 4,
          Velocity = Directions[i],
          LimitBounds = new Rectangle(8, 48, 224, 120),
          HitPoints = 1,
          Colors = colours
        });
      }
    }

    public override void Initialise(IGameContainer game)
    {
      base.Initialise(game);
      this[0].Position = new Point(100, 160);
      this[1].Position = new Point(220, 80);
      this[2].Position = new Point(48, 58);
    }

  }
}
