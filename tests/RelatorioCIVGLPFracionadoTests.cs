/*
 * Covers the CIV certificate and the fractioned LPG reports. Inspecao<T> resets the Orgao and
 * Parametro values these reports read. It also fills the same vehicle, owner and three tests into
 * either inspection type, two approved and the parking brake non-conforming, so one set of
 * expectations serves both CIV and GLP. CIV gives RelatorioCIV five new viewers and calls
 * GeraImpressao. The GLP tests either render one viewer through GerarImpressaoCIV or
 * GerarImpressaoCIPP, or read the bytes that GeraImpressao returns.
 */
using System;
using System.Globalization;
using System.Text;
using System.Threading;
using Microsoft.Reporting.WinForms;
using VistoriaPro.OIC.Negocio;
using VistoriaPro.OIC.Negocio.Enums;
using Xunit;

namespace VistoriaPro.OIC.Relatorios.Tests
{
    public class RelatorioCIVGLPFracionadoTests
    {
        public RelatorioCIVGLPFracionadoTests()
        {
            // pt-BR makes dates read as 05/03/2027.
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");
        }

        private static string Texto(ReportViewer viewer)
        {
            return Encoding.UTF8.GetString(viewer.LocalReport.Render("PDF"));
        }

        /// <summary>
        /// Any day or month display parameter a test wants to change must be set after this call,
        /// because this call resets those flags.
        /// </summary>
        private static T Inspecao<T>(T inspecao, bool validaMotor = true) where T : InspecaoVeicular
        {
            Orgao.Instancia.RazaoSocial = "OIA Bahia";
            Orgao.Instancia.Municipio = new Municipio { Nome = "Salvador", UF = new UF { Sigla = "BA" } };
            Parametro.Instancia.ExibirMesAbreviadoCIVCIPP = false;
            Parametro.Instancia.MostrarDiaDataVencimentoCIVCIPP = true;
            inspecao.Proprietario = "Transportes Silva";
            inspecao.CNPJ = "11222333000181";
            inspecao.RENAVAM = "12345678901";
            inspecao.DataInspecao = new DateTime(2026, 3, 5);
            inspecao.DataVencimento = new DateTime(2027, 3, 5);
            inspecao.Inspetor = new Usuario { Nome = "Ana", CREA = "BA-111" };
            // Motor data are filled in (280, 6900, 45), so only the group's ValidaMotor flag
            // decides whether they print or show NA.
            inspecao.Veiculo = new InspecaoVeiculo
            {
                Placa = new Placa { Valor = "ABC1D23" },
                Chassi = "9BWZZZ377VT004251",
                Tipo = new TipoVeiculo { Nome = "Semirreboque", Grupo = new GrupoVeiculo { ValidaMotor = validaMotor } },
                Especie = new Entidade { Nome = "Carga" },
                Marca = new Entidade { Nome = "Randon" },
                Combustivel = new Combustivel { Nome = "Diesel" },
                Potencia = 280,
                Cilindradas = 6900,
                CMT = 45
            };
            ItemTeste freios = new ItemTeste { Codigo = 3, Nome = "Freios" };
            ItemTeste luzes = new ItemTeste { Codigo = 4, Nome = "Luzes" };
            // Freios (code 3) holds one approved and one non-conforming test, and Luzes (code 4)
            // holds one approved test.
            inspecao.Todos.Add(new InspecaoTeste { Teste = new Teste { Descricao = "Freio de serviço", Item = freios }, Resultado = ResultadoTeste.Aprovado });
            inspecao.Todos.Add(new InspecaoTeste { Teste = new Teste { Descricao = "Freio de estacionamento", Item = freios }, Resultado = ResultadoTeste.NaoConforme, Observacao = "Não segura" });
            inspecao.Todos.Add(new InspecaoTeste { Teste = new Teste { Descricao = "Lanterna", Item = luzes }, Resultado = ResultadoTeste.Aprovado });
            return inspecao;
        }

