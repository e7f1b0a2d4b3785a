/*
 * Installment line used for order printing, built from a Conta through an explicit cast. The
 * parameterless constructor fills sample values, and the cast then overwrites all seven
 * properties.
 */
using Modelo.Financeiro;
using System;

namespace Modelo.Cadastro;

public class PedidoParcelaImpressao
{
    public int Numero { get; set; }

    public int Parcela { get; set; }

    public string EspecieCodigo { get; set; }

    public string EspecieNome { get; set; }

    public DateTime Vencimento { get; set; }

    public decimal Valor { get; set; }

    public decimal ValorBruto { get; set; }

    public PedidoParcelaImpressao()
    {
        Numero = 1;
        Parcela = 1;
        EspecieCodigo = "din";
        EspecieNome = "Dinheiro";
        Vencimento = DateTime.Now;
        // The underscore is only a digit separator, so this is the decimal 10000, not 100.00.
        Valor = 100_00;
        ValorBruto = 100_00;
    }

    /// <summary>
    /// Dereferences v.Especie without a check, so a null v or a null Especie throws; null Codigo or
    /// Nome become "", and other values are trimmed.
    /// </summary>
    public static explicit operator PedidoParcelaImpressao(Conta v)
    {
        return new PedidoParcelaImpressao()
        {
            Numero = v.Numero,
            Parcela = v.Parcela,
            EspecieCodigo = (v.Especie.Codigo?.Trim() ?? ""),
            EspecieNome = (v.Especie.Nome?.Trim() ?? ""),
            Vencimento = v.DataVencimento,
            Valor = v.Valor,
            ValorBruto = v.ValorBruto,
        };
    }

}
