/*
 * Saves two remembered choices for one user and screen through MemoriaDAL, then reads them into a
 * new Memoria with the same user and screen. It expects the same pairs in the same order, and the
 * stored rows are removed in finally even when an assertion fails.
 */
using System.Linq;
using Modelo.Cadastro;
using Persistencia.Cadastro;
using Xunit;

namespace Tests.Database
{
    /// <summary>
    /// The choices a screen remembers on Sair or Memória (MemoriaDAL, table Recentes): codes, kept as
    /// they were given.
    /// </summary>
    [Collection("Banco")]
    public class MemoriaBancoTests
    {
        public MemoriaBancoTests()
        {
            new CadastrosBancoTests();
        }

        [Fact]
        public void Memoria_GuardaOsCodigosELeDeVolta()
        {
            var memoria = new Memoria("ADMIN", "FmTesteMemoria");
            memoria.Memorias.Add(new Tupla { C1 = "Unidade", C2 = "UNID" });
            memoria.Memorias.Add(new Tupla { C1 = "Filial", C2 = "01" });
            try
            {
                // Gravar returns an empty string on success.
                Assert.Equal("", MemoriaDAL.Gravar(memoria));

                var lida = new Memoria("ADMIN", "FmTesteMemoria");
                MemoriaDAL.Ler(lida);
                Assert.Equal(new[] { "Unidade=UNID", "Filial=01" }, lida.Memorias.Select(t => t.C1 + "=" + t.C2));
            }
            finally
            {
                MemoriaDAL.Excluir(memoria);
            }
        }
    }
}
