/*
 * Fills the urban accessibility seal input from the caller's strings and has its Gerador render it
 * into a ReportViewer with the given margins. It adds the seal number and adaptation type to the
 * road variant's fields.
 */
using System.Windows.Forms;
using GeradorSeloAcessibilidadeUrbano;
using GeradorSeloAcessibilidadeUrbanoDominio;
using Microsoft.Reporting.WinForms;

namespace VistoriaPro.OIC.Relatorios
{
    public class RelatorioSeloUrbano
    {
        public RelatorioSeloUrbano(ReportViewer reportViewer, double margemEsquerda, double margemTopo, string numeroSelo, string dataInspecao, string placaChassi, string numeroCSV, string oia, string tipoAcessibilidade)
        {
            EntradaSeloAcessibilidadeUrbano entradaSelo = new EntradaSeloAcessibilidadeUrbano();
            entradaSelo.SeloNumero = numeroSelo;
            entradaSelo.DataInspecao = dataInspecao;
            // The placaChassi argument fills PlacaVeiculo unchanged.
            entradaSelo.PlacaVeiculo = placaChassi;
            entradaSelo.NumeroCSV = numeroCSV;
            entradaSelo.OIA = oia;
            entradaSelo.AdaptacaoTipo = tipoAcessibilidade;

            // The guard matches the road seal: nothing is rendered for a null or disposed viewer.
            if (reportViewer != null && !reportViewer.IsDisposed)
            {
                Gerador gerador = new Gerador();
                gerador.Gerar(reportViewer, entradaSelo, margemEsquerda, margemTopo);
            }
        }
    }
}