        private static RelatorioCIV CIV(InspecaoCIV inspecao)
        {
            // For a non-conforming CIV, GeraImpressao sets unused viewers back to null, so callers
            // must check them before rendering.
            RelatorioCIV relatorio = new RelatorioCIV(inspecao, inspecao.EdicaoAtual)
            {
                Frente = new ReportViewer(), Verso = new ReportViewer(), Relatorio = new ReportViewer(), Suplemento = new ReportViewer(), RNC = new ReportViewer()
            };
            relatorio.GeraImpressao();
            return relatorio;
        }

        [Fact]
        public void CIVConformePreencheFrenteEVersoNasMargensOSuplementoEOsDecalquesConformeParametros()
        {
            Parametro.Instancia.MargemEsquerdaCIVFrente = 5;
            Parametro.Instancia.MargemSuperiorCIVFrente = 10;
            Parametro.Instancia.MargemTopoSegundaViaFrenteCIV = 150;
            Parametro.Instancia.MargemEsquerdaCIVVerso = 6;
            Parametro.Instancia.MargemSuperiorCIVVerso = 11;
            Parametro.Instancia.MostrarFotoVersoCIV = true;
            Parametro.Instancia.MostrarFotoChassiVersoCIV = true;
            InspecaoCIV inspecao = Inspecao(new InspecaoCIV { Conforme = true, NumeroCIV = 4567, Tipo = TipoCIV.Periodica });
            inspecao.Fotos.Add(new InspecaoFoto { TipoFoto = new Entidade { Nome = "Chassi" }, Foto = new byte[] { 1, 2 } });
            inspecao.EdicaoAtual = new InspecaoEdicao { Correcao = true, Detalhamento = "Cor corrigida" };

            RelatorioCIV relatorio = CIV(inspecao);

            string frente = Texto(relatorio.Frente);
            Assert.Contains("Titulo: CIV - Frente", frente);
            // Margins are multiplied by four as in the CIPP: 5 and 10 give 20 and 40, and the
            // back's 6 and 11 give 24 and 44.
            Assert.Contains("Left=20 Right=0 Top=40 Bottom=0", frente);
            Assert.Contains("Campo: MargemTopoSegundaVia | Valor: 150", frente);
            Assert.Contains("Campo: DadosInspecao.Codigo | Valor: 4567", frente);
            Assert.Contains("Campo: DadosInspecao.TipoInspecao | Valor: PERIÓDICA", frente);
            // With the chassis photo shown on the back, the decal text is empty and the photo's
            // two bytes appear instead.
            Assert.Contains("Campo: DadosInspecao.DecalqueChassi | Valor: " + Environment.NewLine, frente);
            Assert.Contains("Campo: DadosInspecao.FotoChassi | Valor: 2 bytes", frente);
            Assert.Contains("Left=24 Right=0 Top=44 Bottom=0", Texto(relatorio.Verso));
            Assert.Contains("Titulo: Relatório de Inspeção (CIV)", Texto(relatorio.Relatorio));
            // The current edit lands at index 0 because the inspection has no stored edits.
            Assert.Contains("Campo: Edicoes[0].Detalhamento | Valor: Cor corrigida", Texto(relatorio.Suplemento));

            Parametro.Instancia.MostrarFotoChassiVersoCIV = false;
            // Turning the chassis photo off brings the decal text back.
            Assert.Contains("Campo: DadosInspecao.DecalqueChassi | Valor: Decalque Chassi", Texto(CIV(inspecao).Frente));
        }

