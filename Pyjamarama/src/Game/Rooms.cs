/*
 * Declares pockets holding one object, rooms with an object slot and floor height, and a room
 * collection owning a drawing surface and attributes. The collection switches rooms at an
 * appearance point, draws a room from furniture, flags and tiles, and blits bitmaps, tiles or
 * image regions.
 */
using System;
using System.Drawing;
using Platform;
using ZXSpectrum;

namespace Pyjamarama.Game
{
    public interface IPocket
    {
        int Object { get; }
    }

    public interface IRoom
    {
        IObjectSlot Slot { get; }
        int FloorHeight { get; }
    }

    public interface IRooms
    {
        bool Visible { get; set; }
        IRoom this[int index] { get; }
        IImage Surface { get; }
        IAttributes Attributes { get; }

        void NewRoom(IGameContainer game, int newRoom, Point appear);
        void DrawRoom(int index, IFurniture furniture, IFlags flags, ITiles tiles);
        void Update(IGameContainer game);
        void BlitBitmap(IBitmaps bitmaps, int index, int x, int y, IColourPair colours);
        void BlitTile(ITiles tiles, int index, int x, int y, IColourPair colours);
        void BlitImage(IImage image, Rectangle src, int x, int y);

        IImage CreateCopy(Rectangle area);
    }
}
