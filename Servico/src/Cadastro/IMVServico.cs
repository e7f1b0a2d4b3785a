/*
 * Declares the permission-based contract for MV records: checking, saving, including, altering,
 * cancelling and deleting them, reading one by id or by NF-e key, and listing grid rows. Much of
 * the contract builds an MV from NF-e data. It reads key, CNPJs, date, number and series from an
 * NFe.Classes.NFe object, loads the client, items, payments, CFOP, product and series, and
 * converts XML text into an MV or an nfeProc. AtendePedido builds an MV from a Pedido instead.
 */
using Modelo;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Financeiro;
using Modelo.Pesquisa;
using NFe.Classes;
using Servico.Base;
using System;
using System.Collections.Generic;

namespace Servico.Cadastro
{
    public interface IMVServico : IServicoPermissoesBase
    {
        bool Consiste(MV mv);
        bool Existe(MV mvxml);
        bool Grava(MV mv, bool altera = true);
        bool Cancela(MV mvxml);
        SerieNota GravaNovaSerieNota(string codigoSerie);

        string RetornaChaveNFE(NFe.Classes.NFe zeusNFE);
        string RetornaCNPJClienteNFE(NFe.Classes.NFe zeusNFE);
        string RetornaCNPJFilialNFE(NFe.Classes.NFe zeusNFE);
        string RetornaConteudoXmlArquivoXML(string caminhoArquivoOuConteudoXML);
        DateTime RetornaDataEmissaoNFE(NFe.Classes.NFe zeusNFE);
        int RetornaNumeroNFE(NFe.Classes.NFe zeusNFE);
        string RetornaSerieNFE(NFe.Classes.NFe zeusNFE);

        bool LinkarNotasProducao(int idNotaEntradaInterna, int idNotaSaidaInterna);

        MV Le(long idMV);
        bool Inclui(MV mv);
        bool Inclui(List<MV> listaMV);
        bool Altera(MV mvxml);
        void CalculaMV(MV mv);
        bool Excluir(MV mv);
        List<MVGrid> ListaGrid(ParametrosPesquisaMVGrid parametros);
        /// <summary>
        /// Along with the MV, it hands back conversion warnings as text through the out string.
        /// </summary>
        MV AtendePedido(Pedido pedido, ParametrosAtenderPedido parametros, out string avisosConversao);
        CFOP CarregaCFOP(string codigoCFOP);
        Agente CarregaClienteNota(NFe.Classes.NFe zeusNFE);
        Agente CarregaClienteNotaPorCNPJ(string cnpjCliente);
        Agente CarregaClienteNotaPorCodigo(string codigoCliente);
        List<MVItem> CarregaItensNota(NFe.Classes.NFe nfe, string CodigoVendedor, string ControleLote);
        List<Conta> CarregaPagamentoNota(NFe.Classes.NFe nfe, string codigoVendedor, string codigoOperador, string codigoCarteira, string codigoNatureza, string codigoCentroCusto, CondicaoPagamento cpg);
        Produto CarregaProduto(string codigoProduto);
        SerieNota CarregaSerieNota(string codigoSerie);
        MV LePelaChave(string chaveNfe);
        /// <summary>
        /// fatoMV takes the literal default shown when omitted, and the returned id is an int,
        /// while Le takes a long.
        /// </summary>
        int LeIdMVPelaChaveNFE(string chaveNFe, string fatoMV = "SAI");

        /// <summary>
        /// Every code is passed as a plain string; operacaoNota and fatoNota have literal defaults,
        /// and the three trailing bools default to true unless false is passed.
        /// </summary>
        MV ConverteConteudoXMLParaMV(string conteudoOuArquivoXML, string codigoVendedor, string codigoOperador, string codigoCpgPdv, string codigoCondicaoPagamento, string codigoCliente, string codigoNatureza,
            string codigoCarteira, string codigoCentroCusto, string codigoTransportadora, string codigoTexto, string operacaoNota = "VendaRev", string fatoNota = "SAI", bool carregarTransportadora = true, bool carregarClienteCadastro = true, bool carregarObservacoesNota = true);
        nfeProc ConverteConteudoXMLParaZeusNfeProc(string conteudoXML);
    }
}
