/*
 * Formats a CPF as 000.000.000-00 when it has eleven digits, and validates it by that length and
 * by its two mod-11 check digits, with weights from 2 to 11.
 */
namespace UGC.Comum.Negocio.Dominio
{
    public static class NumeroCPF
    {
        public static string Formatar(string valor)
        {
            string digitos = Numero.Digitos(valor);
            return digitos.Length == 11 ? Numero.Mascarar(digitos, "000.000.000-00") : valor;
        }

        public static bool Validar(string valor)
        {
            string digitos = Numero.Digitos(valor);
            return digitos.Length == 11 && Numero.DigitosVerificadoresValidos(digitos, 11);
        }
    }
}
