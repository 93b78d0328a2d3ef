/*
 * Turns one inspection record into the printed CITV certificate shown in a WinForms ReportViewer.
 * Either constructor reads a record, of type InspecaoCSV or InspecaoCSVSerpro, and fixes every
 * printable value as a string in readonly fields. The inspection body's name, CNPJ and city come
 * from the shared Orgao.Instancia. A later call to GeraFormularioNovo or GeraFormularioAntigo
 * copies those strings into the matching generator input, which has its own field names. It then
 * hands the input, with the left and top margins kept in the two private properties, to the
 * generator that renders the report.
 */
using Microsoft.Reporting.WinForms;
using UGC.Comum.Negocio.Dominio;
using VistoriaPro.OIC.Negocio;

namespace VistoriaPro.OIC.Relatorios
{
    public class RelatorioCITV
    {
        /// <summary>
        /// Every field below is a display string set once in a constructor and only read
        /// afterwards. A field whose source object is missing becomes string.Empty. The six fields
        /// filled from csv.CITV are the exception: they stay null when that object is absent.
        /// </summary>
        private readonly string _altura;
        private readonly string _anoFabricacao;
        private readonly string _anoModelo;
        private readonly string _autenticacaoEletronica;
        private readonly string _capacidadeCarga;
        private readonly string _carroceriaOnibus;
        private readonly string _categoria;
        private readonly string _cep;
        private readonly string _chassi;
        private readonly string _cidadeOrgao;
        private readonly string _cilindradas;
        private readonly string _classeCarga;
        private readonly string _classeServico;
        private readonly string _cmt;
        private readonly string _cnpj;
        private readonly string _combustivel;
        private readonly string _comprimento;
        private readonly string _cor;
        private readonly string _cpfCNPJ;
        private readonly string _creaRT;
        private readonly string _dataEmissao;
        private readonly string _dataInspecao;
        private readonly string _dataValidade;
        private readonly string _eixos;
        private readonly string _email;
        private readonly string _endereco;
        private readonly string _especie;

        /// <summary>
        /// _largura, _altura and _comprimento come from csv.Pesos, not csv.Veiculo, so a record
        /// with a vehicle but no measurement data still prints the vehicle's other values.
        /// </summary>
        private readonly string _largura;
        private readonly string _marcaLimitadorVelocidade;
        private readonly string _marcaModelo;
        private readonly string _motor;
        private readonly string _municipio;
        private readonly string _nomeRT;
        private readonly string _notaFiscal;
        private readonly string _numeroLimitadorVelocidade;
        private readonly string _obs;
        private readonly string _orgao;
        private readonly string _passageiros;
        private readonly string _pbt;
        private readonly string _placa;
        private readonly string _potencia;
        private readonly string _proprietario;
        private readonly string _renavam;
        private readonly string _tara;
        private readonly string _telefone;
        private readonly string _tipo;
        private readonly string _tipoCaixa;
        private readonly string _tipoEixo;
        private readonly string _uf;

        /// <summary>
        /// Defaults to 0.0 on a new instance. Only the margin overloads assign it. The one-argument
        /// GeraFormularioNovo reads whatever value is current, so an earlier call on the same
        /// instance carries its margin into later calls.
        /// </summary>
        private double MargemEsquerda { get; set; }

        /// <summary>
        /// Same rules as MargemEsquerda: zero until a margin overload sets it, and it is kept
        /// between calls on one instance.
        /// </summary>
        private double MargemTopo { get; set; }

