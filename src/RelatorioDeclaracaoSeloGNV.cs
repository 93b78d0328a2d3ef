/*
 * Copies a DeclaracaoSeloGNV and the caller's company details into a
 * GeradorDeclaracaoGNVDominio.Declaracao, then returns the PDF bytes that
 * GeradorDeclaracaoGNV.Gerador produces from it.
 */
using Microsoft.Reporting.WinForms;
using System.Globalization;
using VistoriaPro.OIC.Negocio;

namespace VistoriaPro.OIC.Relatorios
{
    public class RelatorioDeclaracaoSeloGNV
    {
        /// <summary>
        /// Replaced on each GeraDados call, so an instance holds only the last declaration built.
        /// </summary>
        GeradorDeclaracaoGNVDominio.Declaracao _declaracao;
        readonly GeradorDeclaracaoGNV.Gerador _gerador;
        private readonly Microsoft.Reporting.WinForms.ReportViewer _rptCI;

        public RelatorioDeclaracaoSeloGNV()
        {
            this._rptCI = new ReportViewer();
            this._gerador = new GeradorDeclaracaoGNV.Gerador();
        }

        public byte[] GeraDados(VistoriaPro.OIC.Negocio.DeclaracaoSeloGNV declaracao, string nomeEmpresa, string cnpjEmpresa, string emailEmpresa, string cidadeEmpresa)
        {
            this._declaracao = new GeradorDeclaracaoGNVDominio.Declaracao();
            // Year and day are plain integers without zero padding, so day 5 becomes "5".
            this._declaracao.AnoInspecao = declaracao.Data.Year.ToString();
            this._declaracao.DiaInspecao = declaracao.Data.Day.ToString();
            this._declaracao.Chassi = declaracao.Chassi;
            this._declaracao.CPFCondutor = declaracao.CPFCondutor;
            this._declaracao.Empresa = nomeEmpresa;
            this._declaracao.EmailEmpresa = emailEmpresa;
            this._declaracao.CNPJEmpresa = cnpjEmpresa;
            this._declaracao.CidadeEmpresa = cidadeEmpresa;
            this._declaracao.Motivo = declaracao.Motivo;
            this._declaracao.MarcaModelo = declaracao.MarcaModelo;
            this._declaracao.Placa = declaracao.Placa;
            this._declaracao.NomeCondutor = declaracao.NomeCondutor;
            this._declaracao.NumeroInspecao = declaracao.NumeroInspecao;
            // The month is written as a name in the current culture's language, not as a number,
            // while day and year stay numeric.
            this._declaracao.MesInspecao = System.Globalization.DateTimeFormatInfo.CurrentInfo.GetMonthName(declaracao.Data.Month);
            return this._gerador.GerarPDF(_declaracao);
        }
    }
}
