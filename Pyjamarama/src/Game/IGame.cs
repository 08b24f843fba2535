/*
 * IGameAct is one game phase with a lifecycle and an Update that returns a GameMode.
 * IGameContainer bundles the shared state that actions and tests receive.
 */
using Platform;

namespace Pyjamarama.Game
{
    internal interface IGameAct
    {
        void Initialise();
        void Start();
        void End();
        GameMode Update();
    }

    public interface IGameContainer
    {
        IPerson Person{get;set;}
        IFurniture Furniture{get;set;}
        IRooms Rooms{get;set;}
        IImage Surface{get;set;}
        IBitmaps Bitmaps{get;set;}
        ITiles Tiles{get;set;}
        IFlags Flags{get;set;}
        IScoreBoard ScoreBoard { get; set; }
    }
}
