/*
 * Five blocks fall in columns and restart from the top. The constructor fixes their columns, start
 * rows and speeds: 2 for indexes 1 and 3, and 1 for the rest. Mobile_Updated puts any block that
 * reaches row 176 back at row 104 with a new random speed of 1 or 2.
 */
using System.Drawing;

using ZXSpectrum;

using Pyjamarama.Game;

using Random = System.Random;


namespace Pyjamarama.Events
{
  public class FallingBlocks : RoomEvent
  {
    const int MaxBlocks = 5;

    const int ResetY = 104;
    const int EndY = 176;

    const int Tile = 0x72;
    /// <summary>
    /// This array must hold at least MaxBlocks points, since the constructor indexes it by block
    /// number.
    /// </summary>
    static Point[] StartPosition = new Point[]
    { 
      new Point(8, ResetY), 
      new Point(56, 120), 
      new Point(104, ResetY),  
      new Point(153, 110),   
      new Point(192, 120)
    };

    IColourPair colours;
    Random random = new Random();

    public FallingBlocks()
    {
      colours = Palette.FromAttribute(0x5);
      for(int i = 0; i < MaxBlocks; i++)
      {
        Mobile mobile = new Mobile
        {
          Enabled = true,
          Loop = true,
          StartFrame = Tile,
          Velocity = new Point(0, (i == 1 || i == 3) ? (2) : (1)),
          Position = StartPosition[i],
          HitPoints = 2,
          Colors = colours
        };
        mobile.Updated += Mobile_Updated;
        Add(mobile);
      }
    }

    private void Mobile_Updated(object sender, System.EventArgs e)
    {
      IMobile mobile = sender as IMobile;

      if(mobile != null)
      {
        if(mobile.Position.Y >= EndY)
        {
          // random.Next() & 1 is 0 or 1, so the new vertical speed is 1 or 2.
          mobile.Velocity = new Point(0, (random.Next() & 1) + 1);
          // Every block restarts at row 104, so the start rows 120 and 110 apply only to the first
          // fall.
          mobile.Position = new Point(mobile.Position.X, ResetY);
        }
      }
    }
  }
}
