/*
 * Holds one complaint with its protocol, complainant, company, text and status, plus a list of
 * dated status entries that starts empty, so entries can be added at once unless a caller assigns
 * null.
 */
using System;
using System.Collections.Generic;

namespace VistoriaPro.OIC.Negocio
{
    public class ReclamacaoInmetro
    {
        public string NumeroProtocolo { get; set; }
        public DateTime DataHoraCadastro { get; set; }
        public string NomeReclamante { get; set; }
        public string CpfCnpj { get; set; }
        public string Empresa { get; set; }
        public string Descricao { get; set; }
        public string Situacao { get; set; }
        public List<ReclamacaoInmetroHistorico> Historico { get; set; } = new List<ReclamacaoInmetroHistorico>();
    }

    public class ReclamacaoInmetroHistorico
    {
        public DateTime DataHoraCadastro { get; set; }
        public string Descricao { get; set; }
        public string Situacao { get; set; }
    }
}
