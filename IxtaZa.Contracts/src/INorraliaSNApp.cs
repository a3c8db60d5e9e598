/*
 * Contract that DomainLoader.LoadApiSN instantiates from an assembly, exposing ShowFormSN.
 */
namespace IxtaZa.Contracts
{
    public interface INorraliaSNApp
    {
        void ShowFormSN();
    }
}
