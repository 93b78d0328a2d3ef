/*
 * Holds the data for the ANTT vehicle safety certificate as one flat object and hands it to the
 * shared report builder. A caller fills EntradaANTT, which holds preformatted strings, raw image
 * bytes and a list of tests. The caller then passes it with a LocalReport to Gerador.Gerar, which
 * adds only the fixed report title.
 */
using System.Collections.Generic;
using Microsoft.Reporting.WinForms;
using VistoriaPro.OIC.Relatorios.Geradores;

namespace GeradorANTTDominio
{
    /// <summary>
    /// Organ, certificate, vehicle, owner and signer data sit side by side as strings, so dates,
    /// numbers and units must be formatted by the caller; nothing here parses or checks them.
    /// </summary>
    public class EntradaANTT
    {
        public byte[] LogoImagem { get; set; }
        public string NomeFantasia { get; set; }
        public string RazaoSocial { get; set; }
        public string Cnpj { get; set; }
        public string EnderecoOrgao { get; set; }
        public string MunicipioOrgao { get; set; }
        public string UFOrgao { get; set; }
        public string CepOrgao { get; set; }
        public string Telefone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }

        public string Numero { get; set; }
        public string DataInspecao { get; set; }
        public string DataEmissao { get; set; }
        public string DataVencimento { get; set; }

        public string Placa { get; set; }
        public string Chassi { get; set; }
        public string UF_Veiculo { get; set; }
        public string NomeEspecie { get; set; }
        public string NomeTipoVeiculo { get; set; }
        public string NomeMarcaModelo { get; set; }
        public string NomeCor { get; set; }
        public string NomeCombustivel { get; set; }
        public string NomeCarrocaria { get; set; }
        public string AnoFab { get; set; }
        public string AnoMod { get; set; }
        public string Pot { get; set; }
        public string Cil { get; set; }
        public string CapacidadePassageiros { get; set; }
        public string CapacidadeCarga { get; set; }
        public string Tara { get; set; }
        public string Pbt { get; set; }
        public string Cmt { get; set; }

        public string Proprietario { get; set; }
        public string Cnpj_Cpf { get; set; }
        public string Endereco { get; set; }
        public string Municipio { get; set; }
        public string UF { get; set; }
        public string Cep { get; set; }
        public string TelefoneFaxEmail { get; set; }

        public string OBS { get; set; }
        public string Inspetor { get; set; }
        public string crea_inspetor { get; set; }
        public string ResponsavelTecnco { get; set; }
        public string crea_responsavelTecnico { get; set; }
        /// <summary>
        /// Front and rear photos are kept as raw image bytes; no decoding happens in this class.
        /// </summary>
        public byte[] ImagemDianteira { get; set; }
        public byte[] ImagemTraseira { get; set; }
        /// <summary>
        /// Starts null, since there is no initializer, so the caller must assign a list before
        /// adding tests.
        /// </summary>
        public List<Teste> Testes { get; set; }
    }

    /// <summary>
    /// One tested item; GrupoId and GrupoNome are repeated on each entry, so a flat Testes list can
    /// still be split by group.
    /// </summary>
    public class Teste
    {
        public int GrupoId { get; set; }
        public string GrupoNome { get; set; }
        public string TesteNome { get; set; }
    }
}

namespace GeradorANTT
{
    public class Gerador
    {
        public void Gerar(LocalReport localReport, GeradorANTTDominio.EntradaANTT entrada)
        {
            // Uses the overload that takes only a LocalReport, with no margins. The printed-form
            // generators for CIPP, CITV and CIV instead take the whole viewer and page offsets.
            RelatorioPadrao.Gerar(localReport, "Certificado de Segurança Veicular - ANTT", entrada);
        }
    }
}
