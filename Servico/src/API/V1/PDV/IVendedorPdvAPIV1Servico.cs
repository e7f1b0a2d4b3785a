/*
 * Declares conversion of Vendedor records into VendedorPdvAPI shapes, one at a time or as a list,
 * and listing them in that shape.
 */
using Modelo.API.V1;
using Modelo.Cadastro;
using Newtonsoft.Json;
using Servico.Base;
using System.Collections.Generic;

namespace Servico.API.V1.PDV
{
    public interface IVendedorPdvAPIV1Servico : IServicoAPIBase<VendedorPdvAPI, Vendedor>
    {
        List<VendedorPdvAPI> ConverteVendedor(List<Vendedor> listaVendedoresConverter);
        VendedorPdvAPI ConverteVendedor(Vendedor vendedorConverter);
        List<VendedorPdvAPI> Listar(out long ultimoNumeroAtualizar);
        /// <summary>
        /// Unlike Listar, this also takes a starting number in, beside the out number.
        /// </summary>
        List<VendedorPdvAPI> ListarAPartirLogg(long ultimoNumeroProcessado, out long ultimoNumeroAtualizar);
    }
}