        /// <summary>
        /// Builds the snapshot from an InspecaoCSV. The authentication code comes from
        /// NumeroCSVComDigito, and the technical manager comes from ResponsavelTecnico. Each
        /// vehicle value checks csv.Veiculo, and where needed its nested lookup object, before
        /// reading it. A null there gives an empty string instead of an exception. csv itself is
        /// dereferenced without a check.
        /// </summary>
        public RelatorioCITV(InspecaoCSV csv)
        {
            _autenticacaoEletronica = csv.NumeroCSVComDigito;
            _proprietario = FormatadorRelatorio.TrataCampoDocumento(csv.Proprietario);
            // The document shown is the CPF only when NumeroCPF.Validar accepts it. Otherwise the
            // CNPJ is formatted, so a record whose CPF fails validation prints its CNPJ in the
            // same slot.
            _cpfCNPJ = NumeroCPF.Validar(csv.CPF)
                           ? NumeroCPF.Formatar(csv.CPF)
                           : NumeroCNPJ.Formatar(csv.CNPJ);
            _endereco = FormatadorRelatorio.TrataCampoDocumento(csv.Endereco);
            _municipio = FormatadorRelatorio.TrataCampoDocumento(csv.Municipio);
            _uf = FormatadorRelatorio.TrataCampoDocumento(csv.UF);
            _cep = FormatadorRelatorio.TrataCampoDocumento(csv.CEP);
            _telefone = FormatadorRelatorio.TrataCampoDocumento(csv.Telefone);
            _email = FormatadorRelatorio.TrataCampoDocumento(csv.Email);
            _anoFabricacao = csv.Veiculo == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(csv.Veiculo.AnoFabricacao);
            _anoModelo = csv.Veiculo == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(csv.Veiculo.AnoModelo);
            // Placa is also checked for an empty value, so an empty plate yields string.Empty
            // without reaching the formatter.
            _placa = csv.Veiculo == null || string.IsNullOrEmpty(csv.Veiculo.Placa) ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(csv.Veiculo.Placa);
            _renavam = FormatadorRelatorio.TrataCampoDocumento(csv.RENAVAM);
            _especie = csv.Veiculo == null || csv.Veiculo.Especie == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(csv.Veiculo.Especie.Nome);
            _tipo = csv.Veiculo == null || csv.Veiculo.Tipo == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(csv.Veiculo.Tipo.Nome);
            _cor = csv.Veiculo == null || csv.Veiculo.Cor == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(csv.Veiculo.Cor.Nome);
            _marcaModelo = csv.Veiculo == null || csv.Veiculo.Marca == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(csv.Veiculo.Marca.Nome);
            _chassi = csv.Veiculo == null || csv.Veiculo.Chassi == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(csv.Veiculo.Chassi);
            _potencia = csv.Veiculo == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(csv.Veiculo.Potencia);
            _cilindradas = csv.Veiculo == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(csv.Veiculo.Cilindradas);
            _combustivel = csv.Veiculo == null || csv.Veiculo.Combustivel == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(csv.Veiculo.Combustivel.Nome);
            // The four weight values (carga, tara, PBT, CMT) go through FormataDecimal2Casa rather
            // than TrataCampoDocumento. They are the only fields here formatted that way.
            _capacidadeCarga = csv.Veiculo == null ? string.Empty : FormatadorRelatorio.FormataDecimal2Casa(csv.Veiculo.CapacidadeCarga);
            // Unlike its neighbours, the category name is stored as-is, without
            // TrataCampoDocumento, so whatever text Categoria.Nome holds reaches the report
            // unchanged.
            _categoria = csv.Veiculo == null || csv.Veiculo.Categoria == null ? string.Empty : csv.Veiculo.Categoria.Nome;
            _tara = csv.Veiculo == null ? string.Empty : FormatadorRelatorio.FormataDecimal2Casa(csv.Veiculo.Tara);
            _pbt = csv.Veiculo == null ? string.Empty : FormatadorRelatorio.FormataDecimal2Casa(csv.Veiculo.PBT);
            _cmt = csv.Veiculo == null ? string.Empty : FormatadorRelatorio.FormataDecimal2Casa(csv.Veiculo.CMT);
            // GetValueOrDefault turns a missing measurement into 0, and the int cast drops the
            // fraction toward zero. For example, 2.75 becomes 2 and a null height becomes 0 before
            // formatting, so the report shows a number rather than a blank whenever Pesos exists.
            _altura = csv.Pesos == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento((int)csv.Pesos.AlturaVeiculo.GetValueOrDefault());
            _largura = csv.Pesos == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento((int)csv.Pesos.LarguraExterna.GetValueOrDefault());
            _comprimento = csv.Pesos == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento((int)csv.Pesos.ComprimentoTotalExterno.GetValueOrDefault());
            // The inspection body's data is read from the Orgao.Instancia singleton at
            // construction time. A change to that instance afterwards does not reach an already
            // built report.
            _orgao = FormatadorRelatorio.TrataCampoDocumento(Orgao.Instancia.RazaoSocial);
            _cnpj = NumeroCNPJ.Formatar(Orgao.Instancia.CNPJ);
            // In a .NET custom format the "/" is replaced by the current culture's date separator.
            // The result is a two-digit day and month and a four-digit year in the separator of
            // the machine's culture.
            _dataInspecao = csv.DataInspecao.ToString("dd/MM/yyyy");
            _dataEmissao = csv.DataEmissao.ToString("dd/MM/yyyy");
            _dataValidade = csv.DataVencimento.ToString("dd/MM/yyyy");
            _notaFiscal = FormatadorRelatorio.TrataCampoDocumento(csv.NumeroNF);
            _nomeRT = csv.ResponsavelTecnico == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(csv.ResponsavelTecnico.Nome);
            _creaRT = csv.ResponsavelTecnico == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(csv.ResponsavelTecnico.CREA);
            _obs = FormatadorRelatorio.TrataCampoDocumento(csv.Observacao);
            _cidadeOrgao = FormatadorRelatorio.TrataCampoDocumento(Orgao.Instancia.Municipio);
            // Axle count and passenger capacity are converted with plain ToString, bypassing
            // FormatadorRelatorio, so a zero value prints as "0".
            _eixos = csv.Veiculo == null ? string.Empty : csv.Veiculo.NumeroEixos.ToString();
            _passageiros = csv.Veiculo == null ? string.Empty : csv.Veiculo.CapacidadePassageiros.ToString();
            // These six values exist only on the CITV sub-record. When it is null they keep their
            // default null, not string.Empty, and the generators receive nulls for them.
            if (csv.CITV != null)
            {
                _tipoEixo = FormatadorRelatorio.TrataCampoDocumento(csv.CITV.TipoEixo);
                _classeServico = FormatadorRelatorio.TrataCampoDocumento(csv.CITV.ClasseServico);
                _classeCarga = FormatadorRelatorio.TrataCampoDocumento(csv.CITV.ClasseCarga);
                _tipoCaixa = FormatadorRelatorio.TrataCampoDocumento(csv.CITV.TipoCaixa);
                _marcaLimitadorVelocidade = FormatadorRelatorio.TrataCampoDocumento(csv.CITV.LimitadorVelocidadeMarca);
                _numeroLimitadorVelocidade = FormatadorRelatorio.TrataCampoDocumento(csv.CITV.LimitadorVelocidadeNumero);
            }
            _carroceriaOnibus = csv.Veiculo == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(csv.Veiculo.CarroceriaOnibus);
            _motor = csv.Veiculo == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(csv.Veiculo.Motor);
        }

