namespace VistoriaPro.OIC.Negocio
{
    /// <summary>
    /// Os parâmetros do programa, que ele preenche ao iniciar.
    /// </summary>
    public class Parametro
    {
        private static readonly Parametro _instancia = new Parametro();

        public static Parametro Instancia
        {
            get { return _instancia; }
        }

        public bool MostrarTelefoneITLSeloGNV { get; set; }
    }
}
