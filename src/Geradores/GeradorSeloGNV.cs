/*
 * Holds the GNV seal data and hands it, with the left and top margins, to the shared viewer
 * builder. GeradorSeloGNVNovo reuses this same input type, so any change to it alters both seals.
 */
using Microsoft.Reporting.WinForms;
using VistoriaPro.OIC.Relatorios.Geradores;

namespace GeradorSeloGNVDominio
{
    public class EntradaSeloGNV
    {
        public string DataValidade { get; set; }
        public string PlacaVeiculo { get; set; }
        public string NumeroCSV { get; set; }
        public string OIA { get; set; }
        public string Instalador { get; set; }
        public string SerieCilindros { get; set; }
        public string SerieRedutoresPressao { get; set; }
        public string TelefoneEmpresa { get; set; }
    }
}

namespace GeradorSeloGNV
{
    public class Gerador
    {
        public void Gerar(ReportViewer reportViewer, GeradorSeloGNVDominio.EntradaSeloGNV entrada, double margemEsquerda, double margemTopo)
        {
            RelatorioPadrao.Gerar(reportViewer, "Selo GNV", entrada, margemEsquerda, margemTopo);
        }
    }
}
