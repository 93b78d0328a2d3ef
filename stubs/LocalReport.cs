// Stand-in for Microsoft's ReportViewer (Microsoft.Reporting.WinForms), which no registry here serves.
// Render checks what the real one checks (a definition, a data source for each data set) and then
// gives, as UTF-8 text in any format, the parameters, the viewer's page margins and each data set's rows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    public sealed class LocalReport : IDisposable
    {
        private readonly List<ReportParameter> _parametros = new List<ReportParameter>();
        private Assembly _assembly;
        private string _recurso;
        private string _caminho;
        private XDocument _definicao;

        internal ReportViewer Viewer { get; set; }

        public Collection<ReportDataSource> DataSources { get; } = new Collection<ReportDataSource>();

        public string ReportEmbeddedResource
        {
            get { return this._recurso; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._recurso = value;
                this._assembly = Assembly.GetCallingAssembly();
                this._definicao = null;
            }
        }

        public string ReportPath
        {
            get { return this._caminho; }
            set
            {
                this._caminho = value;
                this._definicao = null;
            }
        }

        public void LoadReportDefinition(Stream report)
        {
            this._definicao = XDocument.Load(report);
        }

        public void SetParameters(ReportParameter parameter)
        {
            this._parametros.RemoveAll(p => p.Name == parameter.Name);
            this._parametros.Add(parameter);
        }

        public byte[] Render(string format)
        {
            string mimeType, encoding, fileNameExtension;
            string[] streams;
            Warning[] warnings;
            return this.Render(format, null, out mimeType, out encoding, out fileNameExtension, out streams, out warnings);
        }

        /// <summary>
        /// deviceInfo is ignored and warnings always come back empty in this stub; the real
        /// LocalReport uses device info for settings such as page size and margins and can return
        /// processing warnings.
        /// </summary>
        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding, out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            XDocument definicao = this.Definicao();
            StringBuilder texto = new StringBuilder();
            foreach (ReportParameter parametro in this._parametros)
                texto.AppendLine(parametro.Name + ": " + string.Join(", ", parametro.Values.Cast<string>()));
            if (this.Viewer != null && this.Viewer.PaginaDefinida != null)
                texto.AppendLine("Margens: " + Margens(this.Viewer.PaginaDefinida));

            foreach (XElement dataSet in Elementos(definicao.Root, "DataSet"))
            {
                string nome = (string)dataSet.Attribute("Name");
                ReportDataSource fonte = this.DataSources.FirstOrDefault(d => d.Name == nome);
                if (fonte == null)
                    throw new LocalProcessingException("A data source instance has not been supplied for the data source '" + nome + "'.");

                texto.AppendLine(nome);
                foreach (object linha in (IEnumerable)fonte.Value ?? new object[0])
                    texto.AppendLine(string.Join(" | ", Elementos(dataSet, "Field").Select(campo => campo.Attribute("Name").Value + ": " +
                        linha.GetType().GetProperty(Elementos(campo, "DataField").First().Value)?.GetValue(linha))));
            }

            mimeType = "text/plain";
            encoding = "utf-8";
            fileNameExtension = "txt";
            streams = new string[0];
            warnings = new Warning[0];
            return Encoding.UTF8.GetBytes(texto.ToString());
        }

        public void Dispose()
        {
            this._definicao = null;
            this._recurso = null;
            this._caminho = null;
            this._parametros.Clear();
            this.DataSources.Clear();
        }

        private XDocument Definicao()
        {
            if (this._definicao == null && this._recurso != null)
            {
                using (Stream recurso = this._assembly.GetManifestResourceStream(this._recurso))
                    this._definicao = recurso == null ? null : XDocument.Load(recurso);
            }
            else if (this._definicao == null && this._caminho != null)
            {
                this._definicao = XDocument.Load(this._caminho);
            }

            if (this._definicao == null)
                throw new LocalProcessingException("The report definition for report '" + (this._recurso ?? this._caminho) + "' has not been specified.");
            return this._definicao;
        }

        private static IEnumerable<XElement> Elementos(XElement pai, string nome)
        {
            return pai.Descendants().Where(e => e.Name.LocalName == nome);
        }

        private static Margins Margens(PageSettings pagina)
        {
            try
            {
                return pagina.Margins;
            }
            catch (InvalidPrinterException)
            {
                // Mono's getter asks for an installed printer; the setter only stores the value.
                return (Margins)typeof(PageSettings).GetField("margins", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pagina);
            }
        }
    }
}
