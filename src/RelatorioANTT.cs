/*
 * Builds the data for a vehicle inspection certificate report and hands it to a report renderer.
 * Either constructor stores one of two inspection record types and immediately calls GeraDados.
 * GeraDados fills an EntradaANTT with the issuing body's header data, read from the Orgao and
 * Parametro singletons. It then copies vehicle, owner, numbering, date, staff and photo data
 * through the GerarEntrada overload that matches the stored record. Both overloads finish with
 * GerarTestesEntrada, which lists the fixed checklist items, and Gerador renders the filled entry
 * only when a LocalReport is supplied.
 */
using System.Collections.Generic;
using GeradorANTT;
using GeradorANTTDominio;
using Microsoft.Reporting.WinForms;
using UGC.Comum.Negocio.Dominio;
using VistoriaPro.OIC.Negocio;
using Teste = GeradorANTTDominio.Teste;

namespace VistoriaPro.OIC.Relatorios {
    /// <summary>
    /// Each instance holds one source record, and GeraDados tests whether _inspecao is null to
    /// choose the overload. All work, rendering included, happens during construction, so no method
    /// needs to be called afterwards.
    /// </summary>
    public class RelatorioANTT {
       /// <summary>
       /// Set only by the first constructor; a non-null value makes GeraDados use the InspecaoCSV
       /// overload of GerarEntrada.
       /// </summary>
       private readonly InspecaoCSV _inspecao;
       /// <summary>
       /// Set only by the second constructor; GeraDados reads it only when _inspecao is null.
       /// </summary>
       private readonly InspecaoCSVSerpro _inspecaoSerpro;
       /// <summary>
       /// The field must be assigned before GeraDados runs, because GeraDados reads it to pick the
       /// overload and renders the report within this constructor call.
       /// </summary>
       public RelatorioANTT(InspecaoCSV inspecao, LocalReport localreport) {

          _inspecao = inspecao;

          GeraDados(localreport);
       }

       /// <summary>
       /// Same flow as the other constructor, but the record goes through the overload that copies
       /// the number as given and treats the emission date as optional.
       /// </summary>
       public RelatorioANTT(InspecaoCSVSerpro inspecao, LocalReport localreport) {
          _inspecaoSerpro = inspecao;

          GeraDados(localreport);
       }
       /// <summary>
       /// Works in three stages in fixed order: header fields from the singletons, record-specific
       /// fields, then rendering. A null localReport still builds the entry but skips the last
       /// stage.
       /// </summary>
       private void GeraDados(LocalReport localReport) {
          EntradaANTT entrada = new EntradaANTT();

          entrada.LogoImagem = FormatadorRelatorio.TrataImagem(Parametro.Instancia.Logo);
          entrada.NomeFantasia = Orgao.Instancia.NomeFantasia;
          entrada.RazaoSocial = Orgao.Instancia.RazaoSocial;
          // CNPJ, CEP and telephone of the issuing body go through their formatter types, while
          // name, municipality, state and address are copied as stored.
          entrada.Cnpj = NumeroCNPJ.Formatar(Orgao.Instancia.CNPJ);
          entrada.MunicipioOrgao = Orgao.Instancia.Municipio.Nome;
          entrada.UFOrgao = Orgao.Instancia.Municipio.UF.Sigla;
          entrada.CepOrgao = new NumeroCEP() { Valor = Orgao.Instancia.CEP }.Formatar();
          entrada.Email = FormatadorRelatorio.TrataCampoDocumento(Orgao.Instancia.Email);
          // The header's fax slot is always blank; the only fax shown is the owner's, inside
          // TelefoneFaxEmail.
          entrada.Fax = string.Empty;
          entrada.Telefone = new NumeroTelefone() { Valor = Orgao.Instancia.Telefone, }.Formatar();
          entrada.EnderecoOrgao = Orgao.Instancia.Endereco;

          // The choice rests on _inspecao alone: when it is null, the Serpro overload runs with
          // whatever _inspecaoSerpro holds.
          if (_inspecao != null) GerarEntrada(entrada, _inspecao); else GerarEntrada(entrada, _inspecaoSerpro);

          // Without a report the filled entry is not kept anywhere, since it lives only in this
          // local variable.
          if (localReport != null) {
             Gerador gerador = new Gerador();
             gerador.Gerar(localReport, entrada);
          }
       }

