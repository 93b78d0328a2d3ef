/*
 * Defines the nested input for the inspection report (CI) and a one-call generator for it. A
 * caller builds EntradaCI, sets the display and suppression flags in PropriedadesDocumento, and
 * fills the organ, owner, vehicle and inspection sections. It then attaches the optional
 * measurement sections and the nonconformity list and passes the whole object with a LocalReport
 * to Gerador.Gerar. The classes hold data only and do no checks or calculations, so keeping the
 * flags and sections consistent is the caller's job.
 */
using System.Collections.Generic;
using Microsoft.Reporting.WinForms;
using VistoriaPro.OIC.Relatorios.Geradores;

namespace GeradorCIDominio
{
    /// <summary>
    /// The core sections start as empty instances, so a caller can write entrada.Inspecao.NumeroCI
    /// = "1234" without creating the section first. ComponentesGNV and the measurement sections
    /// start null and stay so until assigned. Inconformidades starts as an empty list.
    /// </summary>
    public class EntradaCI
    {
        public PropriedadesDocumento PropriedadesDocumento { get; set; } = new PropriedadesDocumento();
        public Organismo Organismo { get; set; } = new Organismo();
        public Proprietario Proprietario { get; set; } = new Proprietario();
        public DadosVeiculo DadosAtuaisVeiculo { get; set; } = new DadosVeiculo();
        /// <summary>
        /// Same type as DadosAtuaisVeiculo but a separate instance, so the current and original
        /// vehicle data can differ field by field.
        /// </summary>
        public DadosVeiculo DadosOriginaisVeiculo { get; set; } = new DadosVeiculo();
        public Inspecao Inspecao { get; set; } = new Inspecao();
        public GNV GNV { get; set; } = new GNV();
        /// <summary>
        /// Unlike the sections around it, this list starts null, so assign a list before adding
        /// components.
        /// </summary>
        public List<GNVComponente> ComponentesGNV { get; set; }
        public AnaliseGases AnaliseGases { get; set; }
        public Opacidade Opacidade { get; set; }
        public LinhaMecanizada LinhaInspecaoMecanizada { get; set; }
        public Frenometro Frenometro { get; set; }
        public FrenagemMotocicleta FrenagemMotocicleta { get; set; }
        public List<ItemInspecao> Inconformidades { get; set; } = new List<ItemInspecao>();
    }

    /// <summary>
    /// The default value of this enum is its first member, Nenhuma (0), so an untouched
    /// PropriedadesDocumento.TabelaReinspecao reads as Nenhuma.
    /// </summary>
    public enum TabelaReinspecao
    {
        Nenhuma,
        Simples,
        Completa
    }

    /// <summary>
    /// Every bool defaults to false, so a fresh instance reads as not approved with every Exibir
    /// and Suprimir switch off. Only the caller's assignments change that.
    /// </summary>
    public class PropriedadesDocumento
    {
        public string TipoDocumento { get; set; }
        public bool Aprovado { get; set; }
        public bool InspecaoGNV { get; set; }
        public bool ExibirDadosCRLV { get; set; }
        public bool ExibirIconeReprovado { get; set; }
        public bool ExibirNumeroCSVNoCIReprovado { get; set; }
        public bool ExibirLogoINMETRO { get; set; }
        public bool ExibirItensInspecionados { get; set; }
        public bool SuprimirDadosMedicoes { get; set; }
        public bool SuprimirDadosGNV { get; set; }
        public bool SuprimirComponentesGNV { get; set; }
        public bool SuprimirDataAprovacao { get; set; }
        public bool SuprimirDataVencimento { get; set; }
        public bool SuprimirDeclaracaoRecebimento { get; set; }
        public bool SuprimirEmissaoDiesel { get; set; }
        public bool SuprimirEmissoes { get; set; }
        public bool SuprimirEnderecoProprietario { get; set; }
        public bool SuprimirFoto { get; set; }
        public bool SuprimirFotoChassi { get; set; }
        public bool SuprimirFotoDianteira { get; set; }
        public bool SuprimirFotosAdicionais { get; set; }
        public bool SuprimirFrenagemMotocicleta { get; set; }
        public bool SuprimirFrenometro { get; set; }
        public bool SuprimirLinhaInspecao { get; set; }
        public bool SuprimirNotaFiscalCompraVeiculo { get; set; }
        public bool SuprimirReinspecoes { get; set; }
        public bool SuprmirTabelaMedicoesFrenagem { get; set; }
        public TabelaReinspecao TabelaReinspecao { get; set; }
    }

