/*
 * Turns one CIPP inspection, plus an optional edit in progress, into a single EntradaCIPP data
 * object and passes it to Gerador, which fills report viewers or writes an Excel mask. Both
 * constructors call GerarDados straight away, so all text is formatted at construction time and
 * later changes to the inspection do not show up in the output. GerarDados fills, in order, the
 * body's data from the Orgao and Parametro singletons, the certificate fields, repair and RNC
 * texts, the edit history, paired reinspections, the test tree and the nonconformity rows. It ends
 * by padding the nonconformity rows to a fixed count. GerarImpressao reads the viewer fields,
 * which only the nine-argument constructor assigns; GeraImpressaoMascara needs no viewer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Reporting.WinForms;
using System.Windows.Forms;
using GeradorCIPPDominio;
using GeradorCIPP;
using UGC.Comum.Negocio.Dominio;
using VistoriaPro.OIC.Negocio;
using VistoriaPro.OIC.Negocio.Enums;
using InspecaoCIPP = VistoriaPro.OIC.Negocio.InspecaoCIPP;



namespace VistoriaPro.OIC.Relatorios
{
    public class RelatorioCIPP
    {
        private readonly InspecaoEdicao _edicaoAtual;
        private readonly InspecaoCIPP _inspecao;
        /// <summary>
        /// Shared state for every method below: GerarDados creates it and the private helpers add
        /// to it. It is not readonly because it is assigned outside the constructors.
        /// </summary>
        private EntradaCIPP _cipp;
        /// <summary>
        /// The seven viewers are assigned only by the nine-argument constructor. With the
        /// two-argument constructor they stay null, and GerarImpressao would pass null to Gerador.
        /// </summary>
        private readonly ReportViewer _reportViewerCIPPFrente;
        private readonly ReportViewer _reportViewerCIPPVerso;
        private readonly ReportViewer _reportViewerRNCFrente;
        private readonly ReportViewer _reportViewerRNCVerso;
        private readonly ReportViewer _reportViewerRelatorioCIPP;
        private readonly ReportViewer _reportViewerSuplementoCIPP;
        private readonly ReportViewer _reportViewerReparoCIPP;

        /// <summary>
        /// Builds the data without viewers, which suits GeraImpressaoMascara. GerarDados reads
        /// _inspecao and _edicaoAtual, so both are assigned before it is called.
        /// </summary>
        public RelatorioCIPP(InspecaoCIPP inspecao, InspecaoEdicao edicaoAtual)
        {
            _inspecao = inspecao;
            _edicaoAtual = edicaoAtual;
            GerarDados();
        }

        /// <summary>
        /// The parameter order (report, repair, RNC front, RNC back, supplement) differs from the
        /// field order, so callers must match it by position.
        /// </summary>
        public RelatorioCIPP(ReportViewer rptCIPPFrente, ReportViewer rptCIPPVerso, ReportViewer rptRelatorio, ReportViewer rptReparo, ReportViewer rptRNCFrente, ReportViewer rptRNCVerso, ReportViewer rptSuplemento, InspecaoCIPP inspecao, InspecaoEdicao edicaoAtual)
        {

            _inspecao = inspecao;
            _edicaoAtual = edicaoAtual;
            this._reportViewerCIPPFrente = rptCIPPFrente;
            this._reportViewerCIPPVerso = rptCIPPVerso;
            this._reportViewerRelatorioCIPP = rptRelatorio;
            this._reportViewerReparoCIPP = rptReparo;
            this._reportViewerRNCFrente = rptRNCFrente;
            this._reportViewerRNCVerso = rptRNCVerso;
            this._reportViewerSuplementoCIPP = rptSuplemento;
            GerarDados();


        }

        private string LocalInspecaoRNC(InspecaoCIPP insp, InspecaoRetorno reinspecao, string numeroOIAPP)
        {
            if (insp.Inicial)
            {
                var construcao = insp.CidadeConstrucao;
                if (construcao == null)
                    return string.Empty;

                return string.Format("{0}-{1}", construcao.Nome, construcao.UF.Sigla);
            }

            if (reinspecao == null || reinspecao.LinhaInspecao == null)
                return string.Empty;

            string nomeMunicipio = reinspecao.LinhaInspecao.Municipio == null ? string.Empty : reinspecao.LinhaInspecao.Municipio.Nome;
            string siglaUF = reinspecao.LinhaInspecao.Municipio == null ? string.Empty : reinspecao.LinhaInspecao.Municipio.UF.Sigla;
            return string.Format("{0}-{1}-{2}-{3}", numeroOIAPP, reinspecao.LinhaInspecao.Numero.GetValueOrDefault().ToString().PadLeft(3, '0'), nomeMunicipio, siglaUF);
        }

        /// <summary>
        /// A Parametro switch chooses day plus abbreviated month, or the abbreviated month alone.
        /// This applies only to reinspection dates in the RNC pairs.
        /// </summary>
        private string FormatarDataCIPP(DateTime data)
        {
            return Parametro.Instancia.MostrarDiaDataVencimentoCIVCIPP ?
                   FormatadorRelatorio.FormataDataMesAbreviado(data) : FormatadorRelatorio.FormataMesAbreviado(data);
        }

        /// <summary>
        /// Fills _cipp from _inspecao in one pass. AjustarExibicaoProprietario must run after
        /// Proprietario is set, and AjustarInformacoesNaoConformidade must run after every
        /// nonconformity row has been added.
        /// </summary>
        private void GerarDados()
        {
            _cipp = new EntradaCIPP();
            _cipp.Inspecao = new GeradorCIPPDominio.InspecaoCIPP();
            _cipp.OIAPP = new OIAPP();
            _cipp.Reparo = new ReparoCIPP();
            _cipp.RNC = new RNC_CIPP();
            _cipp.Edicoes = new List<EdicaoCIPP>();
            _cipp.RTQTestes = new List<RTQTesteCIPP>();
            // The body's number is padded to four digits, so 42 becomes "0042" and null becomes
            // "0000". It is reused in the RNC number and in the place texts.
            string strNumOIAP = Orgao.Instancia.NumeroOIAPP.GetValueOrDefault().ToString().PadLeft(4, '0');
            string strNumRNC;
            _cipp.OIAPP.OIAPPCNPJ = NumeroCNPJ.Formatar(Orgao.Instancia.CNPJ);
            _cipp.OIAPP.OIAPPEndereco = FormatadorRelatorio.TrataCampoDocumentoNC(Orgao.Instancia.Endereco);
            _cipp.OIAPP.OIAPPLogo = FormatadorRelatorio.TrataImagem(Parametro.Instancia.Logo);
            // Orgao.Instancia.Municipio and its UF are dereferenced with no check, so they must be
            // set before any report is built.
            _cipp.OIAPP.OIAPPMunicipio = Orgao.Instancia.Municipio.Nome;
            _cipp.OIAPP.OIAPPNumero = strNumOIAP;
            _cipp.OIAPP.OIAPPRazaoSocial = FormatadorRelatorio.TrataCampoDocumentoNC(Orgao.Instancia.RazaoSocial);
            // A valid phone number is formatted; anything else goes through the generic document
            // cleanup.
            _cipp.OIAPP.OIAPPTelefone = NumeroTelefone.Validar(Orgao.Instancia.Telefone) ? NumeroTelefone.Formatar(Orgao.Instancia.Telefone) : FormatadorRelatorio.TrataCampoDocumento(Orgao.Instancia.Telefone);
            _cipp.OIAPP.OIAPPUF = Orgao.Instancia.Municipio.UF.Sigla;
            _cipp.OIAPP.OIAPPEmail = FormatadorRelatorio.TrataCampoDocumento(Orgao.Instancia.Email);
            _cipp.OIAPP.Brasao = FormatadorRelatorio.TrataImagem(Parametro.Instancia.Logo);
            // Prefix and number are joined as text with no separator.
            _cipp.Inspecao.NumeroCIPP = _inspecao.PrefixoCIPP + _inspecao.NumeroCIPP;
            // A special numbering, when present, replaces the six-digit padded number. Either way
            // the body number goes first, for example "0042-000123".
            if (!string.IsNullOrEmpty(_inspecao.NumeracaoEspecial))
                strNumRNC = _inspecao.NumeracaoEspecial;
            else
                strNumRNC = _inspecao.NumeroRNC.ToString().PadLeft(6, '0');
            strNumRNC = string.Format("{0}-{1}", strNumOIAP, strNumRNC);
            _cipp.Inspecao.NumeroRNC = strNumRNC;
            // The report number is the same string as the RNC number.
            _cipp.Inspecao.NumeroRelatorio = strNumRNC;
            _cipp.Inspecao.DataInspecao = FormatadorRelatorio.FormataDataMesAbreviado(_inspecao.DataInspecao);
            _cipp.Inspecao.DataVencimento = FormatadorRelatorio.FormataDataMesAbreviado(_inspecao.DataVencimento);
            _cipp.Inspecao.DataProximaInspecao = FormatadorRelatorio.FormataDataMesAbreviado(_inspecao.DataProximaInspecao);
            // A null previous number gives "1ª INSP", zero gives "ND", and any other value gives
            // prefix plus number.
            _cipp.Inspecao.CIPPAnterior = _inspecao.NumeroCIPPAnterior == null ? "1ª INSP" : _inspecao.NumeroCIPPAnterior != 0 ? _inspecao.PrefixoCIPPAnterior + _inspecao.NumeroCIPPAnterior : "ND";
            // An initial inspection whose RTQ is missing or not built at the body's site shows the
            // construction city. Every other case uses the lowest-numbered reinspection's line.
            if (_inspecao.Inicial && (_inspecao.RTQ == null || !_inspecao.RTQ.LocalConstrucaoOIAPP))
            {
                var construcao = _inspecao.CidadeConstrucao;
                if (construcao == null)
                {
                    _cipp.Inspecao.LocalInspecao = string.Empty;
                    _cipp.Inspecao.UFLocalInspecao = string.Empty;
                }
                else
                {
                    _cipp.Inspecao.LocalInspecao = construcao.Nome;
                    _cipp.Inspecao.UFLocalInspecao = construcao.UF.Sigla;
                }
            }
            else
            {
                var reinspecao = _inspecao.Reinspecoes.OrderBy(x => x.Numero).FirstOrDefault();
                if (reinspecao == null || reinspecao.LinhaInspecao == null)
                {
                    _cipp.Inspecao.LocalInspecao = string.Empty;
                    _cipp.Inspecao.UFLocalInspecao = string.Empty;
                }
                else
                {
                    string nomeMunicipio = reinspecao.LinhaInspecao.Municipio == null ? string.Empty : reinspecao.LinhaInspecao.Municipio.Nome;
                    _cipp.Inspecao.LocalInspecao = String.Format("{0}-{1}-{2}", strNumOIAP, (reinspecao.LinhaInspecao.Numero.GetValueOrDefault().ToString().PadLeft(3, '0')), nomeMunicipio);
                    _cipp.Inspecao.UFLocalInspecao = reinspecao.LinhaInspecao.Municipio == null ? string.Empty : reinspecao.LinhaInspecao.Municipio.UF.Sigla;
                }
            }
            _cipp.Inspecao.ResponsavelTecnico = _inspecao.ResponsavelTecnico == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(_inspecao.ResponsavelTecnico.Nome);
            _cipp.Inspecao.CREAResponsavelTecnico = _inspecao.ResponsavelTecnico == null ? string.Empty : FormatarCREACFT(_inspecao.ResponsavelTecnico);
            // Supervisor and its CREA text are copies of the technical manager's values.
            _cipp.Inspecao.Supervisor = _cipp.Inspecao.ResponsavelTecnico;
            _cipp.Inspecao.CREASupervisor = _cipp.Inspecao.CREAResponsavelTecnico;
            _cipp.Inspecao.Inspetor = _inspecao.Inspetor == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(_inspecao.Inspetor.Nome);
            _cipp.Inspecao.CREAInspetor = _inspecao.Inspetor == null ? string.Empty : FormatarCREACFT(_inspecao.Inspetor);
            // The equipment type's own reference document wins when it is not blank. Otherwise, if
            // there is an RTQ, its construction, periodic or reform document is chosen by the
            // first flag that is true; with no RTQ, or no flag set, the text is empty.
            var documentoEquipamento = _inspecao.TipoEquipamento != null && !string.IsNullOrWhiteSpace(_inspecao.TipoEquipamento.DocumentoReferencia) ? _inspecao.TipoEquipamento.DocumentoReferencia : _inspecao.RTQ == null ? string.Empty : _inspecao.Inicial ? _inspecao.RTQ.DocumentoConstrucao : _inspecao.Periodica ? _inspecao.RTQ.DocumentoPeriodica : _inspecao.Reforma ? _inspecao.RTQ.DocumentoReforma : string.Empty;
            // " / 36" is appended only when the tank has an internal coating.
            if (!_inspecao.NenhumRevestimento)
                documentoEquipamento = documentoEquipamento + " / 36";
            documentoEquipamento = FormatadorRelatorio.TrataCampoDocumento(documentoEquipamento);
            // Only this copy is padded with '*' to 50 characters. RTQEquipamento and the "nothing
            // found" RNC row use the unpadded value.
            _cipp.Inspecao.DocumentoInspecao = documentoEquipamento.PadRight(50, '*');
            _cipp.Inspecao.ObservacaoCIPP = FormatadorRelatorio.TrataCampoDocumento(_inspecao.Observacao);
            // Lines are added to the certificate's back observation in a fixed order: NIEV, owner
            // document, decontamination certificate, CIV number. Each one starts with "\n".
            if (Parametro.Instancia.MostrarNIEVVersoCIPP && !string.IsNullOrEmpty(_inspecao.NumeroSerie))
            {
                _cipp.Inspecao.ObservacaoCIPP += string.Format("\nNIEV: {0}", _inspecao.NumeroSerie);
            }
            if (Parametro.Instancia.MostrarProprietarioVersoCIPP)
            {
                // CNPJ validity is checked before CPF. If neither is valid, the line starts with
                // ": " followed by the owner name.
                string tipoDocumento = NumeroCNPJ.Validar(_inspecao.CNPJ) ? "CNPJ" : NumeroCPF.Validar(_inspecao.CPF) ? "CPF" : string.Empty;
                string numeroDocumento = NumeroCNPJ.Validar(_inspecao.CNPJ) ? NumeroCNPJ.Formatar(_inspecao.CNPJ) : NumeroCPF.Validar(_inspecao.CPF) ? NumeroCPF.Formatar(_inspecao.CPF) : string.Empty;
                _cipp.Inspecao.ObservacaoCIPP += string.Format("\n{0}: {1} {2}", tipoDocumento, numeroDocumento, FormatadorRelatorio.TrataCampoDocumento(_inspecao.Proprietario));
            }
            if (Parametro.Instancia.MostrarDescontaminacaoVersoCIPP && !string.IsNullOrEmpty(_inspecao.CertificadoDescontaminacao))
            {
                _cipp.Inspecao.ObservacaoCIPP += string.Format("\nCertificado de Descontaminação nº{0}, emitido por {1}", FormatadorRelatorio.TrataCampoDocumento(_inspecao.CertificadoDescontaminacao), FormatadorRelatorio.TrataCampoDocumento(_inspecao.DescontaminadorRegistrado));
            }
            if (_inspecao.NumeroCIV != null)
                _cipp.Inspecao.ObservacaoCIPP += string.Format("\nCIV Nº {0}", _inspecao.NumeroCIV);
            _cipp.Inspecao.ObservacaoRelatorio = FormatadorRelatorio.TrataCampoDocumento(_inspecao.ObservacaoRelatorio);
            _cipp.Inspecao.RTQEquipamento = documentoEquipamento;
            _cipp.Inspecao.Proprietario = FormatadorRelatorio.TrataCampoDocumentoNa(_inspecao.Proprietario);
            // Appends the raw CNPJ or CPF (CNPJ first) to the Proprietario text set just above, so
            // it must come after that assignment.
            AjustarExibicaoProprietario();
            _cipp.Inspecao.Cliente = FormatadorRelatorio.TrataCampoDocumento(_inspecao.NomeCliente);
            // A known type that needs no plate or RENAVAM shows "NA" in all three fields. A null
            // type falls through to the else branch.
            if (_inspecao.TipoEquipamento != null && !_inspecao.TipoEquipamento.RequerPlacaRENAVAM)
            {
                _cipp.Inspecao.Placa = "NA";
                _cipp.Inspecao.Renavam = "NA";
                _cipp.Inspecao.Chassi = "NA";
            }
            else
            {
                _cipp.Inspecao.Chassi = string.IsNullOrEmpty(_inspecao.Chassi) ? string.Empty : FormatadorRelatorio.TrataCampoDocumentoNa(_inspecao.Chassi.Valor);
                // Used equipment shows its plate, or empty text if it has none. New equipment
                // always shows the "AGD-PLACA" placeholder, and "AGD-REN" below.
                _cipp.Inspecao.Placa = _inspecao.Usado ? !string.IsNullOrEmpty(_inspecao.Placa) ? FormatadorRelatorio.TrataCampoDocumento(_inspecao.Placa.Valor) : string.Empty : "AGD-PLACA";
                _cipp.Inspecao.Renavam = _inspecao.Usado ? FormatadorRelatorio.TrataCampoDocumento(_inspecao.RENAVAM) : "AGD-REN";
            }
            _cipp.Inspecao.FabricanteEquipamento = FormatadorRelatorio.TrataCampoDocumentoNC(_inspecao.Fabricante);
            _cipp.Inspecao.DataConstrucaoEquipamento = FormatarDataDeConstrucao();
            // Values of eight or more characters get a hyphen before the last two, so "12345678"
            // becomes "123456-78". Shorter values give empty text.
            _cipp.Inspecao.NumeroEquipamento = (string.IsNullOrEmpty(_inspecao.Equipamento) || _inspecao.Equipamento.Length < 8) ? string.Empty : string.Format("{0}-{1}", _inspecao.Equipamento.Substring(0, _inspecao.Equipamento.Length - 2), _inspecao.Equipamento.Substring(_inspecao.Equipamento.Length - 2));
            _cipp.Inspecao.NumeroSerie = FormatadorRelatorio.TrataCampoDocumentoNC(_inspecao.NumeroSerie);
            _cipp.Inspecao.AplicadorRevestimento = (_inspecao.NenhumRevestimento) ? "NA" : FormatadorRelatorio.TrataCampoDocumentoNC(_inspecao.AplicadorRevestimentoInterno);
            var groups = _inspecao.Grupos.Select(x => x.Sigla).ToArray();
            // Group abbreviations are joined with ';' and padded with '*' to 100 characters. With
            // no groups the field is 100 asterisks.
            _cipp.Inspecao.GruposProdutosPerigosos = string.Join(";", groups).PadRight(100, '*');
            _cipp.Inspecao.Lacre = FormatadorRelatorio.TrataCampoDocumentoNa(_inspecao.Lacre);
            _cipp.Inspecao.TipoEquipamento = _inspecao.TipoEquipamento == null ? "NC" : _inspecao.TipoEquipamento.Nome;

            // Fixed notice text for the repair report. The fields below come straight from the
            // inspection.
            _cipp.Reparo.ReparoNota = "Este Relatório deve ser elaborado quando o equipamento sofrer intervenção na sua parte estrutural sujeita à pressão, e é parte integrante do Relatório de Inspeção Periódica.";
            _cipp.Reparo.ReparoDescricao = FormatadorRelatorio.TrataCampoDocumento(_inspecao.ServicoReforma);
            _cipp.Reparo.ReparoAcompanhamento = FormatadorRelatorio.TrataCampoDocumento(_inspecao.AcompanhamentoReforma);
            _cipp.Reparo.ReparoProcedimentosAprovados = FormatadorRelatorio.TrataCampoDocumento(_inspecao.ProcedimentoReforma);
            // Repair dates are filled only for reform inspections; other kinds get empty text.
            _cipp.Reparo.ReparoDataInicial = _inspecao.Reforma ? FormatadorRelatorio.FormataData(_inspecao.DataInicialReforma) : string.Empty;
            _cipp.Reparo.ReparoDataFinal = _inspecao.Reforma ? FormatadorRelatorio.FormataData(_inspecao.DataFinalReforma) : string.Empty;
            _cipp.RNC.RNCCabecalho = "Serviço Público Federal\nMINISTÉRIO DA INDÚSTRIA, COMÉRCIO EXTERIOR E SERVIÇOS\nINSTITUTO NACIONAL DE METROLOGIA, QUALIDADE E TECNOLOGIA - INMETRO";
            _cipp.RNC.RNCSiglaDocumento = "REGISTRO DE NÃO CONFORMIDADE\n(RNC)";
            _cipp.RNC.RNCData = FormatadorRelatorio.FormataDataMesAbreviado(_inspecao.DataInspecao);
            _cipp.RNC.RNCObservacao = FormatadorRelatorio.TrataCampoDocumentoEspaco(_inspecao.ObservacaoRNC);
            // Each thickness is shown as a formatted decimal with "mm", or "NA" when it has no
            // value.
            _cipp.RNC.RNCCalotas = _inspecao.EspessuraCalotas.HasValue ? FormatadorRelatorio.FormataDecimal(_inspecao.EspessuraCalotas) + "mm" : "NA";
            _cipp.RNC.RNCCostados = _inspecao.EspessuraCostado.HasValue ? FormatadorRelatorio.FormataDecimal(_inspecao.EspessuraCostado) + "mm" : "NA";
            _cipp.RNC.RNCQuebraOndas = _inspecao.EspessuraQuebraOndas.HasValue ? FormatadorRelatorio.FormataDecimal(_inspecao.EspessuraQuebraOndas) + "mm" : "NA";
            _cipp.RNC.RNCAnteparas = _inspecao.EspessuraAnteparas.HasValue ? FormatadorRelatorio.FormataDecimal(_inspecao.EspessuraAnteparas) + "mm" : "NA";

            // Stored edits are copied in their list order. The current edit, if one was given, is
            // added last.
            _cipp.Edicoes = new List<EdicaoCIPP>();
            foreach (var edicao in _inspecao.Edicoes)
            {
                var edicao1 = new EdicaoCIPP();
                edicao1.Acrescimo = edicao.Acrescimo;
                edicao1.Correcao = edicao.Correcao;
                edicao1.DataHora = FormatadorRelatorio.FormataDataHora(edicao.DataHora);
                edicao1.Detalhamento = FormatadorRelatorio.TrataCampoDocumento(edicao.Detalhamento);
                edicao1.Observacao = FormatadorRelatorio.TrataCampoDocumento(edicao.Observacao);
                _cipp.Edicoes.Add(edicao1);
            }
            // This uses the constructor argument. GerarImpressao decides whether to print the
            // supplement from _inspecao.EdicaoAtual instead.
            if (_edicaoAtual != null)
            {
                var edicao = new EdicaoCIPP();
                edicao.Acrescimo = _edicaoAtual.Acrescimo;
                edicao.Correcao = _edicaoAtual.Correcao;
                edicao.DataHora = FormatadorRelatorio.FormataDataHora(_edicaoAtual.DataHora);
                edicao.Detalhamento = FormatadorRelatorio.TrataCampoDocumento(_edicaoAtual.Detalhamento);
                edicao.Observacao = FormatadorRelatorio.TrataCampoDocumento(_edicaoAtual.Observacao);
                _cipp.Edicoes.Add(edicao);
            }
            _cipp.Inspecao.Reisnpecoes = new List<ReinspecaoCIPP>();
            // Reinspection cells are built only when this parameter is on. They are placed two per
            // row in stored list order, which is not sorted by Numero as the place lookup above
            // is. Five reinspections give rows for i = 0, 2 and 4, and the last row's second slot
            // is filled with asterisks.
            if (Parametro.Instancia.AnularReinspecaoRNCCIPP)
            {
                for (int i = 0; i < _inspecao.Reinspecoes.Count; i += 2)
                {
                    var reinspec1 = _inspecao.Reinspecoes[i];
                    var rnc1 = new ReinspecaoCIPP();
                    // Only the first row is marked as the first inspection, so its title is
                    // "INSPEÇÃO" and every later row says "REINSPEÇÃO".
                    rnc1.PrimeiraInspecao1 = (i == 0);
                    rnc1.InspecaoAprovado1 = reinspec1.Aprovado;
                    rnc1.DataInspecao1 = FormatarDataCIPP(reinspec1.DataHora);
                    rnc1.LocalInspecao1 = LocalInspecaoRNC(_inspecao, reinspec1, strNumOIAP);
                    rnc1.Cliente1 = _inspecao.NomeCondutor;

                    if (i + 1 < _inspecao.Reinspecoes.Count)
                    {
                        var reinspec2 = _inspecao.Reinspecoes[i + 1];
                        rnc1.InspecaoAprovado2 = reinspec2.Aprovado;
                        rnc1.DataInspecao2 = FormatarDataCIPP(reinspec2.DataHora);
                        rnc1.LocalInspecao2 = LocalInspecaoRNC(_inspecao, reinspec2, strNumOIAP);
                        rnc1.Cliente2 = _inspecao.NomeCondutor;
                    }
                    else
                    {
                        // The unused second slot gets no date and is marked not approved.
                        rnc1.InspecaoAprovado2 = false;
                        rnc1.LocalInspecao2 = "*-*-*-*-*-*-*-*-*-*-*-*";
                        rnc1.Cliente2 = "*-*-*-*-*-*-*-*-*-*-*-*";
                    }
                    rnc1.Tiulo = rnc1.PrimeiraInspecao1 ? "INSPEÇÃO" : "REINSPEÇÃO";
                    _cipp.Inspecao.Reisnpecoes.Add(rnc1);
                }
            }
            // Groups all test results by their item's group. Each group becomes one RTQTesteCIPP
            // section, named after that group.
            var grupos = _inspecao.Todos.GroupBy(it => it.Teste.Item.Grupo).Select(grupo => grupo);
            _cipp.RTQTestes = new List<RTQTesteCIPP>();
            if (grupos != null)
            {

                foreach (var grupo in grupos)
                {
                    var rtqTeste = new RTQTesteCIPP();
                    // The section is added to the list before its fields are set. It is the same
                    // object, so later assignments still show in _cipp.
                    _cipp.RTQTestes.Add(rtqTeste);
                    rtqTeste.RTQ = grupo.Key.Nome;
                    rtqTeste.Grupos = new List<GrupoTesteCIPP>();
                    var lstItem = (from g in grupo join t in _inspecao.Todos on g.Teste.Item equals t.Teste.Item select g).GroupBy(item => item.Teste.Item).Select(item => item.Key);

                    foreach (var item in lstItem)
                    {
                        var gruposTeste = new GrupoTesteCIPP();
                        rtqTeste.Grupos.Add(gruposTeste);
                        gruposTeste.CodGrupo = item.Codigo;
                        gruposTeste.Grupo = item.Nome;
                        gruposTeste.Itens = new List<ItemTesteCIPP>();
                        var it = item;
                        // Tests are matched by item code and group code, not by object identity.
                        // Items from different groups that share a code stay apart.
                        var testes = _inspecao.Todos.Where(t => t.Teste.Item.Codigo == it.Codigo && t.Teste.Item.Grupo.Codigo == it.Grupo.Codigo);

                        foreach (var teste in testes)
                        {
                            var itemTeste = new ItemTesteCIPP();
                            itemTeste.CodGrupo = gruposTeste.CodGrupo;
                            itemTeste.Nome = FormatadorRelatorio.TrataCampoDocumento(teste.Teste.Descricao);
                            itemTeste.Observacao = FormatadorRelatorio.TrataCampoDocumento(teste.Observacao);
                            // Looks up the result's abbreviation in the map returned by
                            // Enums.SiglasResultadoTeste.
                            itemTeste.Resultado = Enums.SiglasResultadoTeste()[teste.Resultado];
                            gruposTeste.Itens.Add(itemTeste);
                        }
                    }
                }
            }

            _cipp.RNC.NaoConformidades = new List<NaoConformidadeCIPP>();
            // A nonconformity is either a failed test or any test that has a disposition text,
            // even if it was not failed.
            var reprovados = _inspecao.Todos.Where(x => x.Resultado == ResultadoTeste.Reprovado).ToList();
            var semTesteComDisposicao = _inspecao.Todos.Where(w => !string.IsNullOrEmpty(w.Disposicao)).ToList();
            if (reprovados.Count > 0 || semTesteComDisposicao.Count > 0)
            {
                // Union drops entries that appear in both lists, by the type's equality, so a
                // failed test with a disposition is listed once.
                var itensNAOCOnformidade = reprovados.Union(semTesteComDisposicao).ToList();
                PopulaItemRNC(itensNAOCOnformidade);
            }
            else
            {
                // With no nonconformities a single "NC (NADA CONSTA)" row is added. It carries the
                // unpadded equipment document.
                var naoConformidadeCIPP = new NaoConformidadeCIPP();
                naoConformidadeCIPP.DocumentoInspecao = documentoEquipamento;
                naoConformidadeCIPP.Item = "NC";
                naoConformidadeCIPP.EvidenciaObjetiva = "NC (NADA CONSTA)";
                naoConformidadeCIPP.Disposicao = "NC";
                _cipp.RNC.NaoConformidades.Add(naoConformidadeCIPP);
            }
            _cipp.Inspecao.NumeroCompartimentos = _inspecao.NumeroCompartimentos.ToString();
            _cipp.Inspecao.CIPP2020 = _inspecao.CIPP2020.GetValueOrDefault();
            // The tank fields are filled only for the 2020 certificate layout. Otherwise they keep
            // their defaults.
            if (_cipp.Inspecao.CIPP2020)
            {
                _cipp.Inspecao.TanqueNumeroCTPP = _inspecao.TanqueNumeroCTPP;
                _cipp.Inspecao.TanqueNumeroEquipamento = _inspecao.TanqueNumeroEquipamento;
                _cipp.Inspecao.TanqueFamilia = _inspecao.TanqueFamilia;
                _cipp.Inspecao.TanqueOCP = _inspecao.TanqueOCP;

                // When the tank is marked as not applicable, both its due date and its groups show
                // "NA".
                if (_inspecao.TanqueNaoAplicavel.GetValueOrDefault())
                {
                    _cipp.Inspecao.TanqueDataVencimento = "NA";
                    _cipp.Inspecao.TanqueGruposProdutosPerigosos = "NA";
                }
                else
                {
                    _cipp.Inspecao.TanqueDataVencimento = _inspecao.TanqueDataVencimento.HasValue ? FormatadorRelatorio.FormataDataMesAbreviado(_inspecao.TanqueDataVencimento) : string.Empty;
                    var tanqueGroups = _inspecao.TanqueGrupos.Select(x => x.Sigla).ToArray();
                    // Same join and padding rule as GruposProdutosPerigosos: ';' separated, padded
                    // with '*' to 100 characters.
                    _cipp.Inspecao.TanqueGruposProdutosPerigosos = string.Join(";", tanqueGroups).PadRight(100, '*');
                }
            }
            // Must stay last, because it counts the rows already added to NaoConformidades.
            AjustarInformacoesNaoConformidade();

        }

        /// <summary>
        /// With no CTPP number, or "NA", only month and year are shown. With a CTPP number the day
        /// is shown as well.
        /// </summary>
        private string FormatarDataDeConstrucao()
        {
            if (string.IsNullOrEmpty(_inspecao.TanqueNumeroCTPP) || _inspecao.TanqueNumeroCTPP == "NA")
                return FormatadorRelatorio.FormataMesAbreviado(_inspecao.DataConstrucao);
            else
                return FormatadorRelatorio.FormataDataMesAbreviado(_inspecao.DataConstrucao);

        }

        /// <summary>
        /// An active CREA registration is checked first. An active CFT registration still prints
        /// the value stored in usuario.CREA, only under the "CFT-BR" label. With neither active,
        /// the value is printed with no label.
        /// </summary>
        private string FormatarCREACFT(Usuario usuario)
        {
            if (usuario.AtivoCREA)
                return AjustarTextoCREA("CREA", FormatadorRelatorio.TrataCampoDocumento(usuario.CREA));
            else if (usuario.AtivoCFT)
                return AjustarTextoCREA("CFT-BR", FormatadorRelatorio.TrataCampoDocumento(usuario.CREA));
            else
                return FormatadorRelatorio.TrataCampoDocumento(usuario.CREA);
        }

        /// <summary>
        /// For example, ("CREA", "12345") gives "CREA: 12345".
        /// </summary>
        private string AjustarTextoCREA(string prefixo, string conteudo)
        {
            string formato = "{0}: {1}";
            return string.Format(formato, prefixo, conteudo);
        }

        /// <summary>
        /// CNPJ is preferred to CPF and is appended without formatting or validation. When both are
        /// empty nothing is added.
        /// </summary>
        private void AjustarExibicaoProprietario()
        {
            if (!string.IsNullOrEmpty(_inspecao.CNPJ))
            {
                _cipp.Inspecao.Proprietario += " | CNPJ: " + _inspecao.CNPJ;
            }
            else if (!string.IsNullOrEmpty(_inspecao.CPF))
            {
                _cipp.Inspecao.Proprietario += " | CPF: " + _inspecao.CPF;
            }
        }

        /// <summary>
        /// Adds one RNC row per test given. The first column is the name of the test's group, not
        /// the inspection document.
        /// </summary>
        private void PopulaItemRNC(List<InspecaoTeste> testes)
        {
            foreach (var temp in testes)
            {
                var naoConformidadeCIPP = new NaoConformidadeCIPP();
                naoConformidadeCIPP.DocumentoInspecao = FormatadorRelatorio.TrataCampoDocumento(temp.Teste.Item.Grupo.Nome);
                // The test's own norm item falls back to its item's norm item. It is shown only
                // when the parameter allows it and the value is not blank; otherwise the item name
                // is shown.
                var itemNorma = temp.Teste.ItemNorma;
                if (string.IsNullOrWhiteSpace(itemNorma))
                    itemNorma = temp.Teste.Item.ItemNorma;

                if (Parametro.Instancia.MostrarCodigoItemRNCCIPP && !string.IsNullOrWhiteSpace(itemNorma))
                {
                    naoConformidadeCIPP.Item = FormatadorRelatorio.TrataCampoDocumento(itemNorma);
                }
                else
                {
                    naoConformidadeCIPP.Item = FormatadorRelatorio.TrataCampoDocumento(temp.Teste.Item.Nome);
                }
                naoConformidadeCIPP.EvidenciaObjetiva = FormatadorRelatorio.TrataCampoDocumento(temp.Teste.Descricao);
                naoConformidadeCIPP.Disposicao = FormatadorRelatorio.TrataCampoDocumento(temp.Disposicao);
                if (!string.IsNullOrEmpty(temp.Observacao))
                {
                    // The observation is added to the evidence raw, without document cleanup. For
                    // example, "Trinca" with "lado esquerdo" gives "Trinca. Obs: lado esquerdo".
                    naoConformidadeCIPP.EvidenciaObjetiva = naoConformidadeCIPP.EvidenciaObjetiva + ". Obs: " + temp.Observacao;
                }
                _cipp.RNC.NaoConformidades.Add(naoConformidadeCIPP);
            }

        }

        private void AjustarInformacoesNaoConformidade()
        {
            // Fills the RNC table up to 17 rows with filler rows, so 3 real rows get 14 filler
            // rows. With more than 17 rows the count is negative, the loop does not run, and
            // nothing is removed.
            int quantidade = 17 - _cipp.RNC.NaoConformidades.Count;
            for (int i = 0; i < quantidade; i++)
            {
                var naoConformidadeCIPP = new NaoConformidadeCIPP();
                naoConformidadeCIPP.DocumentoInspecao = "*-*-*";
                naoConformidadeCIPP.Item = "*-*-*";
                naoConformidadeCIPP.EvidenciaObjetiva = "*-*-*-*-*-*-*-*-*-*-*-*";
                naoConformidadeCIPP.Disposicao ="*-*-*-*-*-*-*-*-*-*-*-*";
                _cipp.RNC.NaoConformidades.Add(naoConformidadeCIPP);
            }
        }

        /// <summary>
        /// Renders the prepared _cipp into the viewers. The certificate front and back are printed
        /// only for a conforming inspection. RNC front, RNC back and the report are always printed,
        /// the supplement only when the inspection has a current edit, and the repair report only
        /// for a reform.
        /// </summary>
        public void GerarImpressao()
        {
            var gerador = new Gerador();
            if (_inspecao.Conforme)
            {
                // Unset first-copy margins become 0. The second-copy margins are passed on exactly
                // as stored.
                var margemEsquerdaVia1 = (double)Parametro.Instancia.MargemEsquerdaCIPPFrente.GetValueOrDefault();
                var margemSuperiorVia1 = (double)Parametro.Instancia.MargemSuperiorCIPPFrente.GetValueOrDefault();
                var margemSuperiorVia2 = Parametro.Instancia.MargemSuperiorSegundaViaFrenteCIPP;
                gerador.GeraCIPPFrente(_reportViewerCIPPFrente, _cipp, margemEsquerdaVia1, margemSuperiorVia1, margemSuperiorVia2);

                margemEsquerdaVia1 = (double)Parametro.Instancia.MargemEsquerdaCIPPVerso.GetValueOrDefault();
                margemSuperiorVia1 = (double)Parametro.Instancia.MargemSuperiorCIPPVerso.GetValueOrDefault();
                margemSuperiorVia2 = Parametro.Instancia.MargemSuperiorSegundaViaVersoCIPP;
                gerador.GeraCIPPVerso(_reportViewerCIPPVerso, _cipp, margemEsquerdaVia1, margemSuperiorVia1, margemSuperiorVia2);
            }

            gerador.GeraRNCFrente(_reportViewerRNCFrente, _cipp);
            gerador.GeraRNCVerso(_reportViewerRNCVerso, _cipp);
            gerador.GerarRelatorioCIPP(_reportViewerRelatorioCIPP, _cipp);
            if (_inspecao.EdicaoAtual != null)
            {
                gerador.GeraSuplementoCIPP(_reportViewerSuplementoCIPP, _cipp);
            }
            if (_inspecao.Reforma)
            {
                gerador.GerarReparoCIPP(_reportViewerReparoCIPP, _cipp);
            }
        }

        /// <summary>
        /// Writes the same prepared data to an Excel mask at the given path. It needs no viewers,
        /// so it works with either constructor.
        /// </summary>
        public void GeraImpressaoMascara(string caminho)
        {
            var gerador = new Gerador();
            gerador.FormatarExcel(caminho, _cipp);
        }
    }
}
