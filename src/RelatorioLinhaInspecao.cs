/*
 * Builds the input for an inspection-line report from a RelatorioLinha record and the static
 * Orgao.Instancia and Parametro.Instancia data, then passes it to GeradorLinhaInspecao.Gerador to
 * fill a LocalReport. All the work runs inside the constructor, which stores both arguments and
 * calls GerarDados. GerarDados calls GerarEntrada, which fills the company header, the record's
 * identification fields and the four test sections. Each section comes from a helper that copies
 * values one-to-one from the record. The Entrada is built even when no report is given, so the
 * organization data is read either way.
 */
using System;

using Microsoft.Reporting.WinForms;
using VistoriaPro.OIC.Negocio;

namespace VistoriaPro.OIC.Relatorios
{
    public class RelatorioLinhaInspecao
    {
        /// <summary>
        /// Source record read by every helper; a null record makes the constructor throw a
        /// NullReferenceException once GerarEntrada dereferences it.
        /// </summary>
        private readonly RelatorioLinha _dados;
        /// <summary>
        /// Target report; it may be null, and then nothing is rendered although the input object is
        /// still assembled.
        /// </summary>
        private readonly LocalReport _localReport;

        /// <summary>
        /// The caller gets nothing back: the report is filled as a side effect of construction, and
        /// no public member exposes the built input.
        /// </summary>
        public RelatorioLinhaInspecao(LocalReport localReport, RelatorioLinha dados)
        {
            _localReport = localReport;
            _dados = dados;

            // Must run after both fields are assigned, because GerarEntrada and GerarDados read
            // them.
            GerarDados();
        }



        /// <summary>
        /// Copies the four per-axle alignment readings together with their shared limit and unit
        /// unchanged; no conversion or check against the limit happens here.
        /// </summary>
        private GeradorLinhaInspecaoDominio.EntradaAlinhamento GerarAlinhamento()
        {
            GeradorLinhaInspecaoDominio.EntradaAlinhamento dados = new GeradorLinhaInspecaoDominio.EntradaAlinhamento();
            dados.AlinhamentoEixo1 = _dados.AlinhamentoEixo1;
            dados.AlinhamentoEixo2 = _dados.AlinhamentoEixo2;
            dados.AlinhamentoEixo3 = _dados.AlinhamentoEixo3;
            dados.AlinhamentoEixo4 = _dados.AlinhamentoEixo4;
            dados.AlinhamentoEixoLimite = _dados.AlinhamentoEixoLimite;
            dados.AlinhamentoEixoUnidade = _dados.AlinhamentoEixoUnidade;
            return dados;
        }

        /// <summary>
        /// Maps the FE-prefixed parking-brake properties of the record onto unprefixed names. Only
        /// the left and right maximum braking force per axle and the total efficiency with its
        /// limit and unit are copied.
        /// </summary>
        private GeradorLinhaInspecaoDominio.EntradaFreioEstacionamento GerarEstacionamento()
        {
            GeradorLinhaInspecaoDominio.EntradaFreioEstacionamento dados = new GeradorLinhaInspecaoDominio.EntradaFreioEstacionamento();
            dados.ForcaMaximaFrenagemEixoEsq1 = _dados.FEForcaMaximaFrenagemEixoEsq1;
            dados.ForcaMaximaFrenagemEixoDir1 = _dados.FEForcaMaximaFrenagemEixoDir1;
            dados.ForcaMaximaFrenagemEixoEsq2 = _dados.FEForcaMaximaFrenagemEixoEsq2;
            dados.ForcaMaximaFrenagemEixoDir2 = _dados.FEForcaMaximaFrenagemEixoDir2;
            dados.ForcaMaximaFrenagemEixoEsq3 = _dados.FEForcaMaximaFrenagemEixoEsq3;
            dados.ForcaMaximaFrenagemEixoDir3 = _dados.FEForcaMaximaFrenagemEixoDir3;
            dados.ForcaMaximaFrenagemEixoEsq4 = _dados.FEForcaMaximaFrenagemEixoEsq4;
            dados.ForcaMaximaFrenagemEixoDir4 = _dados.FEForcaMaximaFrenagemEixoDir4;
            dados.ForcaMaximaFrenagemUnidade = _dados.FEForcaMaximaFrenagemUnidade;

            dados.EficienciaTotalFrenagem = _dados.FEEficienciaTotalFrenagem;
            dados.EficienciaTotalFrenagemLimite = _dados.FEEficienciaTotalFrenagemLimite;
            dados.EficienciaTotalFrenagemUnidade = _dados.FEEficienciaTotalFrenagemUnidade;
            return dados;
        }