    /// <summary>
    /// NumeroOIA is a string here, so a numeric organ number such as 42 must be turned into "42" by
    /// the caller.
    /// </summary>
    public class Organismo
    {
        public string IdentificacaoOIA { get; set; }
        public string NumeroOIA { get; set; }
        public string RazaoSocialOIA { get; set; }
        public string CNPJOIA { get; set; }
        public string EnderecoOIA { get; set; }
        public string MunicipioOIA { get; set; }
        public string UFOIA { get; set; }
        public string CEPOIA { get; set; }
        public string TelefoneOIA { get; set; }
        public string EmailOIA { get; set; }
        public string TextoLogoInmetro { get; set; }
        /// <summary>
        /// Logo kept as raw image bytes, like the photos in Inspecao.
        /// </summary>
        public byte[] LogoOIA { get; set; }
    }

    public class Proprietario
    {
        public string Proprietariov { get; set; }
        public string CPFCNPJ { get; set; }
        public string Endereco { get; set; }
        public string Municipio { get; set; }
        public string UF { get; set; }
        public string CEP { get; set; }
        public string TelefoneFaxEmail { get; set; }
    }

    /// <summary>
    /// Every field is a string, including years and weights. An AnoFabricacao of 2020 arrives as
    /// "2020", and PBT arrives in whatever unit and decimal format the caller chose.
    /// </summary>
    public class DadosVeiculo
    {
        public string Placa { get; set; }
        public string Renavam { get; set; }
        public string Chassi { get; set; }
        public string Tipo { get; set; }
        public string Especie { get; set; }
        public string MarcaModelo { get; set; }
        public string Cor { get; set; }
        public string Carrocaria { get; set; }
        public string CarroceriaOnibus { get; set; }
        public string Combustivel { get; set; }
        public string AnoFabricacao { get; set; }
        public string AnoModelo { get; set; }
        public string Potencia { get; set; }
        public string Cilindradas { get; set; }
        public string CapacidadePassageiros { get; set; }
        public string CapacidadeCarga { get; set; }
        public string PBT { get; set; }
        public string CMT { get; set; }
        public string Tara { get; set; }
        public string NotaFiscalCompra { get; set; }
    }

    public class Inspecao
    {
        public string NumeroCI { get; set; }
        public string NumeroCSV { get; set; }
        public string TipoInspecao { get; set; }
        /// <summary>
        /// Nullable, so a missing reinspection number (null) stays distinct from 0.
        /// </summary>
        public int? NumeroReinspecao { get; set; }
        public string DataInspecao { get; set; }
        public string DataEmissao { get; set; }
        public string DataAprovacao { get; set; }
        public string DataVencimento { get; set; }
        public string Inspetor { get; set; }
        public string CREAInspetor { get; set; }
        public string ResponsavelTecnico { get; set; }
        public string CREAResponsavelTecnico { get; set; }
        public string EscopoAcreditacao { get; set; }
        public string ModeloCI { get; set; }
        public string Modificacao { get; set; }
        public string NomeCondutor { get; set; }
        public string NotaFiscalOIA { get; set; }
        public string NumeroOS { get; set; }
        public string Procedimentos { get; set; }
        public string Observacao { get; set; }
        public string MensagemResultados { get; set; }
        public string DeclaracaoRecebimento { get; set; }
        public byte[] FotoTraseira { get; set; }
        public byte[] FotoDianteira { get; set; }
        public byte[] FotoChassi { get; set; }
        /// <summary>
        /// The grouped checklist, in which each GrupoTeste holds its own items. It starts null.
        /// </summary>
        public List<GrupoTeste> ItensInspecionados { get; set; }
    }

