using System;
using System.Collections.Generic;
using VistoriaPro.OIC.Negocio.Enums;

namespace VistoriaPro.OIC.Negocio
{
    /// <summary>
    /// A inspeção que gera o Relatório de Inspeção (CI/RI) ou o de não conformidade (RNC).
    /// </summary>
    public class InspecaoCI : InspecaoVeicular
    {
        public TipoCI Tipo { get; set; }
        public int? NumeroCI { get; set; }
        public int? NumeroCIConforme { get; set; }
        public int? NumeroCINaoConforme { get; set; }
        public int? NumeroReinspecao { get; set; }
        public string NumeroCSVNovo { get; set; }
        public int? NumeroCSV { get; set; }
        public int? DigitoVerificadorCSV { get; set; }
        public int? AnoCSV { get; set; }
        public DateTime? DataAprovacao { get; set; }
        public string Modificacao { get; set; }
        public bool EGNV { get; set; }
        public InspecaoFrenometro Frenometro { get; set; }
        public InspecaoFrenagemMotocicleta FrenagemMotocicleta { get; set; }
        public List<InspecaoTeste> TodosItensChecklist { get; set; }

        /// <summary>
        /// O RENAVAM, pelo nome que o RI usa.
        /// </summary>
        public string Renavam
        {
            get { return this.RENAVAM; }
            set { this.RENAVAM = value; }
        }

        /// <summary>
        /// O veículo original, pelo nome que o RI usa.
        /// </summary>
        public InspecaoVeiculo VeiculoAnterior
        {
            get { return this.VeiculoOriginal; }
            set { this.VeiculoOriginal = value; }
        }
    }
}
