/*
 * Formats and validates phone numbers by digit count. Ten digits take the mask (00) 0000-0000 and
 * eleven take (00) 00000-0000. Any other count makes Formatar return the input unchanged and
 * Validar return false.
 */
namespace UGC.Comum.Negocio.Dominio
{
    public class NumeroTelefone
    {
        public string Valor { get; set; }

        public string Formatar()
        {
            return Formatar(this.Valor);
        }

        public static string Formatar(string valor)
        {
            string digitos = Numero.Digitos(valor);
            if (digitos.Length == 10)
                return Numero.Mascarar(digitos, "(00) 0000-0000");
            return digitos.Length == 11 ? Numero.Mascarar(digitos, "(00) 00000-0000") : valor;
        }

        public static bool Validar(string valor)
        {
            int digitos = Numero.Digitos(valor).Length;
            return digitos == 10 || digitos == 11;
        }
    }
}