    /// <summary>
    /// A new EntradaCI always has a GNV instance, but its Cilindros list starts null.
    /// </summary>
    public class GNV
    {
        public string Selo { get; set; }
        public string MarcaRedutor { get; set; }
        public string SerieRedutor { get; set; }
        public string CertificadoComponentes { get; set; }
        public string NumeroCAGN { get; set; }
        public string NomeCAGN { get; set; }
        public string EmpresaCAGN { get; set; }
        public bool SuprimirCAGN { get; set; }
        public string AtestadoQualidade { get; set; }
        public string Instalador { get; set; }
        public string ProximaInspecaoGNV { get; set; }
        /// <summary>
        /// One entry per cylinder; dates and counts such as MesesFaltantes arrive as text and are
        /// not derived here.
        /// </summary>
        public List<GNVCilindro> Cilindros { get; set; }
    }

    public class GNVCilindro
    {
        public string Certificacao { get; set; }
        public string Marca { get; set; }
        public string NumeroSerie { get; set; }
        public string Capacidade { get; set; }
        public string Fabricacao { get; set; }
        public string UltimaRequalificacao { get; set; }
        public string ProximaRequalificacao { get; set; }
        public string MesesFaltantes { get; set; }
    }

    /// <summary>
    /// There is no parameterless constructor, so each component must be created with all four
    /// values, e.g. new GNVComponente(componente, marcaModelo, numeroSerie, certificado). The
    /// properties stay settable afterwards.
    /// </summary>
    public class GNVComponente
    {
        public GNVComponente(string componente, string marcaModelo, string numeroSerie, string certificadoSBAC)
        {
            this.Componente = componente;
            this.MarcaModelo = marcaModelo;
            this.NumeroSerie = numeroSerie;
            this.CertificadoSBAC = certificadoSBAC;
        }

        public string Componente { get; set; }
        public string MarcaModelo { get; set; }
        public string NumeroSerie { get; set; }
        public string CertificadoSBAC { get; set; }
    }

    public class AnaliseGases
    {
        /// <summary>
        /// The constructor sets the four scalar values but not Combustiveis, which stays null until
        /// a list is assigned.
        /// </summary>
        public AnaliseGases(string resultado, string resolucao, string equipamento, bool suprimirRotacao)
        {
            this.Resultado = resultado;
            this.Resolucao = resolucao;
            this.Equipamento = equipamento;
            this.SuprimirRotacao = suprimirRotacao;
        }

        public string Resultado { get; set; }
        public string Resolucao { get; set; }
        public string Equipamento { get; set; }
        public bool SuprimirRotacao { get; set; }
        public List<Combustivel> Combustiveis { get; set; }
    }

    /// <summary>
    /// One row per fuel, with paired MarchaLenta and MarchaAlta readings kept as preformatted
    /// strings.
    /// </summary>
    public class Combustivel
    {
        public string Nome { get; set; }
        public string RotacaoMarchaLenta { get; set; }
        public string RotacaoMarchaAlta { get; set; }
        public string HCMarchaLenta { get; set; }
        public string HCMarchaAlta { get; set; }
        public string COcMarchaLenta { get; set; }
        public string COcMarchaAlta { get; set; }
        public string DiluicaoMarchaLenta { get; set; }
        public string DiluicaoMarchaAlta { get; set; }
    }

    /// <summary>
    /// Up to ten readings in fixed slots plus Media and Resultado, all supplied by the caller. The
    /// mean is not computed here, so keeping Media in line with the filled slots is the caller's
    /// job.
    /// </summary>
    public class Opacidade
    {
        public string EquipamentoOpacidade { get; set; }
        public string ResolucaoConama { get; set; }
        public string Medicao1 { get; set; }
        public string Medicao2 { get; set; }
        public string Medicao3 { get; set; }
        public string Medicao4 { get; set; }
        public string Medicao5 { get; set; }
        public string Medicao6 { get; set; }
        public string Medicao7 { get; set; }
        public string Medicao8 { get; set; }
        public string Medicao9 { get; set; }
        public string Medicao10 { get; set; }
        public string Media { get; set; }
        public string Resultado { get; set; }
    }

