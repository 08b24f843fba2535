namespace Pyjamarama
{
    /// <summary>
    /// The Pyjamarama namepsace.
    /// </summary>
    public class NamespaceDoc
    {
    }
}
