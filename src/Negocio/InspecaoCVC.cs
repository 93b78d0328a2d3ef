namespace VistoriaPro.OIC.Negocio
{
    /// <summary>
    /// A inspeção que gera o Certificado de Verificação de Características (CVC) ou o seu relatório de não conformidade.
    /// </summary>
    public class InspecaoCVC : InspecaoDetranBahia
    {
    }
}
