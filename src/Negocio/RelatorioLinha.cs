/*
 * Carries one mechanised inspection report as flat, settable properties, with no logic of its own.
 * Identification, dates and people come first, then one block of measurements per test group, each
 * holding up to four axles. Every measurement is a nullable decimal, so an axle or side that was
 * not measured stays null rather than zero. Units and limits are plain strings stored next to
 * their values; nothing here parses them or compares a value with its limit.
 */
using System;

namespace VistoriaPro.OIC.Negocio
{
    /// <summary>
    /// As medições de uma inspeção em linha mecanizada: alinhamento, freios de serviço (FS) e de estacionamento (FE)
    /// e suspensão (S), por eixo e lado, cada grupo com a sua unidade e o seu limite.
    /// </summary>
    public class RelatorioLinha
    {
        public string TituloRelatorio { get; set; }
        public string OrdemServico { get; set; }
        /// <summary>
        /// DataEmissao and DataInspecao are separate, non-nullable values, so one left unset reads
        /// as DateTime.MinValue, not as missing.
        /// </summary>
        public DateTime DataEmissao { get; set; }
        public DateTime DataInspecao { get; set; }
        /// <summary>
        /// A plain flag set by whoever fills the report; no measurement or limit in this class is
        /// used to derive it.
        /// </summary>
        public bool Resultado { get; set; }
        public string CodigoEquipamento { get; set; }
        public string VersaoSoftware { get; set; }
        public string Placa { get; set; }
        public string Chassi { get; set; }
        public string NotaFiscal { get; set; }
        public string MarcaModelo { get; set; }
        public string Categoria { get; set; }
        /// <summary>
        /// Nullable, so an unknown mileage is null instead of 0.
        /// </summary>
        public int? Quilometragem { get; set; }
        /// <summary>
        /// Both people are references that stay null until assigned; nothing here requires either
        /// to be set.
        /// </summary>
        public Usuario Inspetor { get; set; }
        public Usuario ResponsavelTecnico { get; set; }

        /// <summary>
        /// Alignment has one value per axle with no left or right split, and one limit and unit
        /// shared by all four.
        /// </summary>
        public decimal? AlinhamentoEixo1 { get; set; }
        public decimal? AlinhamentoEixo2 { get; set; }
        public decimal? AlinhamentoEixo3 { get; set; }
        public decimal? AlinhamentoEixo4 { get; set; }
        public string AlinhamentoEixoLimite { get; set; }
        public string AlinhamentoEixoUnidade { get; set; }

        /// <summary>
        /// Parking brake force is kept per axle and side, and the single unit string below covers
        /// all eight values.
        /// </summary>
        public decimal? FEForcaMaximaFrenagemEixoEsq1 { get; set; }
        public decimal? FEForcaMaximaFrenagemEixoDir1 { get; set; }
        public decimal? FEForcaMaximaFrenagemEixoEsq2 { get; set; }
        public decimal? FEForcaMaximaFrenagemEixoDir2 { get; set; }
        public decimal? FEForcaMaximaFrenagemEixoEsq3 { get; set; }
        public decimal? FEForcaMaximaFrenagemEixoDir3 { get; set; }
        public decimal? FEForcaMaximaFrenagemEixoEsq4 { get; set; }
        public decimal? FEForcaMaximaFrenagemEixoDir4 { get; set; }
        public string FEForcaMaximaFrenagemUnidade { get; set; }
        /// <summary>
        /// The parking brake total carries its own limit and unit, but this group has no per-axle
        /// weight, efficiency or imbalance fields, unlike the service brake group.
        /// </summary>
        public decimal? FEEficienciaTotalFrenagem { get; set; }
        public string FEEficienciaTotalFrenagemLimite { get; set; }
        public string FEEficienciaTotalFrenagemUnidade { get; set; }

        /// <summary>
        /// Suspension is measured per wheel for minimum dynamic weight and efficiency and per axle
        /// for imbalance; only efficiency and imbalance have a limit string.
        /// </summary>
        public decimal? SPesoDinamicoMinimoEixoEsq1 { get; set; }
        public decimal? SPesoDinamicoMinimoEixoDir1 { get; set; }
        public decimal? SPesoDinamicoMinimoEixoEsq2 { get; set; }
        public decimal? SPesoDinamicoMinimoEixoDir2 { get; set; }
        public decimal? SPesoDinamicoMinimoEixoEsq3 { get; set; }
        public decimal? SPesoDinamicoMinimoEixoDir3 { get; set; }
        public decimal? SPesoDinamicoMinimoEixoEsq4 { get; set; }
        public decimal? SPesoDinamicoMinimoEixoDir4 { get; set; }
        public string SPesoDinamicoMinimoEixoUnidade { get; set; }
        public decimal? SEficienciaEixoEsq1 { get; set; }
        public decimal? SEficienciaEixoDir1 { get; set; }
        public decimal? SEficienciaEixoEsq2 { get; set; }
        public decimal? SEficienciaEixoDir2 { get; set; }
        public decimal? SEficienciaEixoEsq3 { get; set; }
        public decimal? SEficienciaEixoDir3 { get; set; }
        public decimal? SEficienciaEixoEsq4 { get; set; }
        public decimal? SEficienciaEixoDir4 { get; set; }
        public string SEficienciaEixoUnidade { get; set; }
        public string SEficienciaEixoLimite { get; set; }
        public decimal? SDesequilibrioEixo1 { get; set; }
        public decimal? SDesequilibrioEixo2 { get; set; }
        public decimal? SDesequilibrioEixo3 { get; set; }
        public decimal? SDesequilibrioEixo4 { get; set; }
        public string SDesequilibrioEixoUnidade { get; set; }
        public string SDesequilibrioEixoLimite { get; set; }

