/*
 * Defines the data a decontamination certificate is built from and a generator that passes it,
 * with a fixed title, to RelatorioPadrao.Gerar for a caller-supplied LocalReport.
 * EntradaCertificadoDescontaminacao groups three parts: the issuing company, the client with the
 * vehicle plate and equipment, and the inspection. The inspection holds most of the content as
 * lists of purposes, processes, measuring instruments, seals, compartment rows and notes. Every
 * property is an auto-property with no initializer, so each list is null, not empty, until the
 * caller assigns it.
 */
using System.Collections.Generic;
using Microsoft.Reporting.WinForms;
using VistoriaPro.OIC.Relatorios.Geradores;

namespace GeradorCertificadoDescontaminacaoDominio
{
    public class EntradaCertificadoDescontaminacao
    {
        public Empresa Empresa { get; set; }
        public Cliente Cliente { get; set; }
        public Inspecao Inspecao { get; set; }
    }

    public class Empresa
    {
        /// <summary>
        /// The logo is raw image bytes and is null unless the caller sets it.
        /// </summary>
        public byte[] LogoEmpresa { get; set; }
        public string RazaoSocial { get; set; }
        public string CNPJ { get; set; }
        public string NumeroRegistro { get; set; }
        public string Endereco { get; set; }
        public string Cidade { get; set; }
        public string UF { get; set; }
        public string CEP { get; set; }
        public string Fone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
    }

    public class Cliente
    {
        public string NomeCliente { get; set; }
        public string CPFCliente { get; set; }
        public string EnderecoCliente { get; set; }
        public string CidadeCliente { get; set; }
        public string UFCliente { get; set; }
        public string CEPCliente { get; set; }
        public string FoneCliente { get; set; }
        public string FaxCliente { get; set; }
        public string Placa { get; set; }
        public string Equipamento { get; set; }
    }

    public class Inspecao
    {
        public string TituloDocumento { get; set; }
        public string NumeroCertificado { get; set; }
        public string NumeroOS { get; set; }
        public string DataEmissao { get; set; }
        public string DataValidade { get; set; }
        /// <summary>
        /// Each of these lists is null until assigned, which is not the same as an assigned empty
        /// list; the one-field wrapper types Finalidade, Processo and Nota put each string in its
        /// own row.
        /// </summary>
        public List<Finalidade> Finalidades { get; set; }
        public List<Processo> Processos { get; set; }
        /// <summary>
        /// Gas detectors record only a description and a calibration date; unlike explosimeters and
        /// oximeters, they have no serial number.
        /// </summary>
        public List<DetectorGases> DetectorGases { get; set; }
        /// <summary>
        /// Explosimetro and Oximetro have identical fields, but they are separate types kept in
        /// separate lists.
        /// </summary>
        public List<Explosimetro> DadosExplosimetro { get; set; }
        public List<Oximetro> DadosOximetro { get; set; }
        public List<Lacre> Lacres { get; set; }
        public List<Compartimento> Compartimentos { get; set; }
        public List<Nota> Notas { get; set; }
        public string NomeCondutor { get; set; }
        public string RGCondutor { get; set; }
        public string ProcedimentoAplicavel { get; set; }
        public string RegulamentacaoTecAplicavel { get; set; }
        public string RefModeloRelarorio { get; set; }
        public string FraseAprovacao { get; set; }
        public string Declaracao1 { get; set; }
        public string Declaracao2 { get; set; }
        public string Observacoes { get; set; }
        public string Operador { get; set; }
        public string ResponsavelTecnico { get; set; }
    }

    public class Finalidade
    {
        public string NomeFinalidade { get; set; }
    }

    public class Processo
    {
        public string NomeProcesso { get; set; }
    }

    public class DetectorGases
    {
        public string Descricao { get; set; }
        public string DataCalibracao { get; set; }
    }

    public class Explosimetro
    {
        public string Descricao { get; set; }
        public string NumeroSerie { get; set; }
        public string DataCalibracao { get; set; }
    }

    public class Oximetro
    {
        public string Descricao { get; set; }
        public string NumeroSerie { get; set; }
        public string DataCalibracao { get; set; }
    }

    public class Lacre
    {
        /// <summary>
        /// Both the content and the seal number are free strings; neither is parsed or validated
        /// here.
        /// </summary>
        public string Contem { get; set; }
        public string Numero { get; set; }
    }

    /// <summary>
    /// Uma linha da tabela dos compartimentos: o dado (Item) e o seu valor em cada compartimento.
    /// </summary>
    public class Compartimento
    {
        public string Item { get; set; }
        /// <summary>
        /// The six fixed columns cap the table at six compartments. A vehicle with fewer
        /// compartments leaves the remaining columns null, for example Compartimento4 to
        /// Compartimento6 for a three-compartment tank.
        /// </summary>
        public string Compartimento1 { get; set; }
        public string Compartimento2 { get; set; }
        public string Compartimento3 { get; set; }
        public string Compartimento4 { get; set; }
        public string Compartimento5 { get; set; }
        public string Compartimento6 { get; set; }
    }

    public class Nota
    {
        public string DescircaoNota { get; set; }
    }
}

namespace GeradorCertificadoDescontaminacao
{
    public class Gerador
    {
        /// <summary>
        /// Passes localReport and entrada through unchanged with the fixed title; it returns void,
        /// and the caller keeps the report object.
        /// </summary>
        public void GerarCertificadoDescontaminacao(LocalReport localReport, GeradorCertificadoDescontaminacaoDominio.EntradaCertificadoDescontaminacao entrada)
        {
            RelatorioPadrao.Gerar(localReport, "Certificado de Descontaminação", entrada);
        }
    }
}
