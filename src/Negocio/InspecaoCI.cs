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
        public string Renavam { get; set; }
        public string Modificacao { get; set; }
        public InspecaoVeiculo VeiculoAnterior { get; set; }
        public bool EGNV { get; set; }
        public InspecaoFrenometro Frenometro { get; set; }
        public InspecaoFrenagemMotocicleta FrenagemMotocicleta { get; set; }
        public List<InspecaoTeste> TodosItensChecklist { get; set; }
    }
}
