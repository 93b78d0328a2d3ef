/*
 * Defines the data a technical inspection report is built from and a generator that passes it,
 * with a fixed title, to RelatorioPadrao.Gerar for a caller-supplied LocalReport. EntradaLIT is
 * one flat class holding the company, owner, vehicle, inspection, label, color and section-title
 * values, plus booleans that switch optional sections and lists that feed them. The enums pick the
 * result and the report modality, and the nested types shape the list rows. All properties are
 * auto-properties without initializers, so lists are null, booleans false and enums at their zero
 * member until set.
 */
using System.Collections.Generic;
using Microsoft.Reporting.WinForms;
using VistoriaPro.OIC.Relatorios.Geradores;

namespace GeradorLaudoInspecaoTecnicaDominio
{
    public class EntradaLIT
    {
        public string TituloLaudo { get; set; }
        public string NumeroLaudo { get; set; }
        /// <summary>
        /// An unset TipoResultado defaults to 0, which is Aprovado, so a laudo whose resultado is
        /// never assigned reads as approved.
        /// </summary>
        public TipoResultado resultado { get; set; }
        /// <summary>
        /// An unset modality defaults to 0, which is LIT, the first member of ModalidadeLaudo.
        /// </summary>
        public ModalidadeLaudo TipoModalidade { get; set; }
        public string RotuloAprovacao { get; set; }
        public string RotuloReprovacao { get; set; }
        public byte[] LogoEmpresa { get; set; }
        public string RazaoSocial { get; set; }
        public string CNPJ { get; set; }
        public string Endereco { get; set; }
        public string NumEndereco { get; set; }
        public string Cidade { get; set; }
        public string UF { get; set; }
        public string CEP { get; set; }
        public string Fone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string OIASV { get; set; }
        public string NomeProp { get; set; }
        public string CPFProp { get; set; }
        public string EnderecoProp { get; set; }
        public string NumEnderecoProp { get; set; }
        public string CompEnderecoProp { get; set; }
        public string BairroProp { get; set; }
        public string CEPProp { get; set; }
        public string MunicipioProp { get; set; }
        public string UFProp { get; set; }
        public string FoneProp { get; set; }
        public string FoneCelularProp { get; set; }
        public string Placa { get; set; }
        public string Chassi { get; set; }
        public string RENAVAM { get; set; }
        public string Prefixo { get; set; }
        public string UFVeiculo { get; set; }
        public string MarcaModelo { get; set; }
        public string Tipo { get; set; }
        public string Especie { get; set; }
        public string Carroceria { get; set; }
        public string CarroceriaOnibus { get; set; }
        public string Cor { get; set; }
        public string Combustivel { get; set; }
        public string AnoFabricacao { get; set; }
        public string AnoModelo { get; set; }
        public string Lotacao { get; set; }
        public string Cilindradas { get; set; }
        public string Potencia { get; set; }
        public string CMT { get; set; }
        public string PBT { get; set; }
        public string Tara { get; set; }
        public string NumeroOS { get; set; }
        public string TipoInspecao { get; set; }
        public string Categoria { get; set; }
        public string DataInspecao { get; set; }
        public string DataEmissao { get; set; }
        public string DataValidade { get; set; }
        public string DataVencApresentacaoSIT { get; set; }
        public string DataVencApresentacaoOutrosOrgaosPublicos { get; set; }
        public string InspetorNome { get; set; }
        public string InspetorCREA { get; set; }
        public string RespTecnicoNome { get; set; }
        public string RespTecnicoCREA { get; set; }
        public string Documentos { get; set; }
        public string ProcedimentosInternos { get; set; }
        public string ReferenciaModRelatorio { get; set; }
        public string Observacoes { get; set; }
        public string Declaracao1 { get; set; }
        public string Declaracao2 { get; set; }
        /// <summary>
        /// Colors are plain strings; this class does not check their format.
        /// </summary>
        public string CorFonteTituloLaudo { get; set; }
        public string CorFonteTitulos { get; set; }
        public string CorFundoTitulos { get; set; }
        public string TituloSessaoProprietario { get; set; }
        public string TituloSessaoVeiculo { get; set; }
        public string TituloSessaoInspecao { get; set; }
        public string TituloSessaoItensInspecionados { get; set; }
        public string TituloSessaoCaracteristicas { get; set; }
        public string TituloSessaoFotosVeiculo { get; set; }
        /// <summary>
        /// All Exibir flags default to false, so every optional section, such as photos or
        /// characteristics, is off unless the caller sets it to true.
        /// </summary>
        public bool ExibirLogoModalidade { get; set; }
        public bool ExibirSimboloAcreditacao { get; set; }
        public bool ExibirDecalqueChassi { get; set; }
        public bool ExibirDatasVencimentosApresentacoes { get; set; }
        public bool ExibirItensInspecionados { get; set; }
        public bool ExibirCaracteristicas { get; set; }
        public bool ExibirFotos { get; set; }
        public List<ItenInspecao> ItensInspecionados { get; set; }
        public List<GrupoTeste> Inconformidades { get; set; }
        public List<Caracteristica> Caracteristicas { get; set; }
        public List<FotoLinha> FotosVeiculo { get; set; }
    }

