/*
 * Formats and validates CNPJ numbers, numeric or alphanumeric. Caracteres keeps only uppercased
 * digits and letters, and both methods need exactly fourteen of them.
 */
using System.Linq;

namespace UGC.Comum.Negocio.Dominio
{
    /// <summary>
    /// CNPJ numérico ou alfanumérico (letras maiúsculas nas doze primeiras posições, dígitos verificadores numéricos).
    /// </summary>
    public static class NumeroCNPJ
    {
        public static string Formatar(string valor)
        {
            string caracteres = Caracteres(valor);
            return caracteres.Length == 14 ? Numero.Mascarar(caracteres, "00.000.000/0000-00") : valor;
        }

        public static bool Validar(string valor)
        {
            string caracteres = Caracteres(valor);
            // Both check digits must be numeric. With a weight cap of 9, the weights cycle from 2
            // to 9, and a letter counts as its code minus '0' ('A' counts 17).
            return caracteres.Length == 14 && char.IsDigit(caracteres[12]) && char.IsDigit(caracteres[13])
                && Numero.DigitosVerificadoresValidos(caracteres, 9);
        }

        private static string Caracteres(string valor)
        {
            // Uppercasing happens before filtering, so lowercase letters are kept.
            return new string((valor ?? string.Empty).ToUpperInvariant().Where(c => c >= '0' && c <= '9' || c >= 'A' && c <= 'Z').ToArray());
        }
    }
}
