using System.Linq;
using System.Text;

namespace UGC.Comum.Negocio.Dominio
{
    /// <summary>
    /// O que os números de documento (CPF, CNPJ, CEP, telefone, RENAVAM) têm em comum.
    /// </summary>
    internal static class Numero
    {
        /// <summary>
        /// Keeps only the ASCII digits, in their order. Null gives an empty string.
        /// </summary>
        internal static string Digitos(string valor)
        {
            return new string((valor ?? string.Empty).Where(c => c >= '0' && c <= '9').ToArray());
        }

        /// <summary>
        /// Põe os caracteres, na ordem, no lugar de cada '0' da máscara.
        /// </summary>
        internal static string Mascarar(string caracteres, string mascara)
        {
            // caracteres needs at least one character per '0' in the mask, or indexing throws.
            // Characters beyond that are ignored.
            StringBuilder texto = new StringBuilder();
            int proximo = 0;
            foreach (char c in mascara)
                texto.Append(c == '0' ? caracteres[proximo++] : c);
            return texto.ToString();
        }

        /// <summary>
        /// Confere os dois dígitos verificadores (módulo 11) do fim dos caracteres: pesos de 2 a pesoMaximo,
        /// da direita para a esquerda; cada caractere vale seu código menos o de '0'.
        /// </summary>
        internal static bool DigitosVerificadoresValidos(string caracteres, int pesoMaximo)
        {
            // A string of one repeated character is rejected before any arithmetic. caracteres
            // must have at least three characters; callers check the exact length first.
            if (caracteres.Distinct().Count() == 1)
                return false;

            for (int tamanho = caracteres.Length - 2; tamanho < caracteres.Length; tamanho++)
            {
                int soma = 0;
                for (int i = 0; i < tamanho; i++)
                    soma += (caracteres[i] - '0') * ((tamanho - 1 - i) % (pesoMaximo - 1) + 2);
                int resto = soma % 11;
                // A resto of 0 or 1 requires the digit 0.
                if (caracteres[tamanho] - '0' != (resto < 2 ? 0 : 11 - resto))
                    return false;
            }
            return true;
        }
    }
}