        /// <summary>
        /// The service brake group is the largest: force, weight and efficiency per wheel, then
        /// imbalance, weight and efficiency per axle, then the vehicle totals.
        /// </summary>
        public decimal? FSForcaMaximaFrenagemEixoEsq1 { get; set; }
        public decimal? FSForcaMaximaFrenagemEixoDir1 { get; set; }
        public decimal? FSForcaMaximaFrenagemEixoEsq2 { get; set; }
        public decimal? FSForcaMaximaFrenagemEixoDir2 { get; set; }
        public decimal? FSForcaMaximaFrenagemEixoEsq3 { get; set; }
        public decimal? FSForcaMaximaFrenagemEixoDir3 { get; set; }
        public decimal? FSForcaMaximaFrenagemEixoEsq4 { get; set; }
        public decimal? FSForcaMaximaFrenagemEixoDir4 { get; set; }
        public string FSForcaMaximaFrenagemUnidade { get; set; }
        /// <summary>
        /// Wheel weights share one unit; nothing checks that each axle's left and right weights add
        /// up to FSPesoEixo for that axle.
        /// </summary>
        public decimal? FSPesoRodaEixoEsq1 { get; set; }
        public decimal? FSPesoRodaEixoDir1 { get; set; }
        public decimal? FSPesoRodaEixoEsq2 { get; set; }
        public decimal? FSPesoRodaEixoDir2 { get; set; }
        public decimal? FSPesoRodaEixoEsq3 { get; set; }
        public decimal? FSPesoRodaEixoDir3 { get; set; }
        public decimal? FSPesoRodaEixoEsq4 { get; set; }
        public decimal? FSPesoRodaEixoDir4 { get; set; }
        public string FSPesoRodaEixoUnidade { get; set; }
        public decimal? FSEficienciaRodaEixoEsq1 { get; set; }
        public decimal? FSEficienciaRodaEixoDir1 { get; set; }
        public decimal? FSEficienciaRodaEixoEsq2 { get; set; }
        public decimal? FSEficienciaRodaEixoDir2 { get; set; }
        public decimal? FSEficienciaRodaEixoEsq3 { get; set; }
        public decimal? FSEficienciaRodaEixoDir3 { get; set; }
        public decimal? FSEficienciaRodaEixoEsq4 { get; set; }
        public decimal? FSEficienciaRodaEixoDir4 { get; set; }
        public string FSEficienciaRodaUnidade { get; set; }
        /// <summary>
        /// Imbalance per axle is the only per-axle service brake value with a limit string.
        /// </summary>
        public decimal? FSDesequilibrioFreioServicoEixo1 { get; set; }
        public decimal? FSDesequilibrioFreioServicoEixo2 { get; set; }
        public decimal? FSDesequilibrioFreioServicoEixo3 { get; set; }
        public decimal? FSDesequilibrioFreioServicoEixo4 { get; set; }
        public string FSDesequilibrioFreioServicoEixoLimite { get; set; }
        public string FSDesequilibrioFreioServicoEixoUnidade { get; set; }
        public decimal? FSPesoEixo1 { get; set; }
        public decimal? FSPesoEixo2 { get; set; }
        public decimal? FSPesoEixo3 { get; set; }
        public decimal? FSPesoEixo4 { get; set; }
        public string FSPesoEixoUnidade { get; set; }
        /// <summary>
        /// Per-axle efficiency has a unit but no limit, so no pass or fail per axle can come from
        /// this class.
        /// </summary>
        public decimal? FSEficienciaFrenagemEixo1 { get; set; }
        public decimal? FSEficienciaFrenagemEixo2 { get; set; }
        public decimal? FSEficienciaFrenagemEixo3 { get; set; }
        public decimal? FSEficienciaFrenagemEixo4 { get; set; }
        public string FSEficienciaFrenagemEixoUnidade { get; set; }
        /// <summary>
        /// The totals are stored as given; nothing ties them to the per-axle or per-wheel values
        /// above.
        /// </summary>
        public decimal? FSForcaTotalFrenagem { get; set; }
        public string FSForcaTotalFrenagemUnidade { get; set; }
        public decimal? FSPesoBruto { get; set; }
        public string FSPesoBrutoUnidade { get; set; }
        /// <summary>
        /// The service brake total efficiency has its own limit, separate from the parking brake
        /// one in FEEficienciaTotalFrenagemLimite.
        /// </summary>
        public decimal? FSEficienciaTotalFrenagem { get; set; }
        public string FSEficienciaTotalFrenagemLimite { get; set; }
        public string FSEficienciaTotalFrenagemUnidade { get; set; }
    }
}
