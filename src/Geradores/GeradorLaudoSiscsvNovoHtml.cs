/*
 * Defines the data a SISCSV inspection report is built from and a generator that returns it as
 * HTML. GeradorHtml.GeraHtml passes a fixed title, the input and a folder path to
 * RelatorioPadrao.GerarHtml and returns its string, without any LocalReport. The input reuses one
 * Documento type for header and footer and one InspecaoVeiculo type for current and original
 * vehicle data, and adds axle measurements, specific data, scopes and a two-level list of
 * inspected items. All properties are auto-properties without initializers, so objects and lists
 * are null until assigned.
 */
using System.Collections.Generic;
using VistoriaPro.OIC.Relatorios.Geradores;

namespace GeradorLaudoSiscsvDominioNovo
{
    public class EntradaLaudoSISCSVNovo
    {
        /// <summary>
        /// Header and footer share the Documento type but are separate instances, so they can hold
        /// different values.
        /// </summary>
        public Documento Cabecalho { get; set; }
        public Proprietario Proprietario { get; set; }
        /// <summary>
        /// Current and original vehicle data share the InspecaoVeiculo type as two separate
        /// instances.
        /// </summary>
        public InspecaoVeiculo Veiculo { get; set; }
        public InspecaoVeiculo VeiculoOriginal { get; set; }
        public FotosVeiculo Fotos { get; set; }
        /// <summary>
        /// Holds one row per axle, with every measurement kept as a string.
        /// </summary>
        public List<MedicaoCSVSerpro> MedicoesCSV { get; set; }
        public List<DadosEspecificosCSV> DadosEspecificos { get; set; }
        public Usuario ResponsavelTecnicoCSV { get; set; }
        public string Observacoes { get; set; }
        public string ObservacoesSistemicas { get; set; }
        public List<EscopoCSV> Escopos { get; set; }
        public List<GrupoTeste> ItensVistoriados { get; set; }
        public Documento Rodape { get; set; }
    }

    public class Documento
    {
        public string NumeroCSVDETRAN { get; set; }
        public string NumeroLaudoDETRAN { get; set; }
        public string TipoCSV { get; set; }
        public string Chassi { get; set; }
        public string NotaFiscal { get; set; }
        public string DataHoraVistoria { get; set; }
        /// <summary>
        /// These four flags are independent booleans that default to false, and none of them
        /// constrains the others.
        /// </summary>
        public bool Aprovado { get; set; }
        public bool ProcureDETRAN { get; set; }
        public bool DivergenciaDados { get; set; }
        public bool VeiculoComRestricoes { get; set; }
        public string NumeroUGC { get; set; }
        public string DataHoraEmissao { get; set; }
    }

    public class Proprietario
    {
        public string Nome { get; set; }
        public string CPF_CNPJ { get; set; }
        public string Municipio { get; set; }
        public string UF { get; set; }
    }

    public class InspecaoVeiculo
    {
        public string Placa { get; set; }
        public string Chassi { get; set; }
        public string MarcaModelo { get; set; }
        public string TipoVeiculo { get; set; }
        public string Especie { get; set; }
        public string Cor { get; set; }
        public string AnoFabricacao { get; set; }
        public string AnoModelo { get; set; }
        public string Potencia { get; set; }
        public string Cilindradas { get; set; }
        public string CMT { get; set; }
        public string PBT { get; set; }
        public string CapacidadeCarga { get; set; }
        public string Combustivel { get; set; }
        public string Carrocaria { get; set; }
        public string Lotacao { get; set; }
    }

    public class FotosVeiculo
    {
        public byte[] FotoDianteira { get; set; }
        public byte[] FotoTraseira { get; set; }
        public byte[] FotoAmbiente { get; set; }
    }

    public class MedicaoCSVSerpro
    {
        public string Eixo { get; set; }
        public string DesequilibrioFreios { get; set; }
        public string EficienciaFreios { get; set; }
        public string DesequilibrioSuspensao { get; set; }
        public string FreioEstacionamento { get; set; }
        public string AlinhamentoRodas { get; set; }
    }

    public class DadosEspecificosCSV
    {
        public string Nome { get; set; }
        public string Descricao { get; set; }
    }

    public class Usuario
    {
        public string NomeITL { get; set; }
        public string CNPJITL { get; set; }
        public string NomeResponsavelTecnico { get; set; }
        public string CREA { get; set; }
        public string CPFResponsavelTecnico { get; set; }
    }

    public class EscopoCSV
    {
        public string Nome { get; set; }
    }

    public class GrupoTeste
    {
        public int Cod_GrupoTeste { get; set; }
        public string Codigo { get; set; }
        public string NomeGrupo { get; set; }
        public List<ItemTeste> ItensTeste { get; set; }
    }

    public class ItemTeste
    {
        public int Cod_GrupoTeste { get; set; }
        public string CodigoItem { get; set; }
        public string NomeItem { get; set; }
        /// <summary>
        /// The three outcome flags are independent booleans, so nothing here enforces that exactly
        /// one of them is true; an unset item has all three false.
        /// </summary>
        public bool Aprovado { get; set; }
        public bool Reprovado { get; set; }
        public bool NaoAplicavel { get; set; }
    }
}

namespace GeradorLaudoSiscsvNovoHtml
{
    public class GeradorHtml
    {
        /// <summary>
        /// The pasta value is forwarded unchanged, and the method returns exactly the string
        /// RelatorioPadrao.GerarHtml produces.
        /// </summary>
        public string GeraHtml(GeradorLaudoSiscsvDominioNovo.EntradaLaudoSISCSVNovo entrada, string pasta)
        {
            return RelatorioPadrao.GerarHtml("Laudo de Vistoria - Certificado de Segurança Veicular (SISCSV)", entrada, pasta);
        }
    }
}
