/*
 * Declares the carrier service contract: beyond the inherited IServicoCRUDBase<Transportadora>
 * members, it lists carriers in full or summarized form, checks existence, and reads codes by CNPJ
 * alone or by CNPJ with plate.
 */
using Modelo.Cadastro;
using Servico.Base;
using System.Collections.Generic;

namespace Servico.Cadastro
{
    /// <summary>
    /// Servico Interface de Transportadora
    /// </summary>
    public interface ITransportadoraServico : IServicoCRUDBase<Transportadora>
    {
        List<Transportadora> Listar();
        List<TransportadorResumido> ListarResumido();
        bool Existe(string cnpjTransportadora, string placa);
        string LerCodigoPorCNPJEPLaca(string cnpjTransportadora, string placa);
        string LerCodigoTransportadoraPorCNPJ(string cnpjTransportadora);
        bool ExisteTransportadora(string codigoTransportadora);
    }
}
