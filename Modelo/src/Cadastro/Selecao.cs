/*
 * Holds the selection criteria for a query or report in one mutable object. Boolean flags choose
 * which fact, status, note type, emission type and destination kinds to include. String lists and
 * lower/upper string pairs narrow codes, and DateTime pairs bound each date field. The constructor
 * gives every field a permissive starting state: every list "*", string ranges from empty to "z",
 * and dates from 130 years back to 30 years ahead. Callers then change only the criteria they
 * need. The Exibir methods apply fixed presets over these flags, overwriting only the flags they
 * name and leaving the rest as they were.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Modelo.Cadastro
{
    /// <summary>
    /// All criteria are public settable properties with no checks, so any combination is stored as
    /// given, including an Inf above its Sup or a flag group with nothing set.
    /// </summary>
    public class Selecao
    {
        /// <summary>
        /// Starts at 999999 from the constructor rather than at the int default of zero.
        /// </summary>
        public int Top { get; set; }
        public string Tipo { get; set; }
        /// <summary>
        /// Created as an empty DataSet by the constructor, so it is not null unless a caller
        /// assigns null.
        /// </summary>
        public DataSet Ds { get; set; }
        public bool FatoSAI { get; set; }
        public bool FatoSIN { get; set; }
        public bool FatoSTF { get; set; }
        public bool FatoENT { get; set; }
        public bool FatoEIN { get; set; }
        public bool FatoETF { get; set; }
        /// <summary>
        /// No Exibir preset changes FatoAAC, FatoAAF, FatoSaque or FatoDeposito. AAC and AAF are
        /// not set by the constructor either, so they start at the bool default of false.
        /// </summary>
        public bool FatoAAC { get; set; }
        public bool FatoAAF { get; set; }
        public bool FatoSaque { get; set; }
        public bool FatoDeposito { get; set; }
        /// <summary>
        /// Every *Lista property starts as "*" from the constructor, except TicLista, which gets
        /// "*" from its initializer. Callers replace these with their own list text.
        /// </summary>
        public string FilialLista { get; set; }
        public string SerieLista { get; set; }
        public string NotaLista { get; set; }
        public string NumeracaoLista { get; set; }
        public string CodigoLista { get; set; }
        public string NumeroInternoLista { get; set; }
        public string NumeroExternoLista { get; set; }
        public string SubSerieLista { get; set; }
        public bool EspecieNotaNormal { get; set; }
        public bool EspecieNotaRemessa { get; set; }
        public bool EspecieNotaSimbolica { get; set; }
        public string TipoNotaLista { get; set; }
        public string AgenteLista { get; set; }
        public string OperacaoLista { get; set; }
        public string CPGLista { get; set; }
        public string VendedorLista { get; set; }
        public string CFOPLista { get; set; }
        public string CCustoLista { get; set; }
        /// <summary>
        /// Each Inf/Sup date pair starts at the moment of construction, moved 130 years back and 30
        /// years forward. DateTime.Now keeps the time of day, so both bounds carry the clock time.
        /// For example, an object built at 14:05 has a lower bound at 14:05 on the day 130 years
        /// earlier.
        /// </summary>
        public DateTime DataInf { get; set; }
        public DateTime DataSup { get; set; }
        public DateTime DataEmissaoInf { get; set; }
        public DateTime DataEmissaoSup { get; set; }
        public DateTime DataEntSaiInf { get; set; }
        public DateTime DataEntSaiSup { get; set; }
        public DateTime DataPedidoInf { get; set; }
        public DateTime DataPedidoSup { get; set; }
        public DateTime DataPrevEntregaInf { get; set; }
        public DateTime DataPrevEntregaSup { get; set; }
        public DateTime DataUltEntregaInf { get; set; }
        public DateTime DataUltEntregaSup { get; set; }
        /// <summary>
        /// The four Status flags start false. ExibirSomenteStatusNormal and
        /// ExibirSomentePropriasStatusNormal leave only StatusNormal set. ExibirSomenteProprias and
        /// ExibirSomenteTerceiros set StatusNormal without clearing the other three.
        /// </summary>
        public bool StatusNormal { get; set; }
        public bool StatusAberto { get; set; }
        public bool StatusFechado { get; set; }
        public bool StatusCancelado { get; set; }
        public bool DestinacaoRevenda { get; set; }
        public bool DestinacaoIndustrializacao { get; set; }
        public bool DestinacaoConsumo { get; set; }
        /// <summary>
        /// Starts empty and has no Sup counterpart; DestinacaoLista starts at "*".
        /// </summary>
        public string DestinacaoInf { get; set; }
        public string DestinacaoLista { get; set; }
        public bool TipoNotaNormal { get; set; }
        public bool TipoNotaRemessa { get; set; }
        public bool TipoNotaSimbolica { get; set; }
        public bool TipoPedidoNormal { get; set; }
        public bool TipoPedidoColeta { get; set; }
        public bool TipoPedidoBackorder { get; set; }
        public bool TipoEmissaoPropria { get; set; }
        public bool TipoEmissaoTerceiro { get; set; }
        /// <summary>
        /// Liberado and NaoLiberado are not set in the constructor, so both start false.
        /// </summary>
        public bool Liberado { get; set; }
        public bool NaoLiberado { get; set; }
        public string NaturezaLista { get; set; }
        public string CaixaLista { get; set; }
        public string OSLista { get; set; }
        public string ProdutoLista { get; set; }
        /// <summary>
        /// Every string Inf/Sup pair starts at empty string and "z". The empty string sorts before
        /// any non-empty string, so the lower bound excludes nothing by itself.
        /// </summary>
        public string CodNaturezaInf { get; set; }
        public string CodNaturezaSup { get; set; }
        public string TicSup { get; set; }
        public string TicInf { get; set; }
        public string FilialNotaLista { get; set; }
        public string FilialNotaInf { get; set; }
        public string FilialNotaSup { get; set; }
        public string ClienteLista { get; set; }
        public string CodClienteInf { get; set; }
        public string CodClienteSup { get; set; }
        public string FornecedorLista { get; set; }
        public string CodFornecedorInf { get; set; }
        public string CodFornecedorSup { get; set; }
        public string FilialDestinoLista { get; set; }
        public string FilialDestinoInf { get; set; }
        public string FilialDestinoSup { get; set; }
        public string CodCCustoInf { get; set; }
        public string CodCCustoSup { get; set; }
        public string CodCFOPInf { get; set; }
        public string CodCFOPSup { get; set; }
        public string CodCPGInf { get; set; }
        public string CodCPGSup { get; set; }
        public string CodSerieInf { get; set; }
        public string CodSerieSup { get; set; }
        public string CodVendedorLSInf { get; set; }
        public string CodVendedorLSSup { get; set; }

        public string RegiaoVendaLista { get; set; }

        public string RegiaoVendaInf { get; set; }

        public string RegiaoVendaSup { get; set; }
        public string CompradorLista { get; set; }
        public string CodCompradorInf { get; set; }
        public string CodCompradorSup { get; set; }
        public string CentralizadoraLista { get; set; }
        public string CentralizadoraInf { get; set; }
        public string CentralizadoraSup { get; set; }
        public string TicLista { get; set; } = "*";
        public string CodOperacaoInf { get; set; }
        public string CodOperacaoSup { get; set; }
        public bool TotalizarFilial { get; set; }
        public bool ImprimirItens { get; set; }
        public bool RatearDescontosAcrescimos { get; set; }
        /// <summary>
        /// These date bounds are held as text and start at "" and "z" like the code ranges. They
        /// are independent of the DateTime pairs above, which keep their own defaults.
        /// </summary>
        public string DataEmissaoInfStr { get; set; }
        public string DataEmissaoSupStr { get; set; }
        public string DataEntradaSaidaInfStr { get; set; }
        public string DataEntradaSaidaSupStr { get; set; }
        public string DataEdicaoSupStr { get; set; }
        public string DataEdicaoInfStr { get; set; }
        public string CodPedidoInf { get; set; }
        public string CodPedidoSup { get; set; }
        public string NumeroNotaInf { get; set; }
        public string NumeroNotaSup { get; set; }
        public string ProdutoInf { get; set; }
        public string ProdutoSup { get; set; }
        public string CodVendedorLSLista { get; set; }
        /// <summary>
        /// Not created by the constructor, so it stays null until a caller assigns a list; Erro
        /// likewise starts null.
        /// </summary>
        public List<string> Erros { get; set; }
        public string Erro { get; set; }

        public string PedidosLista { get; set; }
        public string PedidosInf { get; set; }
        public string PedidosSup { get; set; }

        public bool Pendente { get; set; } = false;

        public string Formato { get; set; }

        /// <summary>
        /// Created empty in the constructor, so callers can Add to it directly.
        /// </summary>
        public List<string> Colunas { get; set; }

        public bool MostrarItens { get; set; }

        public Selecao()
        {
            Top = 999999;
            Tipo = "N";
            Ds = new DataSet();

            FatoSAI = false;
            FatoSIN = false;
            FatoSTF = false;
            FatoENT = false;
            FatoEIN = false;
            FatoETF = false;
            FatoSaque = false;
            FatoDeposito = false;

            FilialLista = "*";
            SerieLista = "*";
            NotaLista = "*";
            NumeracaoLista = "*";
            CodigoLista = "*";
            NumeroInternoLista = "*";
            NumeroExternoLista = "*";
            SubSerieLista = "*";

            // EspecieNotaNormal is the only boolean here that starts true. As a result, the normal
            // species is selected by default even though TipoNotaNormal starts false.
            EspecieNotaNormal = true;
            EspecieNotaRemessa = false;
            EspecieNotaSimbolica = false;

            AgenteLista = "*";
            OperacaoLista = "*";
            VendedorLista = "*";
            CCustoLista = "*";
            CFOPLista = "*";

            DataInf = DateTime.Now.AddYears(-130);
            DataSup = DateTime.Now.AddYears(30);

            DataEmissaoInf = DateTime.Now.AddYears(-130);
            DataEmissaoSup = DateTime.Now.AddYears(30);

            DataEntSaiInf = DateTime.Now.AddYears(-130);
            DataEntSaiSup = DateTime.Now.AddYears(30);

            DataPedidoInf = DateTime.Now.AddYears(-130);
            DataPedidoSup = DateTime.Now.AddYears(30);

            DataPrevEntregaInf = DateTime.Now.AddYears(-130);
            DataPrevEntregaSup = DateTime.Now.AddYears(30);

            DataUltEntregaInf = DateTime.Now.AddYears(-130);
            DataUltEntregaSup = DateTime.Now.AddYears(30);

            StatusNormal = false;
            StatusAberto = false;
            StatusCancelado = false;
            StatusFechado = false;

            DestinacaoRevenda = false;
            DestinacaoIndustrializacao = false;
            DestinacaoConsumo = false;
            DestinacaoInf = "";
            DestinacaoLista = "*";

            TipoNotaNormal = false;
            TipoNotaRemessa = false;
            TipoNotaSimbolica = false;

            TipoEmissaoPropria = false;
            TipoEmissaoTerceiro = false;

            TipoPedidoNormal = false;
            TipoPedidoColeta = false;
            TipoPedidoBackorder = false;

            NaturezaLista = "*";
            CaixaLista = "*";
            OSLista = "*";
            ProdutoLista = "*";
            CCustoLista = "*";
            CFOPLista = "*";
            CPGLista = "*";

            CompradorLista = "*";
            FornecedorLista = "*";
            SerieLista = "*";
            OperacaoLista = "*";
            CodVendedorLSLista = "*";
            FilialDestinoLista = "*";
            PedidosLista = "*";
            RegiaoVendaLista = "*";
            TipoNotaLista = "*";
            CentralizadoraLista = "*";
            ClienteLista = "*";
            FilialNotaLista = "*";

            CodCompradorInf = "";
            CodCompradorSup = "z";
            CodFornecedorInf = "";
            CodFornecedorSup = "z";
            CodVendedorLSInf = "";
            CodVendedorLSSup = "z";
            DataEdicaoInfStr = "";
            DataEdicaoSupStr = "z";
            DataEmissaoInfStr = "";
            DataEmissaoSupStr = "z";
            DataEntradaSaidaInfStr = "";
            DataEntradaSaidaSupStr = "z";
            FilialDestinoInf = "";
            FilialDestinoSup = "z";
            FilialNotaInf = "";
            FilialNotaSup = "z";
            NumeroNotaInf = "";
            NumeroNotaSup = "z";
            PedidosInf = "";
            PedidosSup = "z";
            RegiaoVendaInf = "";
            RegiaoVendaSup = "z";
            CentralizadoraInf = "";
            CentralizadoraSup = "z";
            CodClienteInf = "";
            CodClienteSup = "z";
            CodPedidoInf = "";
            CodPedidoSup = "z";
            TicInf = "";
            TicSup = "z";
            CodCCustoInf = "";
            CodCCustoSup = "z";
            CodCFOPInf = "";
            CodCFOPSup = "z";
            CodCPGInf = "";
            CodCPGSup = "z";
            ProdutoInf = "";
            ProdutoSup = "z";
            CodNaturezaInf = "";
            CodNaturezaSup = "z";
            CodSerieInf = "";
            CodSerieSup = "z";
            CodOperacaoInf = "";
            CodOperacaoSup = "z";

            Colunas = new List<string>();
        }

        /// <summary>
        /// Preset for third-party notes. It selects third-party emission, makes ENT the only one of
        /// the six SAI/SIN/STF/ENT/EIN/ETF facts, and sets StatusNormal and TipoNotaNormal. The
        /// other status and TipoNota flags are left unchanged, so a StatusCancelado set earlier
        /// stays true.
        /// </summary>
        public void ExibirSomenteTerceiros()
        {
            TipoEmissaoPropria = false;
            TipoEmissaoTerceiro = true;

            FatoSAI = false;
            FatoSIN = false;
            FatoSTF = false;
            FatoENT = true;
            FatoEIN = false;
            FatoETF = false;

            StatusNormal = true;
            TipoNotaNormal = true;
        }

        /// <summary>
        /// Counterpart of ExibirSomenteTerceiros for own emission. It turns on every one of the six
        /// facts except ENT: SAI, SIN, STF, EIN and ETF. It sets StatusNormal without clearing the
        /// other status flags.
        /// </summary>
        public void ExibirSomenteProprias()
        {
            TipoEmissaoPropria = true;
            TipoEmissaoTerceiro = false;

            FatoSAI = true;
            FatoSIN = true;
            FatoSTF = true;
            FatoENT = false;
            FatoEIN = true;
            FatoETF = true;

            StatusNormal = true;
            TipoNotaNormal = true;
        }

        /// <summary>
        /// Narrower than ExibirSomenteProprias: only SAI, SIN and STF stay on, with EIN and ETF
        /// cleared as well. The status group is reduced to StatusNormal alone.
        /// </summary>
        public void ExibirSomentePropriasStatusNormal()
        {
            TipoEmissaoPropria = true;
            TipoEmissaoTerceiro = false;

            FatoSAI = true;
            FatoSIN = true;
            FatoSTF = true;
            FatoENT = false;
            FatoEIN = false;
            FatoETF = false;

            TipoNotaNormal = true;

            StatusNormal = true;
            StatusAberto = false;
            StatusCancelado = false;
            StatusFechado = false;
        }

        /// <summary>
        /// Changes only the status group and TipoNotaNormal, leaving the fact and emission flags as
        /// they are. For example, calling it after ExibirSomenteTerceiros gives ENT only, with
        /// StatusNormal as the sole status.
        /// </summary>
        public void ExibirSomenteStatusNormal()
        {
            StatusNormal = true;
            StatusAberto = false;
            StatusCancelado = false;
            StatusFechado = false;
            TipoNotaNormal = true;
        }
    }
}
