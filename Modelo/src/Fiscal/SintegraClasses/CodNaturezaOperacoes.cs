namespace Modelo.Fiscal.SintegraClasses
{

    /// <summary>
    /// Enumeração com a indicação da natureza da operações do arquivo.
    /// </summary>
    public enum CodNaturezaOperacoes
    {
        /// <summary>
        /// Operações com ou sem substituição tributária
        /// </summary>
        Cod1 = 1,

        /// <summary>
        /// Operações de industrialização
        /// </summary>
        Cod2 = 2,

        /// <summary>
        /// Operações de exportação para o exterior incluindo zona franca
        /// </summary>
        Cod3 = 3
    }
}
