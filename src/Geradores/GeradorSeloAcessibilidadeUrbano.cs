/*
 * Works like the highway seal, with two extra values, the seal number and AdaptacaoTipo. The data
 * and the left and top margins go to RelatorioPadrao, which applies the margins to the viewer's
 * page and appends them as rows.
 */
using Microsoft.Reporting.WinForms;
using VistoriaPro.OIC.Relatorios.Geradores;

namespace GeradorSeloAcessibilidadeUrbanoDominio
{
    public class EntradaSeloAcessibilidadeUrbano
    {
        public string SeloNumero { get; set; }
        public string DataInspecao { get; set; }
        public string PlacaVeiculo { get; set; }
        public string NumeroCSV { get; set; }
        public string OIA { get; set; }
        public string AdaptacaoTipo { get; set; }
    }
}

namespace GeradorSeloAcessibilidadeUrbano
{
    public class Gerador
    {
        public void Gerar(ReportViewer reportViewer, GeradorSeloAcessibilidadeUrbanoDominio.EntradaSeloAcessibilidadeUrbano entrada, double margemEsquerda, double margemTopo)
        {
            RelatorioPadrao.Gerar(reportViewer, "Selo de Acessibilidade Urbano", entrada, margemEsquerda, margemTopo);
        }
    }
}