        [Fact]
        public void CIVNaoConformePreencheSoORNCComOsTestesNaoConformesPorItem()
        {
            InspecaoCIV inspecao = Inspecao(new InspecaoCIV { Conforme = false, NumeroRNC = "RNC-9" });

            RelatorioCIV relatorio = CIV(inspecao);

            // A non-conforming CIV has no front, back or supplement; only the RNC and the report
            // remain.
            Assert.Null(relatorio.Frente);
            Assert.Null(relatorio.Verso);
            Assert.Null(relatorio.Suplemento);
            string rnc = Texto(relatorio.RNC);
            Assert.Contains("Titulo: Relatório de Não Conformidade (CIV)", rnc);
            Assert.Contains("Campo: DadosRNC.NumeroCIRNC | Valor: RNC-9", rnc);
            // Non-conformities are grouped by item, and only the non-conforming test appears.
            // Luzes has none, so there is no second group.
            Assert.Contains("Campo: DadosRNC.Inconformidades[0].NomeGrupo | Valor: Freios", rnc);
            Assert.Contains("Campo: DadosRNC.Inconformidades[0].Itens[0].NomeItem | Valor: Freio de estacionamento", rnc);
            Assert.DoesNotContain("Inconformidades[0].Itens[1]", rnc);
            Assert.DoesNotContain("Inconformidades[1]", rnc);
            // In the full report, the approved Lanterna test under the second item is marked C.
            Assert.Contains("Campo: DadosInspecao.ItensInspecionados[1].Itens[0].Resultado | Valor: C", Texto(relatorio.Relatorio));
        }

        [Theory]
        [InlineData(true, false, "05/03/2027")]
        [InlineData(true, true, "05/MAR/2027")]
        [InlineData(false, false, "03/2027")]
        [InlineData(false, true, "MAR/2027")]
        public void CIVDaAValidadeNasQuatroFormasDosParametros(bool mostrarDia, bool mesAbreviado, string esperado)
        {
            InspecaoCIV inspecao = Inspecao(new InspecaoCIV { Conforme = false });
            // These parameters are set after Inspecao, which would otherwise overwrite them.
            Parametro.Instancia.MostrarDiaDataVencimentoCIVCIPP = mostrarDia;
            Parametro.Instancia.ExibirMesAbreviadoCIVCIPP = mesAbreviado;

            // The four forms come from showing the day or not and printing the month as a number
            // or a three-letter abbreviation: 05/03/2027, 05/MAR/2027, 03/2027 and MAR/2027.
            Assert.Contains("Campo: DadosInspecao.DataVencimento | Valor: " + esperado + Environment.NewLine, Texto(CIV(inspecao).RNC));
        }

        [Fact]
        public void VeiculoCujoGrupoNaoValidaOMotorMostraNAParaOsDadosDoMotor()
        {
            string civ = Texto(CIV(Inspecao(new InspecaoCIV { Conforme = false }, validaMotor: false)).RNC);
            // The GLP report needs no viewer; its text is read from the bytes that GeraImpressao
            // returns.
            string glp = Encoding.UTF8.GetString(new RelatorioGLPFracionado(Inspecao(new InspecaoGLPFracionado(), validaMotor: false)).GeraImpressao());
            string comMotor = Texto(CIV(Inspecao(new InspecaoCIV { Conforme = false })).RNC);

            // Both reports show NA for all four motor fields when the group doesn't validate the
            // motor.
            foreach (string texto in new[] { civ, glp })
                foreach (string campo in new[] { "Combustivel", "Potencia", "Cilindradas", "CMT" })
                    Assert.Contains("Campo: DadosVeiculo." + campo + " | Valor: NA" + Environment.NewLine, texto);
            // With validation on, units are appended, so 280 becomes 280cv and a CMT of 45 becomes
            // 45t.
            Assert.Contains("Campo: DadosVeiculo.Potencia | Valor: 280cv", comMotor);
            Assert.Contains("Campo: DadosVeiculo.CMT | Valor: 45t", comMotor);
        }

        private static InspecaoGLPFracionado GLP()
        {
            // GLP reads its own margin parameters, which Inspecao leaves untouched.
            Parametro.Instancia.MargemEsquerdaGLP = 2.5m;
            Parametro.Instancia.MargemSuperiorGLP = 4;
            return Inspecao(new InspecaoGLPFracionado
            {
                RelatorioNumeroInspecao = 901, NumeroCIV = 321, NumeroCIPP = 654, FabricanteNome = "Fab GLP",
                DataFabricacao = new DateTime(2024, 3, 1),
                PostoInspecao = new PostoInspecao { Cidade = "Feira de Santana", TelefoneCelular = "75999998888" }
            });
        }

