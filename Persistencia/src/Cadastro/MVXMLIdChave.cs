/*
 * Holds a ChaveNFe string and an IdMV integer, both assigned by its constructor.
 */
namespace Persistencia.Cadastro
{
    public class MVXMLIdChave
    {
        public string ChaveNFe { get; set; }
        public int IdMV { get; set; }

        public MVXMLIdChave(string chave, int idMV)
        {
            ChaveNFe = chave;
            IdMV = idMV;
        }


    }
}
