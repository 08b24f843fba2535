/*
 * After a 200-update delay, a 7 by 7 tile rock is drawn straight onto the screen and moves one
 * tile column right per update. Once any column's pixel X reaches the person, the person is
 * hidden. When the rock's column reaches 38, the person dies and is moved to room 28.
 */
using System.Drawing;

using Pyjamarama.Game;

using ZXSpectrum;

namespace Pyjamarama.Events
{
  public class RollingRock : RoomEvent
  {
    int CountDown { get; set; }
    Point Position { get; set; }

    /// <summary>
    /// The table is read column by column: the first seven values fill the rightmost column, top to
    /// bottom.
    /// </summary>
    int[] tileItem = new int[]
    {
      0x00, 0x11, 0x10, 0x03, 0x0F, 0x0E, 0x00, 0x05, 
      0x03, 0x03, 0x03, 0x03, 0x03, 0x0D, 0x04, 0x03, 
      0x03, 0x03, 0x03, 0x03, 0x0C, 0x03, 0x03, 0x03, 
      0x03, 0x03, 0x03, 0x03, 0x02, 0x03, 0x03, 0x03, 
      0x03, 0x03, 0x0B, 0x01, 0x03, 0x03, 0x03, 0x03, 
      0x03, 0x0A, 0x00, 0x06, 0x07, 0x03, 0x08, 0x09, 
      0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
    };

    public RollingRock()
    {
    }


    public override void Initialise(IGameContainer game)
    {
      CountDown = 200;
      Position = new Point(0, 14);
    }

    public override void Update(IGameContainer game)
    {
      if(CountDown > 0)
      {
        CountDown--;
        return;
      }

      var colour = Palette.FromAttribute(0x5);
      int index = 0;
      int px = Position.X;
      int py = Position.Y;

      // Origin is set for the rock's tiles and put back to 0 after the loop, so later tile drawing
      // starts from 0.
      game.Tiles.Origin = 558;
      for(int x = 6; x >= 0; x--)
      {
        for(int y = 0; y < 7; y++)
        {
          // Columns past the screen width are skipped, but the index still advances so the later
          // columns keep their own tiles.
          if(px + x < Resolution.ScreenWidth)
          {
            game.Tiles.Blit(game.Surface, tileItem[index], px + x, py + y, colour);
          }
          index++;
        } 

        if(game.Person.Visible)
        {
          var pos = game.Person.Position;

          // Columns are 8 pixels wide, so column 10 covers X 80. The check runs for every column,
          // whether drawn or not.
          if((px + x) * 8 >= pos.X)
          {
            game.Person.Visible = false;
          }
        }
      }

      game.Tiles.Origin = 0;

      // move the rock
      Position = new Point(px + 1, py);

      // Starting from column 0, the crash comes on the 38th update after the delay.
      if(Position.X >= 38)
      {
        // Crash!
        game.Person.IsDead = true;
        game.Rooms.NewRoom(game, 28, game.Person.Position);
        // Visible is restored after NewRoom because the rock may have hidden the person.
        game.Person.Visible = true;
      }
    }



  }
}