        /// <summary>
        /// Maps the S-prefixed suspension properties: minimum dynamic weight and efficiency per
        /// wheel for four axles, then imbalance per axle. Only efficiency and imbalance carry a
        /// limit value; minimum weight carries just a unit.
        /// </summary>
        private GeradorLinhaInspecaoDominio.EntradaSuspensao GerarSuspensao()
        {
            GeradorLinhaInspecaoDominio.EntradaSuspensao dados = new GeradorLinhaInspecaoDominio.EntradaSuspensao();
            dados.PesoDinamicoMinimoEixoEsq1 = _dados.SPesoDinamicoMinimoEixoEsq1;
            dados.PesoDinamicoMinimoEixoDir1 = _dados.SPesoDinamicoMinimoEixoDir1;
            dados.PesoDinamicoMinimoEixoEsq2 = _dados.SPesoDinamicoMinimoEixoEsq2;
            dados.PesoDinamicoMinimoEixoDir2 = _dados.SPesoDinamicoMinimoEixoDir2;
            dados.PesoDinamicoMinimoEixoEsq3 = _dados.SPesoDinamicoMinimoEixoEsq3;
            dados.PesoDinamicoMinimoEixoDir3 = _dados.SPesoDinamicoMinimoEixoDir3;
            dados.PesoDinamicoMinimoEixoEsq4 = _dados.SPesoDinamicoMinimoEixoEsq4;
            dados.PesoDinamicoMinimoEixoDir4 = _dados.SPesoDinamicoMinimoEixoDir4;
            dados.PesoDinamicoMinimoEixoUnidade = _dados.SPesoDinamicoMinimoEixoUnidade;

            dados.EficienciaEixoEsq1 = _dados.SEficienciaEixoEsq1;
            dados.EficienciaEixoDir1 = _dados.SEficienciaEixoDir1;
            dados.EficienciaEixoEsq2 = _dados.SEficienciaEixoEsq2;
            dados.EficienciaEixoDir2 = _dados.SEficienciaEixoDir2;
            dados.EficienciaEixoEsq3 = _dados.SEficienciaEixoEsq3;
            dados.EficienciaEixoDir3 = _dados.SEficienciaEixoDir3;
            dados.EficienciaEixoEsq4 = _dados.SEficienciaEixoEsq4;
            dados.EficienciaEixoDir4 = _dados.SEficienciaEixoDir4;
            dados.EficienciaEixoUnidade = _dados.SEficienciaEixoUnidade;
            dados.EficienciaEixoLimite = _dados.SEficienciaEixoLimite;


             dados.DesequilibrioEixo1 = _dados.SDesequilibrioEixo1;
            dados.DesequilibrioEixo2 = _dados.SDesequilibrioEixo2;
            dados.DesequilibrioEixo3 = _dados.SDesequilibrioEixo3;
            dados.DesequilibrioEixo4 = _dados.SDesequilibrioEixo4;
            dados.DesequilibrioEixoUnidade = _dados.SDesequilibrioEixoUnidade;
            dados.DesequilibrioEixoLimite = _dados.SDesequilibrioEixoLimite;




            return dados;
        }
        
        
          /// <summary>
          /// Maps the FS-prefixed service-brake properties. These are per-wheel force, weight and
          /// efficiency for four axles, per-axle imbalance, weight and efficiency, and the vehicle
          /// totals for force, gross weight and efficiency. Values are copied as stored, so any
          /// derived figure must already be computed in the record.
          /// </summary>
          private GeradorLinhaInspecaoDominio.EntradaFreioServico GerarFreioServico()
        {
            GeradorLinhaInspecaoDominio.EntradaFreioServico dados = new GeradorLinhaInspecaoDominio.EntradaFreioServico();
            dados.ForcaMaximaFrenagemEixoEsq1 = _dados.FSForcaMaximaFrenagemEixoEsq1;
            dados.ForcaMaximaFrenagemEixoDir1 = _dados.FSForcaMaximaFrenagemEixoDir1;
            dados.ForcaMaximaFrenagemEixoEsq2 = _dados.FSForcaMaximaFrenagemEixoEsq2;
            dados.ForcaMaximaFrenagemEixoDir2 = _dados.FSForcaMaximaFrenagemEixoDir2;
            dados.ForcaMaximaFrenagemEixoEsq3 = _dados.FSForcaMaximaFrenagemEixoEsq3;
            dados.ForcaMaximaFrenagemEixoDir3 = _dados.FSForcaMaximaFrenagemEixoDir3;
            dados.ForcaMaximaFrenagemEixoEsq4 = _dados.FSForcaMaximaFrenagemEixoEsq4;
            dados.ForcaMaximaFrenagemEixoDir4 = _dados.FSForcaMaximaFrenagemEixoDir4;
            dados.ForcaMaximaFrenagemUnidade = _dados.FSForcaMaximaFrenagemUnidade;


            dados.PesoRodaEixoEsq1 = _dados.FSPesoRodaEixoEsq1;
            dados.PesoRodaEixoDir1 = _dados.FSPesoRodaEixoDir1;
            dados.PesoRodaEixoEsq2 = _dados.FSPesoRodaEixoEsq2;
            dados.PesoRodaEixoDir2 = _dados.FSPesoRodaEixoDir2;
            dados.PesoRodaEixoEsq3 = _dados.FSPesoRodaEixoEsq3;
            dados.PesoRodaEixoDir3 = _dados.FSPesoRodaEixoDir3;
            dados.PesoRodaEixoEsq4 = _dados.FSPesoRodaEixoEsq4;
            dados.PesoRodaEixoDir4 = _dados.FSPesoRodaEixoDir4;
            dados.PesoRodaEixoUnidade = _dados.FSPesoRodaEixoUnidade;

            dados.EficienciaRodaEixoEsq1 = _dados.FSEficienciaRodaEixoEsq1;
            dados.EficienciaRodaEixoDir1 = _dados.FSEficienciaRodaEixoDir1;
            dados.EficienciaRodaEixoEsq2 = _dados.FSEficienciaRodaEixoEsq2;
            dados.EficienciaRodaEixoDir2 = _dados.FSEficienciaRodaEixoDir2;
            dados.EficienciaRodaEixoEsq3 = _dados.FSEficienciaRodaEixoEsq3;
            dados.EficienciaRodaEixoDir3 = _dados.FSEficienciaRodaEixoDir3;
            dados.EficienciaRodaEixoEsq4 = _dados.FSEficienciaRodaEixoEsq4;
            dados.EficienciaRodaEixoDir4 = _dados.FSEficienciaRodaEixoDir4;
            dados.EficienciaRodaUnidade = _dados.FSEficienciaRodaUnidade;


             dados.DesequilibrioFreioServicoEixo1 = _dados.FSDesequilibrioFreioServicoEixo1;
            dados.DesequilibrioFreioServicoEixo2 = _dados.FSDesequilibrioFreioServicoEixo2;
            dados.DesequilibrioFreioServicoEixo3 = _dados.FSDesequilibrioFreioServicoEixo3;
            dados.DesequilibrioFreioServicoEixo4 = _dados.FSDesequilibrioFreioServicoEixo4;
            dados.DesequilibrioFreioServicoEixoLimite = _dados.FSDesequilibrioFreioServicoEixoLimite;
            dados.DesequilibrioFreioServicoEixoUnidade = _dados.FSDesequilibrioFreioServicoEixoUnidade;



             dados.PesoEixo1 = _dados.FSPesoEixo1;
            dados.PesoEixo2 = _dados.FSPesoEixo2;
            dados.PesoEixo3 = _dados.FSPesoEixo3;
            dados.PesoEixo4 = _dados.FSPesoEixo4;
            dados.PesoEixoUnidade = _dados.FSPesoEixoUnidade;

            dados.EficienciaFrenagemEixo1 = _dados.FSEficienciaFrenagemEixo1;
            dados.EficienciaFrenagemEixo2 = _dados.FSEficienciaFrenagemEixo2;
            dados.EficienciaFrenagemEixo3 = _dados.FSEficienciaFrenagemEixo3;
            dados.EficienciaFrenagemEixo4 = _dados.FSEficienciaFrenagemEixo4;
            dados.EficienciaFrenagemEixoUnidade = _dados.FSEficienciaFrenagemEixoUnidade;


 
            dados.ForcaTotalFrenagem = _dados.FSForcaTotalFrenagem;
            dados.ForcaTotalFrenagemUnidade = _dados.FSForcaTotalFrenagemUnidade;

              dados.PesoBruto = _dados.FSPesoBruto;
            dados.PesoBrutoUnidade = _dados.FSPesoBrutoUnidade;

            dados.EficienciaTotalFrenagem = _dados.FSEficienciaTotalFrenagem;
            dados.EficienciaTotalFrenagemLimite = _dados.FSEficienciaTotalFrenagemLimite;
            dados.EficienciaTotalFrenagemUnidade = _dados.FSEficienciaTotalFrenagemUnidade;
            return dados;
        }


