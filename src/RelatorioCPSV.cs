/*
 * Builds the printable report for one periodic vehicle safety inspection and turns it into an HTML
 * file. The constructor runs the whole job at once: GeraDados reads the InspecaoCPSV and fills an
 * EntradaCPSV. That model holds certificate, inspection, vehicle (current and original), owner,
 * inspecting body and the tests grouped by group. GeradorHtml then renders the model into the
 * folder given to the constructor. The returned file path is exposed through CpsvHtmlPath.
 * Optional parts of the inspection are mapped to empty strings rather than left null.
 */
using System.Collections.Generic;
using System.Linq;
using GeradorCpsvDominio;
using GeradorCpsvHtml;
using UGC.Comum.Negocio.Dominio;
using VistoriaPro.OIC.Negocio;
using GrupoTeste = GeradorCpsvDominio.GrupoTeste;
using ItemTeste = GeradorCpsvDominio.ItemTeste;

namespace VistoriaPro.OIC.Relatorios
{
    /// <summary>
    /// Single-use report object: one instance is built per inspection and holds no state other than
    /// the inputs and the resulting file path.
    /// </summary>
    public class RelatorioCPSV
    {
        /// <summary>
        /// Inspection being reported; only its Conforme flag is read from this field, everything
        /// else comes through GeraDados's parameter.
        /// </summary>
        private readonly InspecaoCPSV _inspecao;
        /// <summary>
        /// Target folder handed unchanged to GeradorHtml.GeraHtml.
        /// </summary>
        private readonly string _fodlerVisualizacaoHtml;

        /// <summary>
        /// Path returned by GeradorHtml.GeraHtml; it is set once, inside the constructor, so it is
        /// already filled when the constructor returns.
        /// </summary>
        public string CpsvHtmlPath { get; private set; }

        /// <summary>
        /// Generation happens here, not on a later call, so any exception from formatting or HTML
        /// rendering surfaces from the constructor and no instance is returned.
        /// </summary>
        public RelatorioCPSV(InspecaoCPSV inspecao, string fodlerVisualizacaoHtml)
        {
            _inspecao = inspecao;
            _fodlerVisualizacaoHtml = fodlerVisualizacaoHtml;

            // Must run after both fields are assigned, because GeraDados reads _inspecao and
            // _fodlerVisualizacaoHtml.
            GeraDados(_inspecao);
        }

