/*
 * Pairs a code with a screen name, button text and icon. The constructor requires the first three
 * and defaults the load field to "Código" and the icon to empty.
 */
namespace Modelo.Cadastro
{
    public class SubFuncao
    {
        public string Codigo { get; set; }
        public string NomeTela { get; set; }
        public string TextoBotao { get; set; }
        public string IconeBotao { get; set; }
        public string CampoCarregamentoTela { get; set; }

        public SubFuncao(string codigo, string nomeTela, string textoBotao, string campoCarregamentoTela = "Código", string iconeBotao = "")
        {
            Codigo = codigo;
            NomeTela = nomeTela;
            TextoBotao = textoBotao;
            IconeBotao =  iconeBotao;
            CampoCarregamentoTela = campoCarregamentoTela;
        }
    }
}
