/*
 * Builds the data input for a decontamination certificate from one InspecaoDescontaminacao and,
 * when a LocalReport is supplied, passes it to Gerador to render into that report. All the work
 * happens inside the constructor, which stores the report and the inspection and then runs
 * GeraDados. GeraDados fills an EntradaCertificadoDescontaminacao with three sections: company,
 * client and inspection. Company details come from the Orgao.Instancia and Parametro.Instancia
 * singletons, and client and inspection details come from the inspection. Most text values pass
 * through FormatadorRelatorio helpers before they are stored. PopulaCompartimento places
 * per-compartment values into the numbered columns of the compartment table rows.
 */
using GeradorCertificadoDescontaminacao;
using GeradorCertificadoDescontaminacaoDominio;
using Microsoft.Reporting.WinForms;
using UGC.Comum.Negocio.Dominio;
using VistoriaPro.OIC.Negocio;

namespace VistoriaPro.OIC.Relatorios
{
    /// <summary>
    /// The constructor is the only public member, and rendering happens as a side effect of
    /// creating an instance. Creating two instances for the same report calls the generator twice.
    /// </summary>
    public class RelatorioDescontaminacao
    {
        /// <summary>
        /// This is the report to render into. It may be null, in which case the input is assembled
        /// but handed to no generator.
        /// </summary>
        private readonly LocalReport _localReport;
        private readonly InspecaoDescontaminacao _descontaminacao;
        public RelatorioDescontaminacao(LocalReport localReport, InspecaoDescontaminacao inspecao)
        {
            // Both fields must be assigned before GeraDados runs because it reads them, which is
            // why the call comes last.
            _descontaminacao = inspecao;
            _localReport = localReport;
            GeraDados();
        }
        /// <summary>
        /// Writes conteudo into the column numbered numero of one table row. Only the numbers 1 to
        /// 6 map to a column, and any other number, such as a seventh compartment, is ignored
        /// without error. A certificate therefore shows at most six compartments.
        /// </summary>
        private void PopulaCompartimento(GeradorCertificadoDescontaminacaoDominio.Compartimento compart, int numero, string conteudo)
        {
            if (numero == 1)
            {
                compart.Compartimento1 = conteudo;
            }
            else if (numero == 2)
            {
                compart.Compartimento2 = conteudo;
            }
            else if (numero == 3)
            {
                compart.Compartimento3 = conteudo;
            }
            else if (numero == 4)
            {
                compart.Compartimento4 = conteudo;
            }
            else if (numero == 5)
            {
                compart.Compartimento5 = conteudo;
            }
            else if (numero == 6)
            {
                compart.Compartimento6 = conteudo;
            }
        }
        private void GeraDados()
        {
            // Every list is created up front so the report receives empty collections rather than
            // null when the inspection has no purposes, processes, compartments or notes.
            EntradaCertificadoDescontaminacao entrada = new EntradaCertificadoDescontaminacao();
            entrada.Inspecao = new GeradorCertificadoDescontaminacaoDominio.Inspecao();
            entrada.Empresa = new Empresa();
            entrada.Cliente = new Cliente();
            entrada.Inspecao.Finalidades = new System.Collections.Generic.List<Finalidade>();
            entrada.Inspecao.Processos = new System.Collections.Generic.List<Processo>();
            entrada.Inspecao.DetectorGases = new System.Collections.Generic.List<DetectorGases>();
            entrada.Inspecao.DadosExplosimetro = new System.Collections.Generic.List<Explosimetro>();
            entrada.Inspecao.DadosOximetro = new System.Collections.Generic.List<Oximetro>();
            entrada.Inspecao.Lacres = new System.Collections.Generic.List<Lacre>();
            entrada.Inspecao.Compartimentos = new System.Collections.Generic.List<GeradorCertificadoDescontaminacaoDominio.Compartimento>();
            entrada.Inspecao.Notas = new System.Collections.Generic.List<Nota>();

            // The logo comes from the global parameters, not from the inspection.
            entrada.Empresa.LogoEmpresa = FormatadorRelatorio.TrataImagem(Parametro.Instancia.Logo);
           
            //finalidade
            if (_descontaminacao.FinalidadeCapacitacao)
            {
                Finalidade finalidade = new Finalidade();
                finalidade.NomeFinalidade = "Capacitação";
                entrada.Inspecao.Finalidades.Add(finalidade);
            }

            if (_descontaminacao.FinalidadeVerificacaoMetrologica)
            {
                var finalidade = new Finalidade();
                finalidade.NomeFinalidade = "Verificação Metrológica";
                entrada.Inspecao.Finalidades.Add(finalidade);
            }

            // Any non-null text adds a purpose entry, even an empty string. The list holds at most
            // three entries, always in the order capacitation, metrological verification, other.
            if (_descontaminacao.FinalidadeOutros != null)
            {
                var finalidade = new Finalidade();
                finalidade.NomeFinalidade = _descontaminacao.FinalidadeOutros;
                entrada.Inspecao.Finalidades.Add(finalidade);
            }


            //Processo 
            if (_descontaminacao.ProcessoExaustao)
            {
                var processo = new Processo();
                processo.NomeProcesso = "Exaustão";
                entrada.Inspecao.Processos.Add(processo);
            }

            if (_descontaminacao.ProcessoVentilacaoForcada)
            {
                var processo = new Processo();
                processo.NomeProcesso = "Ventilação Forçada";
                entrada.Inspecao.Processos.Add(processo);
            }

            if (_descontaminacao.ProcessoAplicacaoAgua)
            {
                var processo = new Processo();
                processo.NomeProcesso = "Aplicação de Água";
                entrada.Inspecao.Processos.Add(processo);
            }

            // As with purposes, any non-null text adds an entry, so the process list holds up to
            // four entries in a fixed order.
            if (_descontaminacao.ProcessoOutros != null)
            {
                var processo = new Processo();
                processo.NomeProcesso = _descontaminacao.ProcessoOutros;
                entrada.Inspecao.Processos.Add(processo);
            }

            //Detector de Gases
            var detector = new DetectorGases();
            // The gas detector, explosimeter and oximeter each always receive exactly one entry,
            // even when their fields are empty, so each of those report tables has a single row.
            detector.Descricao = FormatadorRelatorio.TrataCampoDocumento(_descontaminacao.DescricaoDetectorGases);
            detector.DataCalibracao = FormatadorRelatorio.FormataData(_descontaminacao.DataCalibracaoGases);
            entrada.Inspecao.DetectorGases.Add(detector);

            //Explosimetro
            var explosimetro = new Explosimetro();
            explosimetro.Descricao = FormatadorRelatorio.TrataCampoDocumento(_descontaminacao.DescricaoExplosimetro);
            explosimetro.NumeroSerie = FormatadorRelatorio.TrataCampoDocumento(_descontaminacao.NumeroSerieExplosimetro);
            explosimetro.DataCalibracao = FormatadorRelatorio.FormataData(_descontaminacao.DataCalibracaoExplosimetro);
            entrada.Inspecao.DadosExplosimetro.Add(explosimetro);

            //oximetro
            var oximetro = new Oximetro();
            oximetro.Descricao = FormatadorRelatorio.TrataCampoDocumento(_descontaminacao.DescricaoOximetro);
            oximetro.NumeroSerie = FormatadorRelatorio.TrataCampoDocumento(_descontaminacao.NumeroSerieOximetro);
            oximetro.DataCalibracao = FormatadorRelatorio.FormataData(_descontaminacao.DataCalibracaoOximetro);
            entrada.Inspecao.DadosOximetro.Add(oximetro);

            //Lacre
            var lacre = new Lacre();
            // The seal list always receives one entry. It reads SIM with the seal number when
            // NumeroLacre is non-null, and NÃO with no number otherwise.
            if (_descontaminacao.NumeroLacre != null)
            {
                lacre.Contem = "SIM";
                lacre.Numero = _descontaminacao.NumeroLacre;
                entrada.Inspecao.Lacres.Add(lacre);
            }
            else
            {
                lacre.Contem = "NÃO";
                entrada.Inspecao.Lacres.Add(lacre);
            }

            // When Compartimentos is null the table list stays empty, not even the row labels are
            // added.
            if (_descontaminacao.Compartimentos != null)
            {
                // The compartment table is transposed. Each of these five objects is one row named
                // by Item, and each inspection compartment fills one numbered column across all
                // five rows.
                var volume = new GeradorCertificadoDescontaminacaoDominio.Compartimento { Item = "Volume(m³)" };
                var ultimoProduto = new GeradorCertificadoDescontaminacaoDominio.Compartimento { Item = "Último Produto Perigoso" };
                var on = new GeradorCertificadoDescontaminacaoDominio.Compartimento { Item = "Nº ONU" };
                var risco = new GeradorCertificadoDescontaminacaoDominio.Compartimento { Item = "Classe de Risco" };
                var tempo = new GeradorCertificadoDescontaminacaoDominio.Compartimento { Item = "Tempo (minutos)" };
                entrada.Inspecao.Compartimentos.AddRange(new System.Collections.Generic.List<GeradorCertificadoDescontaminacaoDominio.Compartimento>() {volume,
                                                                             ultimoProduto,
                                                                             on,
                                                                             risco,
                                                                             tempo});

                // Example with two compartments: i = 0 and 1 pass numbers 1 and 2, filling
                // Compartimento1 and Compartimento2 in all five rows, while columns 3 to 6 stay
                // unset. The last product value is stored as given, while the other values go
                // through formatters.
                for (int i = 0; i < _descontaminacao.Compartimentos.Count; i++)
                {
                    PopulaCompartimento(volume, i + 1, FormatadorRelatorio.FormataDecimal(_descontaminacao.Compartimentos[i].Volume));
                    PopulaCompartimento(ultimoProduto, i + 1, _descontaminacao.Compartimentos[i].UltimoProdutoPerigoso);
                    PopulaCompartimento(on, i + 1, FormatadorRelatorio.TrataCampoDocumento(_descontaminacao.Compartimentos[i].ONU));
                    PopulaCompartimento(risco, i + 1, FormatadorRelatorio.TrataCampoDocumento(_descontaminacao.Compartimentos[i].ClasseRisco));
                    PopulaCompartimento(tempo, i + 1, FormatadorRelatorio.TrataCampoDocumento(_descontaminacao.Compartimentos[i].Tempo));
                }
            }

            //Nota
            if (_descontaminacao.Notas != null)
            {
                // The whole notes text goes into a single Nota entry; it is not split into
                // several.
                var nt = new Nota();
                nt.DescircaoNota = _descontaminacao.Notas;
                entrada.Inspecao.Notas.Add(nt);
            }



            // The company section is read from the Orgao.Instancia singleton rather than from the
            // inspection, so every certificate built here shows the same issuing company.
            entrada.Empresa.CEP = FormatadorRelatorio.TrataCampoDocumento(Orgao.Instancia.CEP);
            entrada.Empresa.Cidade = Orgao.Instancia.Municipio.Nome;
            entrada.Empresa.CNPJ = NumeroCNPJ.Formatar(Orgao.Instancia.CNPJ);
            entrada.Empresa.Email = Orgao.Instancia.Email;
            entrada.Empresa.Endereco = FormatadorRelatorio.TrataCampoDocumento(Orgao.Instancia.Endereco);
            entrada.Empresa.Fax = NumeroTelefone.Formatar(Orgao.Instancia.Fax);
            entrada.Empresa.Fone = NumeroTelefone.Formatar(Orgao.Instancia.Telefone);
            // Produces the label "Nº do Reg. " followed by the registration number formatted by
            // FormataInteiro.
            entrada.Empresa.NumeroRegistro = string.Format("Nº do Reg. {0}", FormatadorRelatorio.FormataInteiro(Orgao.Instancia.NumeroDescontaminador));
            entrada.Empresa.RazaoSocial = Orgao.Instancia.RazaoSocial;
            entrada.Empresa.UF = Orgao.Instancia.Municipio.UF.Sigla;
           
            entrada.Cliente.CEPCliente = FormatadorRelatorio.TrataCampoDocumento(_descontaminacao.CEP);
            entrada.Cliente.CidadeCliente = FormatadorRelatorio.TrataCampoDocumento(_descontaminacao.Municipio);
            // The client document shows the formatted CPF when NumeroCPF.Validar accepts it.
            // Otherwise it falls back to the formatted CNPJ, even when the CNPJ is also missing.
            entrada.Cliente.CPFCliente = NumeroCPF.Validar(_descontaminacao.CPF)
                                              ? NumeroCPF.Formatar(_descontaminacao.CPF)
                                              : NumeroCNPJ.Formatar(_descontaminacao.CNPJ);
            entrada.Cliente.EnderecoCliente = FormatadorRelatorio.TrataCampoDocumento(_descontaminacao.Endereco);
            entrada.Cliente.FaxCliente = NumeroTelefone.Formatar(_descontaminacao.Fax);
            entrada.Cliente.FoneCliente = NumeroTelefone.Formatar(_descontaminacao.Telefone);
            entrada.Cliente.NomeCliente = FormatadorRelatorio.TrataCampoDocumento(_descontaminacao.Proprietario);
            // Unlike most client fields, the state code is read directly from the inspection's UF
            // without a formatter.
            entrada.Cliente.UFCliente = _descontaminacao.UF.Sigla;
            entrada.Cliente.Equipamento = FormatadorRelatorio.TrataCampoDocumento(_descontaminacao.Equipamento);

            entrada.Inspecao.FraseAprovacao = FormatadorRelatorio.TrataCampoDocumento(_descontaminacao.FraseAprovacao);
            entrada.Inspecao.NomeCondutor = FormatadorRelatorio.TrataCampoDocumento(_descontaminacao.NomeCondutor);
            // An absent or empty plate becomes an empty string; otherwise its Valor is used.
            entrada.Cliente.Placa = string.IsNullOrEmpty(_descontaminacao.Placa) ? string.Empty : _descontaminacao.Placa.Valor;
            entrada.Inspecao.ProcedimentoAplicavel = FormatadorRelatorio.TrataCampoDocumento(_descontaminacao.Procedimentos);
            entrada.Inspecao.RegulamentacaoTecAplicavel = FormatadorRelatorio.TrataCampoDocumento(_descontaminacao.DocumentosReferencia);
            // A missing technical manager gives an empty name instead of a null reference.
            entrada.Inspecao.ResponsavelTecnico = _descontaminacao.ResponsavelTecnico == null ? string.Empty : _descontaminacao.ResponsavelTecnico.Nome;
            entrada.Inspecao.RGCondutor = FormatadorRelatorio.TrataCampoDocumento(_descontaminacao.RGCondutor);

            entrada.Inspecao.Observacoes = FormatadorRelatorio.TrataCampoDocumento(_descontaminacao.Observacao);
            // As with the technical manager, a missing inspector leaves the operator name empty.
            entrada.Inspecao.Operador = _descontaminacao.Inspetor == null ? string.Empty : _descontaminacao.Inspetor.Nome;
            // The document title is fixed here and is not taken from the inspection.
            entrada.Inspecao.TituloDocumento = "CERTIFICADO DE DESCONTAMINAÇÃO";
            // The issue and expiry dates go through the same FormataData helper as the calibration
            // dates above.
            entrada.Inspecao.DataEmissao = FormatadorRelatorio.FormataData(_descontaminacao.DataEmissao);
            entrada.Inspecao.DataValidade = FormatadorRelatorio.FormataData(_descontaminacao.DataVencimento);
            entrada.Inspecao.Declaracao1 = FormatadorRelatorio.TrataCampoDocumento(_descontaminacao.Declaracao1);
            entrada.Inspecao.Declaracao2 = FormatadorRelatorio.TrataCampoDocumento(_descontaminacao.Declaracao2);
            entrada.Inspecao.NumeroCertificado = FormatadorRelatorio.TrataCampoDocumento(_descontaminacao.NumeroDescontaminacao);
            entrada.Inspecao.NumeroOS = FormatadorRelatorio.TrataCampoDocumento(_descontaminacao.NumeroOS);
            entrada.Inspecao.RefModeloRelarorio = FormatadorRelatorio.TrataCampoDocumento(_descontaminacao.ReferenciaModelo);
            
            // Without a report, the assembled input is discarded, and constructing the object has
            // no visible effect.
            if (_localReport != null)
            {
                Gerador gerador = new Gerador();
                // The complete input is passed only after every section has been filled, so the
                // generator never sees a partly built certificate.
                gerador.GerarCertificadoDescontaminacao(_localReport, entrada);

            }
        }
    }
}
