/*
 * Builds the data for a vehicle inspection certificate (CIV) from an inspection record, then hands
 * it to report generators that fill the caller's ReportViewer controls. The constructor stores the
 * inspection and the optional current edit and at once runs GeraDados, which copies every section
 * (inspection body, owner, vehicle, non-conformity report, back page, inspection details, edit
 * history and tested items) into one EntradaCIV held in _civ. Most fields pass through
 * FormatadorRelatorio, number formatters and the global Parametro and Orgao singletons, so their
 * settings at construction time shape the output. The caller then assigns the viewer properties
 * and calls GeraImpressao, which picks the layouts to print from the inspection's result.
 */
using GeradorCIV;
using GeradorCIV.Dominio;
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VistoriaPro.OIC.Negocio;
using VistoriaPro.OIC.Negocio.Enums;
using UGC.Comum.Negocio.Dominio;
using GrupoTeste = GeradorCIV.Dominio.GrupoTeste;
using ItemTeste = GeradorCIV.Dominio.ItemTeste;

namespace VistoriaPro.OIC.Relatorios
{
    public class RelatorioCIV
    {
        /// <summary>
        /// The edit being made now, appended after the stored history; may be null when no edit is
        /// in progress.
        /// </summary>
        private readonly InspecaoEdicao _edicaoAtual;
        private readonly InspecaoCIV _inspecao;
        /// <summary>
        /// Filled once by GeraDados in the constructor and only read afterwards by GeraImpressao,
        /// so later changes to the inspection are not reflected.
        /// </summary>
        private EntradaCIV _civ;

        /// <summary>
        /// Building happens here rather than at print time, so the inspection must already be fully
        /// loaded when the object is created: Veiculo, Fotos and a non-null Tipo.Grupo (whenever
        /// Tipo is set) are dereferenced without null checks.
        /// </summary>
        public RelatorioCIV(InspecaoCIV inspecao, InspecaoEdicao edicaoAtual)
        {
            _inspecao = inspecao;
            _edicaoAtual = edicaoAtual;
            GeraDados();
        }

        /// <summary>
        /// The five viewers are set by the caller before GeraImpressao; that method fills them, and
        /// may set Frente, Verso or Suplemento to null when those layouts do not apply.
        /// </summary>
        public ReportViewer Frente { get; set; }
        public ReportViewer Verso { get; set; }
        public ReportViewer Relatorio { get; set; }
        public ReportViewer Suplemento { get; set; }
        public ReportViewer RNC { get; set; }

