/*
 * Contract that DomainLoader.LoadApi instantiates from an assembly; Run is its entry.
 */
namespace IxtaZa.Contracts
{
    public interface INorraliaApp
    {
        void Run();
    }
}
