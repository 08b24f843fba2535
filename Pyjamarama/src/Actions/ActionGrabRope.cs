/*
 * Action that plays a scripted rope ride as a three-state machine driven by Update. Invoke starts
 * in ClimbUp and sets the person's frame to 16. ClimbUp raises the person 2 pixels per call until
 * Y equals 112. SlideAcross then moves right 2 pixels per call until X reaches 232, loads room 13
 * at (56, 48) and redraws it. SlideDown moves diagonally for 68 calls, then restores frame 16 and
 * returns true.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Platform;
using Pyjamarama.Game;

namespace Pyjamarama.Actions
{
    public class ActionGrabRope : IAction, IUpdate
    {
        private enum State
        {
            ClimbUp,
            SlideAcross,
            SlideDown
        }

        public ActionGrabRope()
        {
        }
        
        State CurrentState {get;set;}
        int Counter {get;set;}
        
        int IAction.DataSize { get { return 0; } }
        
        bool IAction.Invoke(IGameContainer game, IList<byte> data)
        {
            CurrentState = State.ClimbUp;
            game.Person.Frame = 16;
            return true;
        }
        
        bool IUpdate.Update(IGameContainer game)
        {
            bool completed = false;
            Point position = game.Person.Position;
            
            switch(CurrentState)
            {
            case State.ClimbUp:
            {
                position.Y -= 2;
                // This is an equality test, so the starting Y must be above 112 by an even amount;
                // for example, Y 140 reaches 112 after 14 calls.
                if(position.Y == 112)
                    CurrentState = State.SlideAcross;
                game.Person.Position = position;
                break;
            }
            case State.SlideAcross:
            {
                position.X += 2;
                // On the call where X would reach 232, the new position is not written back; the
                // room change places the person instead.
                if(position.X >= 232)
                {
                    game.Rooms.NewRoom(game, 13, new Point(56, 48));
                    game.Person.Frame = 155;
                    
                    // Draw 13 with Rope
                    game.Rooms.DrawRoom(13, game.Furniture, game.Flags, game.Tiles);
                    
                    CurrentState = State.SlideDown;
                    // 68 SlideDown steps of (+2, +1) move the person 136 pixels right and 68
                    // pixels down from where room 13 put them.
                    Counter = 68;
                }
                else
                {
                    game.Person.Position = position;
                }
                break;
            }
            case State.SlideDown:
            { 
                position.X += 2;
                position.Y += 1;
                game.Person.Position = position;
                if(--Counter == 0)
                {
                    game.Person.Frame = 16;
                    completed = true;
                }
                break;
            }
            }
            
            return completed;
        }
    }
}