       /// <summary>
       /// Copies an InspecaoCSV into the entry field by field. Each optional lookup (state,
       /// species, type, colour, make, fuel, body) is tested for null and mapped to an empty
       /// string, so the report receives no null names.
       /// </summary>
       private static void GerarEntrada(EntradaANTT entrada, InspecaoCSV inspecao) {
          // A null or empty plate prints as "ND"; otherwise the plate's Valor is used.
          entrada.Placa = string.IsNullOrEmpty(inspecao.Veiculo.Placa) ? "ND" : inspecao.Veiculo.Placa.Valor;
          entrada.Chassi = inspecao.Veiculo.Chassi ?? string.Empty;
          entrada.Tara = inspecao.Veiculo.Tara.TrataCampoDocumento();
          entrada.Pbt = inspecao.Veiculo.PBT.TrataCampoDocumento();
          entrada.Cmt = inspecao.Veiculo.CMT.TrataCampoDocumento();
          // Year, power and displacement are cast to decimal because FormataInteiro is applied to
          // decimal values.
          entrada.AnoFab = ((decimal)inspecao.Veiculo.AnoFabricacao).FormataInteiro();
          entrada.AnoMod = ((decimal)inspecao.Veiculo.AnoModelo).FormataInteiro();
          entrada.UF_Veiculo = inspecao.Veiculo.UF == null ? string.Empty : inspecao.Veiculo.UF.Sigla;
          entrada.NomeEspecie = inspecao.Veiculo.Especie == null ? string.Empty : inspecao.Veiculo.Especie.Nome;
          entrada.NomeTipoVeiculo = inspecao.Veiculo.Tipo == null ? string.Empty : inspecao.Veiculo.Tipo.Nome;
          entrada.NomeCor = inspecao.Veiculo.Cor == null ? string.Empty : inspecao.Veiculo.Cor.Nome;
          entrada.NomeMarcaModelo = inspecao.Veiculo.Marca == null ? string.Empty : inspecao.Veiculo.Marca.Nome;
          entrada.NomeCombustivel = inspecao.Veiculo.Combustivel == null ? string.Empty : inspecao.Veiculo.Combustivel.Nome;
          entrada.NomeCarrocaria = inspecao.Veiculo.Carrocaria == null ? string.Empty : inspecao.Veiculo.Carrocaria.Nome;
          entrada.CapacidadeCarga = inspecao.Veiculo.CapacidadeCarga.TrataCampoDocumento();
          // Passenger capacity is the one numeric field printed with plain ToString instead of
          // FormataInteiro or TrataCampoDocumento.
          entrada.CapacidadePassageiros = inspecao.Veiculo.CapacidadePassageiros.ToString();
          entrada.Pot = ((decimal)inspecao.Veiculo.Potencia).FormataInteiro();
          entrada.Cil = ((decimal)inspecao.Veiculo.Cilindradas).FormataInteiro();

          string telefone = NumeroTelefone.Formatar(inspecao.Telefone);
          string fax = NumeroTelefone.Formatar(inspecao.Fax);
          string email = inspecao.Email.TrataCampoDocumento();

          entrada.Proprietario = inspecao.Proprietario.TrataCampoDocumento();
          // A CPF that passes validation wins; otherwise the CNPJ is formatted, so a record with
          // neither shows whatever NumeroCNPJ.Formatar returns for its CNPJ value.
          entrada.Cnpj_Cpf = NumeroCPF.Validar(inspecao.CPF)
              ? NumeroCPF.Formatar(inspecao.CPF)
              : NumeroCNPJ.Formatar(inspecao.CNPJ);
          entrada.Endereco = inspecao.Endereco.TrataCampoDocumento();
          entrada.Cep = NumeroCEP.Formatar(inspecao.CEP);
          entrada.Municipio = inspecao.Municipio.TrataCampoDocumento();

          // Telephone, fax and e-mail share one report field joined by " / ". An absent part still
          // sits between its separators, in whatever form its formatter returns it.
          entrada.TelefoneFaxEmail = $"{telefone} / {fax} / {email}";

          entrada.UF = inspecao.UF.TrataCampoDocumento();

          // A missing number or check digit becomes 0 instead of throwing.
          int numeroCSV = inspecao.NumeroCSV.GetValueOrDefault();
          int digitoVerificado = inspecao.DigitoVerificador.GetValueOrDefault();

          // The number is padded to nine characters and the check digit to two, joined by a
          // hyphen. For example, if FormataInteiro yields "12345" and "7", the result is
          // "000012345-07". PadLeft never truncates, so a longer formatted number keeps its full
          // length.
          entrada.Numero = $"{((decimal) numeroCSV).FormataInteiro().PadLeft(9, '0')}-{((decimal) digitoVerificado).FormataInteiro().PadLeft(2, '0')}";
          // In these custom formats "/" stands for the current culture's date separator, so the
          // printed separator follows the machine's culture. The expiry date below omits the time.
          entrada.DataInspecao = inspecao.DataInspecao.ToString("dd/MM/yyyy HH:mm");
          entrada.DataEmissao = inspecao.DataEmissao.ToString("dd/MM/yyyy HH:mm");
          entrada.DataVencimento = inspecao.DataVencimento.ToString("dd/MM/yyyy");
          // The declaration text comes from the global Parametro settings, not from the inspection
          // record, so every certificate carries the same text.
          entrada.OBS = Parametro.Instancia.DeclaracaoCSVANTT.TrataCampoDocumento();
          // CREA is read only after the null check, so a missing technician or inspector yields
          // two empty fields rather than an exception.
          entrada.ResponsavelTecnco = inspecao.ResponsavelTecnico == null ? string.Empty : inspecao.ResponsavelTecnico.Nome;
          entrada.crea_responsavelTecnico = inspecao.ResponsavelTecnico == null? string.Empty: inspecao.ResponsavelTecnico.CREA.TrataCampoDocumento();
          entrada.Inspetor = inspecao.Inspetor == null ? string.Empty : inspecao.Inspetor.Nome;
          entrada.crea_inspetor = inspecao.Inspetor == null ? string.Empty : inspecao.Inspetor.CREA.TrataCampoDocumento();
          // Photos are looked up by the fixed keys "DIANTEIRA" and "TRASEIRA"; an image appears
          // only if the record stores it under that key.
          entrada.ImagemDianteira = inspecao.ObterFoto("DIANTEIRA");
          entrada.ImagemTraseira  = inspecao.ObterFoto("TRASEIRA");

          // Called last in both overloads; it replaces entrada.Testes with a fresh list.
          GerarTestesEntrada(entrada);
       }

