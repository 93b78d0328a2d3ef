/*
 * Copies a ReclamacaoInmetro into the GeradorReclamacaoInmetro input type and renders it into a
 * ReportViewer's LocalReport. All the work happens during construction through GeraDados. History
 * entries are rebuilt one by one into the generator's own domain type.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using GeradorReclamacaoInmetro;
using GeradorReclamacaoInmetro.Dominio;
using Microsoft.Reporting.WinForms;
using VistoriaPro.OIC.Negocio;

namespace VistoriaPro.OIC.Relatorios
{
    public class RelatorioReclamacaoInmetro
    {
        public RelatorioReclamacaoInmetro(ReclamacaoInmetro reclamacaoInmetro, ReportViewer reportViewer)
        {
            GeraDados(reclamacaoInmetro, reportViewer);
        }

        private void GeraDados(ReclamacaoInmetro reclamacaoInmetro, ReportViewer reportViewer)
        {
            EntradaReclamacaoInmetro entradaReclamacaoInmetro = new EntradaReclamacaoInmetro();
            entradaReclamacaoInmetro.CpfCnpj = reclamacaoInmetro.CpfCnpj;
            entradaReclamacaoInmetro.DataHoraCadastro = reclamacaoInmetro.DataHoraCadastro;
            entradaReclamacaoInmetro.Descricao = reclamacaoInmetro.Descricao;
            entradaReclamacaoInmetro.Empresa = reclamacaoInmetro.Empresa;
            entradaReclamacaoInmetro.NomeReclamante = reclamacaoInmetro.NomeReclamante;
            entradaReclamacaoInmetro.NumeroProtocolo = reclamacaoInmetro.NumeroProtocolo;
            entradaReclamacaoInmetro.Situacao = reclamacaoInmetro.Situacao;
            // Starts with a new list so history entries are added in source order. An empty
            // history yields an empty list, but a null one makes the foreach throw.
            entradaReclamacaoInmetro.Historico = new List<GeradorReclamacaoInmetro.Dominio.ReclamacaoInmetroHistorico>();
            foreach (var item in reclamacaoInmetro.Historico)
            {
                // Only date, description and status are carried per history entry; other members
                // of the source item are not transferred.
                entradaReclamacaoInmetro.Historico.Add(new GeradorReclamacaoInmetro.Dominio.ReclamacaoInmetroHistorico()
                {
                    DataHoraCadastro = item.DataHoraCadastro,
                    Descricao = item.Descricao,
                    Situacao = item.Situacao
                });
            }

            // A null viewer still lets the input be built but skips rendering.
            if (reportViewer != null) new Gerador().Gerar(reportViewer.LocalReport, entradaReclamacaoInmetro);
        }
    }
}
