/*
 * Bundles the shared game state that mobiles and room events receive on each call. It holds the
 * person, furniture, rooms, drawing targets, flags and scoreboard. Every member is assigned from
 * outside after construction.
 */
using Pyjamarama.Game;

namespace Pyjamarama
{
    public class GameContainer : IGameContainer
    {
        public GameContainer()
        {
        }

        public IPerson Person { get; set; }
        public IFurniture Furniture { get; set; }

        public IRooms Rooms { get; set; }

        public Platform.IImage Surface { get; set; }
        public Platform.IBitmaps Bitmaps { get; set; }
        public Platform.ITiles Tiles { get; set; }

        public IFlags Flags { get; set; }

        public IScoreBoard ScoreBoard { get; set; }
    }
}