       /// <summary>
       /// Mirrors the InspecaoCSV overload field for field, except for three things: the number,
       /// the optional emission date, and the staff, which comes from ResponsavelTecnicoCSV and
       /// InspetorCSV.
       /// </summary>
       private static void GerarEntrada(EntradaANTT entrada, InspecaoCSVSerpro inspecao) {
          entrada.Placa = string.IsNullOrEmpty(inspecao.Veiculo.Placa) ? "ND" : inspecao.Veiculo.Placa.Valor;
          entrada.Chassi = inspecao.Veiculo.Chassi ?? string.Empty;
          entrada.Tara = inspecao.Veiculo.Tara.TrataCampoDocumento();
          entrada.Pbt = inspecao.Veiculo.PBT.TrataCampoDocumento();
          entrada.Cmt = inspecao.Veiculo.CMT.TrataCampoDocumento();
          entrada.AnoFab = ((decimal)inspecao.Veiculo.AnoFabricacao).FormataInteiro();
          entrada.AnoMod = ((decimal)inspecao.Veiculo.AnoModelo).FormataInteiro();
          entrada.UF_Veiculo = inspecao.Veiculo.UF == null ? string.Empty : inspecao.Veiculo.UF.Sigla;
          entrada.NomeEspecie = inspecao.Veiculo.Especie == null ? string.Empty : inspecao.Veiculo.Especie.Nome;
          entrada.NomeTipoVeiculo = inspecao.Veiculo.Tipo == null ? string.Empty : inspecao.Veiculo.Tipo.Nome;
          entrada.NomeCor = inspecao.Veiculo.Cor == null ? string.Empty : inspecao.Veiculo.Cor.Nome;
          entrada.NomeMarcaModelo = inspecao.Veiculo.Marca == null ? string.Empty : inspecao.Veiculo.Marca.Nome;
          entrada.NomeCombustivel = inspecao.Veiculo.Combustivel == null ? string.Empty : inspecao.Veiculo.Combustivel.Nome;
          entrada.NomeCarrocaria = inspecao.Veiculo.Carrocaria == null ? string.Empty : inspecao.Veiculo.Carrocaria.Nome;
          entrada.CapacidadeCarga = inspecao.Veiculo.CapacidadeCarga.TrataCampoDocumento();
          entrada.CapacidadePassageiros = inspecao.Veiculo.CapacidadePassageiros.ToString();
          entrada.Pot = ((decimal)inspecao.Veiculo.Potencia).FormataInteiro();
          entrada.Cil = ((decimal)inspecao.Veiculo.Cilindradas).FormataInteiro();

          string telefone = NumeroTelefone.Formatar(inspecao.Telefone);
          string fax = NumeroTelefone.Formatar(inspecao.Fax);
          string email = inspecao.Email.TrataCampoDocumento();

          entrada.Proprietario = inspecao.Proprietario.TrataCampoDocumento();
          entrada.Cnpj_Cpf = NumeroCPF.Validar(inspecao.CPF)
              ? NumeroCPF.Formatar(inspecao.CPF)
              : NumeroCNPJ.Formatar(inspecao.CNPJ);
          entrada.Endereco = inspecao.Endereco.TrataCampoDocumento();
          entrada.Cep = NumeroCEP.Formatar(inspecao.CEP);
          entrada.Municipio = inspecao.Municipio.TrataCampoDocumento();

          entrada.TelefoneFaxEmail = $"{telefone} / {fax} / {email}";

          entrada.UF = inspecao.UF.TrataCampoDocumento();

          // The number is assigned directly, with no zero padding and no check digit appended.
          entrada.Numero = inspecao.NumeroCSV;
          entrada.DataInspecao = inspecao.DataInspecao.ToString("dd/MM/yyyy HH:mm");
          // When no emission date is present, DataEmissao is not assigned and keeps whatever value
          // the new EntradaANTT already had.
          if(inspecao.DataEmissao.HasValue)
            entrada.DataEmissao = inspecao.DataEmissao.Value.ToString("dd/MM/yyyy HH:mm");
          entrada.DataVencimento = inspecao.DataVencimento.ToString("dd/MM/yyyy");
          entrada.OBS = Parametro.Instancia.DeclaracaoCSVANTT.TrataCampoDocumento();
          // Uses the same null guarding as the other overload, applied to the CSV-specific staff
          // properties.
          entrada.ResponsavelTecnco = inspecao.ResponsavelTecnicoCSV == null ? string.Empty : inspecao.ResponsavelTecnicoCSV.Nome;
          entrada.crea_responsavelTecnico = inspecao.ResponsavelTecnicoCSV == null ? string.Empty : inspecao.ResponsavelTecnicoCSV.CREA.TrataCampoDocumento();
          entrada.Inspetor = inspecao.InspetorCSV == null ? string.Empty : inspecao.InspetorCSV.Nome;
          entrada.crea_inspetor = inspecao.InspetorCSV == null ? string.Empty : inspecao.InspetorCSV.CREA.TrataCampoDocumento();
          entrada.ImagemDianteira = inspecao.ObterFoto("DIANTEIRA");
          entrada.ImagemTraseira = inspecao.ObterFoto("TRASEIRA");

          GerarTestesEntrada(entrada);
       }

