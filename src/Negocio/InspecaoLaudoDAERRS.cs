/*
 * Plain data for the DAER-RS report, with the laudo number and its check digit kept as two
 * separate integers.
 */
using System.Collections.Generic;

namespace VistoriaPro.OIC.Negocio
{
    /// <summary>
    /// A inspeção que gera o laudo do DAER-RS.
    /// </summary>
    public class InspecaoLaudoDAERRS : InspecaoVeicular
    {
        public int NumeroLaudo { get; set; }
        public int DigitoVerificador { get; set; }
        public string RegistroDAERRS { get; set; }
        public string NumeroFrota { get; set; }
        public string NumeroCREAARTMultipla { get; set; }
        public string InformacoesAdicionais { get; set; }
        /// <summary>
        /// Not initialised, so it is null until assigned.
        /// </summary>
        public List<GrupoTeste> GruposTestes { get; set; }
    }
}
