/*
 * Fills the road accessibility seal input from the caller's strings and has its Gerador render it
 * into a ReportViewer. The left and top margins go to the generator unchanged.
 */
using System.Windows.Forms;
using GeradorSeloAcessibilidadeRodoviario;
using GeradorSeloAcessibilidadeRodoviarioDominio;
using Microsoft.Reporting.WinForms;

namespace VistoriaPro.OIC.Relatorios
{
    public class RelatorioSeloRodoviario
    {
        public RelatorioSeloRodoviario(ReportViewer reportViewer, double margemEsquerda, double margemTopo, string dataInspecao, string placaChassi, string numeroCSV, string oia)
        {
            EntradaSeloAcessibilidadeRodoviario entradaSelo = new EntradaSeloAcessibilidadeRodoviario();
            entradaSelo.DataInspecao = dataInspecao;
            // The placaChassi argument fills PlacaVeiculo as given, with no formatting.
            entradaSelo.PlacaVeiculo = placaChassi;
            entradaSelo.NumeroCSV = numeroCSV;
            entradaSelo.OIA = oia;

            // Rendering is skipped when the viewer is null or already disposed, so a closed form
            // does not receive output.
            if (reportViewer != null && !reportViewer.IsDisposed)
            {
                Gerador gerador = new Gerador();
                gerador.Gerar(reportViewer, entradaSelo, margemEsquerda, margemTopo);
            }
        }
    }
}
