/*
 * Defines the abstract base that every inspection type derives from, holding owner, vehicle,
 * dates, staff, test results, photos, edits and optional measurement records as settable
 * properties, along with the small shared types Usuario, InspecaoFoto and Entidade. Its one
 * lookup, ObterFoto, searches Fotos by photo type name and always returns an array, so report code
 * gets bytes even when no photo matches. Lists start empty, while single references such as
 * Veiculo, GNV or Opacidade start null; InspecaoCSV, for example, treats a null GNV as meaning
 * there is no GNV data.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VistoriaPro.OIC.Negocio
{
    /// <summary>
    /// O que as inspeções têm em comum: o proprietário, o veículo, as datas, os responsáveis, os testes e as fotos.
    /// </summary>
    public abstract class InspecaoVeicular
    {
        public bool Conforme { get; set; }
        public string NumeracaoEspecial { get; set; }
        public DateTime DataInspecao { get; set; }
        public DateTime DataEmissao { get; set; }
        public DateTime DataVencimento { get; set; }
        public string NumeroNF { get; set; }
        public string NumeroOS { get; set; }
        public string Observacao { get; set; }
        public string Procedimentos { get; set; }
        public Usuario Inspetor { get; set; }
        public Usuario ResponsavelTecnico { get; set; }

        public string Proprietario { get; set; }
        public string CPF { get; set; }
        public string CNPJ { get; set; }
        public string Endereco { get; set; }
        public Municipio Municipio { get; set; }
        public UF UF { get; set; }
        public string CEP { get; set; }
        public string Telefone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }

        public InspecaoVeiculo Veiculo { get; set; }
        public string RENAVAM { get; set; }
        /// <summary>
        /// Holds every test result of the inspection; it starts empty and is only null if something
        /// assigns null.
        /// </summary>
        public List<InspecaoTeste> Todos { get; set; } = new List<InspecaoTeste>();
        public List<InspecaoFoto> Fotos { get; set; } = new List<InspecaoFoto>();
        /// <summary>
        /// Edicoes is the list and EdicaoAtual is a separate reference; this class does not add one
        /// to the other.
        /// </summary>
        public List<InspecaoEdicao> Edicoes { get; set; } = new List<InspecaoEdicao>();
        public InspecaoEdicao EdicaoAtual { get; set; }
        public List<InspecaoVeiculoCaracteristica> Caracteristicas { get; set; } = new List<InspecaoVeiculoCaracteristica>();

        public string NomeCondutor { get; set; }
        public string ReferenciaModelo { get; set; }
        public string DocumentosReferencia { get; set; }
        public EscopoAcreditacao EscopoAcreditacao { get; set; }
        /// <summary>
        /// A second InspecaoVeiculo, independent of Veiculo, so setting one does not affect the
        /// other.
        /// </summary>
        public InspecaoVeiculo VeiculoOriginal { get; set; }
        public TipoEquipamento TipoEquipamento { get; set; }
        public string Equipamento { get; set; }
        public string PrefixoCIPP { get; set; }
        public int? NumeroCIPP { get; set; }
        public int? NumeroCIV { get; set; }
        public string ObservacaoRNC { get; set; }
        public InspecaoVeiculoGNV GNV { get; set; }
        public InspecaoAnaliseGases AnaliseGasesCL { get; set; }
        public InspecaoAnaliseGases AnaliseGasesGNV { get; set; }
        public InspecaoOpacidade Opacidade { get; set; }
        public InspecaoLinhaMecanizada LinhaMecanizada { get; set; }

        /// <summary>
        /// A foto do tipo com esse nome (sem distinguir maiúsculas), ou nenhum byte quando não há.
        /// </summary>
        public byte[] ObterFoto(string nome)
        {
            // Takes the first photo whose type name matches, skipping photos with no TipoFoto;
            // nome "frente" matches a type named "FRENTE", and any later matches are ignored.
            InspecaoFoto foto = this.Fotos.FirstOrDefault(f => f.TipoFoto != null && string.Equals(f.TipoFoto.Nome, nome, StringComparison.OrdinalIgnoreCase));
            // Returns an empty array instead of null, also when the matching entry has no bytes.
            return foto == null || foto.Foto == null ? new byte[0] : foto.Foto;
        }

        /// <summary>
        /// O responsável técnico, pelo nome que alguns relatórios usam.
        /// </summary>
        public Usuario Responsavel
        {
            // Shares storage with ResponsavelTecnico, so setting either one changes both.
            get { return this.ResponsavelTecnico; }
            set { this.ResponsavelTecnico = value; }
        }
    }

    public class InspecaoFoto
    {
        public Entidade TipoFoto { get; set; }
        public byte[] Foto { get; set; }
    }

    public class Usuario
    {
        public string Nome { get; set; }
        public string CREA { get; set; }
        public bool AtivoCREA { get; set; }
        public bool AtivoCFT { get; set; }
        public string CPF { get; set; }
    }

    /// <summary>
    /// Um cadastro simples (tipo, cor, marca ...), impresso pelo seu nome.
    /// </summary>
    public class Entidade
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }

        /// <summary>
        /// Prints the Nome, so an entity with no name prints as null.
        /// </summary>
        public override string ToString()
        {
            return this.Nome;
        }
    }
}
