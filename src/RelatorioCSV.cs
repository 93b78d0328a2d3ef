/*
 * Turns one inspection record into the input object of an external CSV report generator and, when
 * a report is supplied, has that generator fill it. The constructor stores the inspection and the
 * preview and second-copy flags, then runs GeraDados at once. GeraDados builds each part of the
 * input in turn: header, type-specific data, document flags, observations, footer phrase,
 * registration data, images, owner, approved or failed items, and both vehicle blocks. The
 * Conforme flag decides which header, which result list and which footer wording are filled. Three
 * static helpers format the owner's document number, postal code and contact line.
 */
using System;
using System.Collections.Generic;
using GeradorCsvDominio;
using Microsoft.Reporting.WinForms;
using VistoriaPro.OIC.Negocio;
using VistoriaPro.OIC.Negocio.RG;

using VistoriaPro.OIC.Negocio.Enums;

using FormatadorRelatorio = UGC.Comum.Negocio.Dominio.FormatadorRelatorio;
using Documento = GeradorCsvDominio.Documento;
using InspecaoVeiculoCilindroGNV = VistoriaPro.OIC.Negocio.InspecaoVeiculoCilindroGNV;
using ResultadoTeste = GeradorCsvDominio.ResultadoTeste;

namespace VistoriaPro.OIC.Relatorios
{
    /// <summary>
    /// Has no public members apart from the constructor, so building an instance is the same as
    /// generating the report; the input built inside is not kept after the constructor returns.
    /// </summary>
    public class RelatorioCSV
    {
        /// <summary>
        /// Inspection read by every step of GeraDados; it is never changed here.
        /// </summary>
        private readonly InspecaoCSV _inspecao;
        /// <summary>
        /// When false, the document is marked as pending; nothing else depends on it.
        /// </summary>
        private readonly bool _preview;
        /// <summary>
        /// Chooses between first-copy and second-copy flags in the header, the footer and the
        /// document block.
        /// </summary>
        private readonly bool _segundaVia;

        /// <summary>
        /// All work happens during construction, so the fields must be assigned before GeraDados is
        /// called, since it reads them and not parameters.
        /// </summary>
        public RelatorioCSV(InspecaoCSV inspecao, LocalReport localreport, bool preview, bool segundaVia)
        {
            _inspecao = inspecao;
            _preview = preview;
            _segundaVia = segundaVia;

            // Gera o Relatório
            GeraDados(localreport);
        }