        /// <summary>
        /// Maps the inspection into EntradaCPSV section by section and finishes by rendering it.
        /// The constructor passes _inspecao as cpsv, so the parameter and the field are the same
        /// object.
        /// </summary>
        private void GeraDados(InspecaoCPSV cpsv)
        {
            // The logo resource goes through the same TrataImagem helper used for the vehicle
            // photos, so the model receives it as a byte array.
            byte[] logoBytes = FormatadorRelatorio.TrataImagem(Properties.Resources.LogoDetranBahia);

            // A conforming inspection gets the certificate title; any other gets the
            // non-conformity report title. The same flag is copied into Certificado.Aprovado
            // below.
            var tituloDocumento = cpsv.Conforme ? "Certificado Periódico de Segurança Veicular" : "Relatório de Não Conformidade";

            // Holds whichever owner document exists; if both CPF and CNPJ are null or empty it
            // stays an empty string.
            var cpfCnpj = string.Empty;

            // CPF wins over CNPJ: when both are present only the CPF is formatted and shown.
            if (!string.IsNullOrEmpty(cpsv.CPF))
            {
                cpfCnpj = NumeroCPF.Formatar(cpsv.CPF);
            }
            else if (!string.IsNullOrEmpty(cpsv.CNPJ))
            {
                cpfCnpj = NumeroCNPJ.Formatar(cpsv.CNPJ);
            }

            var entrada = new EntradaCPSV();

            entrada.Certificado = new Certificado();
            entrada.Certificado.LogoBahia = logoBytes;
            entrada.Certificado.Aprovado = _inspecao.Conforme;
            entrada.Certificado.TituloDocumento = tituloDocumento;
            entrada.Certificado.NumeroCPSVCompleto = cpsv.NumeroCPSVComDigito;
            entrada.Certificado.DataEmissao = FormatadorRelatorio.FormataData(cpsv.DataEmissao);
            entrada.Certificado.DataValidade = FormatadorRelatorio.FormataData(cpsv.DataVencimento);

            entrada.Inspecao = new Inspecao();
            entrada.Inspecao.DataInspecao = FormatadorRelatorio.FormataDataHora(cpsv.DataInspecao);
            entrada.Inspecao.Observacoes = FormatadorRelatorio.TrataCampoDocumento(cpsv.Observacao);
            // Length is a property of the inspection here, not of the vehicle, and goes through
            // the same decimal formatter as the vehicle weights.
            entrada.Inspecao.Comprimento = FormatadorRelatorio.FormataDecimal(cpsv.Comprimento);

            //entrada.Veiculo
            entrada.Veiculo = new Veiculo();

            // Without a vehicle every vehicle field, plus plate and chassis in the inspection
            // section, becomes an empty string, so the template never receives nulls for them.
            if (cpsv.Veiculo != null)
            {
                // The plate is tested with string.IsNullOrEmpty and then its Valor is read; a null
                // or empty plate produces an empty string.
                entrada.Inspecao.Placa = string.IsNullOrEmpty(cpsv.Veiculo.Placa) ? string.Empty : cpsv.Veiculo.Placa.Valor;
                entrada.Inspecao.Chassi = FormatadorRelatorio.TrataCampoDocumento(cpsv.Veiculo.Chassi);
                // Each lookup (type, species, make, colour, fuel) is blank when missing and
                // upper-cased when present.
                entrada.Veiculo.TipoVeiculo = cpsv.Veiculo.Tipo == null ? string.Empty : cpsv.Veiculo.Tipo.Nome.ToUpper();
                entrada.Veiculo.Especie = cpsv.Veiculo.Especie == null ? string.Empty : cpsv.Veiculo.Especie.Nome.ToUpper();
                entrada.Veiculo.MarcaModelo = cpsv.Veiculo.Marca == null ? string.Empty : cpsv.Veiculo.Marca.Nome.ToUpper();
                entrada.Veiculo.Cor = cpsv.Veiculo.Cor == null ? string.Empty : cpsv.Veiculo.Cor.Nome.ToUpper();
                entrada.Veiculo.Combustivel = cpsv.Veiculo.Combustivel == null ? string.Empty : cpsv.Veiculo.Combustivel.Nome.ToUpper();
                entrada.Veiculo.Carrocaria = cpsv.Veiculo.Carrocaria == null ? string.Empty : cpsv.Veiculo.Carrocaria.Nome;
                // Numeric vehicle values use plain ToString, while load capacity, PBT and CMT go
                // through FormataDecimal.
                entrada.Veiculo.Potencia = cpsv.Veiculo.Potencia.ToString();
                entrada.Veiculo.Cilindrada = cpsv.Veiculo.Cilindradas.ToString();
                entrada.Veiculo.CapacidadePassageiros = cpsv.Veiculo.CapacidadePassageiros.ToString();
                entrada.Veiculo.CapacidadeCarga = FormatadorRelatorio.FormataDecimal(cpsv.Veiculo.CapacidadeCarga);
                entrada.Veiculo.PBT = FormatadorRelatorio.FormataDecimal(cpsv.Veiculo.PBT);
                entrada.Veiculo.CMT = FormatadorRelatorio.FormataDecimal(cpsv.Veiculo.CMT);
                entrada.Veiculo.AnoFabricacao = cpsv.Veiculo.AnoFabricacao.ToString();
                entrada.Veiculo.AnoModelo = cpsv.Veiculo.AnoModelo.ToString();
                entrada.Veiculo.NumeroEixos = cpsv.Veiculo.NumeroEixos.ToString();
            }
            else
            {
                entrada.Inspecao.Placa = string.Empty;
                entrada.Inspecao.Chassi = string.Empty;
                entrada.Veiculo.TipoVeiculo = string.Empty;
                entrada.Veiculo.Especie = string.Empty;
                entrada.Veiculo.MarcaModelo = string.Empty;
                entrada.Veiculo.Cor = string.Empty;
                entrada.Veiculo.Combustivel = string.Empty;
                entrada.Veiculo.Carrocaria = string.Empty;
                entrada.Veiculo.Potencia = string.Empty;
                entrada.Veiculo.Cilindrada = string.Empty;
                entrada.Veiculo.CapacidadePassageiros = string.Empty;
                entrada.Veiculo.CapacidadeCarga = string.Empty;
                entrada.Veiculo.PBT = string.Empty;
                entrada.Veiculo.CMT = string.Empty;
                entrada.Veiculo.AnoFabricacao = string.Empty;
                entrada.Veiculo.AnoModelo = string.Empty;
                entrada.Veiculo.NumeroEixos = string.Empty;
            }

            // Same mapping for the vehicle as originally registered, filling the Original fields.
            // Plate, chassis and body type have no Original counterpart.
            if (cpsv.VeiculoOriginal != null)
            {
                entrada.Veiculo.TipoVeiculoOriginal = cpsv.VeiculoOriginal.Tipo == null ? string.Empty : cpsv.VeiculoOriginal.Tipo.Nome.ToUpper();
                entrada.Veiculo.EspecieOriginal = cpsv.VeiculoOriginal.Especie == null ? string.Empty : cpsv.VeiculoOriginal.Especie.Nome.ToUpper();
                entrada.Veiculo.MarcaModeloOriginal = cpsv.VeiculoOriginal.Marca == null ? string.Empty : cpsv.VeiculoOriginal.Marca.Nome.ToUpper();
                entrada.Veiculo.CorOriginal = cpsv.VeiculoOriginal.Cor == null ? string.Empty : cpsv.VeiculoOriginal.Cor.Nome.ToUpper();
                entrada.Veiculo.CombustivelOriginal = cpsv.VeiculoOriginal.Combustivel == null ? string.Empty : cpsv.VeiculoOriginal.Combustivel.Nome.ToUpper();
                entrada.Veiculo.PotenciaOriginal = cpsv.VeiculoOriginal.Potencia.ToString();
                entrada.Veiculo.CilindradaOriginal = cpsv.VeiculoOriginal.Cilindradas.ToString();
                entrada.Veiculo.CapacidadeCargaOriginal = FormatadorRelatorio.FormataDecimal(cpsv.VeiculoOriginal.CapacidadeCarga);
                entrada.Veiculo.PBTOriginal = FormatadorRelatorio.FormataDecimal(cpsv.VeiculoOriginal.PBT);
                entrada.Veiculo.CMTOriginal = FormatadorRelatorio.FormataDecimal(cpsv.VeiculoOriginal.CMT);
                entrada.Veiculo.AnoFabricacaoOriginal = cpsv.VeiculoOriginal.AnoFabricacao.ToString();
                entrada.Veiculo.AnoModeloOriginal = cpsv.VeiculoOriginal.AnoModelo.ToString();
                entrada.Veiculo.NumeroEixosOriginal = cpsv.VeiculoOriginal.NumeroEixos.ToString();
                entrada.Veiculo.CapacidadePassageirosOriginal = cpsv.VeiculoOriginal.CapacidadePassageiros.ToString();
            }
            else
            {
                entrada.Veiculo.TipoVeiculoOriginal = string.Empty;
                entrada.Veiculo.EspecieOriginal = string.Empty;
                entrada.Veiculo.MarcaModeloOriginal = string.Empty;
                entrada.Veiculo.CorOriginal = string.Empty;
                entrada.Veiculo.CombustivelOriginal = string.Empty;
                entrada.Veiculo.PotenciaOriginal = string.Empty;
                entrada.Veiculo.CilindradaOriginal = string.Empty;
                entrada.Veiculo.CapacidadeCargaOriginal = string.Empty;
                entrada.Veiculo.PBTOriginal = string.Empty;
                entrada.Veiculo.CMTOriginal = string.Empty;
                entrada.Veiculo.AnoFabricacaoOriginal = string.Empty;
                entrada.Veiculo.AnoModeloOriginal = string.Empty;
                entrada.Veiculo.NumeroEixosOriginal = string.Empty;
                entrada.Veiculo.CapacidadePassageirosOriginal = string.Empty;
            }

            //entrada.Proprietario
            entrada.Proprietario = new Proprietario();
            // Name, address, CEP, phones and e-mail all pass through TrataCampoDocumento, so they
            // receive the same treatment as other free-text document fields.
            entrada.Proprietario.Nome = FormatadorRelatorio.TrataCampoDocumento(cpsv.Proprietario);
            entrada.Proprietario.CPF_CNPJ = cpfCnpj;
            entrada.Proprietario.Endereco = FormatadorRelatorio.TrataCampoDocumento(cpsv.Endereco);

            // When a city is present its UF is read without a separate check, so a city is
            // expected to carry its state.
            if (cpsv.Cidade != null)
            {
                entrada.Proprietario.Cidade = cpsv.Cidade.Nome.ToUpper();
                entrada.Proprietario.SiglaUF = cpsv.Cidade.UF.Sigla.ToUpper();
            }
            else
            {
                entrada.Proprietario.Cidade = string.Empty;
                entrada.Proprietario.SiglaUF = string.Empty;
            }

            // CEP and phone numbers are formatted first and the formatted text is then passed to
            // TrataCampoDocumento.
            entrada.Proprietario.CEP = FormatadorRelatorio.TrataCampoDocumento(NumeroCEP.Formatar(cpsv.CEP));
            entrada.Proprietario.Telefone = FormatadorRelatorio.TrataCampoDocumento(NumeroTelefone.Formatar(cpsv.Telefone));
            entrada.Proprietario.Fax = FormatadorRelatorio.TrataCampoDocumento(NumeroTelefone.Formatar(cpsv.Fax));
            entrada.Proprietario.Email = FormatadorRelatorio.TrataCampoDocumento(cpsv.Email);

            //entrada.Organismo
            entrada.Organismo = new Organismo();
            // Inspecting-body data comes from the shared Orgao.Instancia, not from the inspection,
            // so every report shows the same body details.
            entrada.Organismo.NomeFantasia = Orgao.Instancia.NomeFantasia.ToUpper();
            entrada.Organismo.RazaoSocial = Orgao.Instancia.RazaoSocial.ToUpper();
            entrada.Organismo.Endereco = Orgao.Instancia.Endereco.ToUpper();
            // Portaria is always sent empty; only the validity date of the authorisation is
            // filled.
            entrada.Organismo.Portaria = string.Empty;
            entrada.Organismo.DataValidadePortaria = FormatadorRelatorio.FormataData(Orgao.Instancia.DataValidade);
            entrada.Organismo.Cidade = Orgao.Instancia.Municipio.Nome.ToUpper();
            entrada.Organismo.UF = Orgao.Instancia.Municipio.UF.Sigla.ToUpper();
            entrada.Organismo.CEP = NumeroCEP.Formatar(Orgao.Instancia.CEP);
            entrada.Organismo.Telefone = NumeroTelefone.Formatar(Orgao.Instancia.Telefone);
            entrada.Organismo.CNPJ = NumeroCNPJ.Formatar(Orgao.Instancia.CNPJ);
            // Fixed literal code, identical on every report.
            entrada.Organismo.CodigoUGC = "336";

            // Technical manager and inspector follow the same rule: name and CREA are upper-cased
            // when the person exists, otherwise both are blank.
            if (cpsv.ResponsavelTecnico != null)
            {
                entrada.Inspecao.NomeResponsavel = cpsv.ResponsavelTecnico.Nome.ToUpper();
                entrada.Inspecao.CREAResponsavel = cpsv.ResponsavelTecnico.CREA.ToUpper();
            }
            else
            {
                entrada.Inspecao.NomeResponsavel = string.Empty;
                entrada.Inspecao.CREAResponsavel = string.Empty;
            }

            if (cpsv.Inspetor != null)
            {
                entrada.Inspecao.NomeInspetor = cpsv.Inspetor.Nome.ToUpper();
                entrada.Inspecao.CREAInspetor = cpsv.Inspetor.CREA.ToUpper();
            }
            else
            {
                entrada.Inspecao.NomeInspetor = string.Empty;
                entrada.Inspecao.CREAInspetor = string.Empty;
            }

            //InspecaoMovel no Inspecao
            entrada.Inspecao.FotoDianteiraVeiculo = FormatadorRelatorio.TrataImagem(cpsv.InspecaoMovel.FotoDianteira);
            // The three photos read cpsv.InspecaoMovel with no null check, so the inspection must
            // carry that object.
            entrada.Inspecao.FotoPanoramicaVeiculo = FormatadorRelatorio.TrataImagem(cpsv.InspecaoMovel.FotoPanoramica);
            entrada.Inspecao.FotoTraseiraVeiculo = FormatadorRelatorio.TrataImagem(cpsv.InspecaoMovel.FotoTraseira);

            if (cpsv.Todos != null)
            {
                // Sorts by group code, item code and test code before grouping, then groups tests
                // by their item and those items by the item's group, giving a group, items, tests
                // hierarchy.
                var itensQuery = from x in cpsv.Todos
                                 orderby x.Teste.CodGrupo,
                                         x.Teste.CodItem,
                                         x.Teste.Codigo
                                 group x by x.Teste.Item into item
                                 group item by item.Key.Grupo;

                // Projects the hierarchy into anonymous objects. Each item's CodigoGrupoItem joins
                // group and item codes, e.g. group 3 and item 2 give "3.2", and each test keeps
                // only its description and defect.
                var grupos = itensQuery.Select(grupo =>
                                 new
                                 {
                                     Codigo = grupo.Key.Codigo,
                                     Nome = grupo.Key.Nome,
                                     Itens = grupo.Select(item =>
                                         new
                                         {
                                             Codigo = grupo.Key.Codigo,
                                             Nome = item.Key.Nome,
                                             CodigoGrupoItem = grupo.Key.Codigo + "." + item.Key.Codigo,
                                             Teste = item.Select(c => new { c.Teste.Descricao, c.Teste.Defeito }).ToArray()
                                         }
                                     )
                                 }
                             );

                // Every group becomes one GrupoTeste, even though the list is named for failed
                // items; the query does not filter tests by result.
                entrada.ItensReprovados = new List<GrupoTeste>();

                foreach (var grupo in grupos)
                {
                    // Cod_GrupoTeste keeps the group code as is, and Codigo holds its string form.
                    GrupoTeste grupoTeste = new GrupoTeste();
                    grupoTeste.Cod_GrupoTeste = grupo.Codigo;
                    grupoTeste.Codigo = grupo.Codigo.ToString();
                    grupoTeste.NomeGrupo = grupo.Nome;
                    grupoTeste.ItensTeste = new List<ItemTeste>();
                    entrada.ItensReprovados.Add(grupoTeste);
                    // Items are flattened: one ItemTeste is added per test, not per item. All
                    // tests of one item share the same CodigoTeste, and NomeItem receives the
                    // test's description.
                    foreach (var item in grupo.Itens)
                    {
                        foreach (var testes in item.Teste)
                        {
                            ItemTeste itemTeste = new ItemTeste();
                            itemTeste.Cod_GrupoTeste = grupo.Codigo;
                            itemTeste.CodigoTeste = item.CodigoGrupoItem;
                            itemTeste.Defeito = testes.Defeito;
                            itemTeste.NomeItem = testes.Descricao;
                            grupoTeste.ItensTeste.Add(itemTeste);
                        }
                    }
                }
            }

            // Rendering is the last step, so the model must be complete before GeraHtml is called.
            var cpsvHtml = new GeradorHtml();

            // GeraHtml writes the output under the given folder and returns the path, which
            // becomes the only result this class exposes.
            CpsvHtmlPath = cpsvHtml.GeraHtml(entrada, _fodlerVisualizacaoHtml);
        }
    }
}
