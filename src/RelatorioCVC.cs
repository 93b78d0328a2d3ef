/*
 * Builds the printable HTML report for one vehicle characteristics inspection, and does all of it
 * inside the constructor. The constructor stores the inspection and an output folder, then calls
 * GeraDados. GeraDados turns the inspection's fields into display strings and fills the owner,
 * inspection, vehicle and certificate sections of an EntradaCVC, plus details of the issuing body
 * read from Negocio.Orgao.Instancia. It then orders and groups the inspection's test entries into
 * group and item rows. Finally it hands the EntradaCVC and the folder to GeradorHtml and keeps the
 * returned HTML in CVCHtml.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GeradorCvcDominio;
using UGC.Comum.Negocio.Dominio;
using VistoriaPro.OIC.Relatorios.Properties;

namespace VistoriaPro.OIC.Relatorios
{
    /// <summary>
    /// An instance is used once: build it with an inspection, then read CVCHtml; nothing
    /// regenerates the HTML later.
    /// </summary>
    public class RelatorioCVC
    {
        private readonly Negocio.InspecaoCVC _inspecao;
        /// <summary>
        /// Passed unchanged to GeraHtml as its second argument.
        /// </summary>
        private readonly string _fodlerVisualizacaoHtml;
        /// <summary>
        /// Set only at the end of GeraDados, so it holds the finished HTML once the constructor
        /// returns.
        /// </summary>
        public string CVCHtml { get; private set; }

        /// <summary>
        /// No argument is checked, so a null inspection fails with a NullReferenceException inside
        /// GeraDados.
        /// </summary>
        public RelatorioCVC(Negocio.InspecaoCVC inspecao, string fodlerVisualizacaoHtml)
        {
            _inspecao = inspecao;
            _fodlerVisualizacaoHtml = fodlerVisualizacaoHtml;
            // Must come after both fields are assigned, because GeraDados reads _inspecao and
            // _fodlerVisualizacaoHtml.
            GeraDados(_inspecao);
        }

        private void GeraDados(Negocio.InspecaoCVC cvc)
        {
            byte[] logoBahia = FormatadorRelatorio.TrataImagem(Resources.LogoDetranBahia);
            // Conforme picks the status image here and the document title further down, so an
            // approved and a rejected inspection differ in both.
            byte[] logoCertificado = cvc.Conforme
                                         ? FormatadorRelatorio.TrataImagem(Resources.aprovado)
                                         : FormatadorRelatorio.TrataImagem(Resources.reprovado);

            // Each part pads the single character "0" with zeros, so the number is always
            // 000000000-00/0000 whatever the inspection holds.
            string numeroCertificado = string.Format(
                "{0}-{1}/{2}", "0".PadLeft(9, '0'), "0".PadLeft(2, '0'), "0".PadLeft(4, '0'));

            // In a custom format string, "/" is the current culture's date separator, so the
            // result follows the machine's culture settings.
            string dataHoraInspecao = cvc.DataInspecao.ToString("dd/MM/yyyy") + " " + cvc.DataInspecao.ToString("HH:mm");

            // Stays empty and is passed as the certificate's validity date.
            string dataHoraValidade = string.Empty;
            // cvc.Veiculo must be non-null here and in every later vehicle line. A null or empty
            // plate prints "N/I"; any other plate prints its Valor.
            string placa = string.IsNullOrEmpty(cvc.Veiculo.Placa) ? "N/I" : cvc.Veiculo.Placa.Valor;
            string chassi = FormatadorRelatorio.TrataCampoDocumento(cvc.Veiculo.Chassi);
            // Uses the current clock, not the inspection time, and becomes the certificate's issue
            // date.
            string dataHoraDesincorporacao = DateTime.Now.ToString("dd/MM/yyyy") + " " + DateTime.Now.ToString("HH:mm");

            string cep = NumeroCEP.Formatar(cvc.CEP);
            string telefone = NumeroTelefone.Formatar(cvc.Telefone);
            // A CPF takes priority over a CNPJ. When both are null or empty, the field stays a
            // single space.
            string cpfCnpj = " ";
            if (!string.IsNullOrEmpty(cvc.CPF))
            {
                cpfCnpj = NumeroCPF.Formatar(cvc.CPF);
            }
            else if (!string.IsNullOrEmpty(cvc.CNPJ))
            {
                cpfCnpj = NumeroCNPJ.Formatar(cvc.CNPJ);
            }

            // Never null, so the ToUpper call when filling Observacoes always has a string to work
            // on.
            string observacao = string.Empty;
            if (!string.IsNullOrEmpty(cvc.Observacao))
            {
                observacao = cvc.Observacao;
            }

            // Each original-vehicle field falls back to a single space when VeiculoOriginal, or
            // the named sub-object, is null. Unlike the current-vehicle fields, these names are
            // not upper-cased.
            string marcaModeloOriginal = cvc.VeiculoOriginal != null && cvc.VeiculoOriginal.Marca != null ? cvc.VeiculoOriginal.Marca.Nome : " ";
            string tipoVeiculoOriginal = cvc.VeiculoOriginal != null && cvc.VeiculoOriginal.Tipo != null ? cvc.VeiculoOriginal.Tipo.Nome : " ";
            string anoFabricacaoOriginal = cvc.VeiculoOriginal != null ? cvc.VeiculoOriginal.AnoFabricacao.ToString() : " ";
            string anoModeloOriginal = cvc.VeiculoOriginal != null ? cvc.VeiculoOriginal.AnoModelo.ToString() : " ";
            string corOriginal = cvc.VeiculoOriginal != null && cvc.VeiculoOriginal.Cor != null ? cvc.VeiculoOriginal.Cor.Nome : " ";
            string especieOriginal = cvc.VeiculoOriginal != null && cvc.VeiculoOriginal.Especie != null ? cvc.VeiculoOriginal.Especie.Nome : " ";
            string capacidadePassageirosOriginal = cvc.VeiculoOriginal != null ? cvc.VeiculoOriginal.CapacidadePassageiros.ToString() : " ";
            string combustivelOriginal = cvc.VeiculoOriginal != null && cvc.VeiculoOriginal.Combustivel != null ? cvc.VeiculoOriginal.Combustivel.Nome : " ";
            string potenciaOriginal = cvc.VeiculoOriginal != null ? cvc.VeiculoOriginal.Potencia.ToString() : " ";
            string cilindradasOriginal = cvc.VeiculoOriginal != null ? cvc.VeiculoOriginal.Cilindradas.ToString() : " ";
            // The weight and capacity values go through ConverteDecimal, so they print with two
            // decimals and a comma.
            string capacidadeCargaOriginal = cvc.VeiculoOriginal != null ? ConverteDecimal(cvc.VeiculoOriginal.CapacidadeCarga) : " ";
            string CMTOriginal = cvc.VeiculoOriginal != null ? ConverteDecimal(cvc.VeiculoOriginal.CMT) : " ";
            string PBTOriginal = cvc.VeiculoOriginal != null ? ConverteDecimal(cvc.VeiculoOriginal.PBT) : " ";

            var entrada = new EntradaCVC();
            entrada.Organismo = new Organismo();
            // Details of the issuing body come from Negocio.Orgao.Instancia, and none of its
            // members is null-checked.
            entrada.Organismo.RazaoSocial = Negocio.Orgao.Instancia.RazaoSocial.ToUpper();
            entrada.Organismo.CNPJ = NumeroCNPJ.Formatar(Negocio.Orgao.Instancia.CNPJ);
            entrada.Organismo.Endereco = Negocio.Orgao.Instancia.Endereco.ToUpper();
            entrada.Organismo.DataValidadePortaria = Negocio.Orgao.Instancia.DataValidade.ToString("dd/MM/yyyy");
            entrada.Organismo.Cidade = Negocio.Orgao.Instancia.Municipio.Nome.ToUpper();
            entrada.Organismo.UF = Negocio.Orgao.Instancia.Municipio.UF.Sigla.ToUpper();
            entrada.Organismo.CEP = NumeroCEP.Formatar(Negocio.Orgao.Instancia.CEP);
            entrada.Organismo.Telefone = NumeroTelefone.Formatar(Negocio.Orgao.Instancia.Telefone);
            entrada.Organismo.CodigoUGC = "336";

            entrada.Certificado = new Certificado();
            entrada.Certificado.DataEmissao = dataHoraDesincorporacao;
            entrada.Certificado.NumeroCVC = numeroCertificado;
            entrada.Certificado.Aprovado = cvc.Conforme;
            entrada.Certificado.DataValidade = dataHoraValidade;
            entrada.Certificado.LogoBahia = logoBahia;
            entrada.Certificado.LogoStatusCertificado = logoCertificado;
            entrada.Certificado.TituloDocumento = cvc.Conforme
                                                ? "CERTIFICADO DE VERIFICAÇÃO DE CARACTERÍSTICAS"
                                                : "RELATÓRIO DE NÃO CONFORMIDADE DE VERIFICAÇÃO DE CARACTERÍSTICAS";

            entrada.Proprietario = new Proprietario();
            // Text fields of the owner are upper-cased. When a value is null, the field falls back
            // to a single space.
            entrada.Proprietario.Nome = cvc.Proprietario != null ? cvc.Proprietario.ToUpper() : " ";
            entrada.Proprietario.Endereco = cvc.Endereco != null ? cvc.Endereco.ToUpper() : " ";
            // A single null check on Cidade covers both the city name here and the UF abbreviation
            // below.
            entrada.Proprietario.Cidade = cvc.Cidade != null ? cvc.Cidade.Nome.ToUpper() : " ";
            entrada.Proprietario.CPF_CNPJ = cpfCnpj;
            entrada.Proprietario.CEP = cep;
            entrada.Proprietario.SiglaUF = cvc.Cidade != null ? cvc.Cidade.UF.Sigla.ToUpper() : " ";
            // Concatenation turns a null Fax or Email into an empty string, so with both missing
            // the result is the phone followed by "/ / ".
            entrada.Proprietario.Telefone = telefone + "/ " + cvc.Fax + "/ " + cvc.Email;

            entrada.Inspecao = new Inspecao();
            // Falls back to an empty string here, rather than the single space used in the other
            // sections.
            entrada.Inspecao.NomeResponsavel = cvc.ResponsavelTecnico != null ? cvc.ResponsavelTecnico.Nome.ToUpper() : "";
            entrada.Inspecao.CREAResponsavel = cvc.ResponsavelTecnico != null ? cvc.ResponsavelTecnico.CREA.ToUpper() : "";
            entrada.Inspecao.NomeInspetor = cvc.Inspetor != null ? cvc.Inspetor.Nome.ToUpper() : "";
            entrada.Inspecao.CREAInspetor = cvc.Inspetor != null ? cvc.Inspetor.CREA.ToUpper() : "";
            entrada.Inspecao.Observacoes = observacao.ToUpper();
            entrada.Inspecao.Chassi = chassi != null ? chassi.ToUpper() : " ";
            // Comprimento is appended with its default ToString, not ConverteDecimal, so its
            // decimal separator depends on the current culture.
            entrada.Inspecao.Comprimento = cvc.Comprimento + "M";
            entrada.Inspecao.DataInspecao = dataHoraInspecao;
            entrada.Inspecao.Placa = placa;

            // cvc.InspecaoMovel must be non-null. Each photo passes through the same TrataImagem
            // used for the logos.
            entrada.Inspecao.FotoDianteiraVeiculo = FormatadorRelatorio.TrataImagem(cvc.InspecaoMovel.FotoDianteira);
            entrada.Inspecao.FotoTraseiraVeiculo = FormatadorRelatorio.TrataImagem(cvc.InspecaoMovel.FotoTraseira);
            entrada.Inspecao.FotoPanoramicaVeiculo = FormatadorRelatorio.TrataImagem(cvc.InspecaoMovel.FotoPanoramica);

            entrada.Veiculo = new Veiculo();
            entrada.Veiculo.MarcaModeloOriginal = marcaModeloOriginal;
            entrada.Veiculo.TipoVeiculoOriginal = tipoVeiculoOriginal;
            entrada.Veiculo.AnoFabricacaoOriginal = anoFabricacaoOriginal;
            entrada.Veiculo.AnoModeloOriginal = anoModeloOriginal;
            entrada.Veiculo.CorOriginal = corOriginal;
            // The original body type and the original axle count are always a single space; no
            // inspection field feeds them.
            entrada.Veiculo.CarrocariaOriginal = " ";
            entrada.Veiculo.EspecieOriginal = especieOriginal;
            entrada.Veiculo.CapacidadePassageirosOriginal = capacidadePassageirosOriginal;
            entrada.Veiculo.CombustivelOriginal = combustivelOriginal;
            entrada.Veiculo.PotenciaOriginal = potenciaOriginal;
            entrada.Veiculo.CilindradaOriginal = cilindradasOriginal;
            entrada.Veiculo.CapacidadeCargaOriginal = capacidadeCargaOriginal;
            entrada.Veiculo.CMTOriginal = CMTOriginal;
            entrada.Veiculo.PBTOriginal = PBTOriginal;
            entrada.Veiculo.NumeroEixosOriginal = " ";

            entrada.Veiculo.MarcaModelo = cvc.Veiculo.Marca != null ? cvc.Veiculo.Marca.Nome.ToUpper() : " ";
            entrada.Veiculo.TipoVeiculo = cvc.Veiculo.Tipo != null ? cvc.Veiculo.Tipo.Nome.ToUpper() : " ";
            entrada.Veiculo.AnoFabricacao = cvc.Veiculo.AnoFabricacao.ToString();
            entrada.Veiculo.AnoModelo = cvc.Veiculo.AnoModelo.ToString();
            entrada.Veiculo.Cor = cvc.Veiculo.Cor != null ? cvc.Veiculo.Cor.Nome.ToUpper() : " ";
            // A missing body type prints "N/I", while the other missing names in this block print
            // a single space.
            entrada.Veiculo.Carrocaria = cvc.Veiculo.Carrocaria == null ? "N/I" : cvc.Veiculo.Carrocaria.Nome.ToUpper();
            entrada.Veiculo.Especie = cvc.Veiculo.Especie != null ? cvc.Veiculo.Especie.Nome.ToUpper() : " ";
            entrada.Veiculo.CapacidadePassageiros = cvc.Veiculo.CapacidadePassageiros.ToString();
            entrada.Veiculo.Combustivel = cvc.Veiculo.Combustivel != null ? cvc.Veiculo.Combustivel.Nome.ToUpper() : " ";
            entrada.Veiculo.Potencia = cvc.Veiculo.Potencia.ToString();
            entrada.Veiculo.Cilindrada = cvc.Veiculo.Cilindradas.ToString();
            entrada.Veiculo.CapacidadeCarga = ConverteDecimal(cvc.Veiculo.CapacidadeCarga);
            entrada.Veiculo.CMT = ConverteDecimal(cvc.Veiculo.CMT);
            entrada.Veiculo.PBT = ConverteDecimal(cvc.Veiculo.PBT);
            entrada.Veiculo.NumeroEixos = cvc.Veiculo.NumeroEixos.ToString();

            //==========================================================================================
            //Converte testes para o html
            if (_inspecao.Todos != null && _inspecao.Todos.Any())
            {
                // Entries are sorted by group code, then item code, then test code, and then
                // grouped twice: first by Teste.Item, then by each item's Grupo. GroupBy keeps the
                // order in which keys first appear, so groups, items and tests all come out in
                // code order.
                var grupos = _inspecao.Todos.OrderBy(x => x.Teste.CodGrupo).ThenBy(x => x.Teste.CodItem).ThenBy(x => x.Teste.Codigo).GroupBy(x => x.Teste.Item).GroupBy(x => x.Key.Grupo);

                // The projection is lazy and is evaluated by the foreach loop below. Numero joins
                // the group and item codes, so item 7 of group 3 becomes "3.7".
                var itensTestes =
                    grupos.Select(
                     grupo => new
                     {
                         Codigo = grupo.Key.Codigo,
                         Nome = grupo.Key.Nome,
                         Itens = grupo.Select(item => new
                         {
                             Codigo = grupo.Key.Codigo,
                             Numero = grupo.Key.Codigo + "." + item.Key.Codigo,
                             Descricao = item.Key.Nome,
                             Teste = item.Select(c => new { c.Teste.Descricao, c.Teste.Defeito }).ToArray()
                         })
                     });

                entrada.ItensReprovados = new List<GrupoTeste>();

                foreach (var grp1 in itensTestes)
                {
                    var grupoTeste = new GrupoTeste();
                    grupoTeste.Cod_GrupoTeste = grp1.Codigo;
                    grupoTeste.Codigo = grp1.Codigo.ToString();
                    grupoTeste.NomeGrupo = grp1.Nome;
                    entrada.ItensReprovados.Add(grupoTeste);

                    grupoTeste.ItensTeste = new List<ItemTeste>();
                    foreach (var item in grp1.Itens.Where(i => i.Codigo == grp1.Codigo))
                    {
                        // The test array comes from ToArray, so it is never null.
                        var testes = item.Teste.Select(x => new { x.Defeito, x.Descricao }).ToArray();
                        bool primeiroTeste = true;

                        if (testes != null)
                        {
                            foreach (var teste in testes)
                            {
                                // Only the first test row of an item carries its number and name.
                                // An item 3.7 with three tests gives the rows "3.7" with the item
                                // name, then two rows with both fields empty, so the item appears
                                // once.
                                var numero = primeiroTeste ? item.Numero : string.Empty;
                                var nomeItem = primeiroTeste ? item.Descricao : string.Empty;
                                primeiroTeste = false;

                                var itemTeste = new ItemTeste();
                                itemTeste.Cod_GrupoTeste = grp1.Codigo;
                                itemTeste.CodigoTeste = numero;
                                itemTeste.Defeito = teste.Defeito;
                                itemTeste.NomeItem = nomeItem;
                                grupoTeste.ItensTeste.Add(itemTeste);
                            }
                        }
                    }
                }
            }

            // The generator gets the fully built EntradaCVC and the folder; its return value
            // becomes CVCHtml.
            var gerador = new GeradorCvcHtml.GeradorHtml();
            CVCHtml = gerador.GeraHtml(entrada, _fodlerVisualizacaoHtml);
        }

        /// <summary>
        /// A fresh NumberFormatInfo with two decimal digits and a comma separator makes the "F"
        /// format give, for example, 1234.5 as "1234,50", whatever the current culture is.
        /// </summary>
        private string ConverteDecimal(decimal d)
        {
            var nfi = new NumberFormatInfo();
            nfi.NumberDecimalDigits = 2;
            nfi.NumberDecimalSeparator = ",";

            return d.ToString("F", nfi);
        }
    }
}
