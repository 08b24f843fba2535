/*
 * Contract exposing Initialise and NewGame, matching the same-named members of IGame.
 */
namespace Platform
{
    public interface IGameItem
    {
        void Initialise();
        void NewGame();
    }
}