        /// <summary>
        /// Fills a new EntradaCSV section by section and passes it to the generator at the end; a
        /// null report still builds everything but skips generation.
        /// </summary>
        private void GeraDados(LocalReport localReport)
        {
            // GetValueOrDefault turns a missing number into 0, so later text shows "0" and the
            // zero checks further down treat a missing CSV number as absent.
            var numeroCsv = _inspecao.NumeroCSV.GetValueOrDefault();
            var digitoVerificador = _inspecao.DigitoVerificador.GetValueOrDefault();
            var numeroNaoConformidade = _inspecao.NumeroNaoConformidade.GetValueOrDefault();

            // Sections that no branch below assigns are left as EntradaCSV's constructor leaves
            // them.
            var entradaCSV = new EntradaCSV();

           // Approved inspections get the standard header; the two if blocks are exclusive, so
           // exactly one header is filled.
           if (_inspecao.Conforme)
            {
                // The check digit is padded to two places here (4 becomes "04") but is unpadded in
                // Documento.CodigoVerificador further down. The vehicle state comes from the
                // original vehicle data and is empty when there is none.
                entradaCSV.Cabecalho = new GeradorCsvDominio.Cabecalho
                {
                    VeiculoUF = _inspecao.VeiculoOriginal != null ? _inspecao.VeiculoOriginal.UF.Sigla : string.Empty,
                    Autorizacao_Id = _inspecao.NumeroAutorizacao.ToString(),
                    CSV_Id = numeroCsv.ToString(),
                    DataEmissao = _inspecao.DataEmissao.ToString("dd/MM/yyyy"),
                    AnoEmissaoDocumento = _inspecao.DataEmissao.Year.ToString(),
                    CodVerificador = digitoVerificador.ToString().PadLeft(2, '0'),
                    SegundaVia = _segundaVia,
                };
            }
           
            // Failed inspections get the non-conformity header, which carries the non-conformity
            // number instead of the CSV number.
            if (!_inspecao.Conforme)
            {
                entradaCSV.CabecalhoNaoConforme = new CabecalhoNaoConforme
                {
                    AnoEmissaoDocumento = _inspecao.DataEmissao.Year.ToString(),
                    DataEmissao = FormatadorRelatorio.FormataData(_inspecao.DataEmissao),
                    CodNaoConformidade = numeroNaoConformidade.ToString()
                };
            }

            //Inclusão da lista de Dados que dependem da Inspação.
            //Sinistrado, GNV ...
            if (_inspecao.CSVSinistrado || _inspecao.CSVGNVInicial || _inspecao.CSVGNVPeriodico)
            {
                // The list is created whenever one of the three CSV type flags is set, but it is
                // filled only when the inspection is also a claim (ESinistro) or a GNV one (EGNV);
                // otherwise it stays empty.
                entradaCSV.DadosEspecificos = new List<DadoEspecifico>();

                // Claim data takes precedence, so an inspection marked both as a claim and as GNV
                // shows only the claim rows.
                if (_inspecao.ESinistro)
                {
                    // A missing state of origin becomes an empty string rather than failing on the
                    // null.
                    var uf = _inspecao.Sinistro.UFOrigem == null ? string.Empty : _inspecao.Sinistro.UFOrigem.Sigla;
                    // Looks up the display text for the damage level in the table from
                    // Enums.TiposMonta; the Nenhuma level is shown as empty and is not looked up.
                    var monta = _inspecao.Sinistro.Monta == TipoMonta.Nenhuma ? string.Empty : Enums.TiposMonta()[_inspecao.Sinistro.Monta];

                    // Each DadoEspecifico is one printed row with up to two label and value pairs,
                    // all grouped under GrupoNome.
                    entradaCSV.DadosEspecificos.Add(new GeradorCsvDominio.DadoEspecifico
                    {
                        GrupoNome = "Sinistrados",
                        ItemDescricao_Coluna1 = "Tipo de Monta: ",
                        Conteudo_Coluna1 = monta,
                        ItemDescricao_Coluna2 = "Nº do BO/Similar: ",
                        Conteudo_Coluna2 = _inspecao.Sinistro.BOSimilar
                    });

                    entradaCSV.DadosEspecificos.Add(new GeradorCsvDominio.DadoEspecifico
                    {
                        GrupoNome = "Sinistrados",
                        ItemDescricao_Coluna1 = "UF de origem do veículo: ",
                        Conteudo_Coluna1 = uf,
                        ItemDescricao_Coluna2 = "Nº Nota Fiscal de compra: ",
                        Conteudo_Coluna2 = _inspecao.Sinistro.NotaFiscalCompra
                    });

                    // Last claim row uses only the first column.
                    entradaCSV.DadosEspecificos.Add(new GeradorCsvDominio.DadoEspecifico
                    {
                        GrupoNome = "Sinistrados",
                        ItemDescricao_Coluna1 = "Nº Nota Fiscal de reparo: ",
                        Conteudo_Coluna1 = _inspecao.Sinistro.NotaFiscalReparo
                    });
                }
                else if (_inspecao.EGNV)
                {
                    // Four GNV rows, each with two label and value pairs, describe the pressure
                    // reducer, the kit, the seal and installer, and the quality certificate.
                    entradaCSV.DadosEspecificos.Add(new GeradorCsvDominio.DadoEspecifico
                    {
                        GrupoNome = "GNV",
                        ItemDescricao_Coluna1 = "Marca do fabricante do redutor de pressão: ",
                        Conteudo_Coluna1 = _inspecao.GNV.MarcaRedutor,
                        ItemDescricao_Coluna2 = "Nº de série do redutor de pressão: ",
                        Conteudo_Coluna2 = _inspecao.GNV.NumeroSerieRedutor
                    });

                    entradaCSV.DadosEspecificos.Add(new GeradorCsvDominio.DadoEspecifico
                    {
                        GrupoNome = "GNV",
                        ItemDescricao_Coluna1 = "Nome da empresa detentora do CAGN: ",
                        Conteudo_Coluna1 = _inspecao.GNV.EmpresaDetentoraCAGN,
                        ItemDescricao_Coluna2 = "Nome do kit detentor do CAGN: ",
                        Conteudo_Coluna2 = _inspecao.GNV.KitCAGN
                    });

                    entradaCSV.DadosEspecificos.Add(new GeradorCsvDominio.DadoEspecifico
                    {
                        GrupoNome = "GNV",
                        ItemDescricao_Coluna1 = "Nº do Selo Gás Natural Veicular: ",
                        Conteudo_Coluna1 = _inspecao.GNV.NumeroSelo,
                        ItemDescricao_Coluna2 = "Identificação do Instalador registrado no Inmetro: ",
                        Conteudo_Coluna2 = _inspecao.GNV.Instalador

                    });

                    // The cylinder count comes from the collection itself, so it always matches
                    // the number of cylinder groups added below.
                    entradaCSV.DadosEspecificos.Add(new GeradorCsvDominio.DadoEspecifico
                    {
                        GrupoNome = "GNV",
                        ItemDescricao_Coluna1 = "Nº do Atestado de Qualidade: ",
                        Conteudo_Coluna1 = _inspecao.GNV.AtestadoQualidade,
                        ItemDescricao_Coluna2 = "Nº de cilindros: ",
                        Conteudo_Coluna2 = _inspecao.GNV.Cilindros.Count.ToString(),

                    });

                    // One-based counter used only to name each cylinder's group.
                    var cilindro = 1;

                    // Cilindros
                    foreach (InspecaoVeiculoCilindroGNV gnvCilindro in _inspecao.GNV.Cilindros)
                    {
                        // Groups are named "Cilindro1", "Cilindro2" and so on, in the collection's
                        // order, so each cylinder's rows stay together.
                        var descricaoGrupoCilindro = "Cilindro" + cilindro;
                        // Each cylinder adds three rows with two columns each; a fourth row is
                        // added only when a last requalification date exists.
                        entradaCSV.DadosEspecificos.Add(new GeradorCsvDominio.DadoEspecifico
                        {
                            GrupoNome = descricaoGrupoCilindro,
                            ItemDescricao_Coluna1 = "Nº da identificação da certificação do cilindro: ",
                            Conteudo_Coluna1 = gnvCilindro.Certificado,
                            ItemDescricao_Coluna2 = "Marca do fabricante do cilindro: ",
                            Conteudo_Coluna2 = gnvCilindro.Marca
                        });

                        // Capacity passes through TrataCampoDocumento, so blank capacities get
                        // that formatter's handling instead of raw text.
                        entradaCSV.DadosEspecificos.Add(new GeradorCsvDominio.DadoEspecifico
                        {
                            GrupoNome = descricaoGrupoCilindro,
                            ItemDescricao_Coluna1 = "Nº de série do cilindro: ",
                            Conteudo_Coluna1 = gnvCilindro.NumeroSerie,
                            ItemDescricao_Coluna2 = "Capacidade do cilindro (L): ",
                            Conteudo_Coluna2 = FormatadorRelatorio.TrataCampoDocumento(gnvCilindro.CapacidadeVolumetrica)
                        });

                        // Dates are shown by FormataMesAbreviado in its abbreviated month form,
                        // not as full dates.
                        entradaCSV.DadosEspecificos.Add(new GeradorCsvDominio.DadoEspecifico
                        {
                            GrupoNome = descricaoGrupoCilindro,
                            ItemDescricao_Coluna1 = "Data de fabricação do cilindro: ",
                            Conteudo_Coluna1 = FormatadorRelatorio.FormataMesAbreviado(gnvCilindro.Fabricacao),
                            ItemDescricao_Coluna2 = "Data limite para próxima requalificação: ",
                            Conteudo_Coluna2 = FormatadorRelatorio.FormataMesAbreviado(gnvCilindro.ProximaRequalificacao)
                        });

                        // Cylinders that were never requalified get no "last requalification" row,
                        // so their group has three rows, not four.
                        if (gnvCilindro.UltimaRequalificacao.HasValue)
                        {
                            entradaCSV.DadosEspecificos.Add(new GeradorCsvDominio.DadoEspecifico
                            {
                                GrupoNome = descricaoGrupoCilindro,
                                ItemDescricao_Coluna1 = "Data da última requalificação: ",
                                Conteudo_Coluna1 = FormatadorRelatorio.FormataMesAbreviado(gnvCilindro.UltimaRequalificacao)
                            });
                        }

                        // Advanced at the end of each pass so the next group gets the next number.
                        cilindro++;
                    }
                }
            }

            // The paired flags are set from the same bool and its negation, so exactly one of
            // Aprovado or Reprovado, one header copy flag and one footer copy flag is true.
            entradaCSV.Documento = new GeradorCsvDominio.Documento
            {
                NumeroCSV = numeroCsv.ToString(),
                DataInspecao = FormatadorRelatorio.FormataData(_inspecao.DataInspecao),
                DataEmissao = FormatadorRelatorio.FormataData(_inspecao.DataEmissao),
                DataVencimento = FormatadorRelatorio.FormataData(_inspecao.DataVencimento),
                NotaFiscal = _inspecao.NumeroNF,
                // Flags das Vias do Cabeçalho e Rodapé
                CabecarioNaoConformidade = !_inspecao.Conforme,
                CabecarioPrimeiraVia = _segundaVia == false,
                CabecarioSegundaVia = _segundaVia,
                Aprovado = _inspecao.Conforme,
                Reprovado = !_inspecao.Conforme,
                RodapePrimeiraVia = _segundaVia == false,
                RodapeSegundaVia = _segundaVia,

                PrimeiraVia = _segundaVia == false, //Notificação que Código de verificação será preenchido apenas quando for emitida a primeira via.
                Pendente = _preview == false,
                Aceito = true,
                Cancelado = false,
                Vencido = false, //O CSV Apenas é mostrado ao cliente quando ainda está com validade.
                DadosEspecificos =
                    _inspecao.CSVSinistrado || _inspecao.CSVGNVPeriodico || _inspecao.CSVGNVInicial, //Apenas mostrar esta seção caso um dos tipos especificos de CSV tenha sido selecionado.
                Observacao = "",
                CodigoVerificador = digitoVerificador.ToString()
            };

            // Observations are built from the user text, then up to three extra lines, each
            // preceded by a newline only if something comes before it.
            var observacao = _inspecao.Observacao ?? string.Empty;

            // The Mercosur certificate line is added only when a CITV record exists and its number
            // is not zero; the number follows the "BR" prefix.
            if (_inspecao.CITV != null && _inspecao.CITV.NumeroCITV != 0)
            {
                if (!string.IsNullOrEmpty(observacao))
                    observacao += Environment.NewLine;

                observacao += "Certificado de Revisão Técnica de Veículos de Transporte de Passageiros e Carga no Mercosul: BR" + _inspecao.CITV.NumeroCITV;
            }

            // On non-conformity documents the CSV number is also written into the observations,
            // padded to nine digits and a two-digit check: CSV 123 with check digit 4 reads
            // "Número do CSV: 000000123-04".
            if (numeroNaoConformidade > 0)
            {
                if (!string.IsNullOrEmpty(observacao))
                    observacao += Environment.NewLine;

                observacao += string.Format(
                    "Número do CSV: {0}-{1}",
                    numeroCsv.ToString().PadLeft(9, '0'),
                    digitoVerificador.ToString().PadLeft(2, '0'));
            }

            // The GNV requalification note is added only when there is no CSV number. It gets the
            // original observation text, not the text built so far.
            if (numeroCsv == 0 && _inspecao.EGNV)
            {
                if (!string.IsNullOrEmpty(observacao))
                    observacao += Environment.NewLine;

                observacao += _inspecao.GNV.ObservacaoRequalificacaoCilindros(_inspecao.DataInspecao, _inspecao.Observacao);
            }

            // Approved: "CSV Nº. " plus number, hyphen and check digit, for example "CSV Nº.
            // 123-4". Failed: "Doc. No. " plus the non-conformity number. Both end with "/" and
            // the emission year.
            entradaCSV.Documento.FraseRodape = (_inspecao.Conforme ? "CSV Nº. " + numeroCsv + "-" + digitoVerificador
                                                               : "Doc. No. " + numeroNaoConformidade) + "/" + _inspecao.DataEmissao.Year;

            // Formatando campos nulos ou em branco.
            entradaCSV.Inspecao = new GeradorCsvDominio.Inspecao
            {
                DescricaoTipoCSV = FormatadorRelatorio.TrataCampoDocumentoNI(VistoriaPro.OIC.Negocio.Enums.Enums.TiposCSV()[_inspecao.Tipo]),
                DataInspecao = FormatadorRelatorio.FormataDataHora(_inspecao.DataInspecao),
                DataEmissao = FormatadorRelatorio.FormataDataHora(_inspecao.DataEmissao),
                DataVencimento = FormatadorRelatorio.FormataDataHora(_inspecao.DataVencimento),
                NumeroNotaFiscal = _inspecao.NumeroNF,
                Observacoes = observacao
            };

            // Issuer data comes from the shared Orgao.Instancia, not from the inspection;
            // inspector and technical lead fall back to empty strings when absent.
            entradaCSV.DadosCadastrais = new GeradorCsvDominio.DadosCadastrais
            {
                NomeFantasia = FormatadorRelatorio.TrataCampoDocumentoNI(Orgao.Instancia.NomeFantasia),
                CpfCnpj = TrataCnpj(FormatadorRelatorio.TrataCampoDocumentoNI(Orgao.Instancia.CNPJ)),
                Inspetor = _inspecao.Inspetor != null ? _inspecao.Inspetor.Nome : string.Empty,
                InspetorCREA = _inspecao.Inspetor != null ? _inspecao.Inspetor.CREA : string.Empty,
                ResponsavelTecnico = _inspecao.ResponsavelTecnico != null ? _inspecao.ResponsavelTecnico.Nome : string.Empty,
                ResponsavelTecnicoCREA = _inspecao.ResponsavelTecnico != null ? _inspecao.ResponsavelTecnico.CREA : string.Empty
            };

            // Three photos, front, rear and panoramic, go through TrataImagem; InspecaoMovelCSV is
            // read without a null check.
            entradaCSV.ImagensVeiculo = new GeradorCsvDominio.ImagensVeiculo
            {
                Imagem1 = FormatadorRelatorio.TrataImagem(_inspecao.InspecaoMovelCSV.FotoDianteira),
                Imagem2 = FormatadorRelatorio.TrataImagem(_inspecao.InspecaoMovelCSV.FotoTraseira),
                Imagem3 = FormatadorRelatorio.TrataImagem(_inspecao.InspecaoMovelCSV.FotoPanoramica)
            };
            // This image section is always left null for this report.
            entradaCSV.Imagens282 = null;
         
            // The owner's document is the CNPJ when it is filled and the CPF otherwise, then
            // formatted by TrataCnpj by its length.
            entradaCSV.Proprietario = new GeradorCsvDominio.Proprietario
            {
                Nome = FormatadorRelatorio.TrataCampoDocumentoNI(_inspecao.Proprietario),
                Cpf_Cnpj = TrataCnpj(FormatadorRelatorio.TrataCampoDocumentoNI(!string.IsNullOrEmpty(_inspecao.CNPJ) ? _inspecao.CNPJ : _inspecao.CPF)),
                Endereco = FormatadorRelatorio.TrataCampoDocumentoNI(_inspecao.Endereco),
                Municipio = FormatadorRelatorio.TrataCampoDocumentoNI(_inspecao.Municipio),
                UF = FormatadorRelatorio.TrataCampoDocumentoNI(_inspecao.UF),
                CEP = TrataCep(FormatadorRelatorio.TrataCampoDocumentoNI(_inspecao.CEP)),
                Telefone = TrataTelefoneFaxEmail(_inspecao.Telefone, _inspecao.Fax, _inspecao.Email)
            };

           // Approved inspections list only the scope names; a null Escopos collection leaves the
           // list empty but not null.
           if (_inspecao.Conforme)
            {
                // The list is created before the null check, so the report gets an empty list
                // rather than null when there are no scopes.
                entradaCSV.EscoposAprovados = new List<ResultadoTeste>();
                if (_inspecao.Escopos != null)
                {
                    foreach (Escopo escopo in _inspecao.Escopos)
                    {
                        entradaCSV.EscoposAprovados.Add(new ResultadoTeste
                        {
                            Escopo_Descricao = escopo.Nome
                        });
                    }
                }
               
            }
          
            
            if (!_inspecao.Conforme)
            {
                entradaCSV.TestesReprovados = new List<ResultadoTeste>();
                foreach (var inspecaoTeste in _inspecao.Todos)
                {
                    entradaCSV.TestesReprovados.Add(new ResultadoTeste
                    {
                        Grupo_Descricao = inspecaoTeste.Teste.Item.Grupo.Nome,
                        Grupo_Id = inspecaoTeste.Teste.Item.Grupo.Codigo,
                        GrupoItens_Descricao = inspecaoTeste.Teste.Item.Nome,
                        GrupoItens_Id = inspecaoTeste.Teste.Item.Codigo,
                        Teste_Descricao = inspecaoTeste.Teste.Defeito ?? inspecaoTeste.Teste.Descricao,
                        Teste_Id = inspecaoTeste.Teste.Codigo
                    });
                }
            }

            // Original vehicle data is read without null checks on Especie, Tipo, Cor or
            // Combustivel, unlike the current vehicle below; only Marca and Placa have "N/I"
            // fallbacks, and Tara and Carrocaria are always null.
            if (_inspecao.VeiculoOriginal != null)
            {
                entradaCSV.VeiculoDadosOriginais = new GeradorCsvDominio.Veiculo
                {
                    Especie = _inspecao.VeiculoOriginal.Especie.Nome,
                    Tipo = _inspecao.VeiculoOriginal.Tipo.Nome,
                    Marca = _inspecao.VeiculoOriginal.Marca != null ? _inspecao.VeiculoOriginal.Marca.Nome : "N/I",
                    Placa = string.IsNullOrEmpty(_inspecao.VeiculoOriginal.Placa) ? "N/I" : _inspecao.VeiculoOriginal.Placa.Valor,
                    Potencia = _inspecao.VeiculoOriginal.Potencia + "cv",
                    Cilindradas = _inspecao.VeiculoOriginal.Cilindradas + "cc",
                    Cor = _inspecao.VeiculoOriginal.Cor.Nome,
                    Combustivel = _inspecao.VeiculoOriginal.Combustivel.Nome,
                    CapPassageiros = _inspecao.VeiculoOriginal.CapacidadePassageiros.ToString(),
                    CapCarga = _inspecao.VeiculoOriginal.CapacidadeCarga + " t",
                    PBT = _inspecao.VeiculoOriginal.PBT + " t",
                    CMT = _inspecao.VeiculoOriginal.CMT + " t",
                    Tara = null,
                    AnoFabricacao = _inspecao.VeiculoOriginal.AnoFabricacao.ToString(),
                    AnoModelo = _inspecao.VeiculoOriginal.AnoModelo.ToString(),
                    Carrocaria = null,
                    Chassi = _inspecao.VeiculoOriginal.Chassi
                };
            }
            else
            {
                // Without original vehicle data every text field becomes "N/I" and every number
                // "0", with no units, so the report never gets a null vehicle block.
                entradaCSV.VeiculoDadosOriginais = new GeradorCsvDominio.Veiculo
                {
                    Especie = "N/I",
                    Tipo = "N/I",
                    Marca = "N/I",
                    Placa = "N/I",
                    Potencia = "0",
                    Cilindradas = "0",
                    Cor = "N/I",
                    Combustivel = "N/I",
                    CapPassageiros = "0",
                    CapCarga = "0",
                    PBT = "0",
                    CMT = "0",
                    Tara = null,
                    AnoFabricacao = "0",
                    AnoModelo = "0",
                    Carrocaria = "N/I",
                    Chassi = "N/I"
                };
            }

            if (_inspecao.Veiculo != null)
            {
                // Current vehicle: each lookup object is checked for null and replaced by "N/I",
                // and Tara and Carrocaria are filled here, unlike in the original block.
                entradaCSV.Veiculo = new GeradorCsvDominio.Veiculo
                {
                    Especie = _inspecao.Veiculo.Especie != null ? _inspecao.Veiculo.Especie.Nome : "N/I",
                    Tipo = _inspecao.Veiculo.Tipo != null ? _inspecao.Veiculo.Tipo.Nome : "N/I",
                    Marca = _inspecao.Veiculo.Marca != null ? _inspecao.Veiculo.Marca.Nome : "N/I",
                    Placa = string.IsNullOrEmpty(_inspecao.Veiculo.Placa) ? "N/I" : _inspecao.Veiculo.Placa.ToString(),
                    Potencia = _inspecao.Veiculo.Potencia + "cv",
                    Cilindradas = _inspecao.Veiculo.Cilindradas + "cc",
                    Cor = _inspecao.Veiculo.Cor != null ? _inspecao.Veiculo.Cor.Nome : "N/I",
                    Combustivel = _inspecao.Veiculo.Combustivel != null ? _inspecao.Veiculo.Combustivel.Nome : "N/I",
                    CapPassageiros = _inspecao.Veiculo.CapacidadePassageiros.ToString(),
                    CapCarga = _inspecao.Veiculo.CapacidadeCarga + " t",
                    PBT = _inspecao.Veiculo.PBT + " t",
                    CMT = _inspecao.Veiculo.CMT + " t",
                    Tara = _inspecao.Veiculo.Tara + " t",
                    AnoFabricacao = _inspecao.Veiculo.AnoFabricacao.ToString(),
                    AnoModelo = _inspecao.Veiculo.AnoModelo.ToString(),
                    Carrocaria = _inspecao.Veiculo.Carrocaria != null ? _inspecao.Veiculo.Carrocaria.Nome : "N/I",
                    Chassi = _inspecao.Veiculo.Chassi ?? "N/I"
                };
            }
            else
            {
                // Same placeholders as the original block's fallback, except that Tara is "0" here
                // rather than null.
                entradaCSV.Veiculo = new GeradorCsvDominio.Veiculo
                {
                    Especie = "N/I",
                    Tipo = "N/I",
                    Marca = "N/I",
                    Placa = "N/I",
                    Potencia = "0",
                    Cilindradas = "0",
                    Cor = "N/I",
                    Combustivel = "N/I",
                    CapPassageiros = "0",
                    CapCarga = "0",
                    PBT = "0",
                    CMT = "0",
                    Tara = "0",
                    AnoFabricacao = "0",
                    AnoModelo = "0",
                    Carrocaria = "N/I",
                    Chassi = "N/I"
                };
            }

            // Generation needs a report; with null the input is built and then discarded.
            if (localReport != null)
            {
                // A new generator is created per call and given the report and the finished input;
                // all sections must be assigned before this point.
                var gerador = new GeradorCSV.Gerador();
                gerador.Gerar(localReport, entradaCSV);
            }
        }

