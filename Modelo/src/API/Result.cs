namespace Modelo.API
{
    /// <summary>
    /// Ok=0, Falha=1 and Rejeicao=2 by order. Indefinido is pinned to 9.
    /// </summary>
    public enum Result
    {
        /// <summary>
        /// Ok
        /// </summary>
        Ok,

        /// <summary>
        /// Bad Request
        /// </summary>
        Falha,

        /// <summary>
        /// Nok
        /// </summary>
        Rejeicao,

        /// <summary>
        /// Indefinido
        /// </summary>
        Indefinido = 9
    }
}
