using System;
using System.Collections.Generic;
using System.Linq;

namespace ServicoTortaVioNeogrid.PadraoNeogrid
{
    /// <summary>
    /// One order of a NeoGrid order file, a record a line, each line opening with its record code:
    /// header (01), discounts and charges (03), items (04) and summary (09). As with the records,
    /// a field is validated when it is read; a missing record is an error at once.
    /// </summary>
    public class PedidoNeogrid
    {
        public string NomeArquivo { get; private set; }
        /// <summary>Position of the order within its file, from 1.</summary>
        public string NumeroPedido { get; private set; }
        public CabecalhoNeogrid Cabecalho { get; private set; }
        public DescontosEncargosNeogrid DescontosEncargos { get; private set; }
        public List<ItensNeogrid> Itens { get; private set; } = new List<ItensNeogrid>();
        public SumarioNeogrid Sumario { get; private set; }
        private readonly List<string> mensagens = new List<string>();

        public PedidoNeogrid(string pedidoNeogridTxt, string nomeArquivo, string numeroPedido)
        {
            NomeArquivo = nomeArquivo;
            NumeroPedido = numeroPedido;
            var linhas = (pedidoNeogridTxt ?? "").Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            // The file is split on the header code, so every order after the first arrives without it.
            if (linhas.Length > 0 && !linhas[0].StartsWith("01"))
                linhas[0] = "01" + linhas[0];
            foreach (var linha in linhas)
            {
                if (linha.StartsWith("01") && Cabecalho == null)
                    Cabecalho = new CabecalhoNeogrid(linha);
                else if (linha.StartsWith("03") && DescontosEncargos == null)
                    DescontosEncargos = new DescontosEncargosNeogrid(linha);
                else if (linha.StartsWith("04"))
                    Itens.Add(new ItensNeogrid(linha));
                else if (linha.StartsWith("09") && Sumario == null)
                    Sumario = new SumarioNeogrid(linha);
            }
            if (Cabecalho == null) mensagens.Add("Pedido sem registro de cabeçalho (01).");
            if (DescontosEncargos == null) mensagens.Add("Pedido sem registro de descontos e encargos (03).");
            if (Itens.Count == 0) mensagens.Add("Pedido sem registro de itens (04).");
            if (Sumario == null) mensagens.Add("Pedido sem registro de sumário (09).");
        }

        public bool TemErros() => mensagens.Count > 0 || (Cabecalho?.Erro ?? false) || (DescontosEncargos?.Erro ?? false) || Itens.Any(x => x.Erro);

        public string ExibeMensagem()
        {
            var todas = new List<string>(mensagens);
            if (Cabecalho != null) todas.AddRange(Cabecalho.Mensagem);
            if (DescontosEncargos != null) todas.AddRange(DescontosEncargos.Mensagem);
            foreach (var item in Itens) todas.AddRange(item.Mensagem);
            return string.Join(Environment.NewLine + "- ", todas);
        }
    }
}
