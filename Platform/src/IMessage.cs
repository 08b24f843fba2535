/*
 * Contract for a message made of an integer array and a Point position.
 */
using System.Drawing;

namespace Platform
{
    public interface IMessage
    {
        int[] Data { get; }
        Point Pos { get; }
    }
}