        private GeradorLinhaInspecaoDominio.Entrada GerarEntrada()
        {
            GeradorLinhaInspecaoDominio.Entrada dados = new GeradorLinhaInspecaoDominio.Entrada();
            // The stored logo goes through TrataImagem before reaching the report rather than
            // being passed raw.
            dados.LogoEmpresa = UGC.Comum.Negocio.Dominio.FormatadorRelatorio.TrataImagem(Parametro.Instancia.Logo);
            dados.NomeEmpresa = Orgao.Instancia.RazaoSocial;

            // The formatted CNPJ gets a "CNPJ: " label so the report shows one ready-made line.
            string cnpj = UGC.Comum.Negocio.Dominio.NumeroCNPJ.Formatar(Orgao.Instancia.CNPJ);
            dados.CNPJEmpresa = String.Format("CNPJ: {0}", cnpj);

            // OIA-IV is optional. When present it is zero-padded to four digits with a leading
            // space, e.g. 37 becomes " OIA-IV: 0037". When null it is an empty string. PadLeft
            // only pads, so 12345 stays "12345".
            string oiaIV = Orgao.Instancia.NumeroOIAIV.HasValue ? String.Format(" OIA-IV: {0}", Orgao.Instancia.NumeroOIAIV.Value.ToString().PadLeft(4, '0')) : String.Empty;
            // OIA-SV is always written. With 12 and 37 the combined identification reads "OIA-SV:
            // 0012 OIA-IV: 0037".
            string oiaSV = String.Format("OIA-SV: {0}", Orgao.Instancia.NumeroOIASV.ToString().PadLeft(4, '0'));

            string cep = UGC.Comum.Negocio.Dominio.NumeroCEP.Formatar(Orgao.Instancia.CEP);
            dados.IdentificacaoEmpresa = oiaSV + oiaIV;
            // Produces e.g. "Rua A, 10 Campinas-SP CEP: 13000-000". It reads Municipio.Nome and
            // Municipio.UF.Sigla, so both objects must be set on the organization.
            dados.EnderecoEmpresa = String.Format("{0} {1}-{2} CEP: {3}",
                                                  Orgao.Instancia.Endereco,
                                                  Orgao.Instancia.Municipio.Nome,
                                                  Orgao.Instancia.Municipio.UF.Sigla,
                                                  cep);

            // The phone is formatted only when Validar accepts it. Otherwise it is left empty, and
            // the contact line then ends with "Fone: ".
            string fone = UGC.Comum.Negocio.Dominio.NumeroTelefone.Validar(Orgao.Instancia.Telefone) ?
                new UGC.Comum.Negocio.Dominio.NumeroTelefone() { Valor = Orgao.Instancia.Telefone }.Formatar() :
                String.Empty;

            dados.ContatoEmpresa = String.Format("Email: {0} Fone: {1}", Orgao.Instancia.Email, fone);

             dados.TituloRelatorio = _dados.TituloRelatorio;
            dados.OrdemServico = _dados.OrdemServico;
            // Both dates go through the same FormataDataHora formatter, so emission and inspection
            // dates print identically.
            dados.DataEmissao = UGC.Comum.Negocio.Dominio.FormatadorRelatorio.FormataDataHora(_dados.DataEmissao);
            dados.DataInspecao = UGC.Comum.Negocio.Dominio.FormatadorRelatorio.FormataDataHora(_dados.DataInspecao);
            // The boolean outcome becomes the generator's enum: true maps to Aprovado, false to
            // Reprovado.
            dados.Resultado = _dados.Resultado ? GeradorLinhaInspecaoDominio.Resultado.Aprovado : GeradorLinhaInspecaoDominio.Resultado.Reprovado;

            dados.Equipamento = new GeradorLinhaInspecaoDominio.Equipamento();
            dados.Equipamento.CodEquipamento = _dados.CodigoEquipamento;
            dados.Equipamento.VersaoSoftware = _dados.VersaoSoftware;

            dados.Placa = _dados.Placa;
            dados.Chassi = _dados.Chassi;
            dados.NotaFiscal = _dados.NotaFiscal;
            dados.MarcaModelo = _dados.MarcaModelo;
            dados.Categoria = _dados.Categoria;
            dados.Quilometragem = _dados.Quilometragem;


            // The four sections are built independently from the same record; their order does not
            // matter.
            dados.Alinhamento = GerarAlinhamento();
            dados.FreioEstacionamento = GerarEstacionamento();
            dados.FreioServico = GerarFreioServico();
            dados.Suspensao = GerarSuspensao();


            // Inspector and technical responsible may be absent; their names fall back to an empty
            // string instead of failing.
            dados.Inspetor = _dados.Inspetor == null ? String.Empty : _dados.Inspetor.Nome;
            dados.ResponsavelTecnico = _dados.ResponsavelTecnico == null ? String.Empty : _dados.ResponsavelTecnico.Nome;


               return dados;
        }

        /// <summary>
        /// Always builds the Entrada first, then renders only when a report target exists.
        /// </summary>
        private void GerarDados()
        {
            GeradorLinhaInspecaoDominio.Entrada entrada = GerarEntrada();

            if (_localReport != null)
            {
                // A fresh generator is created for each render.
                GeradorLinhaInspecao.Gerador gerador = new GeradorLinhaInspecao.Gerador();
                gerador.Gerar(_localReport, entrada);
            }
        }
    }
}
