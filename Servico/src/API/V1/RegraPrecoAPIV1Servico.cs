/*
 * Lists price rules for the current branch and the fact code in codigoFato, together with the
 * current log mark. The constructor runs CarregaDefaults right after the base constructor has set
 * up access and context, so defaults are loaded once per instance before any Listar call. Listar
 * clears both this class's and the rule service's notifications before it queries, so errors left
 * from construction or from an earlier call do not carry into its result.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Modelo.API.Bradatro;
using Modelo.API.Bradatro.CalteTorAPI.Enums;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Servico.Base;
using Servico.Cadastro;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servico.API.V1
{
    public class RegraPrecoAPIV1Servico : ServicoBradatroAPIBase<RegraPrecoAPI, RegraPreco>, IRegraPrecoAPIV1Servico
    {
        private readonly IRegraPrecoServico servicoRegra;

        /// <summary>
        /// Starts as "VendaRev". CarregaDefaults replaces it with the value of the default whose
        /// Codigo is "InicialOperacaoSaida".
        /// </summary>
        private string codigoOperacao = "VendaRev";
        private string codigoFato = "SAI";

        public RegraPrecoAPIV1Servico(IRegraPrecoServico servico, IHttpContextAccessor httpContextAccessor, 
            IConfiguration configuration, ILoggServico loggServico) :
            base("FmRegrasPreco", httpContextAccessor, configuration, loggServico, true, false)
        {
            this.servicoRegra = servico;
            CarregaDefaults();
        }

        public List<RegraPrecoAPI> Listar(out long ultimoNumeroAtualizar)
        {
            string m = "Listar";
            ultimoNumeroAtualizar = 0L;

            // The access check comes before the notifications are cleared, so a refusal leaves
            // earlier notifications in place.
            if (!PodeAcessar()) return null;

            Notificacoes.LimpaErros();
            servicoRegra.Notificacoes.LimpaErros();

            try
            {
                //busca numero ultimo logg presente na tabela de LOGGs
                ultimoNumeroAtualizar = ServicoLogg.LerUltimoNumeroLogg();

                var idsFiliais = new List<string> { EmpresaContexto.FilialCodigo };
                var codFatos = new List<string> { codigoFato };

                // The query is narrowed to exactly one branch, the current one, and one fact code.
                var regras = servicoRegra.ListarAPI(idsFiliais, codFatos);

                if (servicoRegra.Notificacoes.TemErros())
                {
                    Notificacoes.AdicionaErro(servicoRegra.Notificacoes.ExibeErros);
                    return null;
                }

                return regras ?? new List<RegraPrecoAPI>();
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, m);
                return null;
            }
        }

        public void CarregaDefaults()
        {
            string m = "CarregaDefaults";

            try
            {
                //busca dados padrões
                if (!PodeAcessar()) return;

                // If no default has Codigo "InicialOperacaoSaida", FirstOrDefault yields null and
                // reading Valor throws. The catch records the error, and codigoOperacao keeps its
                // previous value.
                var defaults = servicoRegra.CarregaDefaultsCadastro();

                //seta valores encontrados como padrões
                codigoOperacao = defaults.FirstOrDefault(x => x.Codigo == "InicialOperacaoSaida").Valor;
                // Set to "SAI" on every successful run, whatever the defaults contain.
                codigoFato = "SAI";
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, m);
            }
        }
    }
}
