/*
 * Turns internal stock movement requests into MV records, saves them through the MV service, and
 * can also build production pairs, orders and electronic invoices from them. Per-origin default
 * codes are read from MemoriaApiDAL into this instance's public fields. Conversion, duplicate
 * checks and order handling all read those fields, so whichever defaults call ran last decides the
 * codes used. The usual path is: load defaults, convert the request, check for an existing
 * movement, write product serials, save, and delete the serials again if the save fails. Failures
 * go into the base class notifications, and callers receive null, 0, -1 or false in place of an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Modelo;
using Modelo._Util;
using Modelo.API.V1;
using Modelo.API.V1.Cadastro;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Servico.Base;

namespace Servico.API.V1
{
    /// <summary>
    /// Most public methods wrap their work in a try block, record any exception under a local
    /// idErro tag, and return a sentinel value. Callers therefore have to check the returned value
    /// or the notifications, because exceptions rarely reach them.
    /// </summary>
    public class MvAPIV1Servico : ServicoBradatroAPIBase<MvAPI, Modelo.Cadastro.MV>, IMvAPIV1Servico
    {
        /// <summary>
        /// Reads, saves, deletes, checks for existing movements, links production pairs and fulfils
        /// orders. After each call its own error list is copied into this instance's notifications.
        /// </summary>
        private readonly Servico.Cadastro.IMVServico servicoMV;
        /// <summary>
        /// Converts order requests into Pedido objects and imports them for GravarPedido and
        /// AtenderPedido; success is judged by this service's notifications.
        /// </summary>
        private readonly IPedidoAPIV1Servico servicoPedidoV1;
        /// <summary>
        /// Used to create a cost center from a request's nested CentroCusto object and to check
        /// whether a code already exists.
        /// </summary>
        private readonly ICentroCustoAPIV1Servico servicoCentroCustoV1;
        /// <summary>
        /// Reads stored cost centers by code, and its notifications supply the error text when such
        /// a read fails.
        /// </summary>
        private readonly Servico.Cadastro.ICentroCustoServico servicoCentroCusto;
        /// <summary>
        /// Reads products and applies the branch cost check, both during conversion.
        /// </summary>
        private readonly Servico.Cadastro.IProdutoServico servicoProduto;
        /// <summary>
        /// Writes product compositions for GravarPlanoProducao before the plan itself is saved.
        /// </summary>
        private readonly IProdutoAPIV1Servico servicoProdutoV1;

        /// <summary>
        /// Only stores the injected services; the constructor does no lookups, so the default code
        /// fields stay null until a defaults overload runs.
        /// </summary>
        public MvAPIV1Servico(Servico.Cadastro.IMVServico mvServico,
                             IPedidoAPIV1Servico servicoPedidoV1,
                             ICentroCustoAPIV1Servico servicoCentroCustoV1,
                             Servico.Cadastro.IProdutoServico servicoProduto,
                             Servico.Cadastro.ICentroCustoServico servicoCentroCusto,
                             IProdutoAPIV1Servico servicoProdutoV1,
                             IHttpContextAccessor httpContextAccessor,
                             IConfiguration configuration,
                             Servico.Cadastro.ILoggServico loggServico) : base("FmMV", httpContextAccessor, configuration, loggServico, true, false)
        {
            // The MV service is kept under a different name from its parameter; every other
            // service keeps its parameter name.
            servicoMV = mvServico;
            this.servicoPedidoV1 = servicoPedidoV1;
            this.servicoCentroCustoV1 = servicoCentroCustoV1;
            this.servicoCentroCusto = servicoCentroCusto;
            this.servicoProduto = servicoProduto;
            this.servicoProdutoV1 = servicoProdutoV1;
        }

        /// <summary>
        /// These default codes are mutable state shared by every method on the instance, and each
        /// starts as null. A method that reads them before any defaults call hands nulls to the
        /// readers and to the order conversion.
        /// </summary>
        public string codigoOperacao = null;
        public string codigoFato = null;
        public string codigoSerie = null;
        public string codigoCpg = null;
        public string codigoCifFob = null;
        public string codigoDestinacao = null;
        public string codigoTipoNota = null;
        public string codigoNatureza = null;
        public string codigoNaturezaOperacao = null;
        public string codigoCCusto = null;
        public string tic = null;
        public string codigoTransportadora = null;
        public string codigoTipoProducao = null;
        public string codigoCFOPItens = null;
        public string codigoCliente = null;
        public string codigoVendedor = null;

        public void CarregaDefaults()
        {

        }
        /// <summary>
        /// Reads each default through MemoriaApiDAL.ObterConteudo, keyed by a group ("MV",
        /// "MVItens" or "Pedidos"), an item name and the origin. If a read throws, the fields
        /// assigned before it keep their new values and the rest keep whatever they held before;
        /// the error is recorded and nothing is returned.
        /// </summary>
        public void CarregaDefaultsMovimentacaoInterna(string origem)
        {
            string idErro = "CarregaDefaultsMovimentacaoInterna";

            try
            {
                // The cost center code in this overload always comes from memory, unlike the
                // request overload, which prefers a code sent with the request.
                codigoOperacao = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("MV", "Operacao", origem);
                codigoFato = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("MV", "Fato", origem);
                codigoSerie = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("MV", "Serie", origem);
                codigoDestinacao = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("MV", "Destinacao", origem);
                codigoTipoNota = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("MV", "TipoNota", origem);
                codigoNatureza = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("MV", "Natureza", origem);
                codigoNaturezaOperacao = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("MV", "codNaturezaOperacao", origem);
                codigoCCusto = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("MV", "CCusto", origem);
                tic = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("MV", "Tic", origem);
                codigoTipoProducao = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("MV", "TipoProducao", origem);
                // The CFOP applied to every converted item is read from the "MVItens" group,
                // separately from the movement header defaults.
                codigoCFOPItens = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("MVItens", "CFOP", origem);
                // The default client and salesperson are read from the "Pedidos" group and are
                // used later by GravarPedido, GravarEnviaNota and the order paths.
                codigoCliente = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("Pedidos", "CliFor", origem);
                codigoVendedor = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("Pedidos", "Vendedor", origem);
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
            }
        }
        /// <summary>
        /// Same loads as the origin overload, except that the cost center can come from the
        /// request. A null request throws when Origem is read, and that error is recorded.
        /// </summary>
        public void CarregaDefaultsMovimentacaoInterna(MVInternaAPI mvAPI)
        {
            string idErro = "CarregaDefaultsMovimentacaoInterna";

            try
            {
                string origem = mvAPI.Origem;
                // A cost center code on the request wins over the nested CentroCusto object, and
                // only when both are blank does the value stored in memory for this origin apply.
                // This runs before the other defaults so ConsisteLeGravaCentroCusto can rely on
                // codigoCCusto.
                codigoCCusto = (!Util.StringVaziaNulaEmBranco(mvAPI.CodigoCentroCusto) || !Util.StringVaziaNulaEmBranco(mvAPI.CentroCusto?.Codigo))
                                ? (!Util.StringVaziaNulaEmBranco(mvAPI.CodigoCentroCusto) ? mvAPI.CodigoCentroCusto : mvAPI.CentroCusto?.Codigo) ?? ""
                                : Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("MV", "CCusto", origem);

                // Every field from here on comes from memory for the request's origin, with the
                // same group and item keys as the string overload.
                codigoOperacao = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("MV", "Operacao", origem);
                codigoFato = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("MV", "Fato", origem);
                codigoSerie = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("MV", "Serie", origem);
                codigoDestinacao = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("MV", "Destinacao", origem);
                codigoTipoNota = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("MV", "TipoNota", origem);
                codigoNatureza = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("MV", "Natureza", origem);
                codigoNaturezaOperacao = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("MV", "codNaturezaOperacao", origem);
                tic = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("MV", "Tic", origem);
                codigoTipoProducao = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("MV", "TipoProducao", origem);
                // Every item converted while these defaults are loaded receives this CFOP code
                // through LeCFOP.
                codigoCFOPItens = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("MVItens", "CFOP", origem);
                codigoCliente = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("Pedidos", "CliFor", origem);
                codigoVendedor = Persistencia.Configuracao.MemoriaApiDAL.ObterConteudo("Pedidos", "Vendedor", origem);
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
            }
        }
        /// <summary>
        /// Loads the defaults for the origin and then writes them straight onto an existing MV.
        /// mv.Operacao, mv.Serie and mv.Natureza must already be objects; if any is null the
        /// assignment throws and the error is recorded, leaving the MV partly filled.
        /// </summary>
        public void CarregaDefaultsMovimentacaoInterna(Modelo.Cadastro.MV mv, string origem)
        {
            string idErro = "CarregaDefaultsMovimentacaoInterna";

            try
            {
                // If this inner load fails, it records its own error and returns normally, so the
                // assignments below still run with whatever the fields hold.
                CarregaDefaultsMovimentacaoInterna(origem);

                mv.Operacao.Id = codigoOperacao;
                mv.Fato = codigoFato;
                mv.Serie.Codigo = codigoSerie;
                // CPG and Transportadora are cleared and CifFob is fixed here, whatever the loaded
                // defaults contain.
                mv.CPG = null;
                mv.CifFob = "9";
                mv.Destinacao = codigoDestinacao;
                mv.TipoNota = codigoTipoNota;
                mv.Natureza.Id = codigoNatureza;
                mv.CodNaturezaOperacao = codigoNaturezaOperacao;
                mv.CodCCusto = codigoCCusto;
                mv.Tic = tic;
                mv.Transportadora = null;
                mv.TipoProducao = codigoTipoProducao;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
            }
        }

        /// <summary>
        /// The codigoCliente parameter hides the field of the same name, so the client comes from
        /// the caller while the salesperson still comes from the default field.
        /// </summary>
        public async Task<DfeClient.RetornoDfe> GravarEnviaNota(MVInternaAPI mvAPI, string codigoCliente)
        {
            string idErro = "GravarEntradaInterna";

            try
            {
                // Sequence: convert, read the client and the salesperson, apply the item rules,
                // save, then transmit. Any failure before the save returns null with nothing
                // written, and transmission only happens once the save has succeeded.
                if (!PodeAcessar()) return null;

                // Conversion also reloads the defaults for the request's origin, so codigoVendedor
                // below reflects that origin.
                Modelo.Cadastro.MV mv = ConverteMVInternaAPIEmMV(mvAPI, out decimal somaCustosItens);
                // The client is read even when conversion has failed, and both results are tested
                // together; either read failure has already recorded its error.
                Modelo.Cadastro.CliFor cliente = LeCliente(codigoCliente);

                if (mv == null || cliente == null)
                {
                    return null;
                }

                // Crud "INCL" marks the movement for inclusion when GravaMV passes it to the
                // service.
                mv.Crud = "INCL";
                // This replaces the cost-center agent set during conversion, so the note is
                // addressed to the client.
                mv.Agente = new Agente(cliente);
                // The salesperson comes from the field loaded by the last defaults call, not from
                // the request.
                mv.Vendedor = LeVendedor(codigoVendedor);

                if (mv.Vendedor == null)
                {
                    return null;
                }

                // ConsisteItensNota copies mv.Vendedor.Codigo onto every item, which is why the
                // salesperson must be read and null-checked first.
                ConsisteItensNota(mv);

                // TemErros also sees CFOP rejections added inside ConsisteItensNota, which does
                // not return a result, so this check is the only point where those rejections stop
                // the flow.
                if (this.TemErros()) return null;

                bool sucesso = GravaMV(mv);


                if (!sucesso) return null;

                // ConsisteEnviaNotaAsync returns null when it fails. The movement is already saved
                // by then, so a null here does not mean nothing was written.
                DfeClient.RetornoDfe retorno = await ConsisteEnviaNotaAsync(mv);

                return retorno;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return null;
            }
        }

        /// <summary>
        /// Returns the saved movement's Seq, or 0 when access is refused, conversion fails, the
        /// movement already exists, a serial is already registered, or a save fails.
        /// </summary>
        public long GravarEntradaInterna(MVInternaAPI mvAPI)
        {
            string idErro = "GravarEntradaInterna";

            try
            {
                if (!PodeAcessar()) return 0;

                Modelo.Cadastro.MV mv = ConverteMVInternaAPIEmMV(mvAPI, out decimal somaCustosItens);

                // Saving serials before the movement means a failed save has to delete them again,
                // which is done just below.
                if (mv == null || ExisteMVInterna(mv, mvAPI)) return 0;

                // Duplicate serials are refused before anything is written; the message lists each
                // existing product/serial pair on its own line.
                if (ExisteSeriesProdutos(mv, out string mensagem))
                {
                    this.AdicionaErro(mensagem, idErro);
                    return 0;
                }

                // GravarSeriesProdutos already deletes the serials it wrote when any one of them
                // fails, so a false result here leaves nothing to undo.
                if (!GravarSeriesProdutos(mv)) return 0;

                bool r = GravaMV(mv);

                if (!r)
                {
                    // The outcome of the serial deletion is not checked; any failure only adds
                    // more errors to the notifications.
                    ExcluirSeriesProdutos(mv);
                    return 0;
                }

                return mv.Seq;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return 0;
            }
        }
        /// <summary>
        /// Same flow as the entry, but it is gated by PodeIncluir and also returns the converted
        /// items' value total through somaCustosItens.
        /// </summary>
        public long GravarSaidaInterna(MVInternaAPI mvAPI, out decimal somaCustosItens)
        {
            string idErro = "GravarSaidaInterna";
            // The out total is set to zero before the try block so it is defined on every return
            // path, including an access refusal.
            somaCustosItens = 0;

            try
            {
                if (!this.PodeIncluir()) return 0;

                Modelo.Cadastro.MV mv = ConverteMVInternaAPIEmMV(mvAPI, out somaCustosItens);

                if (mv == null || ExisteMVInterna(mv, mvAPI)) return 0;

                if (ExisteSeriesProdutos(mv, out string mensagem))
                {
                    this.AdicionaErro(mensagem, idErro);
                    return 0;
                }

                if (!GravarSeriesProdutos(mv)) return 0;

                bool r = GravaMV(mv);

                if (!r)
                {
                    ExcluirSeriesProdutos(mv);
                    return 0;
                }

                return mv.Seq;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return 0;
            }
        }
        /// <summary>
        /// Records an exit movement. If a matching earlier entry is found, that entry is replaced
        /// by a copy whose first item is priced from the exit's item total, and the two movements
        /// are then linked. Returns the exit's Seq, or 0 on failure.
        /// </summary>
        public long GravarSaidaInternaSollarel(MVInternaAPI mvAPI)
        {
            string idErro = "GravarSaidaInterna";
            // Receives the exit's item value total from conversion; it is later spread over the
            // matching entry's first item quantity.
            decimal somaCustosItens = 0;

            try
            {
                if (!this.PodeIncluir()) return 0;

                Modelo.Cadastro.MV mvNovo = ConverteMVInternaAPIEmMV(mvAPI, out somaCustosItens);

                if (mvNovo == null || ExisteMVInterna(mvNovo, mvAPI)) return 0;

                if (ExisteSeriesProdutos(mvNovo, out string mensagem))
                {
                    this.AdicionaErro(mensagem, idErro);
                    return 0;
                }

                if (!GravarSeriesProdutos(mvNovo)) return 0;

                // The key is built with the fixed "EINSOLLAREL" prefix plus the request's
                // NumeroInterno, in the same "origem.numero" form that
                // ConsisteIdentificadorMVInterna stores in ChaveNFE, so it finds the entry
                // recorded earlier under that origin.
                string chaveNFESaidaSollarel = ConsisteIdentificadorMVInterna("EINSOLLAREL", mvAPI.NumeroInterno);

                // LeIdMVPelaChaveNFE returns -1 on failure, so the test below skips the adjustment
                // both when no entry matches and when the lookup fails.
                long idMVEntrada = LeIdMVPelaChaveNFE(chaveNFESaidaSollarel, "EIN"); //Busca a entrada interna correspondente.
                Modelo.Cadastro.MV mvExistente = null;

                if (idMVEntrada > 0) //Achou regra para atribuir valor.
                {
                    // LeMV clears this instance's errors before reading, so the TemErros check on
                    // the next line reflects only this read.
                    mvExistente = LeMV(idMVEntrada);

                    if (mvExistente != null && !TemErros()) //Altera os valores somando os valores da saida
                    {
                        // The matching entry is deleted and then re-included with the adjusted
                        // value rather than edited in place, so the entry record is replaced with
                        // a new Seq and a new number. If the deletion reports errors, the entry is
                        // left untouched and only the exit is recorded.
                        bool r = ExcluiMV(mvExistente);

                        if (r)
                        {
                            // The produced item's unit cost is the summed output cost spread over
                            // the existing entry's first item quantity, truncated to two places;
                            // for example 100.00 over quantity 3 gives 33.33, and the line value
                            // becomes 99.99 rather than 100.00. A zero quantity on that item
                            // throws and lands in the catch below.
                            decimal vrUnit = Util.Truncar(somaCustosItens / mvExistente.Itens[0].Quantidade, 2);

                            // Seq and Numero are reset together with Crud "INCL" so the save below
                            // creates a fresh record; GetProximoNumero must run after Numero is
                            // zeroed so the entry receives the next free number.
                            mvExistente.Itens[0].Seq = 0; //Zerando o seq do item força a inclusão de um novo item
                            mvExistente.Itens[0].VrUnit = vrUnit;
                            mvExistente.Itens[0].VrUnitCalc = vrUnit;
                            // The line value is rebuilt from the truncated unit value: with unit
                            // value 33.33 and quantity 3, Valor becomes 99.99.
                            mvExistente.Itens[0].Valor = Util.Truncar(vrUnit * mvExistente.Itens[0].Quantidade, 2);
                            mvExistente.Itens[0].CustoVenda = vrUnit;
                            mvExistente.Itens[0].Custo = vrUnit;
                            mvExistente.Itens[0].PrecoUnitTabela = vrUnit;
                            mvExistente.Itens[0].PrecoUnitTabelaMin = vrUnit;
                            mvExistente.Itens[0].PrecoUnitTabelaMax = vrUnit;

                            mvExistente.Crud = "INCL";
                            mvExistente.Seq = 0;
                            mvExistente.Numero = 0;
                            // The header value and the goods value are both taken from the first
                            // item only.
                            mvExistente.Valor = mvExistente.Itens[0].Valor;
                            mvExistente.VrMercadoria = mvExistente.Itens[0].Valor;

                            // Assigns the next number to the zeroed entry before it is saved as a
                            // new record.
                            Persistencia.Cadastro.MVDAL.GetProximoNumero(mvExistente);

                            //Grava a nota de entrada com o valor ajustado
                            if (!GravaMV(mvExistente, true))
                            {
                                // Only the exit's serials were written by this method, so they are
                                // the only ones removed before returning 0 without saving the
                                // exit.
                                ExcluirSeriesProdutos(mvNovo);
                                return 0;
                            }
                            // After the save, the rebuilt entry's new Seq is the id used for
                            // linking.
                            idMVEntrada = mvExistente.Seq;
                        }
                    }
                }

                //Grava a nota de saida
                bool resu2 = GravaMV(mvNovo);

                if (!resu2)
                {
                    ExcluirSeriesProdutos(mvNovo);
                    return 0;
                }

                //Faz o link das duas notas caso tenha alterado a nota de entrada para inclusao da produção.
                if (mvExistente != null && idMVEntrada > 0)
                    LinkarNotasProducao(Util.ConverteParaInteiro(idMVEntrada), mvNovo.Seq);

                return mvNovo.Seq;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return 0;
            }
        }
        /// <summary>
        /// Records a production as an exit of the raw materials plus an entry of the produced item,
        /// saves both together and links them. avisos receives a summary line for either outcome.
        /// </summary>
        public bool GravarProducao(MVInternaAPI mvAPIProducao, out string avisos)
        {
            string idErro = "GravarProducao2";
            avisos = "";

            try
            {
                if (!this.PodeIncluir()) return false;

                if (mvAPIProducao == null)
                {
                    AdicionaErro("Movimentação em branco ou nula.", idErro);
                    return false;
                }

                // All of these checks run before anything is converted. A non-zero production
                // quantity is also what keeps the unit cost division further down from dividing by
                // zero.
                if (Util.StringVaziaNulaEmBranco(mvAPIProducao.CodigoProdutoProducao) || mvAPIProducao.QuantidadeProdutoProducao == 0 || mvAPIProducao.Itens == null || mvAPIProducao?.Itens?.Count == 0)
                {
                    AdicionaErro($"Parametros para produção inválidos - Codigo produto: {mvAPIProducao.CodigoProdutoProducao}; Quantidade {mvAPIProducao.QuantidadeProdutoProducao}; Quant. Mat.Prima: {mvAPIProducao.Itens?.Count ?? 0}", idErro);
                    return false;
                }

                // Holds the entry and the exit so GravaListaMV can pass both to a single Inclui
                // call.
                List<Modelo.Cadastro.MV> listaMV = new List<Modelo.Cadastro.MV>();
                Modelo.Cadastro.MV mvEntradaInterna = null;
                Modelo.Cadastro.MV mvSaidaInterna = null;

                string origem = mvAPIProducao.Origem;
                // Both halves of a production share the caller's origin, prefixed with "SIN" for
                // the exit and "EIN" for the entry, so their ChaveNFE values differ and the
                // duplicate checks below look each one up separately. Origem on the request object
                // is overwritten here, so the caller sees the prefixed value afterwards.
                mvAPIProducao.Origem = $"SIN{origem}";
                // The exit must be converted first because its out total of item values is what
                // prices the produced item in the entry.
                mvSaidaInterna = ConverteMVInternaAPIEmMV(mvAPIProducao, out decimal somaCustosItens);

                if (mvSaidaInterna == null || ExisteMVInterna(mvSaidaInterna, mvAPIProducao)) return false;

                // Only the plain CodigoCentroCusto is copied. The CentroCusto object that the
                // exit's conversion set on the original request is left behind, so the entry
                // resolves its cost center from the code or from memory.
                MVInternaAPI mvAPIProd = new MVInternaAPI();

                mvAPIProd.CodigoCentroCusto = mvAPIProducao.CodigoCentroCusto;
                mvAPIProd.Origem = $"EIN{origem}";
                mvAPIProd.DataEmissao = mvAPIProducao.DataEmissao;
                mvAPIProd.DataEntrega = mvAPIProducao.DataEntrega;
                mvAPIProd.Responsavel = mvAPIProducao.Responsavel;
                mvAPIProd.NumeroInterno = mvAPIProducao.NumeroInterno;
                mvAPIProd.DadosAdicionais = mvAPIProducao.DadosAdicionais;
                // The produced item's cost is the exit total divided by the produced quantity and
                // truncated to two places: a total of 250.00 for quantity 3 gives 83.33. A zero
                // total gives cost 0, and conversion then falls back to the product's average
                // cost, or 1.
                mvAPIProd.Itens.Add(new MVInternaItemAPI()
                {
                    Id = 0,
                    Ordem = 1,
                    Codigo = mvAPIProducao.CodigoProdutoProducao,
                    Nome = "",
                    Quantidade = mvAPIProducao.QuantidadeProdutoProducao,
                    ListaSeries = mvAPIProducao.ListaSeriesProdutoProducao,
                    Custo = Util.Truncar(somaCustosItens / mvAPIProducao.QuantidadeProdutoProducao, 2),
                    DadosAdicionais = mvAPIProducao.DadosAdicionais
                });
                // Converting the entry reloads the defaults for the "EIN" origin, so the shared
                // fields now hold the entry's codes rather than the exit's.
                mvEntradaInterna = ConverteMVInternaAPIEmMV(mvAPIProd, out decimal somaCustos);

                // If the entry already exists, the method stops here, before any validation or
                // serial write.
                if (mvEntradaInterna == null || ExisteMVInterna(mvEntradaInterna, mvAPIProd)) return false;

                // Both movements are validated before any serial number is written, so a
                // validation failure leaves no serials to undo.
                if (!Consistir(mvEntradaInterna) || !Consistir(mvSaidaInterna))
                    return false;

                // Only the entry's serials are checked and written; the raw materials on the exit
                // carry serials that are expected to exist already.
                if (ExisteSeriesProdutos(mvEntradaInterna, out string mensagem))
                {
                    this.AdicionaErro(mensagem, idErro);
                    return false;
                }

                bool resultSerie = GravarSeriesProdutos(mvEntradaInterna);

                if (!resultSerie) return false;

                // The entry is added before the exit and both go to a single Inclui call, so the
                // two are included together and the Seq values used for linking are filled in by
                // that call.
                listaMV.Add(mvEntradaInterna);
                listaMV.Add(mvSaidaInterna);

                // Inclui assigns Seq to both movements, and those values feed the link and the
                // summary message below.
                bool resultado = GravaListaMV(listaMV);

                if (resultado)
                {
                    LinkarNotasProducao(mvEntradaInterna.Seq, mvSaidaInterna.Seq);
                }
                else
                {
                    // On failure only the entry's serials, which this method wrote, are deleted.
                    ExcluirSeriesProdutos(mvEntradaInterna);
                }

                // On success the summary includes both new Seq values; on failure it only names
                // the product code, and the detailed errors stay in the notifications.
                avisos += resultado ? $"Produção do produto cód. {mvAPIProducao.CodigoProdutoProducao} gravada com sucesso.{Environment.NewLine}Id de Entrada: {mvEntradaInterna.Seq}. Id de Saída: {mvSaidaInterna.Seq}." : "Ocorreu um ou mais erros no registro da produção do produto código " + mvAPIProducao.CodigoProdutoProducao + ".";

                return resultado;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return false;
            }
        }
        /// <summary>
        /// Saves a production plan in two steps: any product compositions converted from the plan
        /// are written first, then the plan itself through PcpPlanoDAL.Editar. If the second step
        /// fails, the compositions stay written.
        /// </summary>
        public bool GravarPlanoProducao(Modelo.Producao.PcpPlanoAPI planejamentoProducao)
        {
            string idErro = "GravarPlanoProducao";
            string resultado = "";

            try
            {
                // When conversion yields null or an empty list, the composition step is skipped
                // and only the plan is saved.
                List<Modelo.Cadastro.ProdutoComposicaoAPI> itensComposicao = Modelo.Cadastro.ProdutoComposicaoAPI.Converte(planejamentoProducao);

                if (itensComposicao != null && itensComposicao.Count > 0)
                {
                    // The returned flag is not used; success is judged by the composition
                    // service's notifications.
                    bool gravacaoComposicao = servicoProdutoV1.GravarComposicoes(itensComposicao);

                    if (servicoProdutoV1.Notificacoes.TemErros())
                    {
                        AdicionaErro(servicoProdutoV1.Notificacoes.ExibeErros, idErro);
                        return false;
                    }
                }

                Modelo.Producao.PcpPlano pcpPlano = Modelo.Producao.PcpPlanoAPI.Converte(planejamentoProducao);

                if (pcpPlano == null)
                {
                    AdicionaErro("Erro ao converter classe pcpplanoapi. Objeto nulo.", idErro);
                    return false;
                }

                // Editar returns error text, and a blank result means the plan was saved.
                resultado = Persistencia.Producao.PcpPlanoDAL.Editar(pcpPlano);

                if (!Util.StringVaziaNulaEmBranco(resultado))
                {
                    // This error is added without an idErro tag, unlike the other failures in this
                    // method.
                    AdicionaErro("Erro ao gravar planejamento de produção." + Environment.NewLine + resultado);
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return false;
            }
        }

        /// <summary>
        /// Builds an unsaved MV from a request: it resolves the cost center, branch, series,
        /// operation and nature, then prices every item. The out total adds up the item values.
        /// Returns null when any lookup or item fails.
        /// </summary>
        public Modelo.Cadastro.MV ConverteMVInternaAPIEmMV(MVInternaAPI mvAPI, out decimal somaCustosItens)
        {
            string idErro = "ConverteMVInternaAPIEmMV";

            somaCustosItens = 0;
            // This call sits outside the try and overwrites the shared default fields on every
            // conversion, so each call to this method changes the codes later read by
            // AtenderPedido and GravarPedido on the same instance.
            CarregaDefaultsMovimentacaoInterna(mvAPI);

            try
            {
                string filialCodigo;
                // Cost center resolution relies on codigoCCusto, which the defaults call above has
                // just set for this request.
                Modelo.Cadastro.CCusto ccusto = ConsisteLeGravaCentroCusto(mvAPI);
                if (ccusto == null)
                    return null;

                // The caller's request is changed here: its CentroCusto is replaced by one
                // converted from the stored cost center, with the branch CNPJ taken from the
                // company context.
                mvAPI.CentroCusto = Modelo.API.V1.Cadastro.CentroCustoAPI.Converte(ccusto) ?? new Modelo.API.V1.Cadastro.CentroCustoAPI();
                mvAPI.CentroCusto.FilialCNPJ = EmpresaContexto.CNPJ;
                filialCodigo = ccusto.CodFilial;

                // The branch comes from the cost center, not from the request, and each later
                // item's branch cost is taken for the same branch.
                Modelo.Cadastro.Filial filial = LeFilial(ccusto.CodFilial);

                // Series, operation and nature are read using the codes just loaded for the
                // request's origin; each reader returns null when its read fails.
                Modelo.Cadastro.SerieNota serie = LeSerieNota(codigoSerie);

                Modelo.Configuracao.Operacao operacao = LeOperacao(codigoOperacao);

                Modelo.Cadastro.Natureza natureza = LeNatureza(codigoNatureza);

                
                if (ccusto == null || filial == null || serie == null || operacao == null || natureza == null)
                    return null;

                Modelo.Cadastro.MV mv = new Modelo.Cadastro.MV();
                // The key is "origem.numero", or blank when either part is blank; ExisteMVInterna
                // and LeIdMVPelaChaveNFE match movements by it.
                mv.ChaveNFE = ConsisteIdentificadorMVInterna(mvAPI);
                mv.Operacao = operacao;
                mv.Filial = filial;
                mv.Serie = serie;
                mv.Natureza = natureza;
                mv.EspecieNota = "NFE";
                mv.SeqFase = 0;
                mv.Fato = codigoFato;
                mv.DataEmissao = mvAPI.DataEmissao;
                // The entry or exit date is never earlier than the current moment: a past delivery
                // date is replaced with DateTime.Now.
                mv.DataEntSai = mvAPI.DataEntrega < DateTime.Now ? DateTime.Now : mvAPI.DataEntrega;
                mv.Destinacao = codigoDestinacao;
                mv.TipoNota = codigoTipoNota;
                mv.CodCCusto = ccusto.Codigo;
                mv.Agente = new Agente(ccusto);
                // CodNaturezaOperacao takes the operation code here, not the
                // codigoNaturezaOperacao default that was loaded.
                mv.CodNaturezaOperacao = codigoOperacao;
                mv.TipoProducao = codigoTipoProducao;
                List<string> obsComplementar = new List<string>();

                if (!Util.StringVaziaNulaEmBranco(mvAPI.DadosAdicionais))
                    obsComplementar.Add(mvAPI.DadosAdicionais);

                // The observation always ends with a trace line carrying fact, origin and the
                // external id, appended after any additional data the caller sent.
                obsComplementar.Add($"Movimentação {codigoFato}. Origem {mvAPI.Origem}. Id de Origem: {mvAPI.NumeroInterno}.");
                // The parts are joined with newlines and appended to whatever Observacao already
                // holds on the new MV.
                mv.Observacao += string.Join(Environment.NewLine, obsComplementar);

                // Items are converted in request order. A null item list throws, and that error is
                // recorded and returns null.
                for (int i = 0; i < mvAPI.Itens.Count; i++)
                {
                        // A product that cannot be read, or that has no cost for the branch,
                        // records an error and the conversion returns null, so no movement is
                        // built with fewer items than requested.
                        MVInternaItemAPI mvInt = mvAPI.Itens[i];
                        Modelo.Cadastro.Produto produto = servicoProduto.Ler(mvInt.Codigo);

                        if (produto == null)
                        {
                            AdicionaErro(servicoProduto.ExibeErros(), idErro);
                            return null;
                        }

                        produto = servicoProduto.ConsisteCustoFilial(produto, filialCodigo);

                        if (produto == null)
                        {
                            AdicionaErro(servicoProduto.ExibeErros(), idErro);
                            return null;
                        }

                        // May be null when the product has no row for this branch; the cost
                        // assignments further down fall back to 1 in that case.
                        var produtoFilial = produto.ProdutosFiliais.FirstOrDefault(pf => pf.CodFilial == filialCodigo);
                        // Series is never null, so the serial checks and writes can loop over it
                        // safely.
                        Modelo.Cadastro.MVItem mvItem = new MVItem()
                        {
                            CCT = new CCT(),
                            Series = mvInt.ListaSeries ?? new List<string>()
                        };

                        mvItem.Produto = produto;
                        mvItem.CodSecundario = produto.Codigo;
                        // Serial numbers are put in front of the product name: serials "A1" and
                        // "A2" on product "Chair" give "A1, A2 - Chair".
                        mvItem.Nome = (mvInt.ListaSeries?.Count > 0) ? $"{string.Join(", ", mvInt.ListaSeries)} - {produto.Nome}" : produto.Nome;
                        mvItem.Unidade = produto.Unidade;
                        // Proporcao defaults to 1 when the product has no secondary unit.
                        mvItem.Proporcao = produto.Secundario?.Proporcao ?? 1;
                        mvItem.Quantidade = mvInt.Quantidade;
                        mvItem.QuantidadeReal = mvInt.Quantidade;
                        /*Verifica se tem custo no item, caso contrario usa o custo medio do produto da filial da origem*/
                        mvItem.VrUnit = Util.Truncar((mvInt.Custo.HasValue && mvInt.Custo! > 0) ? (decimal)mvInt.Custo! : (produto.CustoMedioFilial <= 0) ? 1 : produto.CustoMedioFilial, 2);
                        mvItem.PrecoUnitTabela = mvItem.VrUnit;
                        mvItem.PrecoUnitTabelaMax = mvItem.VrUnit;
                        mvItem.PrecoUnitTabelaMin = mvItem.VrUnit;
                        // Missing branch data falls back to 1 for sale cost and average costs, so
                        // these fields are never zero when the branch row is absent.
                        mvItem.CustoVenda = produtoFilial?.CustoVenda ?? 1;
                        mvItem.CustoMedioAtual = produtoFilial?.CustoMedio ?? 1;
                        mvItem.CustoMedioAnterior = produtoFilial?.CustoMedio ?? 1;
                        mvItem.Custo = produtoFilial?.CustoMedio ?? 1;
                        // Line value is unit value times quantity, truncated to two places: 12.34
                        // times 3 gives 37.02.
                        mvItem.Valor = Util.Truncar(mvItem.VrUnit * mvItem.Quantidade, 2);
                        // Weights and volume are truncated to four places instead of two.
                        mvItem.PesoBruto = Util.Truncar(produto.Peso * mvItem.Quantidade, 4);
                        mvItem.PesoLiquido = Util.Truncar(produto.Peso * mvItem.Quantidade, 4);
                        mvItem.Volume = Util.Truncar(produto.Volume * mvItem.Quantidade, 4); ;
                        // The same default CFOP code is read again for every item. A failed read
                        // records an error and leaves this item with a null CFOP, and the loop
                        // carries on.
                        Modelo.Cadastro.CFOP cfop = LeCFOP(codigoCFOPItens);
                        mvItem.CFOP = cfop;
                        // The header totals grow by each item value, so they end up equal to the
                        // out total.
                        mv.VrMercadoria += mvItem.Valor;
                        mv.Valor += mvItem.Valor;

                        // The out total sums item values, quantity times truncated unit value, not
                        // the raw costs; it is what production uses to price the produced item.
                        somaCustosItens += mvItem.Valor;

                        mv.Itens.Add(mvItem);
                }

                return mv;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return null;
            }
        }

        /// <summary>
        /// A null request yields a blank key, which is the same result as a blank origin or a blank
        /// number.
        /// </summary>
        public string ConsisteIdentificadorMVInterna(MVInternaAPI mvAPI)
        {
            if (mvAPI == null) return "";
            else return ConsisteIdentificadorMVInterna(mvAPI.Origem, mvAPI.NumeroInterno);
        }

        /// <summary>
        /// For example, origin "SINX" and number "123" give "SINX.123".
        /// </summary>
        public string ConsisteIdentificadorMVInterna(string origem, string numeroInterno)
        {
            if (Util.StringVaziaNulaEmBranco(origem) || Util.StringVaziaNulaEmBranco(numeroInterno))
            {
                return "";
            }
            else return $"{origem}.{numeroInterno}";
        }

        /// <summary>
        /// Applies the price, CFOP and quality rules to every item of a note and copies product,
        /// CFOP and salesperson data onto each one. nota.Vendedor, and each item's Produto and
        /// CFOP, must be set; a null one throws, which stops at that item and records the error.
        /// </summary>
        public void ConsisteItensNota(Modelo.Cadastro.MV nota)
        {
            string idErro = "ConsisteItensNota";

            try
            {
                foreach (Modelo.Cadastro.MVItem item in nota.Itens)
                {
                    // Item
                    item.CodVendedor = nota.Vendedor.Codigo;
                    item.Proporcao = item.Produto.Secundario?.Proporcao ?? 1;
                    item.Quantidade = item.Quantidade;
                    item.Proporcao = item.Produto.Secundario?.Proporcao ?? 1;
                    // QuantidadeReal is quantity times the secondary proportion, truncated to
                    // eight places; for example 2.5 times 0.4 gives 1.
                    item.QuantidadeReal = Util.Truncar(item.Quantidade * item.Proporcao, 8);
                    item.Unidade = item.Produto.Unidade;
                    // The price rule runs before the CFOP rule, and both can change the item, so
                    // the CFOP check below sees the code the rules chose.
                    Persistencia.Configuracao.RegraPrecoDAL.Integrar(nota, item);
                    Persistencia.Configuracao.RegraCFOPDAL.Integrar(nota, item);

                    // A non-empty result from ConsistirCFOP means the CFOP was rejected; the loop
                    // records the error and continues, so every bad item is reported.
                    if (Persistencia.Cadastro.PedidoDAL.ConsistirCFOP(nota.Fato, item.CFOP.Codigo, "N", "S") != "")
                        AdicionaErro("Erro no CFOP informado ou definido em regra. " + item.CFOP.Codigo.Trim(), idErro);

                    // Reading the CFOP again loads the fields of the code now on the item, which
                    // Destinacao and MatTerceiros below depend on.
                    Persistencia.Cadastro.CFOPDAL.Ler(item.CFOP);
                    item.Destinacao = item.CFOP.Destinacao;
                    // These product costs replace the branch costs set during conversion.
                    item.CustoMedio = item.Produto.CustoMedio;
                    item.CustoMedioAnterior = item.Produto.CustoMedio;
                    item.CustoMedioAtual = item.Produto.CustoMedio;
                    item.Custo = item.Produto.Custo;
                    item.Cest = item.Produto.CodCest;
                    item.NomeExtra = item.Produto.NomeExtra;
                    item.Propriedade = "P";
                    // Items whose CFOP is marked for third-party goods are owned by third parties
                    // ("T"), and all others are own stock ("P").
                    if (item.CFOP.MatTerceiros == "S")
                        item.Propriedade = "T";
                    item.Destinacao = item.CFOP.Destinacao;
                    // Item - Qualidade
                    Persistencia.Configuracao.RegraQualidadeDAL.Integrar(nota, item);
                }

            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
            }
        }
        /// <summary>
        /// Thin wrapper around the MV service's validation that copies the service's errors onto
        /// this instance when validation fails.
        /// </summary>
        public bool Consistir(Modelo.Cadastro.MV mv)
        {
            string idErro = "Consistir";

            try
            {
                bool r = servicoMV.Consiste(mv);

                if (!r)
                {
                    AdicionaErro(servicoMV.ExibeErros(), idErro);
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return false;
            }
        }

        /// <summary>
        /// The whole list goes to Inclui in one call, and a false result copies the service's
        /// errors here.
        /// </summary>
        public bool GravaListaMV(List<Modelo.Cadastro.MV> listaMV)
        {
            string idErro = "GravaListaMV";

            try
            {
                bool r = servicoMV.Inclui(listaMV);

                if (!r)
                {
                    AdicionaErro(servicoMV.ExibeErros(), idErro);
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return false;
            }
        }

        /// <summary>
        /// permiteAlteracao defaults to false. Only the rebuilt entry in GravarSaidaInternaSollarel
        /// passes true through this wrapper.
        /// </summary>
        public bool GravaMV(Modelo.Cadastro.MV mv, bool permiteAlteracao = false)
        {
            string idErro = "GravaMV";

            try
            {
                bool r = servicoMV.Grava(mv, permiteAlteracao);

                if (!r)
                {
                    AdicionaErro(servicoMV.ExibeErros(), idErro);
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return false;
            }
        }
        public bool ExcluiMV(Modelo.Cadastro.MV mv)
        {
            string idErro = "ExcluiMV";
            // Errors on this instance and on the MV service are cleared first, so the TemErros
            // check below sees only failures from this deletion.
            this.LimpaErros();
            servicoMV.LimpaErros();

            try
            {
                // Excluir's result is not used; the service's error state alone decides success.
                servicoMV.Excluir(mv);

                if (servicoMV.TemErros())
                {
                    AdicionaErro(servicoMV.ExibeErros(), idErro);
                    return false;
                }

                return true;

            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return false;
            }
        }
        /// <summary>
        /// Returns true only when the service finds the movement and reports no error. A service
        /// error is recorded and returns false.
        /// </summary>
        public bool ExisteMVInterna(Modelo.Cadastro.MV mv, MVInternaAPI mvAPI)
        {
            string idErro = "ExisteMVInterna";

            try
            {
                bool r = servicoMV.Existe(mv);

                if (servicoMV.TemErros())
                {
                    AdicionaErro(servicoMV.ExibeErros(), idErro);

                    return false;
                }
                else if (r)
                {
                    // The message shows codigoSerie from the shared defaults rather than a value
                    // taken from the movement itself.
                    AdicionaErro($"Já existe a movimentação interna no sistema.{Environment.NewLine}Seq:{mv.Seq} - NumeroInterno:{mvAPI.NumeroInterno} - Série: {codigoSerie}. - Operação: {mvAPI.CodigoOperacao}. - Origem: {mvAPI.Origem}", idErro);
                }

                return r;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return false;
            }
        }

        public Modelo.Cadastro.MV LeMV(long idMV)
        {
            string idErro = "LeMV";
            // Errors are cleared before the read. This also wipes any errors collected earlier in
            // the same request, which matters when this is called partway through a flow.
            this.LimpaErros();
            servicoMV.LimpaErros();

            try
            {
                Modelo.Cadastro.MV mv = servicoMV.Le(idMV);

                if (servicoMV.TemErros())
                {
                    AdicionaErro(servicoMV.ExibeErros(), idErro);
                    return null;
                }

                return mv;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return null;
            }
        }

        /// <summary>
        /// The fact defaults to "SAI"; GravarSaidaInternaSollarel passes "EIN" to find entries.
        /// </summary>
        public int LeIdMVPelaChaveNFE(string chaveNFe, string fatoMV = "SAI")
        {
            string idErro = "LeIdMVPelaChaveNFE";

            try
            {
                // -1 means access was refused, the parameters were blank, or the lookup failed;
                // other values come straight from the service.
                if (!PodeAcessar()) return -1;

                if (Util.StringVaziaNulaEmBranco(chaveNFe, fatoMV))
                {
                    AdicionaErro("Parametros chaveNFe e fatoMV não pode ser nulo ou em branco.", idErro);
                    return -1;
                }

                int r = servicoMV.LeIdMVPelaChaveNFE(chaveNFe, fatoMV);

                if (servicoMV.TemErros())
                {
                    AdicionaErro(servicoMV.ExibeErros(), idErro);
                    return -1;
                }

                return r;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return -1;
            }
        }
        /// <summary>
        /// The entry id comes first and the exit id second; both production flows call it in that
        /// order.
        /// </summary>
        public bool LinkarNotasProducao(int idNotaEntradaInterna, int idNotaSaidaInterna)
        {
            string idErro = "LinkarNotasProducao";

            try
            {
                if (!PodeAcessar()) return false;

                bool r = servicoMV.LinkarNotasProducao(idNotaEntradaInterna, idNotaSaidaInterna);

                if (servicoMV.TemErros())
                {
                    AdicionaErro(servicoMV.ExibeErros(), idErro);
                    return false;
                }

                return r;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return false;
            }
        }
        /// <summary>
        /// Returns null on refusal or failure, and an empty list when the service finds nothing, so
        /// callers can tell the two apart.
        /// </summary>
        public List<Modelo.Cadastro.MVGrid> ListarGrid(Modelo.Pesquisa.ParametrosPesquisaMVGrid parametros)
        {
            string idErro = "ListarGrid";

            try
            {
                if (!PodeAcessar()) return null;

                var lista = servicoMV.ListaGrid(parametros);

                if (servicoMV.TemErros())
                {
                    AdicionaErro(servicoMV.ExibeErros(), idErro);
                    return null;
                }

                return lista ?? new List<Modelo.Cadastro.MVGrid>();
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return null;
            }
        }

        /// <summary>
        /// Like LeMV, this clears earlier errors. The id arrives as text and is converted to a
        /// 64-bit value before the read; a missing movement returns null.
        /// </summary>
        public Modelo.Cadastro.MVImpressao LeImpressao(string idMV)
        {
            string idErro = "LeImpressao";
            this.LimpaErros();
            servicoMV.LimpaErros();

            try
            {
                Modelo.Cadastro.MV mv = servicoMV.Le(Util.ConverteParaInteiro64(idMV));

                if (servicoMV.TemErros())
                {
                    AdicionaErro(servicoMV.ExibeErros(), idErro);
                    return null;
                }

                return mv != null ? (Modelo.Cadastro.MVImpressao)mv : null;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return null;
            }
        }

        /// <summary>
        /// Builds the INI text, transmits it, stores the returned key, protocol and status on the
        /// note, handles status "204" with a protocol refresh, and always saves the protocol
        /// fields. Returns the client's result, or null when a step throws.
        /// </summary>
        private async Task<DfeClient.RetornoDfe> ConsisteEnviaNotaAsync(Modelo.Cadastro.MV nota)
        {
            string idErro = "ConsisteEnviaNotaAsync";

            try
            {
                // GeraIniNfe returns null only when it throws, and that case stops here before
                // anything is transmitted.
                string arqIni = GeraIniNfe(nota);

                if (arqIni == null) return null;

                // If transmission throws, the helper returns null, reading Resultado below then
                // throws, and the outer catch reports a consistency and sending failure.
                DfeClient.RetornoDfe retNfe = await DfeClienteTransmiteNfeAsync(nota, arqIni);

                // When the client fails without a status or reason, a synthetic "ERR" status
                // carrying the error text is set, so the status comparisons and protocol saving
                // below still have values to work with.
                if (retNfe.Resultado == DfeClient.DfeResult.Falha && retNfe.CStat == null && retNfe.XMotivo == null)
                {
                    retNfe.XMotivo = retNfe.Erro;
                    retNfe.CStat = "ERR";
                    retNfe.ChNFe = "";
                    retNfe.NProt = "";
                }

                if ((retNfe.CStat == "110") || (retNfe.CStat == "301") || retNfe.CStat == "302")
                {
                    nota.ChaveNFE = retNfe.ChNFe;
                    nota.ProtocoloNFe = retNfe.NProt;
                    nota.NFeResultado = retNfe.CStat;
                }

                // These are overwritten with the latest result whatever the status, so later
                // branches only refine them.
                nota.ChaveNFE = retNfe.ChNFe;
                nota.ProtocoloNFe = retNfe.NProt;
                nota.NFeResultado = retNfe.CStat;

                // Only status "100" counts as authorized. Status "204" triggers a protocol refresh
                // and an XML preview, and the returned data replaces the failed result only when
                // both calls succeed.
                bool envioSucesso = (retNfe.CStat == "100");
                bool envioDuplicidade = (retNfe.CStat == "204");

                if (!envioSucesso)
                {
                    if (envioDuplicidade)
                    {
                        // The refresh reuses the same INI text that was sent.
                        DfeClient.RetornoDfe retornoProtocolo = await DfeClienteAtualizaProtocoloAsync(nota, arqIni);

                        if (retornoProtocolo.Resultado == DfeClient.DfeResult.Ok)
                        {
                            // An empty protocol keeps the key and protocol already stored on the
                            // note.
                            if (retornoProtocolo.NProt != "")
                            {
                                nota.ChaveNFE = retornoProtocolo.ChNFe;
                                nota.ProtocoloNFe = retornoProtocolo.NProt;
                            }

                            DfeClient.RetornoDfe retornoConsultaXML = await DfeClienteGeraXMLAsync(nota, arqIni);

                            if (retornoConsultaXML.Resultado == DfeClient.DfeResult.Ok)
                            {
                                // The refreshed values replace the failed result, so the caller
                                // sees the refreshed status and the previewed XML.
                                retNfe.ChNFe = retornoProtocolo.ChNFe;
                                retNfe.NProt = retornoProtocolo.NProt;
                                retNfe.CStat = retornoProtocolo.CStat;
                                retNfe.Resultado = DfeClient.DfeResult.Ok;
                                retNfe.XMotivo = retornoProtocolo.XMotivo;
                                retNfe.Xml = retornoConsultaXML.Xml;
                                nota.NFeResultado = retornoProtocolo.CStat;
                            }
                        }
                        else
                        {
                            // The reason text is cut to 60 characters before it is stored in the
                            // protocol field.
                            nota.ProtocoloNFe = Util.Truncar(retornoProtocolo.XMotivo, 60);
                            nota.NFeResultado = retornoProtocolo.CStat;
                        }
                    }
                    else
                    {
                        // The rejection reason goes into the protocol field cut to 75 characters
                        // and then to 60, so the stored value never exceeds 60.
                        nota.ProtocoloNFe = Util.Truncar(retNfe.XMotivo, 75);

                        if (nota.ProtocoloNFe.Length > 60)
                            nota.ProtocoloNFe = Util.Truncar(nota.ProtocoloNFe, 60);
                    }
                }

                // The protocol fields are saved whatever the outcome, so a rejected note keeps its
                // status and reason on record.
                AlteraProtocoloNota(nota);
                // The returned object holds the final status, including any values taken from the
                // refresh.
                return retNfe;

            }
            catch (Exception e)
            {
                AdicionaErro($"Falha na consistência e envio da nota {nota.Seq} para SEFAZ.{Environment.NewLine}{e.Message}", idErro);
                return null;
            }
        }
        /// <summary>
        /// The second argument to GeraIniNfe is always true here. Returns the INI text, or null
        /// with an error naming the note's Seq.
        /// </summary>
        private string GeraIniNfe(Modelo.Cadastro.MV nota)
        {
            string idErro = "GeraIniNfe";

            try
            {
                var ret = Persistencia.Cadastro.MVXMLDAL.GeraIniNfe(nota, true);

                return ret;

            }
            catch (Exception e)
            {
                AdicionaErro($"Falha ao gerar aquivo INI da nota {nota.Seq}.{Environment.NewLine}{e.Message}", idErro);
                return null;
            }
        }
        /// <summary>
        /// A new client is created for each transmission, and the branch CNPJ on the note selects
        /// the issuer.
        /// </summary>
        private async Task<DfeClient.RetornoDfe> DfeClienteTransmiteNfeAsync(Modelo.Cadastro.MV nota, string arqIni)
        {
            string idErro = "DfeClienteTransmiteNfeAsync";

            try
            {
                DfeClient.NfeClient.NfeClient nfe = new DfeClient.NfeClient.NfeClient("");
                DfeClient.RetornoDfe retNfe = await nfe.Enviar(nota.Filial.CNPJ, "", arqIni);

                return retNfe;

            }
            catch (Exception e)
            {
                AdicionaErro($"Falha ao transmitir nota {nota.Seq} para SEFAZ.{Environment.NewLine}{e.Message}", idErro);
                return null;
            }
        }
        /// <summary>
        /// Sends the same INI text to AtualizaProtocolo to fetch the current protocol for a note
        /// that was already sent.
        /// </summary>
        private async Task<DfeClient.RetornoDfe> DfeClienteAtualizaProtocoloAsync(Modelo.Cadastro.MV nota, string arqIni)
        {
            string idErro = "DfeClienteAtualizaProtocoloAsync";

            try
            {
                DfeClient.NfeClient.NfeClient nfe = new DfeClient.NfeClient.NfeClient("");
                DfeClient.RetornoDfe retNfe = await nfe.AtualizaProtocolo(nota.Filial.CNPJ, arqIni);

                return retNfe;

            }
            catch (Exception e)
            {
                AdicionaErro($"Falha ao atualizar protocolo nota {nota.Seq} na SEFAZ.{Environment.NewLine}{e.Message}", idErro);
                return null;
            }
        }

        /// <summary>
        /// Asks the client for an XML preview built from the INI text; this is what fills the Xml
        /// of the refreshed result.
        /// </summary>
        private async Task<DfeClient.RetornoDfe> DfeClienteGeraXMLAsync(Modelo.Cadastro.MV nota, string arqIni)
        {
            string idErro = "DfeClienteGeraXMLAsync";

            try
            {
                DfeClient.NfeClient.NfeClient nfe = new DfeClient.NfeClient.NfeClient("");
                DfeClient.RetornoDfe retNfe = await nfe.XmlPreview(nota.Filial.CNPJ, arqIni);

                return retNfe;

            }
            catch (Exception e)
            {
                AdicionaErro($"Falha ao atualizar protocolo nota {nota.Seq} na SEFAZ.{Environment.NewLine}{e.Message}", idErro);
                return null;
            }
        }

        /// <summary>
        /// Writes only the protocol-related fields of an already saved note through
        /// MVDAL.AlterarProtocolo.
        /// </summary>
        private bool AlteraProtocoloNota(Modelo.Cadastro.MV nota)
        {
            string idErro = "AlteraProtocoloNota";

            try
            {
                string erro = Persistencia.Cadastro.MVDAL.AlterarProtocolo(nota);

                // Returns true when the persistence layer reports no error text.
                return Util.StringVaziaNulaEmBranco(erro);
            }
            catch (Exception e)
            {
                AdicionaErro($"Falha ao alterar protocolo nota {nota.Seq} no sistema.{Environment.NewLine}{e.Message}", idErro);
                return false;
            }
        }

        /// <summary>
        /// NaturezaDAL.Ler fills the object in place and reports whether the record exists. When it
        /// does not, null is returned without adding an error message.
        /// </summary>
        public Modelo.Cadastro.Natureza LeNatureza(string codigoNatureza)
        {
            string idErro = "LeOperacao";
            try
            {
                Modelo.Cadastro.Natureza natureza = new Modelo.Cadastro.Natureza();
                natureza.Id = codigoNatureza;
                bool existe = Persistencia.Cadastro.NaturezaDAL.Ler(natureza);

                return existe ? natureza : null;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return null;
            }
        }
        /// <summary>
        /// OperacaoDAL.Ler fills the object in place and returns error text; a blank text means
        /// success.
        /// </summary>
        public Modelo.Configuracao.Operacao LeOperacao(string codigoOperacao)
        {
            string idErro = "LeOperacao";
            try
            {
                Modelo.Configuracao.Operacao operacao = new Modelo.Configuracao.Operacao();
                operacao.Id = codigoOperacao;
                string erro = Persistencia.Cadastro.OperacaoDAL.Ler(operacao);

                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(erro))
                {
                    AdicionaErro($"Erro ao ler operacao código {codigoOperacao}.{Environment.NewLine}{erro}", idErro);
                    return null;
                }

                return operacao;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return null;
            }
        }
        /// <summary>
        /// Same read pattern as the operation: fill by code in place, with blank error text meaning
        /// found.
        /// </summary>
        public Modelo.Cadastro.SerieNota LeSerieNota(string codigoSerieNota)
        {
            string idErro = "LeFilial";
            try
            {
                Modelo.Cadastro.SerieNota serieNota = new Modelo.Cadastro.SerieNota();
                serieNota.Codigo = codigoSerieNota;
                string erro = Persistencia.Cadastro.SerieNotaDAL.Ler(serieNota);

                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(erro))
                {
                    AdicionaErro($"Erro ao ler SerieNota código {codigoSerieNota}.{Environment.NewLine}{erro}", idErro);
                    return null;
                }

                return serieNota;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return null;
            }
        }
        /// <summary>
        /// The branch code comes from the cost center during conversion, so an unknown branch there
        /// stops the conversion.
        /// </summary>
        public Modelo.Cadastro.Filial LeFilial(string codigoFilial)
        {
            string idErro = "LeFilial";
            try
            {
                Modelo.Cadastro.Filial filial = new Modelo.Cadastro.Filial();
                filial.Codigo = codigoFilial;
                string erro = Persistencia.Cadastro.FilialDAL.Ler(filial);

                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(erro))
                {
                    AdicionaErro($"Erro ao ler Filial código {codigoFilial}.{Environment.NewLine}{erro}", idErro);
                    return null;
                }

                return filial;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return null;
            }
        }
        /// <summary>
        /// Called once per item during conversion with the same default code.
        /// </summary>
        public Modelo.Cadastro.CFOP LeCFOP(string codigoCFOP)
        {
            string idErro = "LeCFOP";
            try
            {
                Modelo.Cadastro.CFOP cfop = new Modelo.Cadastro.CFOP();
                cfop.Codigo = codigoCFOP;
                string erro = Persistencia.Cadastro.CFOPDAL.Ler(cfop);

                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(erro))
                {
                    AdicionaErro($"Erro ao ler CFOP código {codigoCFOP}.{Environment.NewLine}{erro}", idErro);
                    return null;
                }

                return cfop;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return null;
            }
        }

        /// <summary>
        /// Used by GravarEnviaNota with the codigoVendedor default, which may still be null if no
        /// defaults were loaded.
        /// </summary>
        public Modelo.Cadastro.Vendedor LeVendedor(string codigoVendedor)
        {
            string idErro = "LeVendedor";
            try
            {
                Modelo.Cadastro.Vendedor vendedor = new Modelo.Cadastro.Vendedor();
                vendedor.Codigo = codigoVendedor;
                string erro = Persistencia.Cadastro.VendedorDAL.Ler(vendedor);

                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(erro))
                {
                    AdicionaErro($"Erro ao ler Vendedor código {codigoVendedor}.{Environment.NewLine}{erro}", idErro);
                    return null;
                }

                return vendedor;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return null;
            }
        }

        /// <summary>
        /// Reads a client or supplier record by code; in GravarEnviaNota its result becomes the
        /// note's agent.
        /// </summary>
        public Modelo.Cadastro.CliFor LeCliente(string codigoCliente)
        {
            string idErro = "LeVendedor";
            try
            {
                Modelo.Cadastro.CliFor cliente = new Modelo.Cadastro.CliFor();
                cliente.Codigo = codigoCliente;
                string erro = Persistencia.Cadastro.CliforDAL.Ler(cliente);

                if (!Modelo._Util.Util.StringVaziaNulaEmBranco(erro))
                {
                    AdicionaErro($"Erro ao ler cliente código {codigoCliente}.{Environment.NewLine}{erro}", idErro);
                    return null;
                }

                return cliente;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return null;
            }
        }
        public Modelo.Cadastro.CCusto ConsisteLeGravaCentroCusto(Modelo.API.V1.Cadastro.MVInternaAPI mvInternaAPI)
        {
            string idErro = "ConsisteLeGravaCentroCusto";
            try
            {
                Modelo.Cadastro.CCusto centroCusto = null;

                // An error is raised only when there is no code anywhere: not in memory, not on
                // the request, and not on the nested object.
                if (Util.StringVaziaNulaEmBranco(codigoCCusto) && Util.StringVaziaNulaEmBranco(mvInternaAPI.CodigoCentroCusto) && (mvInternaAPI.CentroCusto == null || Util.StringVaziaNulaEmBranco(mvInternaAPI.CentroCusto?.Codigo ?? "")))
                {
                    AdicionaErro("Não foi possível ler o centro de custo. Valor inválido na classe e/ou não informado na memoria.", idErro);
                    return null;
                }

                // Whenever a nested CentroCusto object is present it decides the outcome, even if
                // its code is blank and a plain code was also sent; an unknown code makes that
                // cost center be created before it is read.
                if (mvInternaAPI.CentroCusto != null)
                {
                    // ExisteCentroCusto returns false when it throws, and in that case the code
                    // goes on to the include attempt.
                    if (ExisteCentroCusto(mvInternaAPI.CentroCusto.Codigo))
                    {
                        centroCusto = servicoCentroCusto.Ler(mvInternaAPI.CentroCusto.Codigo);
                    }
                    else //Só inclui
                    {
                        bool gravarCentroCusto = servicoCentroCustoV1.Gravar(mvInternaAPI.CentroCusto);

                        if (!gravarCentroCusto)
                        {
                            // The error text is read from the plain cost center service, even
                            // though the include was done through the V1 service.
                            AdicionaErro(servicoCentroCusto.Notificacoes.ExibeErros);
                            return null;
                        }

                        centroCusto = servicoCentroCusto.Ler(mvInternaAPI.CentroCusto.Codigo);
                    }
                }
                else if (!Util.StringVaziaNulaEmBranco(mvInternaAPI.CodigoCentroCusto))
                {
                    // A plain code on the request is read directly and is never created, so an
                    // unknown code makes LeCentroCusto return null with an error.
                    centroCusto = LeCentroCusto(mvInternaAPI.CodigoCentroCusto);
                }
                else // Só leitura: Object propriedade nula ou propriedade codigo vazia/nula.
                {
                    centroCusto = LeCentroCusto(codigoCCusto);
                }

                return centroCusto;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return null;
            }
        }
        /// <summary>
        /// Rejects a blank code with its own message, and otherwise copies the service's errors
        /// when the read returns null.
        /// </summary>
        public Modelo.Cadastro.CCusto LeCentroCusto(string codigoCentroCusto)
        {
            string idErro = "LeCentroCusto";
            try
            {
                Modelo.Cadastro.CCusto centroCusto = null;

                if (Util.StringVaziaNulaEmBranco(codigoCentroCusto))
                {
                    AdicionaErro("Não foi possível ler o centro de custo. Codigo inválido, em branco ou nulo.", idErro);
                    return null;
                }

                centroCusto = servicoCentroCusto.Ler(codigoCentroCusto);

                if (centroCusto == null)
                {
                    AdicionaErro(servicoCentroCusto.Notificacoes.ExibeErros);
                    return null;
                }
                return centroCusto;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return null;
            }
        }

        /// <summary>
        /// Passes the request object straight to the V1 service and does not copy that service's
        /// errors onto this instance.
        /// </summary>
        public bool GravaCentroCusto(Modelo.API.V1.Cadastro.CentroCustoAPI centroCusto)
        {
            string idErro = "GravaCentroCusto";
            try
            {
                bool gravou = servicoCentroCustoV1.Gravar(centroCusto);

                return gravou;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return false;
            }
        }
        /// <summary>
        /// Thin wrapper around the V1 existence check; an exception is recorded and reported as not
        /// existing.
        /// </summary>
        public bool ExisteCentroCusto(string codigoCentroCusto)
        {
            string idErro = "GravaCentroCusto";
            try
            {
                bool gravou = servicoCentroCustoV1.Existe(codigoCentroCusto);

                return gravou;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return false;
            }
        }

        /// <summary>
        /// Checks every serial on every item against ProdutoSerieDAL.Existe and gathers a line for
        /// each one already registered. Each item must have a Produto, because its code is read
        /// before the serial list is checked.
        /// </summary>
        public bool ExisteSeriesProdutos(Modelo.Cadastro.MV mv, out string avisos)
        {
            string idErro = "GravarSeriesProdutos";
            avisos = "";

            try
            {
                bool resultado = true;

                foreach (Modelo.Cadastro.MVItem item in mv.Itens)
                {
                    var ids = item.Series;
                    string codProduto = item.Produto.Codigo;

                    if (ids == null || ids.Count == 0) continue;

                    foreach (string id in ids)
                    {
                        Modelo.Cadastro.ProdutoSerie produtoSerie = new ProdutoSerie();

                        produtoSerie.CodProduto = codProduto;
                        produtoSerie.CodSerie = id;
                        produtoSerie.Descricao = $"{codProduto} - {id}";
                        produtoSerie.FlagEmEstoque = "D";
                        try
                        {
                            // Existence is checked per product/serial pair, so the same serial
                            // under a different product does not count as a duplicate.
                            if (Persistencia.Cadastro.ProdutoSerieDAL.Existe(codProduto, id))
                            {
                                avisos += $"Erro: Série já existente em ProdutoSeries (produto/série: {codProduto}/{id}).{System.Environment.NewLine}";
                            }
                        }
                        catch (Exception e)
                        {
                            AdicionaErro(e, idErro);
                            resultado = false;
                        }
                    }
                }

                // The return value means duplicates were found, with one line per existing
                // product/serial pair in avisos. Read failures only add errors and don't count as
                // duplicates.
                return !Util.StringVaziaNulaEmBranco(avisos);
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return false;
            }
        }
        /// <summary>
        /// Includes a ProdutoSerie for every serial on every item and returns false when any
        /// include is rejected or throws, after deleting those it did include.
        /// </summary>
        public bool GravarSeriesProdutos(Modelo.Cadastro.MV mv)
        {
            string idErro = "GravarSeriesProdutos";

            try
            {
                bool resultado = true;
                // The first list records every serial attempted, and the second only those
                // actually included, which the undo loop below walks.
                List<ProdutoSerie> produtosSeriesOriginais = new List<ProdutoSerie>();
                List<ProdutoSerie> produtosSeriesNovos = new List<ProdutoSerie>();

                /*Preenche a lista de séries dos itens*/
                foreach (Modelo.Cadastro.MVItem item in mv.Itens)
                {
                    var ids = item.Series;
                    string codProduto = item.Produto.Codigo;

                    if (ids == null || ids.Count == 0) continue;

                    foreach (string id in ids)
                    {
                        Modelo.Cadastro.ProdutoSerie produtoSerie = new ProdutoSerie();
                        produtoSerie.CodProduto = codProduto;
                        produtoSerie.CodSerie = id;
                        produtoSerie.Descricao = $"{codProduto} - {id}";
                        produtoSerie.FlagEmEstoque = "D";
                        produtosSeriesOriginais.Add(produtoSerie);

                        /*Tenta gravar cada linha dos ids*/
                        try
                        {
                            // Each serial is included independently. An included one is added to
                            // the undo list, and the list is removed again if any serial is
                            // rejected; callers undo the rest with ExcluirSeriesProdutos when the
                            // movement is not saved.
                            string r = Persistencia.Cadastro.ProdutoSerieDAL.Incluir(produtoSerie);

                            if (!Util.StringVaziaNulaEmBranco(r))
                            {
                                // A rejection is recorded and the loop moves on, so every failing
                                // serial is reported before the undo runs.
                                AdicionaErro($"Erro ao gravar série {produtoSerie} do produto {codProduto} - MV {mv.Seq}.{Environment.NewLine}{r}", idErro);
                                resultado = false;
                                continue;
                            }

                            produtosSeriesNovos.Add(produtoSerie);
                        }
                        catch (Exception e)
                        {
                            AdicionaErro(e, idErro);
                            resultado = false;
                        }
                    }
                }

                /*Rollback se der erro*/
                foreach (Modelo.Cadastro.ProdutoSerie serie in produtosSeriesNovos)
                {
                    // Every entry in the undo list also exists in the full list, so when any
                    // serial was rejected each included serial is passed to ExcluiSerieProduto.
                    int indexLinha = produtosSeriesOriginais.FindIndex(x => x.CodProduto == serie.CodProduto && x.CodSerie == serie.CodSerie);

                    if (!resultado && indexLinha > -1)
                        ExcluiSerieProduto(serie);
                }

                return resultado;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return false;
            }
        }
        /// <summary>
        /// Deletes each serial on the movement's items, built with the same product and serial keys
        /// the writer used. Carries on after a failure and returns false if any deletion failed.
        /// </summary>
        public bool ExcluirSeriesProdutos(Modelo.Cadastro.MV mv)
        {
            string idErro = "GravarSeriesProdutos";
            try
            {
                bool resultado = true;

                foreach (Modelo.Cadastro.MVItem item in mv.Itens)
                {
                    var ids = item.Series;
                    string codProduto = item.Produto.Codigo;

                    if (ids == null || ids.Count == 0) continue;

                    foreach (string id in ids)
                    {
                        Modelo.Cadastro.ProdutoSerie produtoSerie = new ProdutoSerie();

                        produtoSerie.CodProduto = codProduto;
                        produtoSerie.CodSerie = id;
                        produtoSerie.Descricao = $"{codProduto} - {id}";
                        produtoSerie.FlagEmEstoque = "D";

                        try
                        {
                            string r = Persistencia.Cadastro.ProdutoSerieDAL.Excluir(produtoSerie);

                            if (!Util.StringVaziaNulaEmBranco(r))
                            {
                                // Each failed deletion is reported with the movement's Seq, which
                                // is still 0 when the movement was never saved.
                                AdicionaErro($"Erro ao excluir série {produtoSerie} do produto {codProduto} - MV {mv.Seq}.{Environment.NewLine}{r}", idErro);
                                resultado = false;
                                continue;
                            }
                        }
                        catch (Exception e)
                        {
                            AdicionaErro(e, idErro);
                            resultado = false;
                        }
                    }
                }

                return resultado;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return false;
            }
        }
        /// <summary>
        /// The error text returned by Excluir is not checked, so this returns true unless the call
        /// throws.
        /// </summary>
        public bool ExcluiSerieProduto(Modelo.Cadastro.ProdutoSerie produtoSerie)
        {
            string idErro = "ExcluiSerieProduto";
            try
            {
                Persistencia.Cadastro.ProdutoSerieDAL.Excluir(produtoSerie);
                return true;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return false;
            }
        }

        public long GravarEntradaInterna(PedidoAPI pedidoAPI, out string avisos)
        {
            string idErro = "GravarEntradaInterna";
            avisos = string.Empty;

            try
            {
                if (!PodeAcessar()) return 0;

                string erro = "";
                // The defaults must be loaded before AtenderPedido, which passes these fields on
                // as the order's operation, fact, nature, cost center and note type.
                CarregaDefaultsMovimentacaoInterna(pedidoAPI.Origem);

                // AtenderPedido turns the order into a movement using the defaults loaded just
                // above; a null result has already recorded its errors.
                Modelo.Cadastro.MV mvNovo = AtenderPedido(pedidoAPI, out avisos);

                if (mvNovo == null)
                {
                    return 0;
                }
                
                bool permiteAlteracao = true;
                

                // Saving with permiteAlteracao set, so the service may update an existing record;
                // success is judged by the service error state, not by the returned flag.
                bool r = this.servicoMV.Grava(mvNovo, permiteAlteracao);

                if (this.servicoMV.TemErros())
                {
                    AdicionaErro(servicoMV.ExibeErros(), idErro);
                    return 0;
                }

                // Seq is read from the object that Grava saved, so it holds the stored id on
                // success.
                return mvNovo.Seq;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return 0;
            }
        }

        /// <summary>
        /// Builds an order from an internal movement request and imports it, returning the order id
        /// or 0. The salesperson and client come from the shared default fields, which this
        /// overload does not load, so they hold whatever the last defaults call set.
        /// </summary>
        public long GravarPedido(MVInternaAPI mvAPI)
        {
            string idErro = "GravarPedido";

            try
            {
                if (!PodeAcessar()) return 0;

                Modelo.API.V1.PedidoAPI pedidoAPI = Modelo.API.V1.PedidoAPI.Converte(mvAPI);
                pedidoAPI.VendedorCodigo = codigoVendedor;
                pedidoAPI.EmissorCNPJCPF = EmpresaContexto.CNPJ;
                pedidoAPI.Destinatario = new PessoaAPI() { Codigo = codigoCliente };
                // Status "A" and CIF/FOB "0" are fixed for every order built here.
                pedidoAPI.StatusCodigo = "A";
                pedidoAPI.CIFFOBCodigo = "0";


                // Only the request's cost center code is passed as an override; the other override
                // slots are left null.
                Modelo.Cadastro.Pedido pedido = servicoPedidoV1.ConvertePedidoImportarEmPedido(pedidoAPI, null, null, null, mvAPI.CodigoCentroCusto, null, null, false, null);

                if (pedido == null)
                {
                    AdicionaErro(servicoPedidoV1.Notificacoes.ExibeErros);
                    return 0;
                }

                // The import's result is judged by the order service's notifications, not by a
                // return value.
                servicoPedidoV1.Importar(pedido);

                if (servicoPedidoV1.Notificacoes.TemErros())
                {
                    AdicionaErro(servicoPedidoV1.Notificacoes.ExibeErros);
                    return 0;
                }

                return pedido.Id;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return 0;
            }
        }
        /// <summary>
        /// Loads the defaults for the given origin itself before building the order from an
        /// existing MV, so the salesperson and default client follow that origin.
        /// </summary>
        public long GravarPedido(Modelo.Cadastro.MV mv, string origem)
        {
            string idErro = "GravarPedido";

            try
            {
                if (!PodeAcessar()) return 0;

                CarregaDefaultsMovimentacaoInterna(origem);
                // A failed read records an error here but does not stop the order; the
                // null-conditional access below then falls back to the default client.
                Modelo.Cadastro.CCusto c = LeCentroCusto(mv.CodCCusto);
                Modelo.API.V1.PedidoAPI pedidoAPI = Modelo.API.V1.PedidoAPI.Converte(mv);
                pedidoAPI.VendedorCodigo = codigoVendedor;
                pedidoAPI.EmissorCNPJCPF = EmpresaContexto.CNPJ;
                // The recipient is the cost center's Variante id when one is set, otherwise the
                // default client loaded for this origin.
                pedidoAPI.Destinatario = new PessoaAPI() { Codigo = !Util.StringVaziaNulaEmBranco(c?.Variante?.Id) ? c.Variante.Id : codigoCliente };
                pedidoAPI.StatusCodigo = "A";
                pedidoAPI.CIFFOBCodigo = "0";
                pedidoAPI.Origem = origem; //Sobrepõe a origem para a mesma do MVInterna.

                Modelo.Cadastro.Pedido pedido = servicoPedidoV1.ConvertePedidoImportarEmPedido(pedidoAPI, null, null, null, mv.CodCCusto, null, null, false, null);

                if (pedido == null)
                {
                    AdicionaErro(servicoPedidoV1.Notificacoes.ExibeErros);
                    return 0;
                }

                servicoPedidoV1.Importar(pedido);

                if (servicoPedidoV1.Notificacoes.TemErros())
                {
                    AdicionaErro(servicoPedidoV1.Notificacoes.ExibeErros);
                    return 0;
                }

                return pedido.Id;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return 0;
            }
        }

        /// <summary>
        /// Fulfils an order and saves the resulting movement with updates allowed. Unlike
        /// GravarEntradaInterna(PedidoAPI), it loads no defaults first, so AtenderPedido uses
        /// whatever codes the last defaults call set.
        /// </summary>
        public long AtenderPedidoGravarMV(PedidoAPI pedidoAPI, out string avisos)
        {
            string idErro = "AtenderPedidoGravarMV";
            avisos = string.Empty;

            try
            {
                if (!PodeAcessar()) return 0;

                Modelo.Cadastro.MV mv = AtenderPedido(pedidoAPI, out avisos);

                if (mv == null)
                {
                    return 0;
                }

                bool permiteAlteracao = true;

                // As in the other order path, the returned flag is not used and the service's
                // error state decides the outcome.
                bool r = this.servicoMV.Grava(mv, permiteAlteracao);

                if (this.servicoMV.TemErros())
                {
                    AdicionaErro(servicoMV.ExibeErros(), idErro);
                    return 0;
                }

                return mv.Seq;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return 0;
            }
        }
        /// <summary>
        /// Converts the order using the shared default codes as overrides, then asks the MV service
        /// to fulfil it. Returns the unsaved movement, or null with errors recorded.
        /// </summary>
        public Modelo.Cadastro.MV AtenderPedido(PedidoAPI pedidoAPI, out string avisos)
        {
            string idErro = "AtenderPedido";
            avisos = string.Empty;

            try
            {
                if (!PodeAcessar()) return null;

                // codigoTransportadora and codigoCpg are passed along with the other defaults; the
                // defaults overloads do not assign these two.
                Modelo.Cadastro.Pedido pedido = servicoPedidoV1.ConvertePedidoImportarEmPedido(pedidoAPI, codigoOperacao, codigoFato, codigoNatureza, codigoCCusto, codigoTipoNota, codigoTransportadora, false, codigoCpg);

                if (pedido == null)
                {
                    AdicionaErro(servicoPedidoV1.Notificacoes.ExibeErros);
                    return null;
                }

                // The pedido is filled in through ParametrosAtenderPedido using a fixed set of
                // positional flags.
                Modelo.Cadastro.ParametrosAtenderPedido parametros = new Modelo.Cadastro.ParametrosAtenderPedido("N", "T", true, false, false, 1, true, false);
                // Fulfilment warnings come back through avisos, which the public callers pass on
                // to their own callers.
                Modelo.Cadastro.MV mv = servicoMV.AtendePedido(pedido, parametros, out avisos);

                if (mv == null)
                {
                    AdicionaErro(servicoMV.Notificacoes.ExibeErros);
                    return null;
                }

                return mv;
            }
            catch (Exception e)
            {
                this.Notificacoes.AdicionaErro(e, idErro);
                return null;
            }
        }
    }
}