       /// <summary>
       /// Replaces any existing list with 62 fixed rows in nine groups. Each GrupoNome is "GRUPO "
       /// plus its GrupoId, so adding a row means keeping both values in step. Only group identity
       /// and test names are set, so no per-test result is taken from the inspection.
       /// </summary>
       private static void GerarTestesEntrada(EntradaANTT entrada) {
          entrada.Testes = new List<Teste>();
          // Group 1 has two items, covering the registration document data and the vehicle's
          // characteristics.
          entrada.Testes.Add(new Teste() { GrupoId = 1, GrupoNome = "GRUPO 1", TesteNome = "INFORMAÇÕES CONSTANTES NO CRLV" });
          entrada.Testes.Add(new Teste() { GrupoId = 1, GrupoNome = "GRUPO 1", TesteNome = "CONFORMIDADE DAS CARACTERÍSTICAS DO VEÍCULO" });
          // Group 2 is the longest, with sixteen items covering equipment and accessories.
          entrada.Testes.Add(new Teste() { GrupoId = 2, GrupoNome = "GRUPO 2", TesteNome = "PARA-CHOQUES" });
          entrada.Testes.Add(new Teste() { GrupoId = 2, GrupoNome = "GRUPO 2", TesteNome = "ESPELHOS RETROVISORES" });
          entrada.Testes.Add(new Teste() { GrupoId = 2, GrupoNome = "GRUPO 2", TesteNome = "LIMPADOR E LAVADOR DE PARA-BRISA" });
          entrada.Testes.Add(new Teste() { GrupoId = 2, GrupoNome = "GRUPO 2", TesteNome = "PARA-SOL" });
          entrada.Testes.Add(new Teste() { GrupoId = 2, GrupoNome = "GRUPO 2", TesteNome = "VELOCÍMETRO" });
          entrada.Testes.Add(new Teste() { GrupoId = 2, GrupoNome = "GRUPO 2", TesteNome = "BUZINA" });
          entrada.Testes.Add(new Teste() { GrupoId = 2, GrupoNome = "GRUPO 2", TesteNome = "CINTOS DE SEGURANÇA" });
          entrada.Testes.Add(new Teste() { GrupoId = 2, GrupoNome = "GRUPO 2", TesteNome = "EXTINTOR DE INCÊNDIO" });
          entrada.Testes.Add(new Teste() { GrupoId = 2, GrupoNome = "GRUPO 2", TesteNome = "TRIÂNGULO DE SEGURANÇA" });
          entrada.Testes.Add(new Teste() { GrupoId = 2, GrupoNome = "GRUPO 2", TesteNome = "ESTEPE" });
          entrada.Testes.Add(new Teste() { GrupoId = 2, GrupoNome = "GRUPO 2", TesteNome = "TACÓGRAFO" });
          entrada.Testes.Add(new Teste() { GrupoId = 2, GrupoNome = "GRUPO 2", TesteNome = "CINTO DE SEGURANÇA DA ÁRVORE DE TRANSMISSÃO" });
          entrada.Testes.Add(new Teste() { GrupoId = 2, GrupoNome = "GRUPO 2", TesteNome = "LACRES DA BOMBA INJETORA" });
          entrada.Testes.Add(new Teste() { GrupoId = 2, GrupoNome = "GRUPO 2", TesteNome = "RODAS FORA DO LIMITE" });
          entrada.Testes.Add(new Teste() { GrupoId = 2, GrupoNome = "GRUPO 2", TesteNome = "FAROL TRASEIRO" });
          entrada.Testes.Add(new Teste() { GrupoId = 2, GrupoNome = "GRUPO 2", TesteNome = "VIDROS" });
          // Group 3 has three signalling-light items, and group 4 below has four lighting items.
          entrada.Testes.Add(new Teste() { GrupoId = 3, GrupoNome = "GRUPO 3", TesteNome = "LANTERNAS" });
          entrada.Testes.Add(new Teste() { GrupoId = 3, GrupoNome = "GRUPO 3", TesteNome = "LUZES INTERMITENTES DE ADVERTÊNCIA" });
          entrada.Testes.Add(new Teste() { GrupoId = 3, GrupoNome = "GRUPO 3", TesteNome = "RETRORREFLETORES" });
          entrada.Testes.Add(new Teste() { GrupoId = 4, GrupoNome = "GRUPO 4", TesteNome = "FARÓIS PRINCIPAIS" });
          entrada.Testes.Add(new Teste() { GrupoId = 4, GrupoNome = "GRUPO 4", TesteNome = "FARÓIS AUXILIARES" });
          entrada.Testes.Add(new Teste() { GrupoId = 4, GrupoNome = "GRUPO 4", TesteNome = "LANTERNA DE ILUMINAÇÃO DA PLACA TRASEIRA" });
          entrada.Testes.Add(new Teste() { GrupoId = 4, GrupoNome = "GRUPO 4", TesteNome = "LUZES DO PAINEL" });
          // Group 5 holds eight brake items, from service brakes to discs and drums.
          entrada.Testes.Add(new Teste() { GrupoId = 5, GrupoNome = "GRUPO 5", TesteNome = "FREIOS DE SERVIÇO" });
          entrada.Testes.Add(new Teste() { GrupoId = 5, GrupoNome = "GRUPO 5", TesteNome = "FREIOS DE ESTACIONAMENTO" });
          entrada.Testes.Add(new Teste() { GrupoId = 5, GrupoNome = "GRUPO 5", TesteNome = "COMANDOS" });
          entrada.Testes.Add(new Teste() { GrupoId = 5, GrupoNome = "GRUPO 5", TesteNome = "SERVOFREIO" });
          entrada.Testes.Add(new Teste() { GrupoId = 5, GrupoNome = "GRUPO 5", TesteNome = "RESERVATÓRIO DO LÍQUIDO DE FREIO" });
          entrada.Testes.Add(new Teste() { GrupoId = 5, GrupoNome = "GRUPO 5", TesteNome = "RESERVATÓRIO DE AR/VÁCUO" });
          entrada.Testes.Add(new Teste() { GrupoId = 5, GrupoNome = "GRUPO 5", TesteNome = "CIRCUITO DE FREIO" });
          entrada.Testes.Add(new Teste() { GrupoId = 5, GrupoNome = "GRUPO 5", TesteNome = "DISCOS, TAMBORES, PRATOS E COMPONENTES" });
          // Group 6 holds six steering items.
          entrada.Testes.Add(new Teste() { GrupoId = 6, GrupoNome = "GRUPO 6", TesteNome = "ALINHAMENTO DE RODAS" });
          entrada.Testes.Add(new Teste() { GrupoId = 6, GrupoNome = "GRUPO 6", TesteNome = "VOLANTE E COLUNA" });
          entrada.Testes.Add(new Teste() { GrupoId = 6, GrupoNome = "GRUPO 6", TesteNome = "MECANISMO, BARRAS E BRAÇOS" });
          entrada.Testes.Add(new Teste() { GrupoId = 6, GrupoNome = "GRUPO 6", TesteNome = "ARTICULAÇÕES" });
          entrada.Testes.Add(new Teste() { GrupoId = 6, GrupoNome = "GRUPO 6", TesteNome = "SERVODIREÇÃO HIDRÁULICA" });
          entrada.Testes.Add(new Teste() { GrupoId = 6, GrupoNome = "GRUPO 6", TesteNome = "AMORTECEDOR DE DIREÇÃO" });
          // Group 7 holds eleven suspension items.
          entrada.Testes.Add(new Teste() { GrupoId = 7, GrupoNome = "GRUPO 7", TesteNome = "FUNCIONAMENTO DA SUSPENSÃO" });
          entrada.Testes.Add(new Teste() { GrupoId = 7, GrupoNome = "GRUPO 7", TesteNome = "EIXOS" });
          entrada.Testes.Add(new Teste() { GrupoId = 7, GrupoNome = "GRUPO 7", TesteNome = "ELEMENTOS ELÁSTICOS" });
          entrada.Testes.Add(new Teste() { GrupoId = 7, GrupoNome = "GRUPO 7", TesteNome = "ELEMENTOS ABSORVEDORES DE ENERGIA" });
          entrada.Testes.Add(new Teste() { GrupoId = 7, GrupoNome = "GRUPO 7", TesteNome = "ELEMENTOS ESTRUTURAIS" });
          entrada.Testes.Add(new Teste() { GrupoId = 7, GrupoNome = "GRUPO 7", TesteNome = "ELEMENTOS DE ARTICULAÇÃO" });
          entrada.Testes.Add(new Teste() { GrupoId = 7, GrupoNome = "GRUPO 7", TesteNome = "ELEMENTOS DE REGULAGEM" });
          entrada.Testes.Add(new Teste() { GrupoId = 7, GrupoNome = "GRUPO 7", TesteNome = "ELEMENTOS LIMITADORES" });
          entrada.Testes.Add(new Teste() { GrupoId = 7, GrupoNome = "GRUPO 7", TesteNome = "ELEMENTOS DE FIXAÇÃO" });
          entrada.Testes.Add(new Teste() { GrupoId = 7, GrupoNome = "GRUPO 7", TesteNome = "ELEMENTOS COMPLEMENTARES" });
          entrada.Testes.Add(new Teste() { GrupoId = 7, GrupoNome = "GRUPO 7", TesteNome = "SUSPENSÃO PNEUMÁTICA" });
          // Group 8 holds five tyre and wheel items.
          entrada.Testes.Add(new Teste() { GrupoId = 8, GrupoNome = "GRUPO 8", TesteNome = "DESGASTE DA BANDA DE RODAGEM" });
          entrada.Testes.Add(new Teste() { GrupoId = 8, GrupoNome = "GRUPO 8", TesteNome = "TAMANHO E TIPO DOS PNEUS" });
          entrada.Testes.Add(new Teste() { GrupoId = 8, GrupoNome = "GRUPO 8", TesteNome = "SIMETRIA DOS PNEUS E RODAS" });
          entrada.Testes.Add(new Teste() { GrupoId = 8, GrupoNome = "GRUPO 8", TesteNome = "ESTADO GERAL DOS PNEUS" });
          entrada.Testes.Add(new Teste() { GrupoId = 8, GrupoNome = "GRUPO 8", TesteNome = "ESTADO GERAL E FIXAÇÃO DAS RODAS OU AROS DESMONTÁVEIS" });
          // Group 9 holds seven body, fuel, exhaust and electrical items and closes the list, so
          // rows stay ordered by GrupoId.
          entrada.Testes.Add(new Teste() { GrupoId = 9, GrupoNome = "GRUPO 9", TesteNome = "PORTAS E TAMPAS" });
          entrada.Testes.Add(new Teste() { GrupoId = 9, GrupoNome = "GRUPO 9", TesteNome = "VIDROS E JANELAS" });
          entrada.Testes.Add(new Teste() { GrupoId = 9, GrupoNome = "GRUPO 9", TesteNome = "BANCOS" });
          entrada.Testes.Add(new Teste() { GrupoId = 9, GrupoNome = "GRUPO 9", TesteNome = "SISTEMA DE ALIMENTAÇÃO DE COMBUSTÍVEL" });
          entrada.Testes.Add(new Teste() { GrupoId = 9, GrupoNome = "GRUPO 9", TesteNome = "SISTEMA DE EXAUSTÃO DOS GASES" });
          entrada.Testes.Add(new Teste() { GrupoId = 9, GrupoNome = "GRUPO 9", TesteNome = "CARROÇARIA" });
          entrada.Testes.Add(new Teste() { GrupoId = 9, GrupoNome = "GRUPO 9", TesteNome = "INSTALAÇÃO ELÉTRICA E BATERIA" });
       }
    }
}
