/*
 * Exposes credit rules to the API. RegraCreditoAPI carries a rule's matching fields, value range
 * and payment conditions, and an explicit cast builds it from the configuration RegraCredito. The
 * parameterless constructor fills in defaults: each list field is set to "*" with its single-value
 * partner empty, and the value range is wide. RegraCreditoAPIAntigo is a smaller shape holding a
 * code, a name and its own list of payment conditions as code and name pairs.
 */
using System;
using System.Collections.Generic;
using Modelo.Cadastro;
using Modelo.Comercial;
using Modelo.Configuracao;
using Modelo.Fiscal;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Modelo.API.V1.Cadastro
{
    public class RegraCreditoAPI
    {        
            public string Codigo { get; set; }
            public int Ordem { get; set; }
            public string Nome { get; set; }
            public DateTime Validade { get; set; }
            public string Agente { get; set; }
            public string AgenteLista { get; set; }
            public string CategoriaCredito { get; set; }
            public string CategoriaCreditoLista { get; set; }
            public string Usuario { get; set; }
            public string UsuarioLista { get; set; }
            public string EstadoDestino { get; set; }
            public string EstadoDestinoLista { get; set; }
            public string Territorio { get; set; }
            public string TerritorioLista { get; set; }
            public decimal Valor { get; set; }
            public decimal ValorInferior { get; set; }
            public decimal ValorSuperior { get; set; }
            public string PerfilAgente { get; set; }
            public string PerfilAgenteLista { get; set; }
            public List<CondicaoPagamentoAPI> Condicoes { get; set; }    
        
        /// <summary>
        /// Inicializa a regra de crédito com os valores padrão
        /// </summary>
        public RegraCreditoAPI()
        {
            Codigo = "";
            Ordem = 0;
            Nome = "";
            // Validade is the date part of now plus 50 years, so a new rule's validity lies far
            // ahead.
            DateTime dtRegra = DateTime.Now;
            dtRegra = dtRegra.AddYears(50);
            Validade = dtRegra.Date;
            Agente = "";
            // Each ...Lista field defaults to "*" while the single field beside it stays empty.
            AgenteLista = "*";
            CategoriaCredito = "";
            CategoriaCreditoLista = "*";
            Usuario = "";
            UsuarioLista = "*";
            EstadoDestino = "";
            EstadoDestinoLista = "*";
            Territorio = "";
            TerritorioLista = "*";
            Valor = 0;
            // The default value range runs from 0 to 9999999999, a number decimal holds exactly.
            ValorInferior = 0;
            ValorSuperior = 9999999999;
            PerfilAgente = "";
            PerfilAgenteLista = "*";
            Condicoes = new List<CondicaoPagamentoAPI>();
        }

        /// <summary>
        /// Converte a regra de crédito da configuração para o formato da API
        /// </summary>
        /// <param name="v"></param>
        /// <returns>Retorna a RegraCreditoAPI montada</returns>
        public static explicit operator Modelo.API.V1.Cadastro.RegraCreditoAPI(Modelo.Configuracao.RegraCredito v)
        {            
            // Each configuration condition is turned into CondicaoPagamentoAPI through its
            // explicit cast, keeping the same order. Neither v nor v.Condicoes may be null, since
            // both are dereferenced here.
            List<Modelo.API.V1.Cadastro.CondicaoPagamentoAPI> listacondreg = new List<Modelo.API.V1.Cadastro.CondicaoPagamentoAPI>();
            for (int i = 0; i < v.Condicoes.Count; i++)
            {
                Modelo.Cadastro.CondicaoPagamento cond = v.Condicoes[i];
                listacondreg.Add((Modelo.API.V1.Cadastro.CondicaoPagamentoAPI)cond);
            }
            // The object initializer runs after the constructor and overwrites every default, so a
            // null field in v stays null in the result instead of falling back to "" or "*". Three
            // names differ: CatCredito, ValorI and ValorS feed CategoriaCredito, ValorInferior and
            // ValorSuperior.
            return new RegraCreditoAPI
            {
                Codigo = v.Codigo,
                Ordem = v.Ordem,
                Nome = v.Nome,
                Validade = v.Validade,
                Agente = v.Agente,
                AgenteLista = v.AgenteLista,
                CategoriaCredito = v.CatCredito,
                CategoriaCreditoLista = v.CatCreditoLista,
                Usuario = v.Usuario,
                UsuarioLista = v.UsuarioLista,
                EstadoDestino = v.EstadoDestino,
                EstadoDestinoLista = v.EstadoDestinoLista,
                Territorio = v.Territorio,
                TerritorioLista = v.TerritorioLista,
                Valor = v.Valor,
                ValorInferior = v.ValorI,
                ValorSuperior = v.ValorS,
                PerfilAgente = v.PerfilAgente,
                PerfilAgenteLista = v.PerfilAgenteLista,
                Condicoes = listacondreg
            };
        }
    }

    public class RegraCreditoAPIAntigo 
    {
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public List<Modelo.Configuracao.CodigoNomeModelo> ListaCondicoesPagamento { get; set; }

        /// <summary>
        /// The condition list starts empty, never null.
        /// </summary>
        public RegraCreditoAPIAntigo(string codigo, string nome)
        {
            this.Codigo = codigo;
            this.Nome = nome;
            this.ListaCondicoesPagamento = new List<Modelo.Configuracao.CodigoNomeModelo>();
        }
    }
}
