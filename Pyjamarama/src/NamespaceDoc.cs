namespace Pyjamarama
{
    /// <summary>
    /// The Pyjamarama namespace.
    /// </summary>
    public class NamespaceDoc
    {
    }
}
