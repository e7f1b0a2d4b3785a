/*
 * Per-branch quantities of a product lot, with the same counters as ProdutoLote except the
 * allocated quantity; the constructor clears the names and sets every amount to zero.
 */
namespace Modelo.Cadastro
{

    public class ProdutoLoteFilial
    {

        public string CodProduto { get; set; }
        public string ProdutoNome { get; set; }
        public string CodLote { get; set; }
        public string CodFilial { get; set; }

        public decimal Entradas { get; set; }
        public decimal Saidas { get; set; }
        public decimal QLiberada { get; set; }
        public decimal QQuarentena { get; set; }
        public decimal QBloqueada { get; set; }

        public decimal Saldo { get; set; }
        public decimal Disponivel { get; set; }

        public ProdutoLoteFilial()
        {

              CodProduto = "";
              ProdutoNome = "";
               CodLote = "00001";
               // Read from Comum.CodFilial when the object is built, so a later change there does
               // not reach instances that already exist.
               CodFilial = Comum.CodFilial;
             Entradas=0;
               Saidas=0;
               Saldo=0;
               QLiberada=0;
               QQuarentena=0;
               QBloqueada=0;
               Disponivel=0;
        }

    }
}
