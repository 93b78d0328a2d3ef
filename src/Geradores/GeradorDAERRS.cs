/*
 * Defines the data a DAER-RS report is built from and a generator that passes it, with a fixed
 * title, to RelatorioPadrao.Gerar for a caller-supplied LocalReport. The input groups the
 * inspection body with its logo, the inspection, the owner, the vehicle, a list of characteristic
 * descriptions, a flat list of tests and five photo slots. Every property is an auto-property with
 * no initializer, so lists and byte arrays stay null until assigned.
 */
using System.Collections.Generic;
using Microsoft.Reporting.WinForms;
using VistoriaPro.OIC.Relatorios.Geradores;

namespace GeradorDAERRSDominio
{
    public class EntradaDAERRS
    {
        public Organismo Organismo { get; set; }
        public Inspecao Inspecao { get; set; }
        public VeiculoProprietario VeiculoProprietario { get; set; }
        public Veiculo Veiculo { get; set; }
        /// <summary>
        /// Each characteristic is a single description string, kept in its own row object.
        /// </summary>
        public List<VeiculoCaracteristicas> VeiculoCaracteristicas { get; set; }
        /// <summary>
        /// Tests are a flat list: every row repeats its group code and name instead of being nested
        /// under a group object as in the other generators.
        /// </summary>
        public List<InspecaoTeste> InspecaoTeste { get; set; }
        public VeiculoFotos VeiculoFotos { get; set; }
    }

    public class Organismo
    {
        public byte[] LogoOrganismo { get; set; }
        public string NomeOrganismo { get; set; }
        public string CNPJOrganismo { get; set; }
        public string EnderecoOrganismo { get; set; }
        public string ComplementoEnderecoOrganismo { get; set; }
        public string TelefoneOrganismo { get; set; }
    }

    public class Inspecao
    {
        public string NumeroCertificado { get; set; }
        public string DataInspecao { get; set; }
        public string DataEmissao { get; set; }
        public string DataValidade { get; set; }
        public string NotaFiscal { get; set; }
        public string NomeEngenheiro { get; set; }
        public string CREAEngenheiro { get; set; }
        public string CREA_ART_Multipla { get; set; }
        public string InformacoesAdicionais { get; set; }
        public string Observacao { get; set; }
    }

    public class VeiculoProprietario
    {
        public string NomeProprietario { get; set; }
        public string CPF_CNPJ_Proprietario { get; set; }
    }

    public class Veiculo
    {
        public string Placa { get; set; }
        public string Chassi { get; set; }
        public string RegistroDAERRS { get; set; }
        public string NumeroFrota { get; set; }
        public string MarcaModelo { get; set; }
        public string TipoVeiculo { get; set; }
        public string EspecieVeiculo { get; set; }
        public string Carrocaria { get; set; }
        public string Cor { get; set; }
        public string Combustivel { get; set; }
        public string AnoFabricacao { get; set; }
        public string AnoModeo { get; set; }
        public string Potencia { get; set; }
        public string Cilindradas { get; set; }
        public string Lotacao { get; set; }
        public string Tara { get; set; }
        public string PBT { get; set; }
        public string CMT { get; set; }
    }

    public class VeiculoCaracteristicas
    {
        public string Descricao { get; set; }
    }

    public class InspecaoTeste
    {
        public int CodGrupo { get; set; }
        public string NomeGrupo { get; set; }
        public int CodTeste { get; set; }
        public string NomeTeste { get; set; }
    }

    public class VeiculoFotos
    {
        /// <summary>
        /// Five independent photo slots, each holding raw bytes or null when no photo was given.
        /// </summary>
        public byte[] FotoDianteira { get; set; }
        public byte[] FotoTraseira { get; set; }
        public byte[] FotoPanoramica { get; set; }
        public byte[] FotoDigital { get; set; }
        public byte[] FotoAdicional { get; set; }
    }
}

namespace GeradorDAERRS
{
    public class Gerador
    {
        /// <summary>
        /// Passes localReport and entrada through unchanged with the fixed title; it returns void,
        /// and the caller keeps the report object.
        /// </summary>
        public void GerarDAERRS(LocalReport localReport, GeradorDAERRSDominio.EntradaDAERRS entrada)
        {
            RelatorioPadrao.Gerar(localReport, "Laudo DAER-RS", entrada);
        }
    }
}