    /// <summary>
    /// Fixed per-axle slots: brake imbalance for up to five axles and transfer index for Eixo1 to
    /// Eixo5. Unused axle slots stay null.
    /// </summary>
    public class LinhaMecanizada
    {
        public string Desalinhamento { get; set; }
        public string DesalinhamentoEixo2 { get; set; }
        public string DesiquilibrioFreioServicoDianteiro { get; set; }
        public string DesiquilibrioFreioServico2 { get; set; }
        public string DesiquilibrioFreioServico3 { get; set; }
        public string DesiquilibrioFreioServico4 { get; set; }
        public string DesiquilibrioFreioServico5 { get; set; }
        public string DesiquilibrioSuspensaoDianteiro { get; set; }
        public string DesiquilibrioSuspensaoTraseiro { get; set; }
        public string EficienciaFreioEstacionamento { get; set; }
        public string EficienciaFreioServico { get; set; }
        public string IndiceTransferenciaEixo1 { get; set; }
        public string IndiceTransferenciaEixo2 { get; set; }
        public string IndiceTransferenciaEixo3 { get; set; }
        public string IndiceTransferenciaEixo4 { get; set; }
        public string IndiceTransferenciaEixo5 { get; set; }
        public string Tara { get; set; }
        public string Resultado { get; set; }
    }

    /// <summary>
    /// Front, rear and total rows, each with static weight, dynamic weight, braking force and
    /// efficiency. The totals are stored as given, not summed from the axle rows.
    /// </summary>
    public class Frenometro
    {
        public string EixoDianteiroPesoEstatico { get; set; }
        public string EixoDianteiroPesoDinamico { get; set; }
        public string EixoDianteiroForcaFrenagem { get; set; }
        public string EixoDianteiroEficiencia { get; set; }
        public string EixoTraseiroPesoEstatico { get; set; }
        public string EixoTraseiroPesoDinamico { get; set; }
        public string EixoTraseiroForcaFrenagem { get; set; }
        public string EixoTraseiroEficiencia { get; set; }
        public string TotalPesoEstatico { get; set; }
        public string TotalPesoDinamico { get; set; }
        public string TotalForcaFrenagem { get; set; }
        public string TotalEficiencia { get; set; }
        public string ParametroResultado { get; set; }
        public string Resultado { get; set; }
    }

    public class FrenagemMotocicleta
    {
        /// <summary>
        /// Three braking readings and their mean; the only constructor requires all four.
        /// </summary>
        public FrenagemMotocicleta(string frenagem1, string frenagem2, string frenagem3, string media)
        {
            this.Frenagem1 = frenagem1;
            this.Frenagem2 = frenagem2;
            this.Frenagem3 = frenagem3;
            this.Media = media;
        }

        public string Frenagem1 { get; set; }
        public string Frenagem2 { get; set; }
        public string Frenagem3 { get; set; }
        public string Media { get; set; }
    }

    /// <summary>
    /// A flat nonconformity row in which the group, the item and the test each carry an id and a
    /// description, so one entry names the full path down to the failed test.
    /// </summary>
    public class ItemInspecao
    {
        public int GrupoId { get; set; }
        public string GrupoDescricao { get; set; }
        public int GrupoItemId { get; set; }
        public string GrupoItemDescricao { get; set; }
        public int TesteId { get; set; }
        public string TesteDescricao { get; set; }
    }

    /// <summary>
    /// The grouped form used by Inspecao.ItensInspecionados; Itens starts null.
    /// </summary>
    public class GrupoTeste
    {
        public int CodGrupo { get; set; }
        public string NomeGrupo { get; set; }
        public List<ItemTeste> Itens { get; set; }
    }

    public class ItemTeste
    {
        /// <summary>
        /// Set separately from the enclosing GrupoTeste.CodGrupo.
        /// </summary>
        public int CodGrupo { get; set; }
        public string NomeItem { get; set; }
        public string Observacao { get; set; }
        public string Resultado { get; set; }
    }
}

namespace GeradorCI
{
    public class Gerador
    {
        public void Gerar(LocalReport localReport, GeradorCIDominio.EntradaCI entrada)
        {
            // Uses the LocalReport overload, with no margins and a fixed title.
            RelatorioPadrao.Gerar(localReport, "Relatório de Inspeção", entrada);
        }
    }
}
