namespace Modelo.Fiscal.SintegraClasses
{
    /// <summary>
    /// Enumeração para determinar a estrutura do arquivo Sintegra.
    /// </summary>
    public enum CodEstruturaArquivo
    {
        /// <summary>
        /// Entrega de informações de forma física e/ou magnética.
        /// </summary>
        Cod1 = 1,

        /// <summary>
        /// Entrega de informações por meio eletrônico somente às Secretarias de Fazenda e Programas Especiais.
        /// </summary>
        Cod2 = 2,

        /// <summary>
        /// Entrega das informações por meio de acesso exclusivo pela Secretaria de Estado de Fazenda e Programas Especiais de Tributação.
        /// </summary>
        Cod3 = 3
    }
}
