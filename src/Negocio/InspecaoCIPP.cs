using System;
using System.Collections.Generic;

namespace VistoriaPro.OIC.Negocio
{
    /// <summary>
    /// A inspeção de equipamento para o transporte de produtos perigosos (CIPP): o tanque, suas espessuras,
    /// os grupos de produtos, as reinspeções e, na reforma, o reparo feito.
    /// </summary>
    public class InspecaoCIPP : InspecaoVeicular
    {
        public bool Inicial { get; set; }
        public bool Periodica { get; set; }
        public bool Reforma { get; set; }
        public bool Usado { get; set; }
        public string PrefixoCIPPAnterior { get; set; }
        /// <summary>Nenhum valor na primeira inspeção; zero quando o anterior não é conhecido.</summary>
        public int? NumeroCIPPAnterior { get; set; }
        public int NumeroRNC { get; set; }
        public DateTime? DataProximaInspecao { get; set; }
        public Municipio CidadeConstrucao { get; set; }
        public List<InspecaoRetorno> Reinspecoes { get; set; } = new List<InspecaoRetorno>();
        public RTQ RTQ { get; set; }
        public bool NenhumRevestimento { get; set; }
        public string AplicadorRevestimentoInterno { get; set; }
        public string NumeroSerie { get; set; }
        public string CertificadoDescontaminacao { get; set; }
        public string DescontaminadorRegistrado { get; set; }
        public string ObservacaoRelatorio { get; set; }
        public string NomeCliente { get; set; }
        public Chassi Chassi { get; set; }

        /// <summary>A placa do veículo inspecionado.</summary>
        public Placa Placa
        {
            get { return this.Veiculo == null ? null : this.Veiculo.Placa; }
        }

        public string Fabricante { get; set; }
        public DateTime? DataConstrucao { get; set; }
        public string Lacre { get; set; }
        public int NumeroCompartimentos { get; set; }
        public List<GrupoProdutoPerigoso> Grupos { get; set; } = new List<GrupoProdutoPerigoso>();
        public decimal? EspessuraCalotas { get; set; }
        public decimal? EspessuraCostado { get; set; }
        public decimal? EspessuraQuebraOndas { get; set; }
        public decimal? EspessuraAnteparas { get; set; }

        public string ServicoReforma { get; set; }
        public string AcompanhamentoReforma { get; set; }
        public string ProcedimentoReforma { get; set; }
        public DateTime? DataInicialReforma { get; set; }
        public DateTime? DataFinalReforma { get; set; }

        /// <summary>Os dados do tanque no modelo de CIPP de 2020.</summary>
        public bool? CIPP2020 { get; set; }
        public string TanqueNumeroCTPP { get; set; }
        public string TanqueNumeroEquipamento { get; set; }
        public string TanqueFamilia { get; set; }
        public string TanqueOCP { get; set; }
        public bool? TanqueNaoAplicavel { get; set; }
        public DateTime? TanqueDataVencimento { get; set; }
        public List<GrupoProdutoPerigoso> TanqueGrupos { get; set; } = new List<GrupoProdutoPerigoso>();
    }

    /// <summary>
    /// Uma passagem do equipamento pela linha de inspeção (a primeira inspeção e cada reinspeção).
    /// </summary>
    public class InspecaoRetorno
    {
        public int Numero { get; set; }
        public DateTime DataHora { get; set; }
        public bool Aprovado { get; set; }
        public LinhaInspecao LinhaInspecao { get; set; }
    }

    public class LinhaInspecao
    {
        public int? Numero { get; set; }
        public Municipio Municipio { get; set; }
    }

    /// <summary>
    /// O regulamento técnico (RTQ) do equipamento e seus documentos de referência por tipo de inspeção.
    /// </summary>
    public class RTQ
    {
        public bool LocalConstrucaoOIAPP { get; set; }
        public string DocumentoConstrucao { get; set; }
        public string DocumentoPeriodica { get; set; }
        public string DocumentoReforma { get; set; }
    }

    public class TipoEquipamento : Entidade
    {
        public string DocumentoReferencia { get; set; }
        public bool RequerPlacaRENAVAM { get; set; }
    }

    public class GrupoProdutoPerigoso
    {
        public string Sigla { get; set; }
    }

    /// <summary>
    /// O chassi do veículo; vale como o texto do seu Valor.
    /// </summary>
    public class Chassi
    {
        public string Valor { get; set; }

        public static implicit operator string(Chassi chassi)
        {
            return chassi == null ? null : chassi.Valor;
        }

        public override string ToString()
        {
            return this.Valor;
        }
    }
}
