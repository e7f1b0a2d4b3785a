using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Persistencia._Util
{
    /// <summary>
    /// INI text built in memory: ini["Secao"]["Chave"] = valor, then GetContents() gives the
    /// "[Secao]" blocks with their "Chave=valor" lines, in the order they were first set.
    /// </summary>
    public class IniFile
    {
        private readonly List<KeyValuePair<string, IniSection>> secoes = new List<KeyValuePair<string, IniSection>>();

        public IniSection this[string secao]
        {
            get
            {
                var existente = secoes.FirstOrDefault(s => string.Equals(s.Key, secao, StringComparison.OrdinalIgnoreCase));
                if (existente.Value != null)
                    return existente.Value;

                var nova = new IniSection();
                secoes.Add(new KeyValuePair<string, IniSection>(secao, nova));
                return nova;
            }
        }

        public string GetContents()
        {
            StringBuilder texto = new StringBuilder();
            foreach (var secao in secoes)
            {
                texto.Append('[').Append(secao.Key).Append("]\r\n");
                foreach (var valor in secao.Value.Valores)
                    texto.Append(valor.Key).Append('=').Append(valor.Value.ToString()).Append("\r\n");
                texto.Append("\r\n");
            }
            return texto.ToString();
        }
    }

    /// <summary>
    /// The keys of one INI section, in the order they were first set; setting a key again
    /// replaces its value.
    /// </summary>
    public class IniSection
    {
        internal readonly List<KeyValuePair<string, IniValue>> Valores = new List<KeyValuePair<string, IniValue>>();

        public IniValue this[string chave]
        {
            set
            {
                int i = Valores.FindIndex(v => string.Equals(v.Key, chave, StringComparison.OrdinalIgnoreCase));
                if (i >= 0)
                    Valores[i] = new KeyValuePair<string, IniValue>(Valores[i].Key, value);
                else
                    Valores.Add(new KeyValuePair<string, IniValue>(chave, value));
            }
        }
    }

    /// <summary>
    /// One INI value, kept as the text written after "=".
    /// </summary>
    public struct IniValue
    {
        private readonly string texto;

        public IniValue(string texto)
        {
            this.texto = texto;
        }

        public override string ToString() => texto ?? "";

        public static implicit operator IniValue(string valor) => new IniValue(valor);
        public static implicit operator IniValue(int valor) => new IniValue(valor.ToString(CultureInfo.InvariantCulture));
    }
}
