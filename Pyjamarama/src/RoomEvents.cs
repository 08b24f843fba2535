/*
 * Maps each room number to the groups of mobiles that run as that room's hazards. Initialise
 * builds the table, NewRoom records the room and initialises its groups, and Update then advances
 * each group of that room on every tick. Room numbers past the end of the table have no events.
 * Until Initialise runs, the table is empty, so nothing runs.
 */
using Platform;
using Pyjamarama.Events;
using System.Collections.Generic;
using System.Linq;

namespace Pyjamarama
{
    /// <summary>
    /// Groups the mobiles of one room event so they are initialised and updated together, in list
    /// order.
    /// </summary>
    public class RoomEvent : List<Mobile>
    {
        public RoomEvent() { }
        public virtual void Initialise(Game.IGameContainer game)
        {
            foreach (var clip in this)
            {
                clip.Initialise(game);
            }
        }
        public virtual void Update(Game.IGameContainer game)
        {
            foreach (var clip in this)
            {
                clip.Update(game);
            }
        }
    }

    public class RoomEvents : IGameItem, IRoomEvents
    {
        private IList<IList<RoomEvent>> events = new List<IList<RoomEvent>>();

        public RoomEvents() { }

        /// <summary>
        /// This starts at 0, so an Update before any NewRoom runs room 0's groups.
        /// </summary>
        private int CurrentRoom { get; set; }

        public void Initialise()
        {
            // The list index is the room number, so order matters: 31 entries cover rooms 0 to 30,
            // for example room 29 gets an Axe and a MagLock. Each call builds fresh instances,
            // which discards all earlier event state.
            events = new List<IList<RoomEvent>>()
            {
                new List<RoomEvent>() { new RollingRock() },
                new List<RoomEvent>() { new RollingBall() },
                new List<RoomEvent>() { new Angels(), new Hand() },
                new List<RoomEvent>() { new Chickens() },
                new List<RoomEvent>() { new Darts() },
                new List<RoomEvent>() { new Axe() },
                new List<RoomEvent>() { new Plants() },
                new List<RoomEvent>() { new RollingBall() },
                new List<RoomEvent>() { new Darts() },
                new List<RoomEvent>() { new Balloon(), new Hand() },
                new List<RoomEvent>() { new Axe() },
                new List<RoomEvent>() { new Angels() },
                new List<RoomEvent>() { new Angels(), new Hand() },
                new List<RoomEvent>() { new Hand() },
                new List<RoomEvent>() { new Angels() },
                new List<RoomEvent>() { new Books() },
                new List<RoomEvent>() { new MovingFloor(), new Hand() },
                new List<RoomEvent>() { new Angels() },
                new List<RoomEvent>() { new Axe() },
                new List<RoomEvent>() { new Darts() },
                new List<RoomEvent>() { new Hand() },
                new List<RoomEvent>() { new Axe() },
                new List<RoomEvent>() { new Ghosts() },
                new List<RoomEvent>() { new Ghosts() },
                new List<RoomEvent>() { new Hand() },
                new List<RoomEvent>() { new Invaders() },
                new List<RoomEvent>() { new DroppingWeight() },
                new List<RoomEvent>() { new DroppingWeight(), new Hand() },
                new List<RoomEvent>() { new FallingBlocks(), new Fire() },
                new List<RoomEvent>() { new Axe(), new MagLock() },
                new List<RoomEvent>() { new Arcade() }
            };
        }

        public void NewGame()
        {
        }

        public void NewRoom(int room, Game.IGameContainer game)
        {
            CurrentRoom = room;
            // A room past the table still becomes CurrentRoom, so later Update calls do nothing
            // either.
            if (room < events.Count)
            {
                // Entering a room again re-initialises its groups, which resets each mobile's
                // update counter.
                foreach (var e in events[room])
                {
                    e.Initialise(game);
                }
            }
        }

        public void Update(Game.IGameContainer game)
        {
            if (CurrentRoom < events.Count)
            {
                // Only the current room's groups advance; those of other rooms keep their state
                // until that room is entered again.
                foreach (var e in events[CurrentRoom])
                {
                    e.Update(game);
                }
            }
        }
    }
}
