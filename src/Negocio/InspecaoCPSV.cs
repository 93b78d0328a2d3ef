namespace VistoriaPro.OIC.Negocio
{
    /// <summary>
    /// A inspeção que gera o Certificado Periódico de Segurança Veicular (CPSV) ou o seu relatório de não conformidade.
    /// </summary>
    public class InspecaoCPSV : InspecaoDetranBahia
    {
        public string NumeroCPSVComDigito { get; set; }
    }
}
