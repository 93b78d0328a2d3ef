using System;
using System.Collections.Generic;

namespace VistoriaPro.OIC.Negocio
{
    /// <summary>
    /// O Certificado de Segurança Veicular registrado no SISCSV (Serpro), que dá o número.
    /// </summary>
    public class InspecaoCSVSerpro : InspecaoCSVBase
    {
        public string NumeroCSV { get; set; }
        public new DateTime? DataEmissao { get; set; }
        public Usuario InspetorCSV { get; set; }
        public Usuario ResponsavelTecnicoCSV { get; set; }
        public List<InspecaoVeiculoCaracteristica> DadosEspecificos { get; set; } = new List<InspecaoVeiculoCaracteristica>();
        public List<EscopoCSV> Escopos { get; set; } = new List<EscopoCSV>();
    }

    public class EscopoCSV : Entidade
    {
    }
}