        /// <summary>
        /// Builds the snapshot from an InspecaoCSVSerpro, step for step like the InspecaoCSV
        /// constructor. The differences are three. The authentication code is NumeroCSV. The
        /// technical manager is read from ResponsavelTecnicoCSV. The emission date is nullable.
        /// </summary>
        public RelatorioCITV(InspecaoCSVSerpro csv)
        {
            _autenticacaoEletronica = csv.NumeroCSV;
            _proprietario = FormatadorRelatorio.TrataCampoDocumento(csv.Proprietario);
            // Same CPF-first choice as the other constructor: the CNPJ is used only when the CPF
            // fails NumeroCPF.Validar.
            _cpfCNPJ = NumeroCPF.Validar(csv.CPF)
                           ? NumeroCPF.Formatar(csv.CPF)
                           : NumeroCNPJ.Formatar(csv.CNPJ);
            _endereco = FormatadorRelatorio.TrataCampoDocumento(csv.Endereco);
            _municipio = FormatadorRelatorio.TrataCampoDocumento(csv.Municipio);
            _uf = FormatadorRelatorio.TrataCampoDocumento(csv.UF);
            _cep = FormatadorRelatorio.TrataCampoDocumento(csv.CEP);
            _telefone = FormatadorRelatorio.TrataCampoDocumento(csv.Telefone);
            _email = FormatadorRelatorio.TrataCampoDocumento(csv.Email);
            _anoFabricacao = csv.Veiculo == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(csv.Veiculo.AnoFabricacao);
            _anoModelo = csv.Veiculo == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(csv.Veiculo.AnoModelo);
            _placa = csv.Veiculo == null || string.IsNullOrEmpty(csv.Veiculo.Placa) ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(csv.Veiculo.Placa);
            _renavam = FormatadorRelatorio.TrataCampoDocumento(csv.RENAVAM);
            _especie = csv.Veiculo == null || csv.Veiculo.Especie == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(csv.Veiculo.Especie.Nome);
            _tipo = csv.Veiculo == null || csv.Veiculo.Tipo == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(csv.Veiculo.Tipo.Nome);
            _cor = csv.Veiculo == null || csv.Veiculo.Cor == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(csv.Veiculo.Cor.Nome);
            _marcaModelo = csv.Veiculo == null || csv.Veiculo.Marca == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(csv.Veiculo.Marca.Nome);
            _chassi = csv.Veiculo == null || csv.Veiculo.Chassi == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(csv.Veiculo.Chassi);
            _potencia = csv.Veiculo == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(csv.Veiculo.Potencia);
            _cilindradas = csv.Veiculo == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(csv.Veiculo.Cilindradas);
            _combustivel = csv.Veiculo == null || csv.Veiculo.Combustivel == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(csv.Veiculo.Combustivel.Nome);
            _capacidadeCarga = csv.Veiculo == null ? string.Empty : FormatadorRelatorio.FormataDecimal2Casa(csv.Veiculo.CapacidadeCarga);
            _categoria = csv.Veiculo == null || csv.Veiculo.Categoria == null ? string.Empty : csv.Veiculo.Categoria.Nome;
            _tara = csv.Veiculo == null ? string.Empty : FormatadorRelatorio.FormataDecimal2Casa(csv.Veiculo.Tara);
            _pbt = csv.Veiculo == null ? string.Empty : FormatadorRelatorio.FormataDecimal2Casa(csv.Veiculo.PBT);
            _cmt = csv.Veiculo == null ? string.Empty : FormatadorRelatorio.FormataDecimal2Casa(csv.Veiculo.CMT);
            // Same truncating cast as the other constructor: a fractional measurement loses its
            // decimals, and a null one becomes 0.
            _altura = csv.Pesos == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento((int)csv.Pesos.AlturaVeiculo.GetValueOrDefault());
            _largura = csv.Pesos == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento((int)csv.Pesos.LarguraExterna.GetValueOrDefault());
            _comprimento = csv.Pesos == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento((int)csv.Pesos.ComprimentoTotalExterno.GetValueOrDefault());
            _orgao = FormatadorRelatorio.TrataCampoDocumento(Orgao.Instancia.RazaoSocial);
            _cnpj = NumeroCNPJ.Formatar(Orgao.Instancia.CNPJ);
            _dataInspecao = csv.DataInspecao.ToString("dd/MM/yyyy");
            // DataEmissao is nullable here and is read through .Value, which throws
            // InvalidOperationException when it has no value. Construction therefore fails for a
            // record without an emission date.
            _dataEmissao = csv.DataEmissao.Value.ToString("dd/MM/yyyy");
            _dataValidade = csv.DataVencimento.ToString("dd/MM/yyyy");
            _notaFiscal = FormatadorRelatorio.TrataCampoDocumento(csv.NumeroNF);
            // A missing ResponsavelTecnicoCSV leaves both the name and the CREA registration
            // empty. They are guarded by separate checks of the same object.
            _nomeRT = csv.ResponsavelTecnicoCSV == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(csv.ResponsavelTecnicoCSV.Nome);
            _creaRT = csv.ResponsavelTecnicoCSV == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(csv.ResponsavelTecnicoCSV.CREA);
            _obs = FormatadorRelatorio.TrataCampoDocumento(csv.Observacao);
            _cidadeOrgao = FormatadorRelatorio.TrataCampoDocumento(Orgao.Instancia.Municipio);
            _eixos = csv.Veiculo == null ? string.Empty : csv.Veiculo.NumeroEixos.ToString();
            _passageiros = csv.Veiculo == null ? string.Empty : csv.Veiculo.CapacidadePassageiros.ToString();
            // As in the other constructor, a null CITV sub-record leaves these six fields null.
            if (csv.CITV != null)
            {
                _tipoEixo = FormatadorRelatorio.TrataCampoDocumento(csv.CITV.TipoEixo);
                _classeServico = FormatadorRelatorio.TrataCampoDocumento(csv.CITV.ClasseServico);
                _classeCarga = FormatadorRelatorio.TrataCampoDocumento(csv.CITV.ClasseCarga);
                _tipoCaixa = FormatadorRelatorio.TrataCampoDocumento(csv.CITV.TipoCaixa);
                _marcaLimitadorVelocidade = FormatadorRelatorio.TrataCampoDocumento(csv.CITV.LimitadorVelocidadeMarca);
                _numeroLimitadorVelocidade = FormatadorRelatorio.TrataCampoDocumento(csv.CITV.LimitadorVelocidadeNumero);
            }
            _carroceriaOnibus = csv.Veiculo == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(csv.Veiculo.CarroceriaOnibus);
            _motor = csv.Veiculo == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(csv.Veiculo.Motor);
        }

