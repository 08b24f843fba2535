/*
 * Lets the person ride a balloon upward. Two stacked mobiles make up the balloon. A hit on the
 * lower one switches state from Waiting to Lifting and disables the person, but only while the
 * person stands at Y 152, X 24 or 25, and carries Scissors. Update then raises both mobiles and
 * the person by 2 per call for 40 calls, sets Done and gives control back. Initialise resets the
 * positions and returns the state to Waiting.
 */
using System.Drawing;

using Pyjamarama.Game;

namespace Pyjamarama.Events
{
  public class Balloon : RoomEvent
  {
    const int Scissors = 0x11;
    enum State
    {
      Waiting,
      Lifting,
      Done
    }

    const int LiftBy = 40;
    const int PosX = 24;

    /// <summary>
    /// Waiting becomes Lifting in Mobile_Hit and Lifting becomes Done in Update. Only Initialise
    /// sets Waiting again.
    /// </summary>
    State state;
    int liftCount;

    public Balloon()
    {
      const int BalloonFrame = 0x73;
      Mobile mobile = new Mobile { StartFrame = BalloonFrame, Loop = true, Enabled = true };
      Add(mobile);
      mobile = new Mobile { StartFrame = BalloonFrame + 1, Loop = true, Enabled = true };
      // Only the lower mobile raises Hit, so touching the upper part does not start the lift.
      mobile.Hit += Mobile_Hit;
      Add(mobile);
    }

    public override void Initialise(IGameContainer game)
    {
      this[0].Position = new Point(PosX, 128);
      this[1].Position = new Point(PosX, 144);
      state = State.Waiting;
      base.Initialise(game);
    }

    public override void Update(IGameContainer game)
    {
      if(state == State.Lifting)
      {
        Point p;

        // Lift balloon
        for(int i=0; i<2; i++)
        {
          p = this[i].Position;
          p.Y -= 2;
          this[i].Position = p;
        }

        // Lift man
        p = game.Person.Position;
        p.Y -= 2;
        game.Person.Position = p;

        // This is a pre-decrement. With LiftBy at 40, the lift runs 40 updates of 2 pixels, 80
        // pixels in all.
        if(--liftCount == 0)
        {
          state = State.Done;
          // Give him control back
          game.Person.Disabled = false;
        }
      }
      base.Update(game);
    }

    private void Mobile_Hit(object sender, Mobile.MobileEventArgs e)
    {
      IGameContainer game = e.Game;
      Point p = game.Person.Position;

      if(p.Y == 152)
      {
        if(p.X == PosX || p.X == PosX + 1)
        {
          // The Waiting check stops a second hit from restarting the count during the lift or
          // after it is done.
          if(game.Person.Inventory.IsCarrying(Scissors) && state == State.Waiting)
          {
            state = State.Lifting;
            liftCount = LiftBy;
            game.Person.Disabled = true;
          }
        }
      }
    }

  }
}
