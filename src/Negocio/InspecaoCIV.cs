using VistoriaPro.OIC.Negocio.Enums;

namespace VistoriaPro.OIC.Negocio
{
    /// <summary>
    /// A inspeção que gera o Certificado de Inspeção Veicular (CIV), ou o RNC quando não conforme.
    /// </summary>
    public class InspecaoCIV : InspecaoVeicular
    {
        public TipoCIV Tipo { get; set; }
        public string NumeroRNC { get; set; }
        public bool MostrarAssinaturaInspetorRNC { get; set; }
        public bool MostrarAssinaturaRTRNC { get; set; }
    }
}
