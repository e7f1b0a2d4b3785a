/*
 * Turns order-fulfilment options into single-letter codes behind private setters. The
 * parameterised constructor runs the note-type and item-scope codes through switches, then passes
 * each remaining option to its Define method, which maps a bool to "S" or "N". Those public Define
 * methods can also change a single flag after construction. The parameterless constructor sets
 * nothing.
 */
namespace Modelo.Cadastro
{
    /// <summary>
    /// Utilizados para montagem de SQLs base na regra de Atender Pedido
    /// </summary>
    public class ParametrosAtenderPedido
    {
        public string TipoMV { get; private set; }
        public string AtenderItems { get; private set; }
        public string UsaVencimentoPedido { get; private set; }
        public string SomenteComSaldo { get; private set; }
        public string DesdobraProdutosComposicao { get; private set; }
        public decimal TaxaCambioSobrePrecos { get; private set; }
        public string FechaPedido { get; private set; }
        public string PrecoLiquido { get; private set; }

        /// <summary>
        /// Leaves every string property null and TaxaCambioSobrePrecos at 0, unlike the other
        /// constructor, whose rate defaults to 1.
        /// </summary>
        public ParametrosAtenderPedido()
        {

        }

        /// <summary>
        /// The tipoNota and atendimento defaults are descriptive text that matches no case, so they
        /// fall to the default branches. For example, new ParametrosAtenderPedido(taxaCambio: 2)
        /// gives TipoMV "N", AtenderItems "T", FechaPedido "S" and the rate 2.
        /// </summary>
        public ParametrosAtenderPedido(
            string tipoNota="Normal: N; Simbólica: S; Remessa: R", 
            string atendimento="Todos: T | Mercadoria: M | Serviços: S ",
            bool usaVencimentoPedido=false,
            bool somenteComSaldo=false,
            bool desdobraKit=false,
            decimal taxaCambio=1,
            bool fechaPedido=true,
            bool precoLiquido=false
        )
        {
            // Any value other than exactly "N", "S" or "R", including null or lowercase letters,
            // ends up as the normal type "N".
            switch (tipoNota)
            {
                case "N":
                    DefineMVTipoNormal();
                    break;
                case "S":
                    DefineMVTipoSimbolica();
                    break;
                case "R":
                    DefineMVTipoRemessa();
                    break;
                default:
                    DefineMVTipoNormal();
                    break;
            }

            // Likewise, anything other than exactly "T", "M" or "S" selects all items ("T").
            switch (atendimento)
            {
                case "T":
                    DefineAtendimentoItensTodos();
                    break;
                case "M":
                    DefineAtendimentoItensMercadorias();
                    break;
                case "S":
                    DefineAtendimentoItensServico();
                    break;
                default:
                    DefineAtendimentoItensTodos();
                    break;
            }

            // Each bool becomes "S" for true or "N" for false, while the exchange rate is stored
            // as given, with no range check.
            DefineUsaVencimentoPedido(usaVencimentoPedido);
            DefineSomenteComSaldo(somenteComSaldo);
            DefineDesdobraProdutosComposicao(desdobraKit);
            DefineTaxaSobrePrecosItens(taxaCambio);
            DefineFechaPedido(fechaPedido);
            DefinePrecoLiquido(precoLiquido);
        }

        public void DefineMVTipoNormal()
        {
            this.TipoMV = "N";
        }

        public void DefineMVTipoSimbolica()
        {
            this.TipoMV = "S";
        }

        public void DefineMVTipoRemessa(){
            this.TipoMV = "R";
        }

        public void DefineAtendimentoItensTodos()
        {
            AtenderItems = "T";
        }

        public void DefineAtendimentoItensMercadorias()
        {
            AtenderItems = "M";
        }

        public void DefineAtendimentoItensServico()
        {
            AtenderItems = "S";
        }

        public void DefineUsaVencimentoPedido(bool usaVencimentoPedido)
        {
            UsaVencimentoPedido = usaVencimentoPedido ? "S" : "N";
        }

        public void DefineSomenteComSaldo(bool somenteComSaldo)
        {
            SomenteComSaldo = somenteComSaldo ? "S" : "N";
        }

        public void DefineDesdobraProdutosComposicao(bool desdobraProdutosComposicao)
        {
            DesdobraProdutosComposicao = desdobraProdutosComposicao ? "S" : "N";
        }

        /// <summary>
        /// Called with no argument, this resets the rate to 1; zero or negative values are accepted
        /// unchanged.
        /// </summary>
        public void DefineTaxaSobrePrecosItens(decimal valor=1){
            TaxaCambioSobrePrecos=valor;
        }

        public void DefineFechaPedido(bool fechaPedido)
        {
            FechaPedido = fechaPedido ? "S" : "N";
        }

        public void DefinePrecoLiquido(bool precoLiquido)
        {
            PrecoLiquido = precoLiquido ? "S" : "N";
        }

    }
}
