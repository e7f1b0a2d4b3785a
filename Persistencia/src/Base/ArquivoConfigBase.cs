/*
 * Reads and writes typed values in a key/value configuration file through Util.ConfigArquivo,
 * using the file named at construction or the application's default one. Values are converted to
 * and from text on the way, with Util helpers for decimals, dates, integers and booleans. Each
 * read, write and remove method wraps the file access in try/catch, appends a message to
 * ListaErros through AdicionaErro and returns a sentinel such as null, -1, false,
 * DateTime.MinValue or "0". Messages accumulate across calls, so callers check ListaErros after a
 * batch of operations.
 */
using System.Reflection;
using Modelo._Util;

namespace Persistencia.Base;

public abstract class ArquivoConfigBase
{
    /// <summary>
    /// Passed as the file argument on every Util.ConfigArquivo call; being settable, it lets one
    /// instance switch files between calls.
    /// </summary>
    public string NomeArquivoConfiguracao { get; set; }
    /// <summary>
    /// Collects messages from failed or invalid operations; this class only adds entries and never
    /// removes them.
    /// </summary>
    public List< string> ListaErros { get; set; } = new List<string>();

    public ArquivoConfigBase(string nomeArquivoConfiguracao) => NomeArquivoConfiguracao =
        nomeArquivoConfiguracao;

    public ArquivoConfigBase() =>
        NomeArquivoConfiguracao = Util.NomeArquivoConfiguracaoAplicacao() ;

