/*
 * Carries the four values printed on the highway accessibility seal and hands them, with the left
 * and top margins, to RelatorioPadrao's ReportViewer overload. That overload sets the page margins
 * and also appends them as rows.
 */
using Microsoft.Reporting.WinForms;
using VistoriaPro.OIC.Relatorios.Geradores;

namespace GeradorSeloAcessibilidadeRodoviarioDominio
{
    public class EntradaSeloAcessibilidadeRodoviario
    {
        public string DataInspecao { get; set; }
        public string PlacaVeiculo { get; set; }
        public string NumeroCSV { get; set; }
        public string OIA { get; set; }
    }
}

namespace GeradorSeloAcessibilidadeRodoviario
{
    public class Gerador
    {
        public void Gerar(ReportViewer reportViewer, GeradorSeloAcessibilidadeRodoviarioDominio.EntradaSeloAcessibilidadeRodoviario entrada, double margemEsquerda, double margemTopo)
        {
            RelatorioPadrao.Gerar(reportViewer, "Selo de Acessibilidade Rodoviário", entrada, margemEsquerda, margemTopo);
        }
    }
}
