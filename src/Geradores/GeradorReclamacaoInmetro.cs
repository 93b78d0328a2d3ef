/*
 * Holds an Inmetro complaint with its status history and sends it to the shared report builder
 * under a fixed title. History entries are flattened one by one into rows such as
 * Historico[0].Descricao. An empty list adds no history rows, and a null list adds one empty
 * "Historico" row.
 */
using System;
using System.Collections.Generic;
using Microsoft.Reporting.WinForms;
using VistoriaPro.OIC.Relatorios.Geradores;

namespace GeradorReclamacaoInmetro.Dominio
{
    public class EntradaReclamacaoInmetro
    {
        public string NumeroProtocolo { get; set; }
        /// <summary>
        /// Printed through Convert.ToString, so it uses the current culture's date and time format.
        /// </summary>
        public DateTime DataHoraCadastro { get; set; }
        public string NomeReclamante { get; set; }
        public string CpfCnpj { get; set; }
        public string Empresa { get; set; }
        public string Descricao { get; set; }
        public string Situacao { get; set; }
        public List<ReclamacaoInmetroHistorico> Historico { get; set; }
    }

    public class ReclamacaoInmetroHistorico
    {
        public DateTime DataHoraCadastro { get; set; }
        public string Descricao { get; set; }
        public string Situacao { get; set; }
    }
}

namespace GeradorReclamacaoInmetro
{
    public class Gerador
    {
        public void Gerar(LocalReport localReport, Dominio.EntradaReclamacaoInmetro entrada)
        {
            RelatorioPadrao.Gerar(localReport, "Reclamação Inmetro", entrada);
        }
    }
}
