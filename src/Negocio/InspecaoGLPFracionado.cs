using System;

namespace VistoriaPro.OIC.Negocio
{
    /// <summary>
    /// A inspeção de GLP fracionado, que emite o CIV, o CIPP ou ambos, e o seu relatório de inspeção.
    /// </summary>
    public class InspecaoGLPFracionado : InspecaoVeicular
    {
        public int CodigoInspecao { get; set; }
        public int? RelatorioNumeroInspecao { get; set; }
        public string NumeroLaudoAnterior { get; set; }
        public bool TipoCIV { get; set; }
        public bool TipoCIPP { get; set; }
        public string FabricanteNome { get; set; }
        public DateTime? DataFabricacao { get; set; }
        public PostoInspecao PostoInspecao { get; set; }

        /// <summary>
        /// O número do relatório de inspeção como é impresso; vazio enquanto não há número.
        /// </summary>
        public string RelatorioNumeroInspecaoString
        {
            get { return this.RelatorioNumeroInspecao.HasValue ? this.RelatorioNumeroInspecao.Value.ToString() : string.Empty; }
        }
    }

    /// <summary>
    /// O posto onde a inspeção de GLP fracionado foi feita.
    /// </summary>
    public class PostoInspecao
    {
        public string Logradouro { get; set; }
        public string Cidade { get; set; }
        public string UF { get; set; }
        public string CEP { get; set; }
        public string TelefoneFixo { get; set; }
        public string TelefoneCelular { get; set; }
        public string CNPJ { get; set; }
    }
}
