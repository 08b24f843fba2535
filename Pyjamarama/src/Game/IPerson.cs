/*
 * Declares a character with room, position, frame, visibility and inventory, an OnDied event, and
 * methods for falling, losing energy, hit testing and entering a new room.
 */
using System;
using System.Drawing;

namespace Pyjamarama.Game
{
    public interface IPerson
    {
        int Room { get; }
        bool IsDead { get; set; }
        int Frame { get; set; }
        Point Position { get; set; }
        bool Visible { get; set; }
        bool Disabled { get; set; }
        IInventory Inventory { get; }

        event EventHandler OnDied;

        bool JustPickedUp { get; set; }

        void Reset();
        void Falling();
        bool HitTest(Point otherPos, int hitPoints);
        bool LoseEnergy(int by);
        void NewRoom(int room, int x, int y);
    }
}
