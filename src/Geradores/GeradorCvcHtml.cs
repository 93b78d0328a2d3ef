/*
 * Defines the data a CVC certificate is built from and a generator that turns it into HTML. Unlike
 * the LocalReport-based generators, GeradorHtml.GeraHtml receives no report object: it passes the
 * fixed key "CVC", the input and a folder path to RelatorioPadrao.GerarHtml and returns the string
 * that comes back. The input groups the certificate, inspection body, owner, vehicle and
 * inspection data with a two-level list of failed items. Every property is an auto-property with
 * no initializer, so nested objects, lists and images are null until assigned.
 */
using System.Collections.Generic;
using Microsoft.Reporting.WinForms;
using VistoriaPro.OIC.Relatorios.Geradores;

namespace GeradorCvcDominio
{
    public class EntradaCVC
    {
        public Certificado Certificado { get; set; }
        public Organismo Organismo { get; set; }
        public Proprietario Proprietario { get; set; }
        public Veiculo Veiculo { get; set; }
        public Inspecao Inspecao { get; set; }
        /// <summary>
        /// Failed items are nested two levels deep: each GrupoTeste holds its own ItensTeste list,
        /// and either level can be null or empty.
        /// </summary>
        public List<GrupoTeste> ItensReprovados { get; set; }
    }

    public class Certificado
    {
        public string TituloDocumento { get; set; }
        /// <summary>
        /// The boolean result and the status logo image are set separately; nothing here ties
        /// LogoStatusCertificado to the value of Aprovado.
        /// </summary>
        public bool Aprovado { get; set; }
        public string NumeroCVC { get; set; }
        public string DataEmissao { get; set; }
        public string DataValidade { get; set; }
        public byte[] LogoBahia { get; set; }
        public byte[] LogoStatusCertificado { get; set; }
    }

    public class Organismo
    {
        public string RazaoSocial { get; set; }
        public string CNPJ { get; set; }
        public string Endereco { get; set; }
        public string Cidade { get; set; }
        public string UF { get; set; }
        public string CEP { get; set; }
        public string Telefone { get; set; }
        public string DataValidadePortaria { get; set; }
        public string CodigoUGC { get; set; }
    }

    public class Proprietario
    {
        public string Nome { get; set; }
        public string CPF_CNPJ { get; set; }
        public string Endereco { get; set; }
        public string Cidade { get; set; }
        public string SiglaUF { get; set; }
        public string CEP { get; set; }
        public string Telefone { get; set; }
    }

    public class Veiculo
    {
        /// <summary>
        /// Current and original values live in one flat class, with every field repeated under an
        /// Original suffix, whereas EntradaCSV uses two Veiculo instances for the same purpose.
        /// </summary>
        public string TipoVeiculo { get; set; }
        public string Especie { get; set; }
        public string MarcaModelo { get; set; }
        public string Cor { get; set; }
        public string Combustivel { get; set; }
        public string Carrocaria { get; set; }
        public string Potencia { get; set; }
        public string Cilindrada { get; set; }
        public string CapacidadePassageiros { get; set; }
        public string CapacidadeCarga { get; set; }
        public string PBT { get; set; }
        public string CMT { get; set; }
        public string AnoFabricacao { get; set; }
        public string AnoModelo { get; set; }
        public string NumeroEixos { get; set; }
        public string TipoVeiculoOriginal { get; set; }
        public string EspecieOriginal { get; set; }
        public string MarcaModeloOriginal { get; set; }
        public string CorOriginal { get; set; }
        public string CombustivelOriginal { get; set; }
        public string CarrocariaOriginal { get; set; }
        public string PotenciaOriginal { get; set; }
        public string CilindradaOriginal { get; set; }
        public string CapacidadePassageirosOriginal { get; set; }
        public string CapacidadeCargaOriginal { get; set; }
        public string PBTOriginal { get; set; }
        public string CMTOriginal { get; set; }
        public string AnoFabricacaoOriginal { get; set; }
        public string AnoModeloOriginal { get; set; }
        public string NumeroEixosOriginal { get; set; }
    }

    public class Inspecao
    {
        public string DataInspecao { get; set; }
        public string Placa { get; set; }
        public string Chassi { get; set; }
        public string Comprimento { get; set; }
        public string Observacoes { get; set; }
        public string NomeInspetor { get; set; }
        public string CREAInspetor { get; set; }
        public string NomeResponsavel { get; set; }
        public string CREAResponsavel { get; set; }
        /// <summary>
        /// The three vehicle photos are raw byte arrays and stay null when not supplied.
        /// </summary>
        public byte[] FotoDianteiraVeiculo { get; set; }
        public byte[] FotoTraseiraVeiculo { get; set; }
        public byte[] FotoPanoramicaVeiculo { get; set; }
    }

    public class GrupoTeste
    {
        /// <summary>
        /// Cod_GrupoTeste appears on both the group and each of its items; nothing here enforces
        /// that an item's code matches that of its parent group.
        /// </summary>
        public int Cod_GrupoTeste { get; set; }
        public string Codigo { get; set; }
        public string NomeGrupo { get; set; }
        public List<ItemTeste> ItensTeste { get; set; }
    }

    public class ItemTeste
    {
        public int Cod_GrupoTeste { get; set; }
        public string CodigoTeste { get; set; }
        public string NomeItem { get; set; }
        public string Defeito { get; set; }
    }
}

namespace GeradorCvcHtml
{
    public class GeradorHtml
    {
        /// <summary>
        /// The pasta value is forwarded unchanged, and the returned string is exactly what
        /// RelatorioPadrao.GerarHtml produces for this input.
        /// </summary>
        public string GeraHtml(GeradorCvcDominio.EntradaCVC entrada, string pasta)
        {
            return RelatorioPadrao.GerarHtml("CVC", entrada, pasta);
        }
    }
}
