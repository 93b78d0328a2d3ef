using VistoriaPro.OIC.Negocio.Enums;

namespace VistoriaPro.OIC.Negocio
{
    /// <summary>
    /// A inspeção que gera o Certificado de Inspeção Veicular (CIV), ou o RNC quando não conforme.
    /// </summary>
    public class InspecaoCIV : InspecaoVeicular
    {
        public TipoCIV Tipo { get; set; }
        public int? NumeroCIV { get; set; }
        public string PrefixoCIPP { get; set; }
        public int? NumeroCIPP { get; set; }
        public string Equipamento { get; set; }
        public EscopoAcreditacao EscopoAcreditacao { get; set; }
        public string NumeroRNC { get; set; }
        public string ObservacaoRNC { get; set; }
        public bool MostrarAssinaturaInspetorRNC { get; set; }
        public bool MostrarAssinaturaRTRNC { get; set; }
        public InspecaoOpacidade Opacidade { get; set; }
        public InspecaoAnaliseGases AnaliseGasesCL { get; set; }
        public InspecaoAnaliseGases AnaliseGasesGNV { get; set; }
    }
}
