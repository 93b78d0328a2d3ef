namespace VistoriaPro.OIC.Negocio
{
    /// <summary>
    /// A inspeção que gera o Laudo de Inspeção Técnica (LIT).
    /// </summary>
    public class InspecaoLIT : InspecaoVeicular
    {
        public string NumeroLIT { get; set; }
        public Entidade Tipo { get; set; }
        public Entidade Categoria { get; set; }
        public Entidade Modalidade { get; set; }
        public string Prefixo { get; set; }
        public string CarroceriaOnibus { get; set; }
        public int DiasValidadeSTTGuarulhos { get; set; }
        public int DiasValidadeOrgaosGuarulhos { get; set; }
        public bool MostrarPrazosValidadeSTTGuarulhos { get; set; }
        public bool MostrarDecalqueChassi { get; set; }
        public bool ExibirSimboloAcreditacao { get; set; }
        public string FraseRecebimento { get; set; }
        public string FraseResponsabilidade { get; set; }
        public string TituloLaudo { get; set; }
        public string TituloAprovado { get; set; }
        public string TituloReprovado { get; set; }
        public string CorFonteTitulo { get; set; }
        public string CorFonteTituloSecao { get; set; }
        public string CorFundoTituloSecao { get; set; }

        /// <summary>
        /// Toma o próximo número de LIT, o seguinte ao último que os parâmetros do programa guardam, e o guarda como o último.
        /// </summary>
        public static string CarregarNumeroLIT(ref bool terminouComErro)
        {
            terminouComErro = false;
            Parametro.Instancia.UltimoNumeroLIT++;
            return Parametro.Instancia.UltimoNumeroLIT.ToString();
        }
    }
}
