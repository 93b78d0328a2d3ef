/*
 * Tests that each report class fills a ReportViewer's local report (or, for the declaration,
 * returns bytes) with the expected title, margins and fields. Assertions search the rendered
 * output, or the viewer's first child control, for "Campo: name | Valor: value" lines. Some tests
 * write to the shared Orgao and Parametro instances. The assembly-wide attribute in ViewerTests.cs
 * turns off parallel runs, so these writes don't collide with other tests.
 */
using System;
using System.Globalization;
using System.Text;
using System.Threading;
using Microsoft.Reporting.WinForms;
using VistoriaPro.OIC.Negocio;
using Xunit;

namespace VistoriaPro.OIC.Relatorios.Tests
{
    public class RelatoriosTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test runs under pt-BR. The
        /// expectations "7,5" (decimal comma) and "março" (Portuguese month name) depend on this
        /// culture.
        /// </summary>
        public RelatoriosTests()
        {
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");
        }

        /// <summary>
        /// Renders the local report as PDF and decodes the bytes as UTF-8. Assert.Contains can then
        /// look for the plain field lines inside the output.
        /// </summary>
        private static string Texto(ReportViewer viewer)
        {
            return Encoding.UTF8.GetString(viewer.LocalReport.Render("PDF"));
        }

        [Fact]
        public void SeloGNVNovoMostraOTelefoneDoOrgaoSoQuandoOParametroPede()
        {
            // These singleton values feed the phone field. For example, "ITL Centro" with
            // "7133334444" is expected to come out as "ITL Centro (71) 3333-4444".
            Orgao.Instancia.NomeFantasia = "ITL Centro";
            Orgao.Instancia.Telefone = "7133334444";
            using (ReportViewer novo = new ReportViewer())
            using (ReportViewer antigo = new ReportViewer())
            {
                // The flag is set before each constructor call, so the test expects each report to
                // read it when it is built. If the flag were switched only after both reports were
                // built, the two reports would not get different settings.
                Parametro.Instancia.MostrarTelefoneITLSeloGNV = true;
                new RelatorioSeloGNV(novo, 10, 20, "12/2027", "ABC1D23", "123456", "OIA 0001", "Instaladora X", "C1, C2", "R1", true);
                Parametro.Instancia.MostrarTelefoneITLSeloGNV = false;
                new RelatorioSeloGNV(antigo, 10, 20, "12/2027", "ABC1D23", "123456", "OIA 0001", "Instaladora X", "C1, C2", "R1");

                string textoNovo = Texto(novo);
                Assert.Contains("Titulo: Selo GNV (novo)", textoNovo);
                // Each margin is expected at four times the number passed: 10 gives Left=40 and 20
                // gives Top=80. Right and Bottom are not passed, so they stay 0.
                Assert.Contains("Left=40 Right=0 Top=80 Bottom=0", textoNovo);
                Assert.Contains("Campo: PlacaVeiculo | Valor: ABC1D23", textoNovo);
                Assert.Contains("Campo: SerieRedutoresPressao | Valor: R1", textoNovo);
                Assert.Contains("Campo: TelefoneEmpresa | Valor: ITL Centro (71) 3333-4444", textoNovo);
                string textoAntigo = Texto(antigo);
                // The old form is the constructor without the trailing true. Its title has no
                // "(novo)" suffix, and its phone field is empty even though Orgao still holds a
                // phone.
                Assert.Contains("Titulo: Selo GNV" + Environment.NewLine, textoAntigo);
                Assert.Contains("Campo: TelefoneEmpresa | Valor: " + Environment.NewLine, textoAntigo);
            }
        }

        [Fact]
        public void SeloRodoviarioMostraOsDadosNasMargensDadas()
        {
            using (ReportViewer viewer = new ReportViewer())
            {
                new RelatorioSeloRodoviario(viewer, 5, 7.5, "10/12/2026", "9BWZZZ377VT004251", "654321", "OIA 0002");
                // Unlike the other tests, this one reads the text from the viewer's first child
                // control after Show instead of rendering to PDF. The margins are again four times
                // the inputs: 5 gives 20 and 7.5 gives 30. MargemTopo keeps the raw value, shown
                // with a comma under pt-BR.
                Viewer.Show(viewer);

                string texto = viewer.Controls[0].Text;
                Assert.Contains("Titulo: Selo de Acessibilidade Rodoviário", texto);
                Assert.Contains("Left=20 Right=0 Top=30 Bottom=0", texto);
                Assert.Contains("Campo: PlacaVeiculo | Valor: 9BWZZZ377VT004251", texto);
                Assert.Contains("Campo: MargemTopo | Valor: 7,5", texto);
            }
        }

