/*
 * Checks the document helpers the reports use: validating CPF and CNPJ by their check digits,
 * applying the masks for CPF, CNPJ, CEP, phone and RENAVAM, and placing the markers that replace
 * blank fields. Every test calls static or extension methods only, so no test depends on shared
 * state.
 */
using System;
using VistoriaPro.OIC.Negocio;
using Xunit;
using UGC.Comum.Negocio.Dominio;

namespace VistoriaPro.OIC.Relatorios.Tests
{
    public class FormatadorRelatorioTests
    {
        /// <summary>
        /// A wrong last digit, eleven repeated digits and a ten-digit value are all rejected.
        /// </summary>
        [Theory]
        [InlineData("529.982.247-25", true)]
        [InlineData("529.982.247-24", false)]
        [InlineData("111.111.111-11", false)]
        [InlineData("5299822472", false)]
        public void ValidaOCPFPelosDigitosVerificadores(string cpf, bool valido)
        {
            Assert.Equal(valido, NumeroCPF.Validar(cpf));
        }

        /// <summary>
        /// The last case shows that letters are accepted in the body of a CNPJ. The all-zero number
        /// is rejected.
        /// </summary>
        [Theory]
        [InlineData("11.222.333/0001-81", true)]
        [InlineData("11.222.333/0001-80", false)]
        [InlineData("00.000.000/0000-00", false)]
        [InlineData("12.ABC.345/01DE-35", true)]
        public void ValidaOCNPJNumericoEAlfanumericoPelosDigitosVerificadores(string cnpj, bool valido)
        {
            Assert.Equal(valido, NumeroCNPJ.Validar(cnpj));
        }

        [Fact]
        public void FormataCadaNumeroPelaSuaMascaraEDeixaOsDeOutroTamanho()
        {
            Assert.Equal("529.982.247-25", NumeroCPF.Formatar("52998224725"));
            Assert.Equal("11.222.333/0001-81", NumeroCNPJ.Formatar("11222333000181"));
            // CEP can be formatted either through the static method or through an instance that
            // holds its Valor.
            Assert.Equal("40110-010", NumeroCEP.Formatar("40110010"));
            Assert.Equal("40110-010", new NumeroCEP { Valor = "40110010" }.Formatar());
            // A 10-digit phone gets a four-digit prefix and an 11-digit phone a five-digit one,
            // with the area code in parentheses.
            Assert.Equal("(71) 3333-4444", NumeroTelefone.Formatar("7133334444"));
            Assert.Equal("(71) 99999-8888", new NumeroTelefone { Valor = "71999998888" }.Formatar());
            // RENAVAM is padded with zeros on the left to eleven digits, so the nine digits
            // 123456789 become 00123456789.
            Assert.Equal("00123456789", NumeroRENAVAM.Formatar("123456789"));
            // A number of any other length comes back unchanged, and null stays null instead of
            // becoming empty.
            Assert.Equal("3333-4444", NumeroTelefone.Formatar("3333-4444"));
            Assert.Null(NumeroTelefone.Formatar(null));
            // Phone validation needs the area code, so the eight-digit number without one fails.
            Assert.True(NumeroTelefone.Validar("(71) 99999-8888"));
            Assert.False(NumeroTelefone.Validar("3333-4444"));
        }

        [Fact]
        public void TrataCampoDocumentoPoeOMarcadorNoLugarDoValorEmBranco()
        {
            // Each variant maps a null or blank value to its own marker. Whitespace such as "  "
            // counts as blank, and a Municipio with a Nome yields that Nome.
            Assert.Equal(string.Empty, ((string)null).TrataCampoDocumento());
            Assert.Equal("NC", "  ".TrataCampoDocumentoNC());
            Assert.Equal("NA", FormatadorRelatorio.TrataCampoDocumentoNa(string.Empty));
            Assert.Equal("ND", NumeroTelefone.Formatar(null).TrataCampoDocumentoND());
            Assert.Equal("N/I", ((decimal?)null).TrataCampoDocumentoNI());
            Assert.Equal(" ", FormatadorRelatorio.TrataCampoDocumentoEspaco(null));
            Assert.Equal("Salvador", new Municipio { Nome = "Salvador" }.TrataCampoDocumentoND());
        }
    }
}
