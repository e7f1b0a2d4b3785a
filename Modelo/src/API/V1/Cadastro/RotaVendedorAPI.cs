/*
 * Flat pairing of a route with one seller, including the seller's phone and email. Every field is
 * a string that defaults to empty, so none starts null.
 */
using Modelo.Cadastro;

namespace Modelo.API.V1.Cadastro
{
    public class RotaVendedorAPI
    {
        #region PROPRIEDADES

        public string RotaCodigo
        { get; set; } = string.Empty;

        public string RotaNome
        { get; set; } = string.Empty;

        public string VendedorCodigo
        { get; set; } = string.Empty;
        
        public string VendedorNome
        { get; set; } = string.Empty;

        public string VendedorCelular
        { get; set; } = string.Empty;

        public string VendedorEmail
        { get; set; } = string.Empty;

        #endregion
    }
}