        [Fact]
        public void GLPCIVMostraOSeloNasMargensGLPComAsDatasAbreviadas()
        {
            // FrenteCIV must be assigned before GerarImpressaoCIV fills it.
            RelatorioGLPFracionado relatorio = new RelatorioGLPFracionado(GLP(), "GLP-CIV") { FrenteCIV = new ReportViewer() };
            relatorio.GerarImpressaoCIV();

            string texto = Texto(relatorio.FrenteCIV);
            Assert.Contains("Titulo: Selo GLP - CIV", texto);
            // The GLP margins 2.5 and 4, multiplied by four, give Left=10 and Top=16.
            Assert.Contains("Left=10 Right=0 Top=16 Bottom=0", texto);
            Assert.Contains("Campo: NumeroCertificado | Valor: 321", texto);
            // The seal abbreviates the month and uses two-digit years even though Inspecao
            // switched ExibirMesAbreviadoCIVCIPP off. So 05/03/2026 prints 05/MAR/26, and
            // 01/03/2024 prints MAR/24.
            Assert.Contains("Campo: DataInspecaoFormatado | Valor: 05/MAR/26", texto);
            Assert.Contains("Campo: DataFabricacaoFormatado | Valor: MAR/24", texto);
            // The phone number is printed as stored, without a mask.
            Assert.Contains("Campo: PostoInspecao_Telefone | Valor: 75999998888", texto);

            InspecaoGLPFracionado semFabricacao = GLP();
            semFabricacao.DataFabricacao = null;
            relatorio = new RelatorioGLPFracionado(semFabricacao, "GLP-CIV") { FrenteCIV = new ReportViewer() };
            relatorio.GerarImpressaoCIV();
            // Without a fabrication date, the DataFabricacao field is empty.
            Assert.Contains("Campo: DataFabricacao | Valor: " + Environment.NewLine, Texto(relatorio.FrenteCIV));
        }

        [Fact]
        public void GLPCIPPMostraOSeloNasMargensGLP()
        {
            RelatorioGLPFracionado relatorio = new RelatorioGLPFracionado(GLP(), "GLP-CIPP") { FrenteCIPP = new ReportViewer() };
            relatorio.GerarImpressaoCIPP();

            string texto = Texto(relatorio.FrenteCIPP);
            Assert.Contains("Titulo: Selo GLP - CIPP", texto);
            Assert.Contains("Left=10 Right=0 Top=16 Bottom=0", texto);
            // The CIPP seal shows NumeroCIPP 654 as the certificate number and
            // RelatorioNumeroInspecao 901 as the report number.
            Assert.Contains("Campo: NumeroCertificado | Valor: 654", texto);
            Assert.Contains("Campo: RelatorioInspecao | Valor: 901", texto);
        }

        [Fact]
        public void GLPRelatorioTrazOsNumerosCIVECIPPSoDosTiposDaInspecao()
        {
            InspecaoGLPFracionado inspecao = GLP();
            // Only TipoCIV is set, so only the CIV number appears and the CIPP field stays empty.
            inspecao.TipoCIV = true;

            string texto = Encoding.UTF8.GetString(new RelatorioGLPFracionado(inspecao).GeraImpressao());

            Assert.Contains("Titulo: Relatório de Inspeção (CIV)", texto);
            // The report's code is RelatorioNumeroInspecao, and the same output also holds the RNC
            // grouped by item.
            Assert.Contains("Campo: DadosInspecao.Codigo | Valor: 901", texto);
            Assert.Contains("Campo: DadosInspecao.CIV | Valor: 321", texto);
            Assert.Contains("Campo: DadosInspecao.CIPP | Valor: " + Environment.NewLine, texto);
            Assert.Contains("Campo: DadosRNC.Inconformidades[0].Itens[0].NomeItem | Valor: Freio de estacionamento", texto);
        }
    }
}
