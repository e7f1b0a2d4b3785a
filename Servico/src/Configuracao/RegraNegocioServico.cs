/*
 * Reads groups of default business rules through RegraNegocioDAL. Each method passes a fixed list
 * of rule names and returns the matching RegraNegocio records. On failure the exception is
 * recorded through AdicionaErro and null is returned, so callers must handle null rather than an
 * empty list.
 */
using Modelo._Util;
using Modelo.Configuracao;
using Persistencia.Configuracao;
using Servico.Base;
using System;
using System.Collections.Generic;

namespace Servico.Configuracao
{
    public class RegraNegocioServico : ServicoPermissoesBase, IRegraNegocioServico
    {
        public RegraNegocioServico(string tela = "RegraNegocio") : base(tela, true, true, true) { }

        public List<RegraNegocio> ListarDefautsPedido()
        {
            string idErro = "ListarDefautsPedido";
            try
            {
                // Holds the six Inicial names shared with ListarDefautsMV plus
                // PedidoVendaLiberacao. Adding a name here only widens what the DAL is asked for.
                var regras = new List<string>() {"InicialOperacaoSaida",
                                                 "InicialNaturezaSaida",
                                                 "InicialCCusto",
                                                 "InicialCPG",
                                                 "InicialTransportadora",
                                                 "InicialVendedor",
                                                 "PedidoVendaLiberacao"};
                return RegraNegocioDAL.ListaRegras(regras);
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return null;
            }
        }

        public List<RegraNegocio> ListarDefautsMV()
        {
            string idErro = "ListarDefautsMV";
            try
            {
                // Shares the first six names with ListarDefautsPedido. In place of
                // PedidoVendaLiberacao it adds InicialCliente, InicialCarteira and InicialTexto.
                var regras = new List<string>() {"InicialOperacaoSaida",
                                                 "InicialNaturezaSaida",
                                                 "InicialCCusto",
                                                 "InicialCPG",
                                                 "InicialTransportadora",
                                                 "InicialVendedor",
                                                 "InicialCliente",
                                                 "InicialCarteira",
                                                 "InicialTexto"};

                return RegraNegocioDAL.ListaRegras(regras);
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, idErro);
                return null;
            }
        }
    }
}
