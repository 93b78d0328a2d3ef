/*
 * Holds the data of a decontamination inspection as plain settable properties with no logic of its
 * own: the common inspection fields, plus approval and declaration texts, the purposes and
 * processes marked, three measuring instruments with their calibration dates, a seal number and a
 * list of compartments. Each Compartimento row carries its own volume, product and time, so a tank
 * with several compartments gives one entry per compartment.
 */
using System;
using System.Collections.Generic;

namespace VistoriaPro.OIC.Negocio
{
    /// <summary>
    /// A descontaminação de um tanque de produtos perigosos, que gera o certificado de descontaminação.
    /// </summary>
    public class InspecaoDescontaminacao : InspecaoVeicular
    {
        public string NumeroDescontaminacao { get; set; }
        public Placa Placa { get; set; }
        public string RGCondutor { get; set; }
        public string FraseAprovacao { get; set; }
        public string Declaracao1 { get; set; }
        public string Declaracao2 { get; set; }
        public string Notas { get; set; }

        /// <summary>
        /// Purposes are independent flags, so more than one can be true at once, alongside the free
        /// text in FinalidadeOutros.
        /// </summary>
        public bool FinalidadeCapacitacao { get; set; }
        public bool FinalidadeVerificacaoMetrologica { get; set; }
        public string FinalidadeOutros { get; set; }

        public bool ProcessoExaustao { get; set; }
        public bool ProcessoVentilacaoForcada { get; set; }
        public bool ProcessoAplicacaoAgua { get; set; }
        public string ProcessoOutros { get; set; }

        public string DescricaoDetectorGases { get; set; }
        public DateTime? DataCalibracaoGases { get; set; }
        public string DescricaoExplosimetro { get; set; }
        public string NumeroSerieExplosimetro { get; set; }
        public DateTime? DataCalibracaoExplosimetro { get; set; }
        public string DescricaoOximetro { get; set; }
        public string NumeroSerieOximetro { get; set; }
        public DateTime? DataCalibracaoOximetro { get; set; }

        public string NumeroLacre { get; set; }
        /// <summary>
        /// Starts as an empty list, so compartments can be added without a null check.
        /// </summary>
        public List<Compartimento> Compartimentos { get; set; } = new List<Compartimento>();
    }

    /// <summary>
    /// Um compartimento do tanque descontaminado.
    /// </summary>
    public class Compartimento
    {
        /// <summary>
        /// Nullable, so an unfilled value stays null rather than reading as 0.
        /// </summary>
        public decimal? Volume { get; set; }
        public string UltimoProdutoPerigoso { get; set; }
        public string ONU { get; set; }
        public string ClasseRisco { get; set; }
        public int? Tempo { get; set; }
    }
}