    /// <summary>
    /// The members take the implicit values 0 and 1 in order, so reordering them changes which
    /// result is the default and what any stored number means.
    /// </summary>
    public enum TipoResultado
    {
        Aprovado,
        Reprovado
    }

    /// <summary>
    /// Its 15 members are numbered implicitly from 0 (LIT) to 14 (OntSul); for example, Taxi is 8.
    /// Inserting a member in the middle shifts every later value.
    /// </summary>
    public enum ModalidadeLaudo
    {
        LIT,
        Circular,
        TrasnporteCarga,
        RequisitoAmbiental,
        TransportePreco,
        MercosulTexi,
        TrasnporteCargaPreco,
        Secmate,
        Taxi,
        Decontran,
        CarregaSP,
        OntLeste,
        OntOeste,
        OntNorte,
        OntSul
    }

    /// <summary>
    /// The result of each inspected item is a free string rather than an enum like TipoResultado.
    /// </summary>
    public class ItenInspecao
    {
        public string Descricao { get; set; }
        public string ResultadoIten { get; set; }
    }

    /// <summary>
    /// The group's CodGrupo is repeated on each ItemTeste, and nothing here checks that the two
    /// match.
    /// </summary>
    public class GrupoTeste
    {
        public int CodGrupo { get; set; }
        public string NomeGrupo { get; set; }
        public List<ItemTeste> Itens { get; set; }
    }

    public class ItemTeste
    {
        public int CodGrupo { get; set; }
        public string NomeItem { get; set; }
        public string Observacao { get; set; }
        public string Resultado { get; set; }
    }

    public class Caracteristica
    {
        public string NomeCaracteristica { get; set; }
        public string Descricao { get; set; }
    }

    /// <summary>
    /// Each row pairs two photos, each with its own caption; with an odd number of photos, the last
    /// row leaves Foto2 and DescricaoFoto2 null.
    /// </summary>
    public class FotoLinha
    {
        public byte[] Foto1 { get; set; }
        public string DescricaoFoto1 { get; set; }
        public byte[] Foto2 { get; set; }
        public string DescricaoFoto2 { get; set; }
    }
}

namespace GeradorLaudoInspecaoTecnica
{
    public class Gerador
    {
        /// <summary>
        /// Passes localReport and entrada through unchanged with the fixed title; it returns void,
        /// and the caller keeps the report object.
        /// </summary>
        public void Gerar(LocalReport localReport, GeradorLaudoInspecaoTecnicaDominio.EntradaLIT entrada)
        {
            RelatorioPadrao.Gerar(localReport, "Laudo de Inspeção Técnica", entrada);
        }
    }
}