        /// <summary>
        /// Gera o relatório do CITV no formato do mês de agosto 18 e posterior apenas para CITV
        /// </summary>
        /// <param name="reportViewer">Variável dos formulários</param>
        public void GeraFormularioNovo(ReportViewer reportViewer)
        {
            // Each call creates a fresh generator and input object, so nothing from a previous
            // render is reused besides the margin properties.
            GeradorCITV.Gerador gerador = new GeradorCITV.Gerador();
            GeradorCITVDominio.EntradaCITV entradaCITV = new GeradorCITVDominio.EntradaCITV();

            entradaCITV.Nome = _proprietario;
            entradaCITV.CNPJ = _cpfCNPJ;
            entradaCITV.Endereco = _endereco;
            entradaCITV.Municipio = _municipio;
            entradaCITV.CEP = _cep;
            entradaCITV.Telefone = _telefone;
            entradaCITV.Email = _email;
            entradaCITV.UF = _uf;
            entradaCITV.Placa = _placa;
            entradaCITV.RENAVAM = _renavam;
            // The new layout has a single year slot, and it receives the fabrication year. The
            // model year is not sent to this form.
            entradaCITV.Ano = _anoFabricacao;
            entradaCITV.Categoria = _categoria;
            entradaCITV.DataInspecao = _dataInspecao;
            // The emission date is printed as the approval date.
            entradaCITV.DataAprovacao = _dataEmissao;
            entradaCITV.DataVencimento = _dataValidade;
            entradaCITV.NomeOrgaoInspecao = _orgao;
            entradaCITV.CodigoOrgaoInspecao = _cnpj;
            entradaCITV.ResponsavelTecnico = _nomeRT;
            entradaCITV.NumeroRegistro = _creaRT;
            entradaCITV.Altura = _altura;
            entradaCITV.Largura = _largura;
            entradaCITV.Comprimento = _comprimento;
            // Marca and Modelo both receive the same combined brand and model string, so the two
            // slots show identical text.
            entradaCITV.Marca = _marcaModelo;
            entradaCITV.Modelo = _marcaModelo;
            entradaCITV.NumeroChassi = _chassi;
            entradaCITV.QtdEixos = _eixos;
            entradaCITV.TipoEixo = _tipoEixo;
            entradaCITV.Tara = _tara;
            // The load capacity fills Lotacao, while the passenger count goes to QtdAssentos
            // further down.
            entradaCITV.Lotacao = _capacidadeCarga;
            entradaCITV.PesoBrutoTotal = _pbt;
            entradaCITV.CMT = _cmt;
            entradaCITV.NumeroMotor = _motor;
            entradaCITV.Combustivel = _combustivel;
            entradaCITV.Potencia = _potencia;
            entradaCITV.MarcaCarroceria = _carroceriaOnibus;
            entradaCITV.ClasseServico = _classeServico;
            // Tipo and ClasseVeiculos both receive the vehicle type name.
            entradaCITV.Tipo = _tipo;
            entradaCITV.QtdAssentos = _passageiros;
            entradaCITV.ClasseCarga = _classeCarga;
            entradaCITV.ClasseVeiculos = _tipo;
            entradaCITV.TipoCaixa = _tipoCaixa;
            entradaCITV.MarcaLimitadorVelocidade = _marcaLimitadorVelocidade;
            entradaCITV.NumeroLimitadorVelocidade = _numeroLimitadorVelocidade;
            entradaCITV.Observacoes = _obs;

            // When the viewer is null or already disposed, the input is still built but nothing is
            // rendered and no error is raised. Callers get no signal that the report was skipped.
            if (reportViewer != null && !reportViewer.IsDisposed)
            {
                // chama o gerador novo
                gerador.GerarCITV(reportViewer, entradaCITV, MargemEsquerda, MargemTopo);
            }
        }

