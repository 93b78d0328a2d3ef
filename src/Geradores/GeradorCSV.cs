/*
 * Defines the data a vehicle safety certificate is built from, plus a generator that passes that
 * data, with a fixed title, to RelatorioPadrao.Gerar for a LocalReport the caller supplies.
 * EntradaCSV groups the header, document flags, inspection, registration, owner, vehicle,
 * test-result and image objects. Every property is a plain settable auto-property with no
 * initializer, so nested objects and lists stay null until the caller assigns them. The types sit
 * in their own namespace, so names such as Inspecao and Veiculo in other generators don't clash,
 * and Gerador refers to the input by its fully qualified name.
 */
using System.Collections.Generic;
using Microsoft.Reporting.WinForms;
using VistoriaPro.OIC.Relatorios.Geradores;

namespace GeradorCsvDominio
{
    public class EntradaCSV
    {
        public Cabecalho Cabecalho { get; set; }
        public CabecalhoNaoConforme CabecalhoNaoConforme { get; set; }
        public Documento Documento { get; set; }
        public Inspecao Inspecao { get; set; }
        public DadosCadastrais DadosCadastrais { get; set; }
        public Proprietario Proprietario { get; set; }
        public Veiculo Veiculo { get; set; }
        /// <summary>
        /// Reuses the Veiculo type, so the original vehicle data has exactly the same fields as the
        /// current data in Veiculo; the two are separate instances.
        /// </summary>
        public Veiculo VeiculoDadosOriginais { get; set; }
        public List<DadoEspecifico> DadosEspecificos { get; set; }
        /// <summary>
        /// Approved scopes and failed tests share the ResultadoTeste type, which has no result
        /// field of its own, so which of the two lists an entry is placed in is the only thing that
        /// marks it approved or failed.
        /// </summary>
        public List<ResultadoTeste> EscoposAprovados { get; set; }
        public List<ResultadoTeste> TestesReprovados { get; set; }
        public ImagensVeiculo ImagensVeiculo { get; set; }
        /// <summary>
        /// Uses the same three-slot ImagensVeiculo type as ImagensVeiculo above, as a second,
        /// separate set of images.
        /// </summary>
        public ImagensVeiculo Imagens282 { get; set; }
    }

    public class Cabecalho
    {
        public string VeiculoUF { get; set; }
        public string Autorizacao_Id { get; set; }
        public string CSV_Id { get; set; }
        public string DataEmissao { get; set; }
        public string AnoEmissaoDocumento { get; set; }
        public string CodVerificador { get; set; }
        /// <summary>
        /// Copy state is also carried by the Cabecario/Rodape PrimeiraVia and SegundaVia flags on
        /// Documento; all of these are independent booleans that nothing here keeps in step.
        /// </summary>
        public bool SegundaVia { get; set; }
    }

    public class CabecalhoNaoConforme
    {
        public string AnoEmissaoDocumento { get; set; }
        public string DataEmissao { get; set; }
        public string CodNaoConformidade { get; set; }
    }

    public class Documento
    {
        public string NumeroCSV { get; set; }
        public string DataInspecao { get; set; }
        public string DataEmissao { get; set; }
        public string DataVencimento { get; set; }
        public string NotaFiscal { get; set; }
        public bool CabecarioNaoConformidade { get; set; }
        public bool CabecarioPrimeiraVia { get; set; }
        public bool CabecarioSegundaVia { get; set; }
        /// <summary>
        /// The status flags from Aprovado to Vencido are independent booleans, so this type allows
        /// several of them to be true at once, and all of them default to false.
        /// </summary>
        public bool Aprovado { get; set; }
        public bool Reprovado { get; set; }
        public bool RodapePrimeiraVia { get; set; }
        public bool RodapeSegundaVia { get; set; }
        public bool PrimeiraVia { get; set; }
        public bool Pendente { get; set; }
        public bool Aceito { get; set; }
        public bool Cancelado { get; set; }
        public bool Vencido { get; set; }
        public bool DadosEspecificos { get; set; }
        public string Observacao { get; set; }
        public string CodigoVerificador { get; set; }
        public string FraseRodape { get; set; }
    }

    public class Inspecao
    {
        public string DescricaoTipoCSV { get; set; }
        public string DataInspecao { get; set; }
        public string DataEmissao { get; set; }
        public string DataVencimento { get; set; }
        public string NumeroNotaFiscal { get; set; }
        public string Observacoes { get; set; }
    }

    public class DadosCadastrais
    {
        public string NomeFantasia { get; set; }
        public string CpfCnpj { get; set; }
        public string Inspetor { get; set; }
        public string InspetorCREA { get; set; }
        public string ResponsavelTecnico { get; set; }
        public string ResponsavelTecnicoCREA { get; set; }
    }

    public class Proprietario
    {
        public string Nome { get; set; }
        public string Cpf_Cnpj { get; set; }
        public string Endereco { get; set; }
        public string Municipio { get; set; }
        public string UF { get; set; }
        public string CEP { get; set; }
        public string Telefone { get; set; }
    }

    public class Veiculo
    {
        public string Especie { get; set; }
        public string Tipo { get; set; }
        public string Marca { get; set; }
        public string Placa { get; set; }
        public string Potencia { get; set; }
        public string Cilindradas { get; set; }
        public string Cor { get; set; }
        public string Combustivel { get; set; }
        public string CapPassageiros { get; set; }
        public string CapCarga { get; set; }
        public string PBT { get; set; }
        public string CMT { get; set; }
        public string Tara { get; set; }
        public string AnoFabricacao { get; set; }
        public string AnoModelo { get; set; }
        public string Carrocaria { get; set; }
        public string Chassi { get; set; }
    }

    /// <summary>
    /// Holds two label/value pairs side by side, one for each column, under the group named in
    /// GrupoNome.
    /// </summary>
    public class DadoEspecifico
    {
        public string GrupoNome { get; set; }
        public string ItemDescricao_Coluna1 { get; set; }
        public string Conteudo_Coluna1 { get; set; }
        public string ItemDescricao_Coluna2 { get; set; }
        public string Conteudo_Coluna2 { get; set; }
    }

    /// <summary>
    /// A flat row carrying scope, group, group-item and test, each with an id and a description;
    /// unset int ids read as 0.
    /// </summary>
    public class ResultadoTeste
    {
        public string Escopo_Descricao { get; set; }
        public int Grupo_Id { get; set; }
        public string Grupo_Descricao { get; set; }
        public int GrupoItens_Id { get; set; }
        public string GrupoItens_Descricao { get; set; }
        public int Teste_Id { get; set; }
        public string Teste_Descricao { get; set; }
    }

    public class ImagensVeiculo
    {
        /// <summary>
        /// Each image is a raw byte array that stays null when not set; this type does not check
        /// the format.
        /// </summary>
        public byte[] Imagem1 { get; set; }
        public byte[] Imagem2 { get; set; }
        public byte[] Imagem3 { get; set; }
    }
}

namespace GeradorCSV
{
    public class Gerador
    {
        /// <summary>
        /// Passes localReport and entrada through unchanged, adding only the fixed title. It
        /// returns void, and the caller keeps ownership of the report object.
        /// </summary>
        public void Gerar(LocalReport localReport, GeradorCsvDominio.EntradaCSV entrada)
        {
            RelatorioPadrao.Gerar(localReport, "Certificado de Segurança Veicular", entrada);
        }
    }
}