        /// <summary>
        /// Chooses the mask by length: 11 characters give 123.456.789-01, 14 give
        /// 12.345.678/0001-95, and 15 give 3.3.3/4-2 groups. Any other length, including the
        /// placeholder, is returned unchanged. The input must not be null because Length is read
        /// directly.
        /// </summary>
        private static string TrataCnpj(string cnpj)
        {
            var novoCnpj = cnpj;
            // The length checks are exclusive, so at most one mask applies; the input is assumed
            // to hold digits only, as separators would change its length.
            if (cnpj.Length == 11)
                novoCnpj = cnpj.Substring(0, 3) + "." + cnpj.Substring(3, 3) + "." + cnpj.Substring(6, 3) + "-" + cnpj.Substring(9, 2);

            if (cnpj.Length == 14)
                novoCnpj = cnpj.Substring(0, 2) + "." + cnpj.Substring(2, 3) + "." + cnpj.Substring(5, 3) + "/" + cnpj.Substring(8, 4) + "-" + cnpj.Substring(12, 2);

            if (cnpj.Length == 15)
                novoCnpj = cnpj.Substring(0, 3) + "." + cnpj.Substring(3, 3) + "." + cnpj.Substring(6, 3) + "/" + cnpj.Substring(9, 4) + "-" + cnpj.Substring(13, 2);

            return novoCnpj;
        }