        /// <summary>
        ///     Gera o relatório do CITV no formato do mês de agosto 18(FORMATO NOVO COM BASE NA CONFIGURAÇÃO DE MARGEM) e
        ///     posterior apenas para CITV
        /// </summary>
        /// <param name="reportViewer">Variável dos formulários</param>
        public void GeraFormularioNovo(ReportViewer reportViewer, double marginLeft, double marginTop)
        {
            // The margins are stored on the instance before rendering. A later call to the
            // one-argument overload reuses these values instead of zero.
            MargemEsquerda = marginLeft;
            MargemTopo = marginTop;
            // From here on the body matches the one-argument overload: the same field-to-slot
            // mapping and the same null or disposed viewer check. A change to one mapping has to
            // be repeated in the other.
            GeradorCITV.Gerador gerador = new GeradorCITV.Gerador();
            GeradorCITVDominio.EntradaCITV entradaCITV = new GeradorCITVDominio.EntradaCITV();

            entradaCITV.Nome = _proprietario;
            entradaCITV.CNPJ = _cpfCNPJ;
            entradaCITV.Endereco = _endereco;
            entradaCITV.Municipio = _municipio;
            entradaCITV.CEP = _cep;
            entradaCITV.Telefone = _telefone;
            entradaCITV.Email = _email;
            entradaCITV.UF = _uf;
            entradaCITV.Placa = _placa;
            entradaCITV.RENAVAM = _renavam;
            entradaCITV.Ano = _anoFabricacao;
            entradaCITV.Categoria = _categoria;
            entradaCITV.DataInspecao = _dataInspecao;
            entradaCITV.DataAprovacao = _dataEmissao;
            entradaCITV.DataVencimento = _dataValidade;
            entradaCITV.NomeOrgaoInspecao = _orgao;
            entradaCITV.CodigoOrgaoInspecao = _cnpj;
            entradaCITV.ResponsavelTecnico = _nomeRT;
            entradaCITV.NumeroRegistro = _creaRT;
            entradaCITV.Altura = _altura;
            entradaCITV.Largura = _largura;
            entradaCITV.Comprimento = _comprimento;
            // As in the other overload, both slots get the combined brand and model text.
            entradaCITV.Marca = _marcaModelo;
            entradaCITV.Modelo = _marcaModelo;
            entradaCITV.NumeroChassi = _chassi;
            entradaCITV.QtdEixos = _eixos;
            entradaCITV.TipoEixo = _tipoEixo;
            entradaCITV.Tara = _tara;
            entradaCITV.Lotacao = _capacidadeCarga;
            entradaCITV.PesoBrutoTotal = _pbt;
            entradaCITV.CMT = _cmt;
            entradaCITV.NumeroMotor = _motor;
            entradaCITV.Combustivel = _combustivel;
            entradaCITV.Potencia = _potencia;
            entradaCITV.MarcaCarroceria = _carroceriaOnibus;
            entradaCITV.ClasseServico = _classeServico;
            entradaCITV.Tipo = _tipo;
            entradaCITV.QtdAssentos = _passageiros;
            entradaCITV.ClasseCarga = _classeCarga;
            entradaCITV.ClasseVeiculos = _tipo;
            entradaCITV.TipoCaixa = _tipoCaixa;
            entradaCITV.MarcaLimitadorVelocidade = _marcaLimitadorVelocidade;
            entradaCITV.NumeroLimitadorVelocidade = _numeroLimitadorVelocidade;
            entradaCITV.Observacoes = _obs;

            // A null or disposed viewer skips rendering silently, exactly as in the one-argument
            // overload.
            if (reportViewer != null && !reportViewer.IsDisposed)
            {
                // chama o gerador novo
                gerador.GerarCITV(reportViewer, entradaCITV, MargemEsquerda, MargemTopo);
            }
        }

