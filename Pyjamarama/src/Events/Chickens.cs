/*
 * Two chickens walk a loop over a table and the floor, and Mobile_Updating moves each one itself
 * in 2-pixel steps. A chicken walks left along table row 128, drops off at X 120 and falls until
 * row 168. On the floor it walks left to X 8 or right to X 232, according to its Type, and then
 * jumps back to (180, 128) on the table.
 */
using System;
using System.Drawing;

using Pyjamarama.Game;

namespace Pyjamarama.Events
{
  public class Chickens : RoomEvent
  {
    enum Type
    {
      ChickenRight,
      ChickenLeft
    }

    const int StartFrame = 0x7b;
    const int EndFrame = 0x7F;

    const int TableY = 128;
    const int TableEnd = 180;
    const int LeftEnd = 8;
    const int RightEnd = 232;

    const int FloorY = 168;

    /// <summary>
    /// Chicken adds a walking direction to Mobile. The constructor makes index 0 ChickenLeft and
    /// index 1 ChickenRight.
    /// </summary>
    class Chicken : Mobile
    {
      public Type Type { get; set; }
    }

    public Chickens()
    {
      for(int i = 0; i < 2; i++)
      {
        Chicken chicken = new Chicken
        {
          Enabled = true,
          Frame = StartFrame,
          StartFrame = StartFrame,
          EndFrame = EndFrame,
          Type = i == 1 ? (Type.ChickenRight) : (Type.ChickenLeft),
          Loop = true,
          HitPoints = 1
        };
        chicken.Updating += Mobile_Updating;
        Add(chicken);
      }
    }

    public override void Initialise(IGameContainer game)
    {
      base.Initialise(game);
      // TableY is used here as the X value 128. Row 136 is neither the table nor the floor, so
      // this chicken starts by falling, and 136 reaches 168 after 16 steps.
      this[0].Position = new Point(TableY, 136);
      this[1].Position = new Point(FloorY, FloorY);
    }

    public override void Update(IGameContainer game)
    {
      base.Update(game);
    }

    private void Mobile_Updating(object sender, EventArgs e)
    {
      Chicken chicken = sender as Chicken;
      if(sender != null)
      {
        Point pos = chicken.Position;

        if(pos.Y == TableY)
        {
          // On table, moving left
          pos.X -= 2;
          // Setting Y to 130 moves the chicken off the table row, so the next updates take the
          // falling branch; 130 reaches 168 after 19 steps.
          if(pos.X == 120)
          {
            pos.Y = 130;
          }
        }
        else if(pos.Y == FloorY)
        {
          // Moving along floor...
          if(chicken.Type == Type.ChickenLeft)
          {
            // Moving left
            pos.X -= 2;
            // The test is exact, so X must stay even to hit 8. Starting from 128, the left-walking
            // chicken takes 60 steps.
            if(pos.X == LeftEnd)
            {
              pos = new Point(TableEnd, TableY);
            }
          }
          else
          {
            // Moving right
            pos.X += 2;
            // Starting from X 168, the right-walking chicken reaches 232 after 32 steps.
            if(pos.X == RightEnd)
            {
              pos = new Point(TableEnd, TableY);
            }
          }
        }
        else
        {
          // Any row other than the table or the floor counts as falling.
          pos.Y += 2;
        }
        chicken.Position = pos;

      }

    }

  }
}
