/*
 * A conveyor floor. Initialise copies the room's 8-pixel strip at row 184 into Surface. Each
 * Update, while the person is alive and not carrying RemoteControl, it pushes the person right 2
 * pixels when at Y 145 or more, capped at X 232. It then rotates two rows of the strip right and
 * draws the strip back at row 184.
 */
using Platform;

using Pyjamarama.Game;

using System.Drawing;

namespace Pyjamarama.Events
{
  public class MovingFloor : RoomEvent
  {
    const int RemoteControl = 0x12;
    const int Row = 184;
    const int Height = 8;

    IImage Surface { get; set; }
    Rectangle Src { get; set; }

    public MovingFloor()
    {
    }

    public override void Initialise(IGameContainer game)
    {
      base.Initialise(game);
      var rect = new Rectangle(0, Row, ZXSpectrum.Resolution.PixelWidth, Height);
      Src = new Rectangle(0, 0, ZXSpectrum.Resolution.PixelWidth, Height);
      // Src covers the whole copy, so the blit in Update redraws the full width of the strip.
      Surface = game.Rooms.CreateCopy(rect);
    }

    public override void Update(IGameContainer game)
    {
      if(!game.Person.IsDead && !game.Person.Inventory.IsCarrying(RemoteControl))
      {
        var p = game.Person.Position;
        if(p.Y >= 145)
        {
          p.X += 2;
          if(p.X >= 232)
          {
            p.X = 232;
          }
          game.Person.Position = p;
        }

        // Only rows 0 and 1 of the 8 are rotated, so the rest of the strip stays still.
        Surface.RotateRowRight(0);
        Surface.RotateRowRight(1);

        game.Surface.Blit(Surface, Src, 0, Row);

      }
    }
  }
}
