/*
 * Integer game flags looked up by name, or through the object index a flag is tied to.
 */
namespace Pyjamarama.Game
{
    public interface IFlag
    {
        int Value { get; set; }
        int Object{ get;}
    }

    public interface IFlags
    {
        IFlag this[string name] { get; }
        IFlag GetByObjectIndex(int index);
    }
}