        /// <summary>
        /// Gera o formulário antigo do CITV com base na margem definida pelo usuário
        /// </summary>
        public void GeraFormularioAntigo(ReportViewer reportViewer, double marginLeft, double marginTop)
        {
            // Like the new-form overload, this stores the margins on the instance, so they also
            // affect a later one-argument GeraFormularioNovo call.
            MargemEsquerda = marginLeft;
            MargemTopo = marginTop;
            // The old layout uses a separate generator type and input type, whose slot names
            // differ from the new form's.
            GeradorCITV.GeradorAntigoCITV gerador = new GeradorCITV.GeradorAntigoCITV();

            GeradorCITVDominio.EntradaAntigoCITV antigoCITV = new GeradorCITVDominio.EntradaAntigoCITV();

            // Several values go only to this form: the authentication code, displacement, fiscal
            // receipt, colour, species, model year and the body's city. The category, axle and bus
            // details and the speed limiter go only to the new form.
            antigoCITV.Altura = _altura;
            antigoCITV.AnoFabricacao = _anoFabricacao;
            antigoCITV.AutenticacaoEletronica = _autenticacaoEletronica;
            antigoCITV.CEP = _cep;
            antigoCITV.Chassi = _chassi;
            antigoCITV.Cilindrada = _cilindradas;
            antigoCITV.CMT = _cmt;
            antigoCITV.CodigoOrgaoInspecao = _cnpj;
            antigoCITV.Combustivel = _combustivel;
            antigoCITV.Comprimento = _comprimento;
            antigoCITV.ComprovanteFiscal = _notaFiscal;
            antigoCITV.Cor = _cor;
            antigoCITV.CPF_CNPJ = _cpfCNPJ;
            // The receiver CPF slot repeats the owner's document, which is the CPF or the CNPJ as
            // chosen in the constructor.
            antigoCITV.CPF_Receptor = _cpfCNPJ;
            antigoCITV.CREA_ResponsavelTecnico = _creaRT;
            antigoCITV.DataEmissao = _dataEmissao;
            antigoCITV.DataInspecao = _dataInspecao;
            // The emission date fills both the emission and the receipt date slots.
            antigoCITV.DataRecebimento = _dataEmissao;
            antigoCITV.DataVencimento = _dataValidade;
            antigoCITV.Email = _email;
            antigoCITV.Endereco = _endereco;
            antigoCITV.Especie = _especie;
            antigoCITV.Lagura = _largura;
            // The place of receipt is the inspection body's city, taken from Orgao.Instancia when
            // the object was built.
            antigoCITV.LocalRecebimento = _cidadeOrgao;
            antigoCITV.Lotacao = _capacidadeCarga;
            antigoCITV.Marca = _marcaModelo;
            // In this layout the Modelo slot receives the model year, while the combined brand and
            // model string goes to Marca.
            antigoCITV.Modelo = _anoModelo;
            antigoCITV.Municipio = _municipio;
            antigoCITV.NomeOrgaoInspecao = _orgao;
            antigoCITV.NomeProprietario = _proprietario;
            antigoCITV.Observacao = _obs;
            antigoCITV.PBT = _pbt;
            antigoCITV.Placa = _placa;
            antigoCITV.Potencia = _potencia;
            antigoCITV.RENAVAM = _renavam;
            antigoCITV.ResponsavelTecnico = _nomeRT;
            antigoCITV.Tara = _tara;
            antigoCITV.Telefone = _telefone;
            antigoCITV.Tipo = _tipo;
            antigoCITV.UF = _uf;

            // The viewer is passed on without the null or disposed check that guards the new-form
            // methods, so that case is left to GeradorAntigoCITV.
            gerador.GerarCITV(reportViewer, antigoCITV, MargemEsquerda, MargemTopo);
        }
    }
}
