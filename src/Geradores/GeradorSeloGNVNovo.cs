/*
 * Reuses EntradaSeloGNV and differs from GeradorSeloGNV only in the title passed to
 * RelatorioPadrao.
 */
using Microsoft.Reporting.WinForms;
using VistoriaPro.OIC.Relatorios.Geradores;

namespace GeradorSeloGNVNovo
{
    public class Gerador
    {
        public void Gerar(ReportViewer reportViewer, GeradorSeloGNVDominio.EntradaSeloGNV entrada, double margemEsquerda, double margemTopo)
        {
            RelatorioPadrao.Gerar(reportViewer, "Selo GNV (novo)", entrada, margemEsquerda, margemTopo);
        }
    }
}
