/*
 * Turns any input object into a flat list of (Campo, Valor) rows by reflection and binds them,
 * with a title, to one embedded report definition. Linhas builds the rows through the recursive
 * Adicionar. Carregar sets the Titulo parameter and the Linhas data source. Both Gerar overloads
 * end in Carregar, and the viewer overload first sets page margins. GerarPDF, GerarHtml and
 * GerarExcel send the same rows to a PDF, an HTML table or a worksheet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using ClosedXML.Excel;
using Microsoft.Reporting.WinForms;

namespace VistoriaPro.OIC.Relatorios.Geradores
{
    /// <summary>
    /// O leiaute comum a todos os geradores: um título e as linhas (Campo, Valor) da entrada,
    /// uma por propriedade ou campo público, na ordem em que são declarados.
    /// </summary>
    internal static class RelatorioPadrao
    {
        /// <summary>
        /// Name under which the single .rdlc layout shared by every generator is embedded.
        /// </summary>
        private const string Definicao = "VistoriaPro.OIC.Relatorios.Geradores.Relatorio.rdlc";

        internal static void Gerar(LocalReport relatorio, string titulo, object entrada)
        {
            Carregar(relatorio, titulo, Linhas(entrada));
        }

        /// <summary>
        /// Nos formulários com duas vias na folha, a margem do topo da segunda via é mais uma linha.
        /// </summary>
        internal static void Gerar(ReportViewer viewer, string titulo, object entrada, double margemEsquerda, double margemTopo, double? margemTopoSegundaVia = null)
        {
            PageSettings pagina = viewer.GetPageSettings();
            // Margins takes left, right, top and bottom, so right and bottom stay 0. With
            // margemEsquerda 10 and margemTopo 5 the page gets 40 and 20.
            pagina.Margins = new Margins(Centesimos(margemEsquerda), 0, Centesimos(margemTopo), 0);
            viewer.SetPageSettings(pagina);

            List<Linha> linhas = Linhas(entrada);
            // The margins are also sent as rows, formatted in the current culture, so the layout
            // can read them. The shown generators never pass margemTopoSegundaVia, so that row is
            // then absent.
            linhas.Add(new Linha("MargemEsquerda", margemEsquerda.ToString()));
            linhas.Add(new Linha("MargemTopo", margemTopo.ToString()));
            if (margemTopoSegundaVia.HasValue)
                linhas.Add(new Linha("MargemTopoSegundaVia", margemTopoSegundaVia.ToString()));
            Carregar(viewer.LocalReport, titulo, linhas);
        }

        internal static byte[] GerarPDF(string titulo, object entrada)
        {
            // Each call uses a new report, which is disposed after rendering.
            using (LocalReport relatorio = new LocalReport())
            {
                Gerar(relatorio, titulo, entrada);
                return relatorio.Render("PDF");
            }
        }

        internal static string GerarHtml(string titulo, object entrada, string pasta)
        {
            // The title and every field and value are HTML-encoded, so characters such as "<" or
            // "&" in the data cannot break the markup.
            StringBuilder html = new StringBuilder("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>")
                .Append(WebUtility.HtmlEncode(titulo)).Append("</title></head><body>\n<h1>")
                .Append(WebUtility.HtmlEncode(titulo)).Append("</h1>\n<table>\n");
            foreach (Linha linha in Linhas(entrada))
                html.Append("<tr><th>").Append(WebUtility.HtmlEncode(linha.Campo)).Append("</th><td>")
                    .Append(WebUtility.HtmlEncode(linha.Valor)).Append("</td></tr>\n");
            html.Append("</table>\n</body></html>\n");

            // A new GUID in "N" format (32 hex digits) names each file. The folder must already
            // exist, or File.WriteAllText throws.
            string caminho = Path.Combine(pasta, Guid.NewGuid().ToString("N") + ".html");
            File.WriteAllText(caminho, html.ToString(), Encoding.UTF8);
            return caminho;
        }

        internal static void GerarExcel(string caminho, string titulo, object entrada)
        {
            using (XLWorkbook pasta = new XLWorkbook())
            {
                IXLWorksheet planilha = pasta.Worksheets.Add("Relatorio");
                // The title goes in A1, and rows start at row 2 with the field in column A and the
                // value in column B. An input producing 3 rows fills A2:B4.
                planilha.Cell(1, 1).Value = titulo;
                int numero = 2;
                foreach (Linha linha in Linhas(entrada))
                {
                    planilha.Cell(numero, 1).Value = linha.Campo;
                    planilha.Cell(numero++, 2).Value = linha.Valor;
                }
                pasta.SaveAs(caminho);
            }
        }

        private static void Carregar(LocalReport relatorio, string titulo, List<Linha> linhas)
        {
            // The definition is set before the parameter because Titulo is declared in it. The
            // sources are cleared so a report loaded twice still has one Linhas source.
            relatorio.ReportEmbeddedResource = Definicao;
            relatorio.SetParameters(new ReportParameter("Titulo", titulo));
            relatorio.DataSources.Clear();
            relatorio.DataSources.Add(new ReportDataSource("Linhas", linhas));
        }

        /// <summary>
        /// Margem em milímetros para centésimos de polegada, como em Viewer.Show.
        /// </summary>
        private static int Centesimos(double margem)
        {
            // Dividing by 0.25 multiplies by 4, and Math.Round then rounds halves to even. So 10
            // gives 40, 0.375 gives 1.5 and then 2, and 0.125 gives 0.5 and then 0.
            return (int)Math.Round(margem / 0.25);
        }

        private static List<Linha> Linhas(object entrada)
        {
            List<Linha> linhas = new List<Linha>();
            Adicionar(linhas, string.Empty, entrada);
            return linhas;
        }

        private static void Adicionar(List<Linha> linhas, string caminho, object valor)
        {
            // This test comes first because strings, numbers, enums and DateTime are IConvertible
            // and must become one row; a string would otherwise fall into IEnumerable and be split
            // into characters. Null gives an empty value.
            if (valor == null || valor is IConvertible)
            {
                linhas.Add(new Linha(caminho, Convert.ToString(valor)));
            }
            else if (valor is byte[])
            {
                // Checked before IEnumerable, which byte[] also implements, so binary data gives
                // one length row rather than one row per byte.
                linhas.Add(new Linha(caminho, ((byte[])valor).Length + " bytes"));
            }
            else if (valor is IEnumerable)
            {
                // Each item's path gets its index, e.g. Historico[0] and Historico[1]; an empty
                // collection adds nothing.
                int indice = 0;
                foreach (object item in (IEnumerable)valor)
                    Adicionar(linhas, caminho + "[" + indice++ + "]", item);
            }
            else
            {
                Type tipo = valor.GetType();
                // Public instance fields come first, then properties. Indexers are left out
                // because they cannot be read without arguments.
                IEnumerable<MemberInfo> membros = tipo.GetFields(BindingFlags.Public | BindingFlags.Instance).Cast<MemberInfo>()
                    .Concat(tipo.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0));
                foreach (MemberInfo membro in membros)
                {
                    object item = membro is PropertyInfo ? ((PropertyInfo)membro).GetValue(valor) : ((FieldInfo)membro).GetValue(valor);
                    // The root's empty path gives bare names; deeper members join with a dot and
                    // are walked the same way.
                    Adicionar(linhas, caminho.Length == 0 ? membro.Name : caminho + "." + membro.Name, item);
                }
            }
        }

        internal sealed class Linha
        {
            public Linha(string campo, string valor)
            {
                this.Campo = campo;
                this.Valor = valor;
            }

            public string Campo { get; private set; }
            public string Valor { get; private set; }
        }
    }
}
