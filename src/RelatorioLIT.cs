/*
 * Builds the data for a technical inspection report from an InspecaoLIT and renders it into a
 * WinForms ReportViewer. All work runs inside the constructor, which calls GeraDados. GeraDados
 * fills one EntradaLIT in sections: item results, tests grouped by item, characteristics, photo
 * rows, organisation data, owner, vehicle, then inspection details. After that it obtains the
 * report number and maps the modality code. The filled object goes to
 * GeradorLaudoInspecaoTecnica.Gerador, which draws it into the viewer's LocalReport. If loading
 * the report number fails, the method stops early and nothing is rendered.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GeradorLaudoInspecaoTecnicaDominio;
using Microsoft.Reporting.WinForms;
using UGC.Comum.Negocio.Dominio;
using VistoriaPro.OIC.Negocio;
using VistoriaPro.OIC.Negocio.Enums;
using NumeroRENAVAM = UGC.Comum.Negocio.Dominio.NumeroRENAVAM;
using GrupoTeste = GeradorLaudoInspecaoTecnicaDominio.GrupoTeste;
using ItemTeste = GeradorLaudoInspecaoTecnicaDominio.ItemTeste;

namespace VistoriaPro.OIC.Relatorios 
{
	public class RelatorioLIT
	{
		readonly InspecaoLIT _inspecao; 
		readonly ReportViewer _viewerCertificado;
		/// <summary>
		/// Holds the report number actually used. It stays null until GeraDados gets past the
		/// number lookup, so callers can read it after construction to tell whether the report was
		/// produced.
		/// </summary>
		public string NumeroLIT = null;

		/// <summary>
		/// Construtor
		/// </summary>
		public RelatorioLIT(InspecaoLIT inspecao, ReportViewer rptViewer)
		{
			_inspecao = inspecao;
			_viewerCertificado = rptViewer;

			// Runs in the constructor, so building the object produces the report as a side
			// effect; both fields must be assigned before this call because GeraDados reads them.
			GeraDados();

		}

		private void GeraDados()
		{
			var dados = new EntradaLIT();

			/* Itens da Inspecao - Resumo do Gerais - 
			 * Todos os testes realizados 
			 * 
			 */
			dados.ItensInspecionados = new List<ItenInspecao>();
			var itensInspecao = (_inspecao
								.Todos ?? new List<InspecaoTeste>())
								.GroupBy(t => t.Teste.Item)
								.Select(i => new { Item = i.Key, Testes = i });

			foreach (var item in itensInspecao)
			{

				ItenInspecao itenInspecao = new ItenInspecao();
				itenInspecao.Descricao = item.Item.Nome;

				// An item fails if any one of its tests failed. For example, three tests with one
				// Reprovado give "Reprovado"; three approved tests give "Aprovado".
				var existeNaoConformidade = item.Testes.Any(x => x.Resultado == ResultadoTeste.Reprovado);

				var resultadoItem = existeNaoConformidade ? "Reprovado" : "Aprovado";

				itenInspecao.ResultadoIten = resultadoItem;

				dados.ItensInspecionados.Add(itenInspecao);

			}
			/* ---------------------------------------------------------- */

			/* Itens da Inspecao - Resumo das Nao Conformidades 
			 *
			 */
			dados.Inconformidades = new List<GrupoTeste>();

			if (_inspecao.Todos != null)
				

			{
				var grupos = _inspecao
							.Todos
							.GroupBy(t => t.Teste.Item)
							.Select(i => new { Item = i.Key, Testes = i });

				foreach (var grupoItem in grupos)
				{
					// grupoTeste collects every test of the item, whatever its result, and is
					// added to the list before its items are filled in.
					GrupoTeste grupoTeste = new GrupoTeste();
					grupoTeste.CodGrupo = grupoItem.Item.Codigo;
					grupoTeste.NomeGrupo = grupoItem.Item.Nome;
					grupoTeste.Itens = new List<ItemTeste>();

					dados.Inconformidades.Add(grupoTeste);

					// grupoInc has the same code and name but is meant to collect only the tests
					// that failed.
					GrupoTeste grupoInc = new GrupoTeste();
					grupoInc.CodGrupo = grupoItem.Item.Codigo;
					grupoInc.NomeGrupo = grupoItem.Item.Nome;
					grupoInc.Itens = new List<ItemTeste>();

					foreach (InspecaoTeste testeInsp in grupoItem.Testes)
					{
						// A null or empty observation becomes string.Empty, so the report never
						// receives null here.
						string observacaoItem = string.Empty;

						if (!string.IsNullOrEmpty(testeInsp.Observacao))
						{
							observacaoItem = testeInsp.Observacao;
						}

						ItemTeste itemTeste = new ItemTeste();
						itemTeste.CodGrupo = grupoTeste.CodGrupo;
						itemTeste.NomeItem = testeInsp.Teste.Descricao;
						itemTeste.Observacao = observacaoItem;
						// The printed result is the abbreviation that SiglasResultadoTeste() gives
						// for the test's ResultadoTeste value, not the enum name.
						itemTeste.Resultado = Enums.SiglasResultadoTeste()[testeInsp.Resultado];

						grupoTeste.Itens.Add(itemTeste);

						if (testeInsp.Resultado == ResultadoTeste.Reprovado)
						{
							if (dados.Inconformidades.All(x => x.CodGrupo != grupoInc.CodGrupo))
							{
								dados.Inconformidades.Add(grupoInc);
							}

							// A separate ItemTeste instance is created for the failing-test group
							// instead of reusing itemTeste, so each list owns its own objects.
							ItemTeste itemTesteInc = new ItemTeste();
							itemTesteInc.CodGrupo = grupoTeste.CodGrupo;
							itemTesteInc.NomeItem = testeInsp.Teste.Descricao;
							itemTesteInc.Observacao = observacaoItem;
							itemTesteInc.Resultado = Enums.SiglasResultadoTeste()[testeInsp.Resultado];

							grupoInc.Itens.Add(itemTesteInc);
						}

					}
				}
			}
			/* ---------------------------------------------------------- */

			/* Caracteristicas da Inspecao 
			 * 
			 */
			dados.Caracteristicas = new List<Caracteristica>();
			if (_inspecao.Caracteristicas != null)
			{
				// Each vehicle characteristic is copied as a name and detail pair; a null
				// collection leaves the list empty.
				foreach (InspecaoVeiculoCaracteristica car in _inspecao.Caracteristicas)
			{
					Caracteristica caracteristica = new Caracteristica();
					caracteristica.NomeCaracteristica = car.Caracteristica;
					caracteristica.Descricao = car.Detalhe;

					dados.Caracteristicas.Add(caracteristica);
				}
			}

			/* ---------------------------------------------------------- */

			/* Fotos da Inspecao 
			 * Separar em grupos de 2 fotos 
			 */
			dados.FotosVeiculo = new List<FotoLinha>();
			// Photos are laid out two per row, with the index stepping by 2. Five photos give i =
			// 0, 2, 4, so three rows, and the last row has only Foto1 set. Fotos is read without a
			// null check, so it must be set.
			for (int i = 0; i < _inspecao.Fotos.Count; i += 2)
			{
				FotoLinha fLinha = new FotoLinha();
				fLinha.Foto1 = _inspecao.Fotos[i].Foto;
				// A photo with no TipoFoto gets an empty caption instead of failing.
				fLinha.DescricaoFoto1 = _inspecao.Fotos[i].TipoFoto != null ? _inspecao.Fotos[i].TipoFoto.Nome : string.Empty;

				int posicaoFoto2 = i + 1;
				// Guards the second slot, so an odd count does not index past the end.
				if (posicaoFoto2 < _inspecao.Fotos.Count)
				{
					fLinha.Foto2 = _inspecao.Fotos[posicaoFoto2].Foto;
					fLinha.DescricaoFoto2 = _inspecao.Fotos[posicaoFoto2].TipoFoto != null ? _inspecao.Fotos[posicaoFoto2].TipoFoto.Nome : string.Empty;
				}

				dados.FotosVeiculo.Add(fLinha);
			}
			/* ---------------------------------------------------------- */

			/* Dados do Orgao 
			 * 
			 */
			dados.LogoEmpresa = FormatadorRelatorio.TrataImagem(Parametro.Instancia.Logo);
			dados.RazaoSocial = FormatadorRelatorio.TrataCampoDocumento(Orgao.Instancia.RazaoSocial);
			dados.CEP = NumeroCEP.Formatar(Orgao.Instancia.CEP);
			dados.CNPJ = NumeroCNPJ.Formatar(Orgao.Instancia.CNPJ);
			dados.Email = Orgao.Instancia.Email;
			dados.Endereco = Orgao.Instancia.Endereco;
			dados.NumEndereco = string.Empty;

			dados.Cidade = Orgao.Instancia.Municipio.Nome;
			dados.UF = Orgao.Instancia.Municipio.UF.Sigla;

			dados.Fax = NumeroTelefone.Formatar(Orgao.Instancia.Fax);
			dados.Fone = NumeroTelefone.Formatar(Orgao.Instancia.Telefone);

			dados.OIASV = FormatadorRelatorio.TrataCampoDocumento(Orgao.Instancia.NumeroOIASV);
			/* ---------------------------------------------------------- */

			/* Dados da Inspecao 
			 * Proprietario
			 */
			dados.NomeProp = FormatadorRelatorio.TrataCampoDocumento(_inspecao.Proprietario);

			// If the CPF does not validate, the document field shows the formatted CNPJ instead;
			// both end up in the same CPFProp field.
			dados.CPFProp = NumeroCPF.Validar(_inspecao.CPF) ? NumeroCPF.Formatar(_inspecao.CPF) : NumeroCNPJ.Formatar(_inspecao.CNPJ);
			dados.EnderecoProp = FormatadorRelatorio.TrataCampoDocumento(_inspecao.Endereco);
			dados.NumEnderecoProp = string.Empty;
			dados.CompEnderecoProp = string.Empty;
			dados.BairroProp = string.Empty;
			dados.CEPProp = NumeroCEP.Formatar(_inspecao.CEP);
			dados.MunicipioProp = FormatadorRelatorio.TrataCampoDocumento(_inspecao.Municipio);
			dados.FoneProp = NumeroTelefone.Formatar(_inspecao.Telefone);
			// The owner's mobile phone field is filled from the inspection's Fax value.
			dados.FoneCelularProp = NumeroTelefone.Formatar(_inspecao.Fax);
			dados.UFProp = _inspecao.UF == null ? string.Empty : _inspecao.UF.Sigla;
			/* ---------------------------------------------------------- */

			/* Dados da Inspecao 
			 * Veículo
			 */
			dados.Placa = string.IsNullOrEmpty(_inspecao.Veiculo.Placa) ? "ND" : _inspecao.Veiculo.Placa.Valor;
			dados.Chassi = FormatadorRelatorio.TrataCampoDocumento(_inspecao.Veiculo.Chassi);
			dados.RENAVAM = NumeroRENAVAM.Formatar(_inspecao.RENAVAM);
			dados.Prefixo = FormatadorRelatorio.TrataCampoDocumento(_inspecao.Prefixo);
			dados.CarroceriaOnibus = FormatadorRelatorio.TrataCampoDocumento(_inspecao.CarroceriaOnibus);
			// Each optional lookup on the vehicle (body, fuel, make, colour, species, type, UF)
			// falls back to an empty string when null.
			dados.Carroceria = _inspecao.Veiculo.Carrocaria == null
						? string.Empty
						: _inspecao.Veiculo.Carrocaria.Nome;
			dados.AnoFabricacao = _inspecao.Veiculo.AnoFabricacao.ToString();
			dados.AnoModelo = _inspecao.Veiculo.AnoModelo.ToString();
			dados.Combustivel = _inspecao.Veiculo.Combustivel == null ? string.Empty : _inspecao.Veiculo.Combustivel.Nome;
			dados.MarcaModelo = _inspecao.Veiculo.Marca == null ? string.Empty : _inspecao.Veiculo.Marca.Nome;
			dados.Cor = _inspecao.Veiculo.Cor == null ? string.Empty : _inspecao.Veiculo.Cor.Nome;
			dados.Especie = _inspecao.Veiculo.Especie == null ? string.Empty : _inspecao.Veiculo.Especie.Nome;
			dados.Tipo = _inspecao.Veiculo.Tipo == null ? string.Empty : _inspecao.Veiculo.Tipo.Nome;
			dados.Lotacao = FormatadorRelatorio.FormataInteiro(_inspecao.Veiculo.CapacidadePassageiros);
			// Unit suffixes such as " cc", " t" and " cv" are appended to whatever the formatter
			// returns, so they appear even if the formatted number is empty.
			dados.Cilindradas = FormatadorRelatorio.FormataInteiro(_inspecao.Veiculo.Cilindradas) + " cc";
			dados.CMT = FormatadorRelatorio.FormataDecimal2Casa(_inspecao.Veiculo.CMT) + " t";
			dados.PBT = FormatadorRelatorio.FormataDecimal2Casa(_inspecao.Veiculo.PBT) + " t";
			dados.Tara = FormatadorRelatorio.FormataDecimal2Casa(_inspecao.Veiculo.Tara) + " t";
			dados.Potencia = FormatadorRelatorio.FormataInteiro(_inspecao.Veiculo.Potencia) + " cv";
			dados.UFVeiculo = _inspecao.Veiculo.UF == null ? string.Empty : _inspecao.Veiculo.UF.Sigla;
			/* ---------------------------------------------------------- */

			/* Dados da Inspecao 
			 * Inspeção
			 */
			bool terminouComErro = false;
			// An existing number is reused unless it is empty or "0". In those cases a new one is
			// loaded through CarregarNumeroLIT, which reports failure through the ref flag.
			var numeroLaudo = string.IsNullOrEmpty(_inspecao.NumeroLIT) || _inspecao.NumeroLIT == "0" ? InspecaoLIT.CarregarNumeroLIT(ref terminouComErro) : _inspecao.NumeroLIT;
			// On failure the method returns here. NumeroLIT stays null, the partly filled data is
			// discarded and the viewer is not touched.
			if (terminouComErro)
				return;
			NumeroLIT = numeroLaudo;

			dados.NumeroLaudo = numeroLaudo;
			dados.NumeroOS = FormatadorRelatorio.TrataCampoDocumento(_inspecao.NumeroOS);
			dados.DataEmissao = FormatadorRelatorio.FormataData(_inspecao.DataEmissao);
			dados.DataInspecao = FormatadorRelatorio.FormataData(_inspecao.DataInspecao);
			dados.DataValidade = FormatadorRelatorio.FormataData(_inspecao.DataVencimento);


			dados.TipoInspecao = _inspecao.Tipo == null
				? string.Empty
				: FormatadorRelatorio.TrataCampoDocumento(_inspecao.Tipo.Nome);

			dados.Categoria = _inspecao.Categoria == null
				? string.Empty
				: FormatadorRelatorio.TrataCampoDocumento(_inspecao.Categoria.Nome);

			dados.InspetorCREA = _inspecao.Inspetor == null
				? string.Empty
				: FormatadorRelatorio.TrataCampoDocumento(_inspecao.Inspetor.CREA);

			dados.InspetorNome = _inspecao.Inspetor == null
				? string.Empty
				: FormatadorRelatorio.TrataCampoDocumento(_inspecao.Inspetor.Nome);

			dados.RespTecnicoCREA = _inspecao.Responsavel == null
				? string.Empty
				: FormatadorRelatorio.TrataCampoDocumento(_inspecao.Responsavel.CREA);

			dados.RespTecnicoNome = _inspecao.Responsavel == null
				? string.Empty
				: _inspecao.Responsavel.Nome;


			dados.Documentos = FormatadorRelatorio.TrataCampoDocumento(_inspecao.DocumentosReferencia);
			dados.Observacoes = FormatadorRelatorio.TrataCampoDocumento(_inspecao.Observacao);
			dados.ProcedimentosInternos = FormatadorRelatorio.TrataCampoDocumento(_inspecao.Procedimentos);
			dados.ReferenciaModRelatorio = FormatadorRelatorio.TrataCampoDocumento(_inspecao.ReferenciaModelo);

			// Both presentation deadlines are the issue date plus a configured number of days,
			// printed as dd/MM/yyyy. For example, an issue date of 10/01 plus 30 days gives 09/02.
			dados.DataVencApresentacaoSIT = _inspecao.DataEmissao.AddDays(_inspecao.DiasValidadeSTTGuarulhos).ToString("dd/MM/yyyy");
			dados.DataVencApresentacaoOutrosOrgaosPublicos = _inspecao.DataEmissao.AddDays(_inspecao.DiasValidadeOrgaosGuarulhos).ToString("dd/MM/yyyy");

			dados.Declaracao1 = FormatadorRelatorio.TrataCampoDocumento(_inspecao.FraseRecebimento);
			dados.Declaracao2 = FormatadorRelatorio.TrataCampoDocumento(_inspecao.FraseResponsabilidade);

			dados.RotuloAprovacao = FormatadorRelatorio.TrataCampoDocumento(_inspecao.TituloAprovado);
			dados.RotuloReprovacao = FormatadorRelatorio.TrataCampoDocumento(_inspecao.TituloReprovado);

			dados.TituloLaudo = FormatadorRelatorio.TrataCampoDocumento(_inspecao.TituloLaudo);

			// The default colour strings are used only when the property is null; an empty string
			// is passed on through TrataCampoDocumento unchanged in this method.
			dados.CorFonteTituloLaudo = _inspecao.CorFonteTitulo == null
				? "0,0,0"
				: FormatadorRelatorio.TrataCampoDocumento(_inspecao.CorFonteTitulo);

			dados.CorFonteTitulos = _inspecao.CorFonteTituloSecao == null
				? "0,0,0"
				: FormatadorRelatorio.TrataCampoDocumento(_inspecao.CorFonteTituloSecao);

			dados.CorFundoTitulos = _inspecao.CorFundoTituloSecao == null
				? "211,211,211"
				: FormatadorRelatorio.TrataCampoDocumento(_inspecao.CorFundoTituloSecao);


			dados.TituloSessaoCaracteristicas = "CARACTERÍSTICAS ADICIONAIS";
			dados.TituloSessaoFotosVeiculo = "FOTOS";
			dados.TituloSessaoInspecao = "DADOS DA INSPEÇÃO";
			dados.TituloSessaoItensInspecionados = "ITENS INSPECIONADOS";
			dados.TituloSessaoProprietario = "DADOS DO PROPRIETÁRIO";
			dados.TituloSessaoVeiculo = "DADOS DO VEÍCULO";

			dados.ExibirLogoModalidade = true;
			dados.ExibirCaracteristicas = true;
			dados.ExibirFotos = true;
			dados.ExibirItensInspecionados = true;
			// The overall result comes only from the inspection's Conforme flag, not from the
			// per-item results computed above.
			dados.resultado = _inspecao.Conforme ? TipoResultado.Aprovado : TipoResultado.Reprovado;
			dados.ExibirDecalqueChassi = _inspecao.MostrarDecalqueChassi;
			dados.ExibirDatasVencimentosApresentacoes = _inspecao.MostrarPrazosValidadeSTTGuarulhos;
			dados.ExibirSimboloAcreditacao = _inspecao.ExibirSimboloAcreditacao;

			// Maps the numeric modality code to ModalidadeLaudo. Codes 8, 10 and 11 all give
			// Secmate. Code 12, any unlisted code or a null Modalidade leaves TipoModalidade at
			// its default value.
			if (_inspecao.Modalidade != null)
			{
				switch (_inspecao.Modalidade.Codigo)
				{
					case 1: dados.TipoModalidade = ModalidadeLaudo.LIT;
						break;
					case 2: dados.TipoModalidade = ModalidadeLaudo.Circular;
						break;
					case 3: dados.TipoModalidade = ModalidadeLaudo.TrasnporteCarga;
						break;
					case 4: dados.TipoModalidade = ModalidadeLaudo.RequisitoAmbiental;
						break;
					case 5: dados.TipoModalidade = ModalidadeLaudo.TransportePreco;
						break;
					case 6: dados.TipoModalidade = ModalidadeLaudo.MercosulTexi;
						break;
					case 7: dados.TipoModalidade = ModalidadeLaudo.TrasnporteCargaPreco;
						break;
					case 8:
					case 10:
					case 11:
						dados.TipoModalidade = ModalidadeLaudo.Secmate;
						break;
					case 9: dados.TipoModalidade = ModalidadeLaudo.Taxi;
						break;
					case 13: dados.TipoModalidade = ModalidadeLaudo.Decontran;
						break;
					case 14: dados.TipoModalidade = ModalidadeLaudo.CarregaSP;
						break;
					case 15: dados.TipoModalidade = ModalidadeLaudo.OntLeste;
						break;
					case 16: dados.TipoModalidade = ModalidadeLaudo.OntOeste;
						break;
					case 17: dados.TipoModalidade = ModalidadeLaudo.OntNorte;
						break;
					case 18: dados.TipoModalidade = ModalidadeLaudo.OntSul;
						break;
				}
			}

			// Rendering happens only when a viewer was supplied and is not disposed; otherwise the
			// data is built and dropped.
			if (_viewerCertificado != null &&
			!_viewerCertificado.IsDisposed)
			{
				var geradorLaudo = new GeradorLaudoInspecaoTecnica.Gerador();
				geradorLaudo.Gerar(_viewerCertificado.LocalReport, dados);
			}

		}
	}
}
