/*
 * Transfer shape for a payment condition. The constructor sets defaults for a blank
 * single-installment condition, and an explicit cast copies a CondicaoPagamento's fields under
 * longer names.
 */
using Modelo.Cadastro;

namespace Modelo.API.V1.Cadastro
{
    public class CondicaoPagamentoAPI
    {
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public decimal PercentualEntrada { get; set; }
        public int NumeroPrestacoes { get; set; }
        public decimal ValorMinimo { get; set; }
        public string Status { get; set; }

        public CondicaoPagamentoAPI()
        {
            Codigo = "";
            Nome = "";
            PercentualEntrada = 0;
            NumeroPrestacoes = 1;
            ValorMinimo = 0;
            Status = "I";
        }

        public static explicit operator CondicaoPagamentoAPI(CondicaoPagamento v)
        {
            return new CondicaoPagamentoAPI
            {
                Codigo = v.Codigo,
                Nome = v.Nome,
                PercentualEntrada = v.PercEntrada,
                NumeroPrestacoes = v.NumPrestacoes,
                ValorMinimo = v.ValorMinimo,
                Status = v.Status,
            };
        }
    }
}