    /// <summary>
    /// Returns false and records an error when Util.StringVaziaNulaEmBranco reports the value
    /// blank; the Busca methods use it to turn a missing required key into their sentinel result.
    /// </summary>
    public bool ConsisteRequerido(string valor, string nomeCampo)
    {
        if (Util.StringVaziaNulaEmBranco(valor))
        {
            AdicionaErro("O campo " + nomeCampo + " deve ter um valor." );
            return false ;
        }
        return true ;
    }
    public void ValidaConfiguracoes()
    {
        ArquivoConfigBase _this = this ;
        // GetType gives the runtime type, so the loop also visits properties declared by the
        // derived configuration class, plus NomeArquivoConfiguracao and ListaErros.
        foreach( var c in _this.GetType().GetProperties())   // pega todas as propriedades da classe atual
        {
            var nomeCampo = c.Name ;
            var valor = c.GetValue( _this, null)?.ToString() ;        // Pega o valor da propriedade
        }
    }
    public bool GravaValor(string nomeCampo, string valorGravar , bool requerido = false)
    {
        if (requerido) 
            if ( Util.StringVaziaNulaEmBranco(valorGravar))   
                AdicionaErro($"O campo {nomeCampo} deve ser preenchido - valor enviado {valorGravar}.");
        try
        {
            Util.ConfigArquivo.GravaValor(nomeCampo, valorGravar, NomeArquivoConfiguracao);
            return true;
        }
        catch (Exception e)
        {
            AdicionaErro($"Erro ao gravar no arquivo de configuração o valor {valorGravar} no campo {nomeCampo}.{Environment.NewLine}{e.Message}");
            return false;
        }
    }
    public bool GravaValor(string nomeCampo, int valorGravar, bool requerido = false )
    {
        try
        {
            Util.ConfigArquivo.GravaValor(nomeCampo, valorGravar.ToString(), NomeArquivoConfiguracao);
            return true;
        }
        catch (Exception e)
        {
            AdicionaErro($"Erro ao gravar no arquivo de configuração o valor {valorGravar.ToString()} no campo {nomeCampo}.{Environment.NewLine}{e.Message}");
            return false;
        }
    }
    public bool GravaValor(string nomeCampo, DateTime valorGravar, bool requerido = false)
    {
        try
        {
            // Dates are written with Util.ConverteDataParaStringEdicao but read back by
            // BuscaValorData with Util.FormatoDataHoraBr, so those two formats must agree for a
            // value to round-trip.
            Util.ConfigArquivo.GravaValor(nomeCampo, Util.ConverteDataParaStringEdicao(valorGravar), NomeArquivoConfiguracao);
            return true;
        }
        catch (Exception e)
        {
            AdicionaErro($"Erro ao gravar no arquivo de configuração o valor {Util.ConverteDataParaStringEdicao(valorGravar)} no campo {nomeCampo}.{Environment.NewLine}{e.Message}");
            return false;
        }
    }
    public bool GravaValor(string nomeCampo, decimal valorGravar, bool requerido = false)
    {
        try
        {
            // Formatting uses the provider from Util.PadraoInternacional instead of the current
            // culture, so the stored text does not follow the machine's regional settings.
            Util.ConfigArquivo.GravaValor(nomeCampo, valorGravar.ToString( Util.PadraoInternacional()), NomeArquivoConfiguracao);
            return true;
        }
        catch (Exception e)
        {
            AdicionaErro($"Erro ao gravar no arquivo de configuração o valor {valorGravar} no campo {nomeCampo}.{Environment.NewLine}{e.Message}");
            return false;
        }
    }
    public string BuscaValorString(string nomeCampo, bool requerido = false)
    {
        try
        {
            var valor = Util.ConfigArquivo.BuscaValor(nomeCampo, NomeArquivoConfiguracao);
            // A blank required value yields null with an error; a blank value that is not required
            // is returned as read.
            if ( requerido && !ConsisteRequerido( valor, nomeCampo))
                    return null ;
            return valor;
        }
        catch (Exception e)
        {
            AdicionaErro($"Erro ao consultar no arquivo de configuração pelo valor (string) do campo {nomeCampo}.{Environment.NewLine}{e.Message}");
            return null;
        }
    }
    public decimal BuscaValorDecimal(string nomeCampo, bool requerido = false)
    {
        try
        {
            var valor = Util.ConfigArquivo.BuscaValor(nomeCampo, NomeArquivoConfiguracao);
            // -1 marks both a blank required value and a read failure, so a stored -1 can only be
            // told apart by checking ListaErros.
            if ( requerido  && !ConsisteRequerido( valor,nomeCampo ))
                return -1 ;
            return Util.ConverteParaDecimal( valor );
        }
        catch (Exception e)
        {
            AdicionaErro($"Erro ao consultar no arquivo de configuração pelo valor (decimal) do campo {nomeCampo}.{Environment.NewLine}{e.Message}");
            return -1;
        }
    }
    public DateTime BuscaValorData(string nomeCampo, bool requerido = false)
    {
        try
        {
            var valor = Util.ConfigArquivo.BuscaValor(nomeCampo, NomeArquivoConfiguracao);
            // Text is parsed only when it is non-null, not "0", not blank and, if required, passed
            // ConsisteRequerido; anything else gives DateTime.MinValue. A stored "0" returns
            // MinValue with no error even when requerido is true.
            if ((!requerido || ConsisteRequerido(valor, nomeCampo)) && "0" != valor && valor != null ) 
                if( ! Util.StringVaziaNulaEmBranco( valor))
                    return Util.ConverteStringParaData(valor, Util.FormatoDataHoraBr());
            return DateTime.MinValue;
        }
        catch (Exception e)
        {
            AdicionaErro($"Erro ao consultar no arquivo de configuração pelo valor (data) do campo {nomeCampo}.{Environment.NewLine}{e.Message}");
            return DateTime.MinValue;
        }
    }
    public int BuscaValorInt(string nomeCampo, bool requerido = false )
    {
        try
        {
            var valor = Util.ConfigArquivo.BuscaValor(nomeCampo, NomeArquivoConfiguracao);
            // Same -1 sentinel as BuscaValorDecimal for a blank required value or a read failure.
            if ( requerido  && !ConsisteRequerido( valor, nomeCampo) )
                return -1 ;
            return Util.ConverteParaInteiro(valor);
        }
        catch (Exception e)
        {
            AdicionaErro($"Erro ao consultar no arquivo de configuração pelo valor (int) do campo {nomeCampo}.{Environment.NewLine}{e.Message}");
            return -1;
        }
    }
    public bool BuscaValorBool(string nomeCampo, bool requerido = false)
    {
        try
        {
            var valor = Util.ConfigArquivo.BuscaValor(nomeCampo, NomeArquivoConfiguracao);
            // A blank required value and a read failure both return false, the same as a stored
            // false, so only ListaErros distinguishes them.
            if ( requerido && !ConsisteRequerido( valor, nomeCampo))
                return false ;
            return Util.ConverteParaBool(valor);
        }
        catch (Exception e)
        {
            AdicionaErro($"Erro ao consultar no arquivo de configuração pelo valor (bool) do campo {nomeCampo}.{Environment.NewLine}{e.Message}");
            return false;
        }
    }
    public bool RemoveValor(string nomeCampo)
    {
        if (Util.StringVaziaNulaEmBranco(nomeCampo)) 
            AdicionaErro("O campo " + nomeCampo + " deve ser preenchido.");
        try
        {
            Util.ConfigArquivo.RemoveValor(nomeCampo, NomeArquivoConfiguracao);
            return true;
        }
        catch (Exception e)
        {
            AdicionaErro($"Erro ao remover no arquivo de configuração o valor do campo {nomeCampo}.{Environment.NewLine}{e.Message}");
            return false;
        } 
    }

    public string BuscarUltimoValorGravado()
    {
        try
        {
            var valor = Util.ConfigArquivo.BuscaUltimoValor(NomeArquivoConfiguracao);
            // A null from BuscaUltimoValor and any read failure both yield "0", so "0" means no
            // value was obtained.
            if( valor == null )
                return "0" ;
            return valor;
        }
        catch (Exception e)
        {
            AdicionaErro($"Erro ao ler o último valor no arquivo {NomeArquivoConfiguracao}.{Environment.NewLine}{e.Message}");
            return "0";
        }
    }

    public string LerChavePorValor(string valorPesquisar)
    {
        try
        {
            // The search value is trimmed before the lookup, and a null passes through the ?.
            // operator unchanged; a failure returns "0".
            return Util.ConfigArquivo.BuscaChavePorValor(valorPesquisar?.Trim(), NomeArquivoConfiguracao);
        }
        catch (Exception e)
        {
            AdicionaErro($"Erro ao ler o valor gravado para o código interno {valorPesquisar} - no arquivo {NomeArquivoConfiguracao}{Environment.NewLine}{e.Message}");
            return "0";
        }
    }
    public void AdicionaErro(string mensagem)
    {
        // Blank messages are dropped, so every entry this method adds has text.
        if (Util.StringVaziaNulaEmBranco(mensagem) )    
            return;
        ListaErros.Add(mensagem) ;
    }
}
