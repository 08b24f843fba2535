/*
 * Gives the towel's object index as a shared value.
 */
namespace Pyjamarama
{
    public static class ObjectIndex
    {
        public static int Towel = 21;
    }
}
