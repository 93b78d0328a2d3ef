/*
 * Holds the GLP certificate data and passes it, with the left and top margins, to the shared
 * viewer builder. That builder sets the page margins and turns each property into one row named
 * after it.
 */
using Microsoft.Reporting.WinForms;
using VistoriaPro.OIC.Relatorios.Geradores;

namespace GeradorSeloGLPCIVDominio
{
    public class EntradaSeloGLPCIV
    {
        public string NumeroCertificado { get; set; }
        /// <summary>
        /// A plain int, so it always yields a value; a code left unset prints as "0".
        /// </summary>
        public int CodigoInspecao { get; set; }
        public string RelatorioInspecao { get; set; }
        public string CertificadoAnterior { get; set; }
        public string DataInspecao { get; set; }
        public string DataValidade { get; set; }
        public string RazaoSocial_NomeProprietario { get; set; }
        public string CNPJ_CPF { get; set; }
        public string PlacaVeiculo { get; set; }
        public string NumeroChassi { get; set; }
        public string NumeroRenavam { get; set; }
        public string TipoEspecie { get; set; }
        public string ModeloVeiculo { get; set; }
        public string Fabricante { get; set; }
        public string DataFabricacao { get; set; }
        /// <summary>
        /// Kept beside the raw DataInspecao and DataFabricacao strings, and both become separate
        /// rows. Nothing here derives one from the other, so the caller must fill each one.
        /// </summary>
        public string DataInspecaoFormatado { get; set; }
        public string DataFabricacaoFormatado { get; set; }
        /// <summary>
        /// The underscores stay in the row names exactly as declared, because each row name is the
        /// member name.
        /// </summary>
        public string Nome_Assinatura_NumeroCreaInspetor { get; set; }
        public string Nome_Assinatura_NumeroCreaRespTecnico { get; set; }
        public string PostoInspecao_Endereco { get; set; }
        public string PostoInspecao_Cidade { get; set; }
        public string PostoInspecao_UF { get; set; }
        public string PostoInspecao_CEP { get; set; }
        public string PostoInspecao_Telefone { get; set; }
        public string PostoInspecao_CNPJ { get; set; }
    }
}

namespace GeradorSeloGLPCIV
{
    public class Gerador
    {
        public void Gerar(ReportViewer reportViewer, GeradorSeloGLPCIVDominio.EntradaSeloGLPCIV entrada, double margemEsquerda, double margemTopo)
        {
            RelatorioPadrao.Gerar(reportViewer, "Selo GLP - CIV", entrada, margemEsquerda, margemTopo);
        }
    }
}
