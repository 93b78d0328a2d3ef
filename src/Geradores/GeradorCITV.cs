/*
 * Defines two flat input shapes for the CITV certificate, a current one and one for the older
 * form, each with its own generator class. Both generators take a ReportViewer and two offsets and
 * pass them with a fixed title to RelatorioPadrao. The only differences between the two are the
 * input type and the title.
 */
using Microsoft.Reporting.WinForms;
using VistoriaPro.OIC.Relatorios.Geradores;

namespace GeradorCITVDominio
{
    /// <summary>
    /// All fields are strings. Dimensions such as Altura, Largura and Comprimento, the weights and
    /// counts like QtdEixos arrive already formatted, e.g. three axles as "3".
    /// </summary>
    public class EntradaCITV
    {
        public string Nome { get; set; }
        public string CNPJ { get; set; }
        public string Endereco { get; set; }
        public string Municipio { get; set; }
        public string UF { get; set; }
        public string CEP { get; set; }
        public string Telefone { get; set; }
        public string Email { get; set; }
        public string Placa { get; set; }
        public string RENAVAM { get; set; }
        public string Ano { get; set; }
        public string Categoria { get; set; }
        public string DataInspecao { get; set; }
        public string DataAprovacao { get; set; }
        public string DataVencimento { get; set; }
        public string NomeOrgaoInspecao { get; set; }
        public string CodigoOrgaoInspecao { get; set; }
        public string ResponsavelTecnico { get; set; }
        public string NumeroRegistro { get; set; }
        public string Altura { get; set; }
        public string Largura { get; set; }
        public string Comprimento { get; set; }
        public string Marca { get; set; }
        public string Modelo { get; set; }
        public string NumeroChassi { get; set; }
        public string QtdEixos { get; set; }
        public string TipoEixo { get; set; }
        public string Tara { get; set; }
        public string Lotacao { get; set; }
        public string PesoBrutoTotal { get; set; }
        public string CMT { get; set; }
        public string NumeroMotor { get; set; }
        public string Combustivel { get; set; }
        public string Potencia { get; set; }
        public string MarcaCarroceria { get; set; }
        public string ClasseServico { get; set; }
        public string Tipo { get; set; }
        public string QtdAssentos { get; set; }
        public string ClasseCarga { get; set; }
        public string ClasseVeiculos { get; set; }
        public string TipoCaixa { get; set; }
        public string MarcaLimitadorVelocidade { get; set; }
        public string NumeroLimitadorVelocidade { get; set; }
        public string Observacoes { get; set; }
    }

    /// <summary>
    /// A separate type, not derived from EntradaCITV, so neither input can be passed to the other's
    /// generator. It adds owner, CREA and receipt fields that EntradaCITV lacks.
    /// </summary>
    public class EntradaAntigoCITV
    {
        public string AutenticacaoEletronica { get; set; }
        public string NomeProprietario { get; set; }
        public string CPF_CNPJ { get; set; }
        public string Endereco { get; set; }
        public string Municipio { get; set; }
        public string UF { get; set; }
        public string CEP { get; set; }
        public string Telefone { get; set; }
        public string Email { get; set; }
        public string Placa { get; set; }
        public string RENAVAM { get; set; }
        public string Chassi { get; set; }
        public string Especie { get; set; }
        public string Tipo { get; set; }
        public string Marca { get; set; }
        public string Modelo { get; set; }
        public string AnoFabricacao { get; set; }
        public string Cor { get; set; }
        public string Combustivel { get; set; }
        public string Potencia { get; set; }
        public string Cilindrada { get; set; }
        public string Lotacao { get; set; }
        public string Tara { get; set; }
        public string PBT { get; set; }
        public string CMT { get; set; }
        public string Altura { get; set; }
        public string Lagura { get; set; }
        public string Comprimento { get; set; }
        public string NomeOrgaoInspecao { get; set; }
        public string CodigoOrgaoInspecao { get; set; }
        public string ResponsavelTecnico { get; set; }
        public string CREA_ResponsavelTecnico { get; set; }
        public string DataInspecao { get; set; }
        public string DataEmissao { get; set; }
        public string DataVencimento { get; set; }
        public string ComprovanteFiscal { get; set; }
        public string Observacao { get; set; }
        public string CPF_Receptor { get; set; }
        public string DataRecebimento { get; set; }
        public string LocalRecebimento { get; set; }
    }
}

namespace GeradorCITV
{
    public class Gerador
    {
        /// <summary>
        /// Uses the two-offset overload; unlike the CIPP and CIV printed forms, there is no
        /// second-copy offset.
        /// </summary>
        public void GerarCITV(ReportViewer reportViewer, GeradorCITVDominio.EntradaCITV entrada, double margemEsquerda, double margemTopo)
        {
            RelatorioPadrao.Gerar(reportViewer, "CITV", entrada, margemEsquerda, margemTopo);
        }
    }

    /// <summary>
    /// Same overload and offsets as Gerador; it differs only in the input type and the title.
    /// </summary>
    public class GeradorAntigoCITV
    {
        public void GerarCITV(ReportViewer reportViewer, GeradorCITVDominio.EntradaAntigoCITV entrada, double margemEsquerda, double margemTopo)
        {
            RelatorioPadrao.Gerar(reportViewer, "CITV (formulário antigo)", entrada, margemEsquerda, margemTopo);
        }
    }
}
