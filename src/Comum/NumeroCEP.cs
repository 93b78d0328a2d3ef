/*
 * Formats a CEP, taken from Valor or from a given string, as 00000-000 when it has exactly eight
 * digits; any other input comes back unchanged.
 */
namespace UGC.Comum.Negocio.Dominio
{
    public class NumeroCEP
    {
        public string Valor { get; set; }

        public string Formatar()
        {
            return Formatar(this.Valor);
        }

        public static string Formatar(string valor)
        {
            string digitos = Numero.Digitos(valor);
            return digitos.Length == 8 ? Numero.Mascarar(digitos, "00000-000") : valor;
        }
    }
}
