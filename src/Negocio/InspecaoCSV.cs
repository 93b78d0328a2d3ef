using System.Collections.Generic;
using VistoriaPro.OIC.Negocio.Enums;
using VistoriaPro.OIC.Negocio.RG;

namespace VistoriaPro.OIC.Negocio
{
    /// <summary>
    /// O que os dois Certificados de Segurança Veicular (o do organismo e o do SISCSV/Serpro) têm em comum.
    /// </summary>
    public abstract class InspecaoCSVBase : InspecaoVeicular
    {
        public TipoCSV Tipo { get; set; }
        public InspecaoCITV CITV { get; set; }
        public InspecaoPesos Pesos { get; set; }
        public InspecaoMovelCSV InspecaoMovelCSV { get; set; } = new InspecaoMovelCSV();
    }

    /// <summary>
    /// A inspeção que gera o Certificado de Segurança Veicular (CSV), ou o seu relatório de não conformidade.
    /// </summary>
    public class InspecaoCSV : InspecaoCSVBase
    {
        public int? NumeroCSV { get; set; }
        public int? DigitoVerificador { get; set; }
        public int? NumeroNaoConformidade { get; set; }
        public int? NumeroAutorizacao { get; set; }
        public InspecaoSinistro Sinistro { get; set; }
        public List<Escopo> Escopos { get; set; } = new List<Escopo>();

        public bool CSVSinistrado
        {
            get { return this.Tipo == TipoCSV.Sinistrado; }
        }

        public bool CSVGNVInicial
        {
            get { return this.Tipo == TipoCSV.GNVInicial; }
        }

        public bool CSVGNVPeriodico
        {
            get { return this.Tipo == TipoCSV.GNVPeriodico; }
        }

        public bool ESinistro
        {
            get { return this.Sinistro != null; }
        }

        public bool EGNV
        {
            get { return this.GNV != null; }
        }

        /// <summary>
        /// O número do CSV com nove dígitos e o verificador com dois (000000123-45); vazio enquanto não há número.
        /// </summary>
        public string NumeroCSVComDigito
        {
            get
            {
                return this.NumeroCSV.HasValue
                    ? this.NumeroCSV.Value.ToString("D9") + "-" + this.DigitoVerificador.GetValueOrDefault().ToString("D2")
                    : string.Empty;
            }
        }
    }

    /// <summary>
    /// Os dados do sinistro de um veículo sinistrado.
    /// </summary>
    public class InspecaoSinistro
    {
        public TipoMonta Monta { get; set; }
        public string BOSimilar { get; set; }
        public UF UFOrigem { get; set; }
        public string NotaFiscalCompra { get; set; }
        public string NotaFiscalReparo { get; set; }
    }

    /// <summary>
    /// Os dados do Certificado de Inspeção Técnica Veicular do Mercosul (CITV).
    /// </summary>
    public class InspecaoCITV
    {
        public int NumeroCITV { get; set; }
        public string TipoEixo { get; set; }
        public string ClasseServico { get; set; }
        public string ClasseCarga { get; set; }
        public string TipoCaixa { get; set; }
        public string LimitadorVelocidadeMarca { get; set; }
        public string LimitadorVelocidadeNumero { get; set; }
    }

    /// <summary>
    /// As dimensões medidas do veículo.
    /// </summary>
    public class InspecaoPesos
    {
        public decimal? AlturaVeiculo { get; set; }
        public decimal? LarguraExterna { get; set; }
        public decimal? ComprimentoTotalExterno { get; set; }
    }

    /// <summary>
    /// O que a inspeção móvel registra do veículo: as fotos e o chassi lido.
    /// </summary>
    public class InspecaoMovelCSV : InspecaoMovel
    {
        public string Chassi { get; set; }
    }
}
