/*
 * Runs the CIPP print job from start to finish. Each test sets the global Orgao and Parametro
 * singletons through Configurar, builds an inspection with Inspecao and renders all seven viewers
 * through Gerar. It then searches the text for "Campo: name | Valor: value" lines. Because the
 * singletons are shared, Configurar must run at the start of every test and again whenever a flag
 * changes between two renders. Rnc returns the fifth viewer, the non-conformity record, where most
 * of the field rules are checked.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using ClosedXML.Excel;
using Microsoft.Reporting.WinForms;
using VistoriaPro.OIC.Negocio;
using VistoriaPro.OIC.Negocio.Enums;
using Xunit;

namespace VistoriaPro.OIC.Relatorios.Tests
{
    public class RelatorioCIPPTests
    {
        private static readonly Municipio Salvador = new Municipio { Nome = "Salvador", UF = new UF { Sigla = "BA" } };

        /// <summary>
        /// The constructor runs before every test, so each test starts in pt-BR. Dates such as
        /// 20/02/2026 depend on this.
        /// </summary>
        public RelatorioCIPPTests()
        {
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");
        }

        /// <summary>
        /// Resets every parameter the CIPP reports read. The two optional flags control the paired
        /// reinspection rows and the item codes in the RNC.
        /// </summary>
        private static void Configurar(bool anularReinspecao = false, bool codigoItem = false)
        {
            Orgao.Instancia.NumeroOIAPP = 42;
            Orgao.Instancia.Municipio = Salvador;
            Parametro.Instancia.MargemEsquerdaCIPPFrente = 5;
            Parametro.Instancia.MargemSuperiorCIPPFrente = 10;
            Parametro.Instancia.MargemSuperiorSegundaViaFrenteCIPP = 150;
            Parametro.Instancia.MargemEsquerdaCIPPVerso = 6;
            Parametro.Instancia.MargemSuperiorCIPPVerso = 11;
            Parametro.Instancia.MargemSuperiorSegundaViaVersoCIPP = 151;
            Parametro.Instancia.MostrarDiaDataVencimentoCIVCIPP = false;
            Parametro.Instancia.AnularReinspecaoRNCCIPP = anularReinspecao;
            Parametro.Instancia.MostrarCodigoItemRNCCIPP = codigoItem;
        }

        private static InspecaoCIPP Inspecao(params int[] reinspecoes)
        {
            InspecaoCIPP inspecao = new InspecaoCIPP
            {
                Periodica = true, Usado = true, NumeroRNC = 123, DataInspecao = new DateTime(2026, 3, 5),
                Veiculo = new InspecaoVeiculo { Placa = new Placa { Valor = "ABC1D23" } }, RENAVAM = "12345678901",
                RTQ = new RTQ { DocumentoConstrucao = "RTQ 6c", DocumentoPeriodica = "RTQ 7i", DocumentoReforma = "RTQ 7r" }
            };
            foreach (int numero in reinspecoes)
                inspecao.Reinspecoes.Add(new InspecaoRetorno { Numero = numero, DataHora = new DateTime(2026, 3, numero), LinhaInspecao = new LinhaInspecao { Numero = numero, Municipio = Salvador } });
            return inspecao;
        }

        /// <summary>
        /// Builds one failed test under item Costado and group Tanque. The two arguments set the
        /// norm code on the test and on its item, and either or both may be null.
        /// </summary>
        private static InspecaoTeste Reprovado(string itemNormaTeste, string itemNormaItem)
        {
            ItemTeste item = new ItemTeste { Codigo = 10, Nome = "Costado", ItemNorma = itemNormaItem, Grupo = new GrupoTeste { Codigo = 1, Nome = "Tanque" } };
            return new InspecaoTeste { Teste = new Teste { Descricao = "Corrosão", ItemNorma = itemNormaTeste, Item = item }, Resultado = ResultadoTeste.Reprovado, Disposicao = "Reparar" };
        }

        /// <summary>Gera tudo como o programa e devolve o texto de cada viewer (vazio quando não foi preenchido).</summary>
        private static string[] Gerar(InspecaoCIPP inspecao)
        {
            // The assertions use this index order: 0 and 1 are the front and back of the
            // certificate, 2 the inspection report, 3 the repair report, 4 and 5 the RNC front and
            // back, and 6 the edit supplement.
            ReportViewer[] viewers = Enumerable.Range(0, 7).Select(i => new ReportViewer()).ToArray();
            new RelatorioCIPP(viewers[0], viewers[1], viewers[2], viewers[3], viewers[4], viewers[5], viewers[6], inspecao, inspecao.EdicaoAtual).GerarImpressao();
            // A viewer that GerarImpressao gave no data source yields an empty string instead of
            // being rendered.
            return viewers.Select(v => v.LocalReport.DataSources.Count == 0 ? string.Empty : Encoding.UTF8.GetString(v.LocalReport.Render("PDF"))).ToArray();
        }

        private static string Rnc(InspecaoCIPP inspecao)
        {
            return Gerar(inspecao)[4];
        }

        [Fact]
        public void GerarImpressaoDeUmaReformaConformePreencheTodosOsRelatorios()
        {
            Configurar();
            InspecaoCIPP inspecao = Inspecao(1);
            inspecao.Conforme = true;
            inspecao.Periodica = false;
            inspecao.Reforma = true;
            inspecao.DataInicialReforma = new DateTime(2026, 2, 1);
            inspecao.DataFinalReforma = new DateTime(2026, 2, 20);
            inspecao.NumeroCIPPAnterior = 0;
            inspecao.Edicoes.Add(new InspecaoEdicao { Correcao = true, Detalhamento = "Placa corrigida" });
            inspecao.EdicaoAtual = new InspecaoEdicao { Acrescimo = true, Detalhamento = "Observação incluída" };

            string[] textos = Gerar(inspecao);

            Assert.Contains("Titulo: CIPP - Frente", textos[0]);
            // Margins reach the page multiplied by four: left 5 and top 10 become Left=20 and
            // Top=40. The second-copy offset 150 is passed through unscaled.
            Assert.Contains("Left=20 Right=0 Top=40 Bottom=0", textos[0]);
            Assert.Contains("Campo: MargemTopoSegundaVia | Valor: 150", textos[0]);
            // The back follows the same rule, so 6 and 11 become 24 and 44, and its second-copy
            // offset 151 is unchanged.
            Assert.Contains("Left=24 Right=0 Top=44 Bottom=0", textos[1]);
            Assert.Contains("Campo: MargemTopoSegundaVia | Valor: 151", textos[1]);
            Assert.Contains("Titulo: Relatório de Inspeção CIPP", textos[2]);
            Assert.Contains("Campo: Reparo.ReparoDataFinal | Valor: 20/02/2026", textos[3]);
            // NumeroOIAPP 42 is padded to four digits and NumeroRNC 123 to six, joined by a
            // hyphen.
            Assert.Contains("Campo: Inspecao.NumeroRNC | Valor: 0042-000123", textos[4]);
            // A previous CIPP number of 0 prints ND, while null (next test) prints 1ª INSP.
            Assert.Contains("Campo: Inspecao.CIPPAnterior | Valor: ND", textos[4]);
            // For a repair, the repair RTQ document is printed with a suffix. For a periodic
            // inspection, the periodic document stands alone.
            Assert.Contains("Campo: Inspecao.RTQEquipamento | Valor: RTQ 7r / 36", textos[4]);
            Assert.Contains("Titulo: Registro de Não Conformidade - Verso", textos[5]);
            // Stored edits come first and the current edit is appended after them, so the current
            // edit lands at index 1.
            Assert.Contains("Campo: Edicoes[0].Detalhamento | Valor: Placa corrigida", textos[6]);
            Assert.Contains("Campo: Edicoes[1].Detalhamento | Valor: Observação incluída", textos[6]);
        }

        [Fact]
        public void GerarImpressaoNaoConformeSemEdicaoNemReformaSoPreencheRNCERelatorio()
        {
            Configurar();
            InspecaoCIPP inspecao = Inspecao();
            inspecao.NumeroCIPPAnterior = null;
            inspecao.NenhumRevestimento = true;
            inspecao.Usado = false;

            string[] textos = Gerar(inspecao);

            // For a non-conforming periodic inspection with no repair and no edits, only the
            // report (2) and the RNC front (4) and back (5) are filled. The rest stay empty.
            Assert.Equal(new[] { true, true, false, true, false, false, true }, textos.Select(string.IsNullOrEmpty).ToArray());
            Assert.Contains("Campo: Inspecao.CIPPAnterior | Valor: 1ª INSP", textos[4]);
            Assert.Contains("Campo: Inspecao.RTQEquipamento | Valor: RTQ 7i" + Environment.NewLine, textos[4]);
            // With no equipment type and Usado off, plate and RENAVAM show these fixed texts.
            Assert.Contains("Campo: Inspecao.Placa | Valor: AGD-PLACA", textos[4]);
            Assert.Contains("Campo: Inspecao.Renavam | Valor: AGD-REN", textos[4]);

            // An equipment type that doesn't require plate and RENAVAM turns both into NA, and its
            // reference document replaces the RTQ document.
            inspecao.TipoEquipamento = new TipoEquipamento { Nome = "Tanque", DocumentoReferencia = "Portaria 91", RequerPlacaRENAVAM = false };
            string rnc = Rnc(inspecao);
            Assert.Contains("Campo: Inspecao.RTQEquipamento | Valor: Portaria 91" + Environment.NewLine, rnc);
            Assert.Contains("Campo: Inspecao.Placa | Valor: NA", rnc);
            Assert.Contains("Campo: Inspecao.Renavam | Valor: NA", rnc);
        }

        [Fact]
        public void GeraImpressaoMascaraGravaOsDadosDoCIPPNaPlanilha()
        {
            Configurar();
            InspecaoCIPP inspecao = Inspecao();
            inspecao.PrefixoCIPP = "BA";
            inspecao.NumeroCIPP = 555;
            string caminho = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            try
            {
                // This constructor takes only the inspection and the current edit, because writing
                // the spreadsheet needs no viewers.
                new RelatorioCIPP(inspecao, null).GeraImpressaoMascara(caminho);

                using (XLWorkbook pasta = new XLWorkbook(caminho))
                {
                    IXLWorksheet planilha = pasta.Worksheet(1);
                    // The sheet holds a title in A1 and one row per field, with the field name in
                    // column A and its value in column B.
                    Assert.Equal("CIPP", planilha.Cell(1, 1).GetString());
                    IXLRow linha = planilha.RowsUsed().First(r => r.Cell(1).GetString() == "Inspecao.NumeroCIPP");
                    // Prefix BA and number 555 are joined with no separator.
                    Assert.Equal("BA555", linha.Cell(2).GetString());
                }
            }
            finally
            {
                // The finally block removes the temporary file even when an assertion fails.
                File.Delete(caminho);
            }
        }

        [Fact]
        public void NumeroRNCUsaANumeracaoEspecialQuandoHa()
        {
            Configurar();
            InspecaoCIPP inspecao = Inspecao();
            Assert.Contains("Campo: Inspecao.NumeroRNC | Valor: 0042-000123", Rnc(inspecao));

            inspecao.NumeracaoEspecial = "E-77";
            // NumeracaoEspecial replaces the six-digit sequence but keeps the padded OIAPP prefix.
            Assert.Contains("Campo: Inspecao.NumeroRNC | Valor: 0042-E-77", Rnc(inspecao));
        }

        [Fact]
        public void LocalDaInspecaoEACidadeDeConstrucaoNaInicialSenaoALinhaDaPrimeiraReinspecao()
        {
            Configurar();
            InspecaoCIPP inspecao = Inspecao(3, 2);
            Assert.Contains("Campo: Inspecao.LocalInspecao | Valor: 0042-002-Salvador", Rnc(inspecao));

            inspecao.Periodica = false;
            inspecao.Inicial = true;
            inspecao.CidadeConstrucao = new Municipio { Nome = "Caxias do Sul", UF = new UF { Sigla = "RS" } };
            string rnc = Rnc(inspecao);
            // An initial inspection uses the city of construction and its state instead.
            Assert.Contains("Campo: Inspecao.LocalInspecao | Valor: Caxias do Sul", rnc);
            Assert.Contains("Campo: Inspecao.UFLocalInspecao | Valor: RS", rnc);

            inspecao.RTQ.LocalConstrucaoOIAPP = true;
            // When the RTQ sets LocalConstrucaoOIAPP, the reinspection line is used again, even
            // for an initial inspection.
            Assert.Contains("Campo: Inspecao.LocalInspecao | Valor: 0042-002-Salvador", Rnc(inspecao));

            inspecao.Reinspecoes.Clear();
            // With no reinspection at all, the place is left empty rather than causing a failure.
            Assert.Contains("Campo: Inspecao.LocalInspecao | Valor: " + Environment.NewLine, Rnc(inspecao));
        }

        [Fact]
        public void ReinspecoesVaoDeDuasEmDuasSoQuandoAnularReinspecaoRNCEstaLigado()
        {
            Configurar(anularReinspecao: true);
            InspecaoCIPP inspecao = Inspecao(1, 2, 3);
            string rnc = Rnc(inspecao);
            // Three reinspections fill two rows of two slots each. The first row is titled
            // INSPEÇÃO and the later ones REINSPEÇÃO.
            Assert.Contains("Campo: Inspecao.Reisnpecoes[0].Tiulo | Valor: INSPEÇÃO", rnc);
            Assert.Contains("Campo: Inspecao.Reisnpecoes[0].LocalInspecao2 | Valor: 0042-002-Salvador-BA", rnc);
            Assert.Contains("Campo: Inspecao.Reisnpecoes[1].Tiulo | Valor: REINSPEÇÃO", rnc);
            Assert.Contains("Campo: Inspecao.Reisnpecoes[1].LocalInspecao1 | Valor: 0042-003-Salvador-BA", rnc);
            // The missing fourth slot is filled with asterisks, and no third row is written.
            Assert.Contains("Campo: Inspecao.Reisnpecoes[1].LocalInspecao2 | Valor: *-*-*-*-*-*-*-*-*-*-*-*", rnc);
            Assert.DoesNotContain("Reisnpecoes[2]", rnc);

            Configurar(anularReinspecao: false);
            // With the flag off, no reinspection rows are written at all, even though the
            // inspection still has three.
            Assert.DoesNotContain("Reisnpecoes[", Rnc(inspecao));
        }

        [Fact]
        public void NaoConformidadesCompletamDezesseteLinhasENadaConstaQuandoNaoHa()
        {
            Configurar();
            InspecaoCIPP inspecao = Inspecao();
            string rnc = Rnc(inspecao);
            // With no failed test, row 0 carries the NADA CONSTA text and the other rows are
            // fillers. The table always stops at index 16, giving seventeen rows.
            Assert.Contains("Campo: RNC.NaoConformidades[0].EvidenciaObjetiva | Valor: NC (NADA CONSTA)", rnc);
            Assert.Contains("Campo: RNC.NaoConformidades[16].Item | Valor: *-*-*", rnc);
            Assert.DoesNotContain("NaoConformidades[17]", rnc);

            inspecao.Todos.Add(Reprovado(null, null));
            // A result of NA that has a disposition still gets its own row after the failed one,
            // so the fillers start at row 2.
            inspecao.Todos.Add(new InspecaoTeste { Teste = Reprovado(null, null).Teste, Resultado = ResultadoTeste.NA, Disposicao = "Substituir" });
            rnc = Rnc(inspecao);
            Assert.Contains("Campo: RNC.NaoConformidades[0].Disposicao | Valor: Reparar", rnc);
            Assert.Contains("Campo: RNC.NaoConformidades[1].Disposicao | Valor: Substituir", rnc);
            Assert.Contains("Campo: RNC.NaoConformidades[2].Item | Valor: *-*-*", rnc);
            Assert.Contains("Campo: RNC.NaoConformidades[16].Disposicao | Valor: *-*-*-*-*-*-*-*-*-*-*-*", rnc);
            Assert.DoesNotContain("NaoConformidades[17]", rnc);
        }

        [Fact]
        public void ItemDaNaoConformidadePeloCodigoDaNormaOuPeloNome()
        {
            Configurar(codigoItem: true);
            InspecaoCIPP inspecao = Inspecao();
            inspecao.Todos.Add(Reprovado("5.2.1", "5.2"));
            inspecao.Todos.Add(Reprovado(null, "5.3"));
            inspecao.Todos.Add(Reprovado(null, null));
            string rnc = Rnc(inspecao);
            // With item codes on, the test's own norm code wins over the item's code, and the item
            // name is used only when neither exists.
            Assert.Contains("Campo: RNC.NaoConformidades[0].Item | Valor: 5.2.1", rnc);
            Assert.Contains("Campo: RNC.NaoConformidades[1].Item | Valor: 5.3", rnc);
            Assert.Contains("Campo: RNC.NaoConformidades[2].Item | Valor: Costado", rnc);

            Configurar(codigoItem: false);
            // With item codes off, the name is shown even where codes exist.
            Assert.Contains("Campo: RNC.NaoConformidades[0].Item | Valor: Costado", Rnc(inspecao));
        }
    }
}