        /// <summary>
        /// Fills _civ section by section; some later sections reuse values built earlier (the
        /// asterisk line and the scope text) and some overwrite earlier vehicle fields, so the
        /// order of the regions matters.
        /// </summary>
        private void GeraDados()
        {
            // All six sub-objects are created up front because every region below writes into them
            // directly.
            _civ = new EntradaCIV
            {
                DadosOIVA = new DadosOIVA(),
                DadosProprietario = new DadosProprietario(),
                DadosVeiculo = new DadosVeiculo(),
                DadosInspecao = new DadosInspecao(),
                DadosRNC = new DadosRNC(),
                DadosVerso = new DadosVerso()
            };

            #region DadosOIVA

            _civ.DadosOIVA.LogoOIVA = FormatadorRelatorio.TrataImagem(Negocio.Parametro.Instancia.Logo);
            _civ.DadosOIVA.RazaoSocial = Orgao.Instancia.RazaoSocial;
            _civ.DadosOIVA.CNPJ = NumeroCNPJ.Formatar(Orgao.Instancia.CNPJ);
            _civ.DadosOIVA.Endereco = Orgao.Instancia.Endereco;
            _civ.DadosOIVA.Municipio = Orgao.Instancia.Municipio.Nome;
            _civ.DadosOIVA.UF = Orgao.Instancia.Municipio.UF.Sigla;
            _civ.DadosOIVA.CEP = NumeroCEP.Formatar(Orgao.Instancia.CEP);
            _civ.DadosOIVA.Telefone = NumeroTelefone.Formatar(Orgao.Instancia.Telefone);
            _civ.DadosOIVA.Email = FormatadorRelatorio.TrataCampoDocumento(Orgao.Instancia.Email);
            // The body number is zero-padded to four digits, e.g. 37 becomes "0037"; with no
            // number an empty string is passed to TrataCampoDocumentoND.
            _civ.DadosOIVA.NumeroOIAIV = FormatadorRelatorio.TrataCampoDocumentoND(
                Orgao.Instancia.NumeroOIAIV.HasValue
                    ? Orgao.Instancia.NumeroOIAIV.Value.ToString().PadLeft(4, '0')
                    : string.Empty);

            #endregion

            #region DadosProprietario

            _civ.DadosProprietario.Nome = FormatadorRelatorio.TrataCampoDocumentoND(_inspecao.Proprietario);
            _civ.DadosProprietario.Endereco = FormatadorRelatorio.TrataCampoDocumentoND(_inspecao.Endereco);
            _civ.DadosProprietario.Municipio = FormatadorRelatorio.TrataCampoDocumentoND(_inspecao.Municipio);
            // A missing state is written as "ND" literally instead of going through the formatter.
            _civ.DadosProprietario.UF = _inspecao.UF == null ? "ND" : _inspecao.UF.Sigla;
            // A blank postal code yields an empty string, not the placeholder the other owner
            // fields get from TrataCampoDocumentoND.
            _civ.DadosProprietario.CEP = !string.IsNullOrWhiteSpace(_inspecao.CEP)
                                             ? FormatadorRelatorio.TrataCampoDocumentoND(NumeroCEP.Formatar(_inspecao.CEP))
                                             : "";
            _civ.DadosProprietario.Telefone = FormatadorRelatorio.TrataCampoDocumentoND(NumeroTelefone.Formatar(
                _inspecao.Telefone));
            _civ.DadosProprietario.Fax = FormatadorRelatorio.TrataCampoDocumentoND(NumeroTelefone.Formatar(_inspecao.Fax));
            _civ.DadosProprietario.Email = FormatadorRelatorio.TrataCampoDocumentoND(_inspecao.Email);

            // The CPF is shown when it validates; otherwise the CNPJ is formatted, even if that is
            // also empty.
            _civ.DadosProprietario.CPF_CNPJ = NumeroCPF.Validar(_inspecao.CPF)
                                                  ? NumeroCPF.Formatar(_inspecao.CPF)
                                                  : NumeroCNPJ.Formatar(_inspecao.CNPJ);

            #endregion

            #region DadosVeiculo

            _civ.DadosVeiculo.AnoFabricacao = _inspecao.Veiculo.AnoFabricacao.ToString();
            _civ.DadosVeiculo.AnoModelo = _inspecao.Veiculo.AnoModelo.ToString();
            // A body type with code 0 is treated like a missing one and prints as empty.
            _civ.DadosVeiculo.Carrocaria = _inspecao.Veiculo.Carrocaria != null && _inspecao.Veiculo.Carrocaria.Codigo != 0
                                                   ? _inspecao.Veiculo.Carrocaria.Nome
                                                   : string.Empty;
            _civ.DadosVeiculo.Chassi = FormatadorRelatorio.TrataCampoDocumentoND(_inspecao.Veiculo.Chassi);
            // The "cc" suffix is always added, so a zero value prints as "0cc"; the same holds for
            // power with "cv".
            _civ.DadosVeiculo.Cilindradas = _inspecao.Veiculo.Cilindradas + "cc";
            // For weight fields, zero means not applicable and prints "NA"; any other value gets a
            // "t" suffix, e.g. 12 becomes "12t".
            _civ.DadosVeiculo.CMT = _inspecao.Veiculo.CMT == 0 ? "NA" : _inspecao.Veiculo.CMT + "t";
            _civ.DadosVeiculo.Combustivel = _inspecao.Veiculo.Combustivel == null
                                                ? "ND"
                                                : _inspecao.Veiculo.Combustivel.Nome;
            _civ.DadosVeiculo.Cor = _inspecao.Veiculo.Cor == null ? "ND" : _inspecao.Veiculo.Cor.Nome;
            _civ.DadosVeiculo.Especie = _inspecao.Veiculo.Especie == null ? "ND" : _inspecao.Veiculo.Especie.Nome;
            _civ.DadosVeiculo.Lotacao = _inspecao.Veiculo.CapacidadeCarga == 0 ? "NA" : _inspecao.Veiculo.CapacidadeCarga + "t";
            _civ.DadosVeiculo.MarcaModelo = _inspecao.Veiculo.Marca == null ? "ND" : _inspecao.Veiculo.Marca.Nome;
            _civ.DadosVeiculo.PBT = _inspecao.Veiculo.PBT == 0 ? "NA" : _inspecao.Veiculo.PBT + "t";
            // Falls back from plate to invoice number: with no plate and invoice 123 the field
            // reads "NF 123"; with neither it reads "SEM PLACA".
            _civ.DadosVeiculo.Placa = !string.IsNullOrEmpty(_inspecao.Veiculo.Placa)
                                          ? _inspecao.Veiculo.Placa.Valor
                                          : string.IsNullOrEmpty(_inspecao.Veiculo.NumeroNF)
                                                ? "SEM PLACA"
                                                : "NF " + _inspecao.Veiculo.NumeroNF;
            _civ.DadosVeiculo.Potencia = _inspecao.Veiculo.Potencia + "cv";
            _civ.DadosVeiculo.Tara = _inspecao.Veiculo.Tara == 0 ? "NA" : _inspecao.Veiculo.Tara + "t";
            _civ.DadosVeiculo.Tipo = _inspecao.Veiculo.Tipo == null ? "ND" : _inspecao.Veiculo.Tipo.Nome;
            // For vehicle types whose group does not validate the engine, the engine fields
            // computed above are overwritten with "NA"; this must stay after those assignments.
            if (_inspecao.Veiculo.Tipo != null && _inspecao.Veiculo.Tipo.Grupo.ValidaMotor == false)
            {
                _civ.DadosVeiculo.Combustivel = "NA";
                _civ.DadosVeiculo.Potencia = "NA";
                _civ.DadosVeiculo.Cilindradas = "NA";
                _civ.DadosVeiculo.CMT = "NA";
            }

            #endregion

            #region DadosRNC

            // The client signature flag comes from the global parameters, while the inspector and
            // technical manager flags come from the inspection itself.
            _civ.DadosRNC.ExibirAssinaturaCliente = Parametro.Instancia.MostrarAssinaturaClienteRNCCIV;
            _civ.DadosRNC.ExibirAssinaturaInspetor = _inspecao.MostrarAssinaturaInspetorRNC;
            _civ.DadosRNC.ExibirAssinaturaResponsavelTecnico = _inspecao.MostrarAssinaturaRTRNC;
            _civ.DadosRNC.NumeroCIRNC = FormatadorRelatorio.TrataCampoDocumento(_inspecao.NumeroRNC);
            _civ.DadosRNC.ObservacoesRNC = FormatadorRelatorio.TrataCampoDocumento(_inspecao.ObservacaoRNC);

            #endregion

            #region DadosVerso

            _civ.DadosVerso.ExibirAssinaturaInspetorVersoCIV = Negocio.Parametro.Instancia.MostrarAssinaturaInspetorVersoCIV;
            _civ.DadosVerso.ExibirAssinaturaRTVersoCIV = Negocio.Parametro.Instancia.MostrarAssinaturaRTVersoCIV;
            _civ.DadosVerso.ExibirFotoChassi = Parametro.Instancia.MostrarFotoChassiVersoCIV;
            _civ.DadosVerso.ExibirFotoDianteira = Parametro.Instancia.MostrarDianteiraCIV;


            #endregion

            //Cria uma linha de asteriscos e hifens
            string s = new string('*', 20) + "-";
            // Ten repetitions of the 21-character block give a 210-character line, appended to the
            // scope text further down.
            var sb = new StringBuilder();
            for (int i = 0; i < 10; i++)
                sb.Append(s);

            string asteriscos = sb.ToString();

            // Stays empty when the inspection has no accreditation scope, so the text may start
            // with " / " when procedures are shown.
            string escopo = string.Empty;

            #region DadosRNC2

            if (_inspecao.EscopoAcreditacao != null) escopo = _inspecao.EscopoAcreditacao.RegulamentoTecnico;
            // With regulation "R" and procedures "P", the non-conformity report gets "R / P",
            // while the inspection section gets "R / P " followed by the asterisk line.
            if (Parametro.Instancia.MostrarProcedimentoFrenteCIV)
                escopo += " / " + FormatadorRelatorio.TrataCampoDocumento(_inspecao.Procedimentos);
            _civ.DadosRNC.EscopoAcreditacaoRNC = escopo;
            // The asterisk line is added only after the non-conformity report has received its
            // copy, so only DadosInspecao carries it.
            escopo = escopo + " " + asteriscos;

            #endregion

            #region DadosInspecao

            // Prefix and number are joined before formatting, so the placeholder applies only when
            // both are empty.
            _civ.DadosInspecao.CIPP = FormatadorRelatorio.TrataCampoDocumentoND(_inspecao.PrefixoCIPP + _inspecao.NumeroCIPP);
            _civ.DadosInspecao.Codigo = _inspecao.NumeroCIV.ToString();
            // A single space, not an empty string, is used when there is no inspector or technical
            // manager.
            _civ.DadosInspecao.CREAInspetor = _inspecao.Inspetor == null ? " " : _inspecao.Inspetor.CREA;
            _civ.DadosInspecao.CREAResponsavelTecnico = _inspecao.ResponsavelTecnico == null
                                                            ? " "
                                                            : _inspecao.ResponsavelTecnico.CREA;
            // The same parameter picks between an upper-cased abbreviated month ("dd/MMM/yyyy")
            // and the short date pattern of the current culture for issue and inspection dates.
            _civ.DadosInspecao.DataEmissao = Parametro.Instancia.ExibirMesAbreviadoCIVCIPP
                                                 ? _inspecao.DataEmissao.ToString("dd/MMM/yyyy").ToUpper()
                                                 : _inspecao.DataEmissao.ToShortDateString();
            _civ.DadosInspecao.DataInspecao = Parametro.Instancia.ExibirMesAbreviadoCIVCIPP
                                                  ? _inspecao.DataInspecao.ToString("dd/MMM/yyyy").ToUpper()
                                                  : _inspecao.DataInspecao.ToShortDateString();
            // Two parameters give four formats: with day and abbreviated month "dd/MMM/yyyy", with
            // day only "dd/MM/yyyy", abbreviated month without day "MMM/yyyy", otherwise
            // "MM/yyyy"; abbreviated forms are upper-cased.
            _civ.DadosInspecao.DataVencimento =
                Parametro.Instancia.MostrarDiaDataVencimentoCIVCIPP
                    ? Parametro.Instancia.ExibirMesAbreviadoCIVCIPP
                          ? _inspecao.DataVencimento.ToString("dd/MMM/yyyy").ToUpper()
                          : _inspecao.DataVencimento.ToString("dd/MM/yyyy")
                    : Parametro.Instancia.ExibirMesAbreviadoCIVCIPP
                          ? _inspecao.DataVencimento.ToString("MMM/yyyy").ToUpper()
                          : _inspecao.DataVencimento.ToString("MM/yyyy");

            // The "Decalque Chassi" label is printed when chassis photos are turned off or no
            // photo has a type named "chassi" (compared in lower case); otherwise the label is
            // empty.
            _civ.DadosInspecao.DecalqueChassi = !Parametro.Instancia.MostrarFotoChassiVersoCIV
                                                || !_inspecao.Fotos.Any(
                                                    w =>
                                                    w.TipoFoto != null && w.TipoFoto.Nome.ToLower() == "chassi")
                                                    ? "Decalque Chassi"
                                                    : string.Empty;

            _civ.DadosInspecao.Equipamento = FormatadorRelatorio.TrataCampoDocumentoND(_inspecao.Equipamento);

            _civ.DadosInspecao.EscopoAcreditacao = escopo;

            _civ.DadosInspecao.Inspetor = _inspecao.Inspetor == null ? " " : _inspecao.Inspetor.Nome;

            // The invoice and work order numbers are combined into one labelled line; the work
            // order is also stored alone below.
            _civ.DadosInspecao.NotaFiscal = string.Format("Nº NF: {0} / Nº OS: {1}",
                                                          FormatadorRelatorio.TrataCampoDocumentoND(_inspecao.NumeroNF),
                                                          FormatadorRelatorio.TrataCampoDocumentoND(_inspecao.NumeroOS));
            _civ.DadosInspecao.NumeracaoEspecial =
                FormatadorRelatorio.TrataCampoDocumentoND(_inspecao.NumeracaoEspecial);
            _civ.DadosInspecao.NumeroOS = FormatadorRelatorio.TrataCampoDocumentoND(_inspecao.NumeroOS);
            _civ.DadosInspecao.Observacoes = FormatadorRelatorio.TrataCampoDocumentoND(_inspecao.Observacao);
            _civ.DadosInspecao.Procedimentos = FormatadorRelatorio.TrataCampoDocumento(_inspecao.Procedimentos);
            _civ.DadosInspecao.ResponsavelTecnico = _inspecao.ResponsavelTecnico == null
                                                        ? " "
                                                        : _inspecao.ResponsavelTecnico.Nome;
            // Classification inspections carry no type label; any other type is looked up in the
            // TiposCIV table.
            _civ.DadosInspecao.TipoInspecao = _inspecao.Tipo == TipoCIV.Classificacao
                                                  ? string.Empty
                                                  : Enums.TiposCIV()[_inspecao.Tipo];
            // Photos start as empty arrays so the report always gets a non-null byte array even
            // when photos are disabled.
            _civ.DadosInspecao.FotoChassi = new byte[0];
            _civ.DadosInspecao.FotoDianteira = new byte[0];
            _civ.DadosInspecao.FotoTraseira = new byte[0];
            _civ.DadosVerso.SuprimirFotos = !Parametro.Instancia.MostrarFotoVersoCIV;
            // Photos on the inspection section stay suppressed unless a front or rear photo is
            // actually found below.
            _civ.DadosInspecao.SuprimirFotos = true;
            if (Parametro.Instancia.MostrarFotoVersoCIV)
            {
                _civ.DadosInspecao.FotoTraseira = _inspecao.ObterFoto("traseira");
                _civ.DadosInspecao.FotoDianteira = _inspecao.ObterFoto("dianteira");
                // ObterFoto must return a non-null array here because Length is read directly; one
                // non-empty photo is enough to show the block.
                if (_civ.DadosInspecao.FotoTraseira.Length != 0 || _civ.DadosInspecao.FotoDianteira.Length != 0)
                    _civ.DadosInspecao.SuprimirFotos = false;
            }
            // The chassis photo depends on its own parameter and does not affect SuprimirFotos.
            if (Parametro.Instancia.MostrarFotoChassiVersoCIV)
            {
                _civ.DadosInspecao.FotoChassi = _inspecao.ObterFoto("chassi");

            }
            _civ.DadosInspecao.SuprimirReinspecoes = !Parametro.Instancia.MostrarReinspecaoRNCCI;
            // The stored integer code is cast straight to the TabelaReinspecao enum.
            _civ.DadosInspecao.TabelaReinspecao = (TabelaReinspecao)Parametro.Instancia.CodTabelaReinspecaoCI;

            // The opacity block is filled only when a measurement exists, and ContemOpacidade
            // tells the report whether to show it.
            if (_inspecao.Opacidade != null)
            {
                _civ.DadosInspecao.Opacidade = new Opacidade
                {
                    Madeicao1 = FormatadorRelatorio.FormataDecimal(_inspecao.Opacidade.Medicao1),
                    Madeicao2 = FormatadorRelatorio.FormataDecimal(_inspecao.Opacidade.Medicao2),
                    Madeicao3 = FormatadorRelatorio.FormataDecimal(_inspecao.Opacidade.Medicao3),
                    Madeicao4 = FormatadorRelatorio.FormataDecimal(_inspecao.Opacidade.Medicao4),
                    Madeicao5 = FormatadorRelatorio.FormataDecimal(_inspecao.Opacidade.Medicao5),
                    Madeicao6 = FormatadorRelatorio.FormataDecimal(_inspecao.Opacidade.Medicao6),
                    Madeicao7 = FormatadorRelatorio.FormataDecimal(_inspecao.Opacidade.Medicao7),
                    Madeicao8 = FormatadorRelatorio.FormataDecimal(_inspecao.Opacidade.Medicao8),
                    Madeicao9 = FormatadorRelatorio.FormataDecimal(_inspecao.Opacidade.Medicao9),
                    Madeicao10 = FormatadorRelatorio.FormataDecimal(_inspecao.Opacidade.Medicao10),
                    Maximo = FormatadorRelatorio.FormataDecimal(_inspecao.Opacidade.Maximo),
                    Media = FormatadorRelatorio.FormataDecimal(_inspecao.Opacidade.Media),
                    PrimeiraMedicaoMedia = _inspecao.Opacidade.PrimeiraMedicao.ToString(),
                    Resolucao = Enums.ResolucoesOpacidade()[_inspecao.Opacidade.Resolucao],
                    Resultado = _inspecao.Opacidade.Resultado
                };

                _civ.DadosInspecao.ContemOpacidade = true;
            }
            else
            {
                _civ.DadosInspecao.ContemOpacidade = false;
            }

            if (_inspecao.AnaliseGasesCL != null || _inspecao.AnaliseGasesGNV != null)
            {
                // The list is created only when at least one gas analysis exists, so with none it
                // is never assigned here.
                _civ.DadosInspecao.AnalisesGases = new List<AnaliseGases>();

                if (_inspecao.AnaliseGasesCL != null)
                {
                    // The entry is added to the list before its fields are set; since it is the
                    // same object, the values set afterwards appear in the list.
                    var ag = new AnaliseGases();
                    _civ.DadosInspecao.AnalisesGases.Add(ag);
                    ag.Combustivel = Enums.TiposAnaliseGases()[_inspecao.AnaliseGasesCL.Tipo];
                    ag.COc2500RPM = FormatadorRelatorio.FormataDecimal(_inspecao.AnaliseGasesCL.COMarchaAlta);
                    ag.COcMarchaLenta = FormatadorRelatorio.FormataDecimal(_inspecao.AnaliseGasesCL.COMarchaLenta);
                    ag.Diluicao2500RPM = FormatadorRelatorio.FormataDecimal(_inspecao.AnaliseGasesCL.DiluicaoMarchaAlta);
                    ag.DiluicaoMarchaLenta =
                        FormatadorRelatorio.FormataDecimal(_inspecao.AnaliseGasesCL.DiluicaoMarchaLenta);
                    ag.HCC2500RPM = _inspecao.AnaliseGasesCL.HCMarchaAlta.ToString();
                    ag.HCCMarchalenta = _inspecao.AnaliseGasesCL.HCMarchaLenta.ToString();
                    _civ.DadosInspecao.ContemAnaliseGases = true;
                }

                if (_inspecao.AnaliseGasesGNV != null)
                {
                    var ag = new AnaliseGases();
                    _civ.DadosInspecao.AnalisesGases.Add(ag);
                    ag.Combustivel = Enums.TiposAnaliseGases()[_inspecao.AnaliseGasesGNV.Tipo];
                    ag.COc2500RPM = FormatadorRelatorio.FormataDecimal(_inspecao.AnaliseGasesGNV.COMarchaAlta);
                    ag.COcMarchaLenta = FormatadorRelatorio.FormataDecimal(_inspecao.AnaliseGasesGNV.COMarchaLenta);
                    ag.Diluicao2500RPM =
                        FormatadorRelatorio.FormataDecimal(_inspecao.AnaliseGasesGNV.DiluicaoMarchaAlta);
                    ag.DiluicaoMarchaLenta =
                        FormatadorRelatorio.FormataDecimal(_inspecao.AnaliseGasesGNV.DiluicaoMarchaLenta);
                    ag.HCC2500RPM = _inspecao.AnaliseGasesGNV.HCMarchaAlta.ToString();
                    ag.HCCMarchalenta = _inspecao.AnaliseGasesGNV.HCMarchaLenta.ToString();
                    _civ.DadosInspecao.ContemAnaliseGases = true;
                }

                if (_inspecao.AnaliseGasesGNV == null && _inspecao.AnaliseGasesCL != null)
                {
                    _civ.DadosInspecao.ContemAnaliseGases = false;
                }
            }

            #endregion

            #region DadosEdicao

            // History entries come first in their stored order and the current edit is appended
            // last; when there is neither, Edicoes is left unassigned.
            if ((_inspecao.Edicoes != null && _inspecao.Edicoes.Count > 0) || _edicaoAtual != null)
            {
                _civ.Edicoes = new List<DadosEdicao>();
                if (_inspecao.Edicoes != null)
                {
                    foreach (InspecaoEdicao inspecaoEdicao in _inspecao.Edicoes)
                    {
                        var dadosEdicao = new DadosEdicao
                        {
                            Acrescimo = inspecaoEdicao.Acrescimo,
                            Correcao = inspecaoEdicao.Correcao,
                            DataHora = FormatadorRelatorio.FormataDataHora(inspecaoEdicao.DataHora),
                            Detalhamento = FormatadorRelatorio.TrataCampoDocumento(inspecaoEdicao.Detalhamento),
                            Observacao = FormatadorRelatorio.TrataCampoDocumento(inspecaoEdicao.Observacao)
                        };
                        _civ.Edicoes.Add(dadosEdicao);
                    }
                }
                if (_edicaoAtual != null)
                {
                    var dadosEdicao = new DadosEdicao
                    {
                        Acrescimo = _edicaoAtual.Acrescimo,
                        Correcao = _edicaoAtual.Correcao,
                        DataHora = FormatadorRelatorio.FormataDataHora(_edicaoAtual.DataHora),
                        Detalhamento = FormatadorRelatorio.TrataCampoDocumento(_edicaoAtual.Detalhamento),
                        Observacao = FormatadorRelatorio.TrataCampoDocumento(_edicaoAtual.Observacao)
                    };
                    _civ.Edicoes.Add(dadosEdicao);
                }
            }

            #endregion

            #region ItensInspecionados

            // Both lists are always created, so the reports get empty lists rather than nothing
            // when there are no tests.
            _civ.DadosInspecao.ItensInspecionados = new List<GrupoTeste>();
            _civ.DadosRNC.Inconformidades = new List<GrupoTeste>();

            if (_inspecao.Todos != null)
            {
                // Tests are grouped by their item, and each group's code and name come from that
                // item.
                var gruposTeste =
                    _inspecao.Todos.GroupBy(t => t.Teste.Item).Select(
                        i => new {CodGrupo = i.Key.Codigo, NomeGrupo = i.Key.Nome, Testes = i});

                foreach (var itemInspecionado in gruposTeste)
                {
                    var grupo = new GrupoTeste
                    {
                        CodGrupo = itemInspecionado.CodGrupo,
                        NomeGrupo = itemInspecionado.NomeGrupo,
                        Itens = new List<ItemTeste>()
                    };

                    _civ.DadosInspecao.ItensInspecionados.Add(grupo);

                    // A parallel group is prepared for non-conformities but only joins the RNC
                    // list once one of its tests fails.
                    var grupoInc = new GrupoTeste
                    {
                        CodGrupo = itemInspecionado.CodGrupo,
                        NomeGrupo = itemInspecionado.NomeGrupo,
                        Itens = new List<ItemTeste>()
                    };

                    foreach (InspecaoTeste teste in itemInspecionado.Testes)
                    {
                        // An empty observation becomes an empty string rather than null.
                        string observacao = string.Empty;

                        if (!string.IsNullOrEmpty(teste.Observacao))
                        {
                            observacao = teste.Observacao;
                        }

                        // Every test goes into the inspection listing, whatever its result, with
                        // its result shown through the short-code table.
                        var itemTeste = new ItemTeste
                        {
                            CodGrupo = grupo.CodGrupo,
                            NomeItem = teste.Teste.Descricao,
                            Observacao = observacao,
                            Resultado = Enums.SiglasResultadoTeste()[teste.Resultado]
                        };
                        grupo.Itens.Add(itemTeste);
                        
                        // Failing tests are copied a second time into the non-conformity group.
                        if (teste.Resultado == ResultadoTeste.NaoConforme)
                        {
	                        // Adds the group on its first failing test only: if a group has three
	                        // failing tests, the check passes once and the later two just add
	                        // items to the same grupoInc.
	                        if (_civ.DadosRNC.Inconformidades.All(x => !(x.CodGrupo == grupoInc.CodGrupo)))
	                        {
	                            _civ.DadosRNC.Inconformidades.Add(grupoInc);
	                        }

	                        var itemInc = new ItemTeste
	                        {
	                            CodGrupo = grupo.CodGrupo,
	                            NomeItem = teste.Teste.Descricao,
	                            Observacao = observacao,
	                            Resultado = Enums.SiglasResultadoTeste()[teste.Resultado]
	                        };
	                        grupoInc.Itens.Add(itemInc);
                        }
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Requires the viewer properties to be assigned first; a conforming inspection prints
        /// front and back, while a failing one prints the non-conformity report and clears Frente
        /// and Verso so the caller can see they were not produced.
        /// </summary>
        public void GeraImpressao()
        {
            var gerador = new Gerador();

            if (_inspecao.Conforme)
            {
                // Left and top margins come from the parameters as decimals and are cast to
                // double; the third value is the top margin of the second copy.
                gerador.GeraCIV(Frente, _civ, (double) Parametro.Instancia.MargemEsquerdaCIVFrente,
                                (double) Parametro.Instancia.MargemSuperiorCIVFrente,
                                Parametro.Instancia.MargemTopoSegundaViaFrenteCIV);
                gerador.GeraCIVVerso(Verso, _civ, (double) Parametro.Instancia.MargemEsquerdaCIVVerso,
                                     (double) Parametro.Instancia.MargemSuperiorCIVVerso, Parametro.Instancia.MargemTopoSegundaViaVersoCIV);
            }
            else
            {
                gerador.GeraRNC(RNC, _civ);
                Frente = null;
                Verso = null;
            }
            // The inspection report is produced whatever the result.
            gerador.GeraRelatorioInspecao(Relatorio, _civ);
            // The supplement is generated only when the inspection's EdicaoAtual is set; otherwise
            // Suplemento is cleared.
            if (_inspecao.EdicaoAtual != null)
                gerador.GerarCIVSuplementacao(Suplemento, _civ);
            else Suplemento = null;
        }

        public void GeraImpressaoMascara(string caminho)
        {
        }
    }
}
