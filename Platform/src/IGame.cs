/*
 * Contract for a game with separate Initialise, NewGame and GameLoop entry points.
 */
namespace Platform
{
    public interface IGame
    {
        void NewGame();
        void GameLoop();
        void Initialise();
    }
}
