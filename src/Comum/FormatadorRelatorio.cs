/*
 * Turns report values into printable text. Object fields become their ToString text, with a chosen
 * placeholder when that text is null or blank. Images become PNG bytes. Nullable dates and
 * decimals are formatted with fixed patterns under the current culture. Every Trata* method goes
 * through Trata and every Forma* method through Formata, so a missing value prints as its
 * placeholder or as an empty string.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;

namespace UGC.Comum.Negocio.Dominio
{
    /// <summary>
    /// Formata os valores que os relatórios imprimem; chamado como método estático ou de extensão.
    /// </summary>
    public static class FormatadorRelatorio
    {
        public static string TrataCampoDocumento(this object valor)
        {
            return Trata(valor, string.Empty);
        }

        public static string TrataCampoDocumentoNC(this object valor)
        {
            return Trata(valor, "NC");
        }

        public static string TrataCampoDocumentoNa(this object valor)
        {
            return Trata(valor, "NA");
        }

        public static string TrataCampoDocumentoND(this object valor)
        {
            return Trata(valor, "ND");
        }

        public static string TrataCampoDocumentoNI(this object valor)
        {
            return Trata(valor, "N/I");
        }

        public static string TrataCampoDocumentoEspaco(this object valor)
        {
            // Unlike TrataCampoDocumento, a blank value becomes a single space here, not an empty
            // string.
            return Trata(valor, " ");
        }

        public static byte[] TrataImagem(this Image imagem)
        {
            // A null image gives an empty array instead of reaching Save.
            if (imagem == null)
                return new byte[0];

            using (MemoryStream bytes = new MemoryStream())
            {
                // The bytes are always PNG, whatever format the image was loaded from.
                imagem.Save(bytes, ImageFormat.Png);
                return bytes.ToArray();
            }
        }

        public static string FormataData(this DateTime? data)
        {
            return Formata(data, "dd/MM/yyyy");
        }

        public static string FormataDataHora(this DateTime? data)
        {
            return Formata(data, "dd/MM/yyyy HH:mm");
        }

        public static string FormataDataMesAbreviado(this DateTime? data)
        {
            // The month abbreviation comes from the current culture before it is uppercased; a
            // missing date gives an empty string, which ToUpper leaves as is.
            return Formata(data, "dd/MMM/yyyy").ToUpper();
        }

        public static string FormataMesAbreviado(this DateTime? data)
        {
            return Formata(data, "MMM/yyyy").ToUpper();
        }

        public static string FormataDecimal(this decimal? valor)
        {
            // Trailing zeros are dropped and rounding is to two places: 3.50 prints "3.5" and
            // 3.456 prints "3.46".
            return Formata(valor, "0.##");
        }

        public static string FormataDecimal1Casa(this decimal? valor)
        {
            return Formata(valor, "0.0");
        }

        public static string FormataDecimal2Casa(this decimal? valor)
        {
            return Formata(valor, "0.00");
        }

        public static string FormataInteiro(this decimal valor)
        {
            return Formata(valor, "0");
        }

        public static string FormataInteiroNA(this decimal? valor)
        {
            // This is the only decimal formatter that prints "NA" for a missing value instead of
            // an empty string.
            return valor.HasValue ? Formata(valor, "0") : "NA";
        }

        public static string FormataInteiroSinal(this decimal? valor)
        {
            // The three sections give 5 as "+5", -5 as "-5" and zero as "0"; 2.6 rounds to "+3".
            return Formata(valor, "+0;-0;0");
        }

        private static string Trata(object valor, string vazio)
        {
            string texto = valor == null ? null : valor.ToString();
            // Whitespace-only text also counts as empty, so "  " gets the placeholder.
            return string.IsNullOrWhiteSpace(texto) ? vazio : texto;
        }

        private static string Formata(IFormattable valor, string formato)
        {
            // A nullable with no value arrives here as null, so it yields an empty string.
            return valor == null ? string.Empty : valor.ToString(formato, CultureInfo.CurrentCulture);
        }
    }
}
