/*
 * Holds a GNV seal declaration: the inspection number and date, the vehicle's plate, chassis and
 * MarcaModelo, the driver's name and CPF, and a reason.
 */
using System;

namespace VistoriaPro.OIC.Negocio
{
    public class DeclaracaoSeloGNV
    {
        public string NumeroInspecao { get; set; }
        public DateTime Data { get; set; }
        public string Placa { get; set; }
        public string Chassi { get; set; }
        public string MarcaModelo { get; set; }
        public string NomeCondutor { get; set; }
        public string CPFCondutor { get; set; }
        public string Motivo { get; set; }
    }
}
