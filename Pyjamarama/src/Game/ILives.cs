namespace Pyjamarama.Game
{
    /// <summary>
    /// Contract for the player's life count; LoseLife returns a bool the caller can check.
    /// </summary>
    public interface ILives
    {
        /// <summary>
        /// Removes one life.
        /// </summary>
        bool LoseLife();
        /// <summary>
        /// Adds one life.
        /// </summary>
        void AddLife();
        void Reset();
    }
}
