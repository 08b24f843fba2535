/*
 * Declares one operation that draws a score board from the game container.
 */
namespace Pyjamarama.Game
{
    public interface IScoreBoard
    {
        void Draw(IGameContainer gameContainer);
    }
}
