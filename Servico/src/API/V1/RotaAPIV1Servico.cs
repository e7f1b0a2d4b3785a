/*
 * Looks up routes by CEP and lists all routes, reading straight through the static RotaXDAL
 * persistence class, since the constructor takes no data service. Each method reports failure by
 * adding an error tagged with its method name and returning null. ConsultarPorCEP resolves a route
 * id from the CEP, loads that route and converts it to RotaAPI. consultarRotaVendedorPorCEP
 * returns the persistence result as it comes. Listar also returns the largest route id as its
 * mark.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Modelo.API.V1.Cadastro;
using Servico.Base;
using Servico.Cadastro;
using System;
using System.Collections.Generic;
using static Modelo._Util.Util;
using Modelo.Comercial;
using System.Linq;

namespace Servico.API.V1
{
    public class RotaAPIV1Servico : ServicoBradatroAPIBase<RotaAPI, Rota>, IRotaAPIV1Servico
    {
        public RotaAPIV1Servico( IHttpContextAccessor httpContextAccessor, IConfiguration configuration, ILoggServico loggServico) :
            base("FmRotas", httpContextAccessor, configuration, loggServico, true,false)
        {
        }

        public RotaAPI ConsultarPorCEP(string cep)
        {
            string metodo = "ConsultarPorCEP";
            if (StringVaziaNulaEmBranco(cep))
            {
                AdicionaErro("Valor do CEP nulo ou vazio.",metodo);
                return null;
            }
            // The CEP passes through RetornaNumeros before the lookup. consultarRotaVendedorPorCEP
            // passes the CEP as received.
            cep = RetornaNumeros(cep);
            try
            {
                var id = Persistencia.Comercial.RotaXDAL.GetRotaCEP(cep);
                if (StringVaziaNulaEmBranco(id))
                {
                    AdicionaErro("Nenhuma rota encontrada para o CEP informado.", metodo);
                    return null;
                }
                Rota rota = new(){ Id = id };
                var retorno = Persistencia.Comercial.RotaXDAL.Ler(rota);
                // Ler reports failure as a non-empty string, which becomes the error text. On
                // success, the same rota object built from the id is converted.
                if (!StringVaziaNulaEmBranco(retorno))
                {
                    AdicionaErro(retorno, metodo);
                    return null;
                }
                return RotaAPI.Converter(rota);
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, metodo);
                return null;
            }
        }

        public RotaVendedorAPI consultarRotaVendedorPorCEP(string cep)
        {
            string metodo = "consultarRotaVendedorPorCEP";
            if (StringVaziaNulaEmBranco(cep))
            {
                AdicionaErro("Valor do CEP nulo ou vazio.", metodo);
                return null;
            }
            try
            {
                // Whatever GetVendedorPorCEP returns, including null, reaches the caller with no
                // added error.
                var rota = Persistencia.Comercial.RotaXDAL.GetVendedorPorCEP(cep);
                return rota;
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, metodo);
                return null;
            }
        }

        public List<RotaAPI> Listar(out string ultimoNumeroAtualizar)
        {
            string metodo = "Listar";
            ultimoNumeroAtualizar = "";
            try
            {
                var rotas = Persistencia.Comercial.RotaXDAL.GetTable()?.ToList();
                // The mark is the largest Id under string ordering, so "9" ranks above "10". A
                // null table gives "". An empty list also gives "", because Max over string values
                // yields null on an empty sequence.
                ultimoNumeroAtualizar = rotas?.Max(r => r.Id) ?? "";
                return RotaAPI.Converter(rotas);
            }
            catch (Exception ex)
            {
                AdicionaErro(ex, metodo);
                return null;
            }
        }
    }
}