        /// <summary>
        /// Formats an eight-digit postal code as 12.345-678. Any value other than "N/I" is cut with
        /// Substring(5, 3), so it needs at least eight characters or Substring throws.
        /// </summary>
        private static string TrataCep(string cep)
        {
            var novoCep = cep;
            if (cep != "N/I")
            {
                novoCep = cep.Substring(0, 2) + "." + cep.Substring(2, 3) + "-" + cep.Substring(5, 3);
            }
            return novoCep;
        }

        /// <summary>
        /// Joins phone, fax and email with "/", leaving out empty parts, and returns "N/I" only
        /// when all three are null or empty.
        /// </summary>
        private static string TrataTelefoneFaxEmail(string telefone, string fax, string email)
        {
            if (string.IsNullOrEmpty(telefone) && string.IsNullOrEmpty(fax) && string.IsNullOrEmpty(email))
                return "N/I";

            // Example: phone "1111", fax "2222" and no email give "1111/2222"; only a fax "2222"
            // gives "2222".
            var newTelEmail = !string.IsNullOrEmpty(telefone) ? telefone : "";
            // A separator is added only when text already exists and the next part is filled, so
            // the result never starts with "/" and never has two in a row.
            newTelEmail += newTelEmail != string.Empty && !string.IsNullOrEmpty(fax) ? "/" : "";
            // Concatenating a null fax adds nothing, so a null fax behaves the same as an empty
            // one.
            newTelEmail += fax != string.Empty ? fax : "";
            newTelEmail += newTelEmail != string.Empty && !string.IsNullOrEmpty(email) ? "/" : "";
            // Email is appended last, after an optional separator, so it always ends the line when
            // present.
            newTelEmail += email != string.Empty ? email : "";

            return newTelEmail;
        }
    }
}
