/*
 * Generic persistence contract for a reference type T, where add, change and delete each return a
 * string, and reads take an untyped identifier.
 */
namespace Persistencia.Base
{
    using Modelo;
    using Modelo.Configuracao;
    using System;
    using System.Collections.Generic;

    public interface IPersistenciaBase<T> where T : class
    {
        string Alterar(T entidade);
        string Excluir(T entidade);
        /// <summary>
        /// Lists code-and-name pairs rather than full T entities.
        /// </summary>
        List<CodigoNomeModelo> GetList();
        string Incluir(T entidade);
        T Ler(Object idCodigoEntidade);
        bool VerSeExiste(Object idCodigoEntidade);
    }
}
