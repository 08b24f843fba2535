/*
 * The top-level game states, of the type returned by IGameAct.Update.
 */
using Pyjamarama.Actions;
using Platform;
using Pyjamarama.Game;

namespace Pyjamarama
{
    enum GameMode
    {
        None,
        Splash,
        Demo,
        MainMenu,
        Play,
        GameOver
    }
}
