/*
 * Defines a flat GNV seal declaration and a generator that returns it as PDF bytes from
 * RelatorioPadrao.GerarPDF under a fixed title. It takes no LocalReport, and the caller receives
 * the byte array directly.
 */
using VistoriaPro.OIC.Relatorios.Geradores;

namespace GeradorDeclaracaoGNVDominio
{
    public class Declaracao
    {
        public string NumeroInspecao { get; set; }
        /// <summary>
        /// The inspection date is split into separate day, month and year strings, and none of them
        /// is validated here.
        /// </summary>
        public string DiaInspecao { get; set; }
        public string MesInspecao { get; set; }
        public string AnoInspecao { get; set; }
        public string Placa { get; set; }
        public string Chassi { get; set; }
        public string MarcaModelo { get; set; }
        public string NomeCondutor { get; set; }
        public string CPFCondutor { get; set; }
        public string Motivo { get; set; }
        public string Empresa { get; set; }
        public string CNPJEmpresa { get; set; }
        public string EmailEmpresa { get; set; }
        public string CidadeEmpresa { get; set; }
    }
}

namespace GeradorDeclaracaoGNV
{
    public class Gerador
    {
        /// <summary>
        /// Returns the byte array from RelatorioPadrao.GerarPDF without changing it.
        /// </summary>
        public byte[] GerarPDF(GeradorDeclaracaoGNVDominio.Declaracao declaracao)
        {
            return RelatorioPadrao.GerarPDF("Declaração de Selo GNV", declaracao);
        }
    }
}