        [Fact]
        public void SeloUrbanoMostraOSeloEATipoDeAdaptacao()
        {
            using (ReportViewer viewer = new ReportViewer())
            {
                new RelatorioSeloUrbano(viewer, 10, 10, "000123", "10/12/2026", "ABC1D23", "654321", "OIA 0002", "Plataforma elevatória");

                string texto = Texto(viewer);
                Assert.Contains("Titulo: Selo de Acessibilidade Urbano", texto);
                Assert.Contains("Campo: SeloNumero | Valor: 000123", texto);
                Assert.Contains("Campo: AdaptacaoTipo | Valor: Plataforma elevatória", texto);
            }
        }

        [Fact]
        public void ReclamacaoInmetroLevaCadaLinhaDoHistorico()
        {
            ReclamacaoInmetro reclamacao = new ReclamacaoInmetro
            {
                NumeroProtocolo = "2026/0042",
                DataHoraCadastro = new DateTime(2026, 12, 1, 9, 30, 0),
                NomeReclamante = "Maria Souza",
                CpfCnpj = "529.982.247-25",
                Empresa = "ITL Centro",
                Descricao = "Selo não entregue",
                Situacao = "Em análise"
            };
            // Two history entries are added, so the report should show indexed fields Historico[0]
            // and Historico[1], one set for each entry.
            reclamacao.Historico.Add(new ReclamacaoInmetroHistorico { DataHoraCadastro = new DateTime(2026, 12, 2), Descricao = "Recebida", Situacao = "Aberta" });
            reclamacao.Historico.Add(new ReclamacaoInmetroHistorico { DataHoraCadastro = new DateTime(2026, 12, 3), Descricao = "Empresa notificada", Situacao = "Em análise" });

            using (ReportViewer viewer = new ReportViewer())
            {
                new RelatorioReclamacaoInmetro(reclamacao, viewer);

                string texto = Texto(viewer);
                Assert.Contains("Campo: NumeroProtocolo | Valor: 2026/0042", texto);
                Assert.Contains("Campo: NomeReclamante | Valor: Maria Souza", texto);
                Assert.Contains("Campo: Historico[0].Situacao | Valor: Aberta", texto);
                Assert.Contains("Campo: Historico[1].Descricao | Valor: Empresa notificada", texto);
            }
        }

        [Fact]
        public void DeclaracaoSeloGNVDaODiaOMesPorExtensoEOAno()
        {
            DeclaracaoSeloGNV declaracao = new DeclaracaoSeloGNV
            {
                NumeroInspecao = "987",
                Data = new DateTime(2026, 3, 5),
                Placa = "ABC1D23",
                NomeCondutor = "João Lima",
                CPFCondutor = "529.982.247-25"
            };

            // GeraDados returns the report bytes directly, with no viewer. Decoding them gives the
            // same field-line text as the PDF renders.
            string texto = Encoding.UTF8.GetString(new RelatorioDeclaracaoSeloGNV().GeraDados(declaracao, "ITL Centro", "11.222.333/0001-81", "itl@exemplo.com.br", "Salvador"));

            Assert.Contains("Titulo: Declaração de Selo GNV", texto);
            // The date 2026-03-05 is split into day "5" (no leading zero), the month name "março"
            // from the pt-BR culture, and year "2026".
            Assert.Contains("Campo: DiaInspecao | Valor: 5", texto);
            Assert.Contains("Campo: MesInspecao | Valor: março", texto);
            Assert.Contains("Campo: AnoInspecao | Valor: 2026", texto);
            Assert.Contains("Campo: NomeCondutor | Valor: João Lima", texto);
            Assert.Contains("Campo: CidadeEmpresa | Valor: Salvador", texto);
        }
    }
}
