namespace UGC.Comum.Negocio.Dominio
{
    public static class NumeroRENAVAM
    {
        /// <summary>
        /// O RENAVAM com 11 dígitos; os antigos, de 9, ganham zeros à esquerda.
        /// </summary>
        public static string Formatar(string valor)
        {
            string digitos = Numero.Digitos(valor);
            // 1 to 11 digits are left-padded, so 123456789 becomes 00123456789. No digits, or more
            // than 11, returns the input unchanged.
            return digitos.Length > 0 && digitos.Length <= 11 ? digitos.PadLeft(11, '0') : valor;
        }
    }
}
