/*
 * Builds the input for a GNV seal from plain string arguments and passes it, with left and top
 * margins, to one of two seal generators that render into the given ReportViewer. All the work
 * happens in the constructor, so creating the object produces the report.
 */
using System.Drawing.Printing;
using VistoriaPro.OIC.Uteis;
using Microsoft.Reporting.WinForms;
using UGC.Comum.Negocio.Dominio;
using VistoriaPro.OIC;
using VistoriaPro.OIC.Negocio;

using GeradorSeloGNVDominio;

namespace VistoriaPro.OIC.Relatorios
{
    public class RelatorioSeloGNV
    {
        public RelatorioSeloGNV(Microsoft.Reporting.WinForms.ReportViewer reportViewer, double margemEsquerda, double margemTopo,
             string validade, string placa, string csv, string oia, string instalador, string serieCilindros, string serieRedutor, bool gnvNovo = false)
        {
            EntradaSeloGNV dados = new EntradaSeloGNV();
            dados.DataValidade = validade;
            dados.Instalador = instalador;
            dados.NumeroCSV = csv;
            dados.OIA = oia;
            dados.PlacaVeiculo = placa;
            dados.SerieCilindros = serieCilindros;
            dados.SerieRedutoresPressao = serieRedutor;

            // The company line is filled only when this parameter flag is set; otherwise
            // TelefoneEmpresa is left unassigned. It is the trade name, a space, then the
            // formatted phone number.
            if (Parametro.Instancia.MostrarTelefoneITLSeloGNV)
                dados.TelefoneEmpresa = Orgao.Instancia.NomeFantasia + " " + NumeroTelefone.Formatar(Orgao.Instancia.Telefone);

            // A null or disposed viewer skips generation silently, although the data object has
            // already been built.
            if (reportViewer != null && !reportViewer.IsDisposed)
            {
                // gnvNovo defaults to false and selects the newer generator; both generators
                // receive the same data and margins.
                if(gnvNovo)
                {
                    GeradorSeloGNVNovo.Gerador gerador = new GeradorSeloGNVNovo.Gerador();
                    gerador.Gerar(reportViewer, dados, margemEsquerda, margemTopo);
                }
                else
                {
                    GeradorSeloGNV.Gerador gerador = new GeradorSeloGNV.Gerador();
                    gerador.Gerar(reportViewer, dados, margemEsquerda, margemTopo);
                }
            }
        }
    }
}
