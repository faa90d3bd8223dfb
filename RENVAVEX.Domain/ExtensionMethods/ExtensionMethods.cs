/*
 * Extension and helper methods that are stateless and static, so any order of calls is fine. They
 * cover six areas: converting strings to numbers, dates and booleans with default fallbacks;
 * formatting and stripping masks on Brazilian identifiers, postal codes and phone numbers;
 * converting images and text to byte arrays and back; rounding and truncating numbers and
 * normalizing times of day; writing a monetary value out in Portuguese words; and padding fields
 * to fixed widths. Some methods build on others: ToCPFCNPJFormatado strips masks before choosing a
 * formatter, ToValorPorExtenso hands each three-digit group to escreva_parte, and ToDecimalCapado
 * reuses ToInt32. Several decimal helpers split the default ToString output on ',', so their
 * results depend on the current culture's decimal separator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using RENVAVEX.Domain.Exceptions;

namespace System
{
    /// <summary>
    /// Converts between enum values, their underlying integers and names, and reads display text
    /// from DescriptionAttribute.
    /// </summary>
    public static class EnumHelper
    {
        /// <summary>
        /// Formats the integer as text and lets Enum.Parse read it back as a number, so an integer
        /// with no named member still comes back as a value of T instead of failing.
        /// </summary>
        public static T ToEnum<T>(this int value)
        {
            return (T)Enum.Parse(typeof(T), value.ToString());
        }
        /// <summary>
        /// Unlike ToEnum, this matches a member name (or numeric text) and throws when the text is
        /// neither.
        /// </summary>
        public static T ToEnumFromString<T>(string value)
        {
            return (T)Enum.Parse(typeof(T), value);
        }
        /// <summary>
        /// Looks up the field whose name matches the value's ToString(), so the value must
        /// correspond to a single named member for the lookup to find a field.
        /// </summary>
        public static string ToDescription(this Enum enumValue)
        {
            FieldInfo fieldInfo = enumValue.GetType().GetField(enumValue.ToString());

            DescriptionAttribute[] attributes = (DescriptionAttribute[])
                fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);

            // Only the first DescriptionAttribute counts; with none, the member name is returned,
            // so the result is never empty for a named member.
            return attributes.Length > 0
                   ? attributes[0].Description
                   : enumValue.ToString();
        }
    }

    /// <summary>
    /// String, number, date, image and enum conversions, plus fixed-width formatting helpers for
    /// text records.
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// Chooses the mask by counting characters after masks and spaces are stripped. For
        /// example, "123.456.789-01" becomes "12345678901", which has 11 characters and is
        /// formatted as a CPF; 14 characters are formatted as a CNPJ. Any other length returns the
        /// input exactly as given, masks included.
        /// </summary>
        public static string ToCPFCNPJFormatado(this string valor)
        {
            if (string.IsNullOrWhiteSpace(valor))
                return string.Empty;
            else if (valor.RemoveMascarasMaisEspacos().Length == 11)
                return valor.RemoveMascarasMaisEspacos().ToCPFFormatado();
            else if (valor.RemoveMascarasMaisEspacos().Length == 14)
                return valor.RemoveMascarasMaisEspacos().ToCNPJFormatado();
            else
                return valor;
        }

        /// <summary>
        /// Never returns null: null becomes an empty string, the text is trimmed, and then it is
        /// cut to at most iMax characters.
        /// </summary>
        public static string Limit(this string sString, int iMax)
        {
            if (sString == null)
                sString = string.Empty;

            sString = sString.Trim();

            // Choosing the smaller length keeps Substring in range when the text is already
            // shorter than iMax.
            int iLen = sString.Length > iMax ? iMax : sString.Length;

            return sString.Substring(0, iLen);
        }
        
        /// <summary>
        /// Centers only by padding on the left and never adds trailing spaces, unlike
        /// ToTextoCentralizado, which pads both sides.
        /// </summary>
        public static string ToStringTextoCentralizado(this string Texto, int TamanhoTotalDoCampo)
        {
            if (TamanhoTotalDoCampo == 0)
                return string.Empty;

            if (!string.IsNullOrWhiteSpace(Texto))
            {
                Texto = Texto.Trim();

                // Text longer than the field is cut to the field size instead of being centered.
                if (Texto.Length > TamanhoTotalDoCampo)
                    return TamanhoTotalDoCampo > 0 ? Texto.Substring(0, TamanhoTotalDoCampo) : Texto.Substring(TamanhoTotalDoCampo);
                else if (Texto.Length == TamanhoTotalDoCampo || Texto.Length == TamanhoTotalDoCampo - 1)
                    return Texto;
                else
                {                    
                    // Left padding is half the gap, rounded down by integer division. For example,
                    // "ABC" in a field of 10 gives a gap of 7, so 3 spaces are added and the
                    // result is "   ABC", 6 characters long. Text that is the field size or one
                    // character shorter has already been returned unchanged.
                    int meio = ((TamanhoTotalDoCampo - Texto.Length) / 2);
                    return "".PadLeft(meio, ' ') + Texto;
                }
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Delegates entirely to ServicoValidacao; the value is passed on unchanged, with any masks
        /// still in place.
        /// </summary>
        public static bool ValidaCPF(this string valor)
        {
            return RENVAVEX.Domain.Utils.ServicoValidacao.ValidaCPF(valor);
        }
        public static bool ValidaCNPJ(this string valor)
        {
            return RENVAVEX.Domain.Utils.ServicoValidacao.ValidaCNPJ(valor);
        }

        /// <summary>
        /// Maps each DayOfWeek to its Portuguese name with the first letter capitalized.
        /// </summary>
        public static string ToStrPortugues(this DayOfWeek valor)
        {
            switch (valor)
            {
                case DayOfWeek.Sunday:
                    return "Domingo";
                case DayOfWeek.Monday:
                    return "Segunda-Feira";
                case DayOfWeek.Tuesday:
                    return "Terça-Feira";
                case DayOfWeek.Wednesday:
                    return "Quarta-Feira";
                case DayOfWeek.Thursday:
                    return "Quinta-Feira";
                case DayOfWeek.Friday:
                    return "Sexta-Feira";
                case DayOfWeek.Saturday:
                    return "Sábado";
                // Reached only for integers cast to DayOfWeek outside the seven defined members.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// A null array gives a null image instead of an exception.
        /// </summary>
        public static Image ToImage(this byte[] valor)
        {
            if (valor == null)
                return null;
            else
            {
                // The stream is not disposed here, because Image.FromStream needs its stream to
                // stay open for as long as the image is in use.
                MemoryStream ms = new MemoryStream(valor);
                return Image.FromStream(ms);
            }
        }

        /// <summary>
        /// Null stays null, so the method can be chained on an optional exception without a check
        /// first.
        /// </summary>
        public static ExceptionComInner ToExceptionComInner(this Exception ex)
        {
            if (ex == null)
                return null;
            else
                return new ExceptionComInner(ex);
        }

        /// <summary>
        /// The JPEG, PNG and GIF variants differ only in the ImageFormat they pass to Save; each
        /// returns null for a null image.
        /// </summary>
        public static byte[] ToByteArrayJPG(this Image valor)
        {
            if (valor == null)
                return null;
            else
            {
                MemoryStream ms = new MemoryStream();
                valor.Save(ms, ImageFormat.Jpeg);
                // ToArray copies only the bytes written, not the stream's whole internal buffer.
                return ms.ToArray();
            }
        }

        public static byte[] ToByteArrayPNG(this Image valor)
        {
            if (valor == null)
                return null;
            else
            {
                MemoryStream ms = new MemoryStream();
                valor.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        public static byte[] ToByteArrayPGIF(this Image valor)
        {
            if (valor == null)
                return null;
            else
            {
                MemoryStream ms = new MemoryStream();
                valor.Save(ms, ImageFormat.Gif);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// TryParse leaves result at 0 for null, empty or non-numeric text such as "12a", so
        /// failure reads as zero.
        /// </summary>
        public static int ToInt32(this String valor)
        {
            try
            {
                int result = 0;
                int.TryParse(valor, out result);
                return result;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Math.Round on decimal uses banker's rounding by default, so 2.345 to 2 places gives 2.34
        /// and 2.355 gives 2.36. casas must lie between 0 and 28.
        /// </summary>
        public static decimal Arredondar(this decimal valor, int casas) {
            return Math.Round(valor, casas);
        }

        /// <summary>
        /// Goes through double and then the double overload, so midpoint values round to even as
        /// well.
        /// </summary>
        public static int ToInt32Arredondando(this decimal valor)
        {
            double result = Convert.ToDouble(valor);
            return result.ToInt32Arredondando();
        }

        public static int ToInt32Arredondando(this double valor)
        {
            // Math.Round without a mode rounds halves to the even neighbor: 2.5 gives 2 and 3.5
            // gives 4. Results outside the int range make Convert.ToInt32 throw OverflowException.
            return Convert.ToInt32(Math.Round(valor, 0));
        }

        /// <summary>
        /// Converts to double first and then applies Ceiling through the double overload.
        /// </summary>
        public static int ToInt32ArredondandoSemprePraCima(this decimal valor)
        {
            double result = Convert.ToDouble(valor);
            return result.ToInt32ArredondandoSemprePraCima();
        }

        public static int ToInt32ArredondandoSemprePraCima(this double valor)
        {
            // Ceiling moves toward positive infinity, so 2.1 gives 3 and -2.1 gives -2.
            return Convert.ToInt32(Math.Ceiling(valor));
        }

        /// <summary>
        /// Parses with the current culture and returns 0 when parsing fails.
        /// </summary>
        public static double ToDouble(this String valor)
        {
            double result;
            double.TryParse(valor, out result);
            return result;
        }

        /// <summary>
        /// Parses with the current culture; on failure the result is DateTime.MinValue, not null.
        /// </summary>
        public static DateTime ToDateTime(this String valor)
        {
            DateTime result;
            DateTime.TryParse(valor, out result);
            return result;
        }

        /// <summary>
        /// Decimal.TryParse does not throw on null, so unparseable input returns zero through
        /// result.
        /// </summary>
        public static Decimal ToDecimal(this String valor)
        {
            Decimal result;
            try
            {
                Decimal.TryParse(valor, out result);
            }
            catch (Exception)
            {
                return Decimal.Zero;
            }

            return result;
        }

        public static Decimal ToDecimalArredondando(this Decimal valor, int casasDecimais)
        {
            return Math.Round(valor, casasDecimais);
        }

        /// <summary>
        /// Cuts, without rounding, the fractional digits beyond casasDecimais. For example, 3.14159
        /// with 2 places is formatted as "3,14159", has a five-digit fraction, is multiplied by 100
        /// to 314.159, truncated to 314 and divided back to 3.14.
        /// </summary>
        public static Decimal ToDecimalCapado(this Decimal valor, int casasDecimais)
        {
            // The check only finds a fraction when ToString uses ',' as the decimal separator;
            // otherwise the split gives one part and the value is returned as it came.
            if (valor.ToString().Split(Convert.ToChar(",")).Length == 2)
            {
                string strSubString = valor.ToString().Split(Convert.ToChar(","))[1].Substring(0, valor.ToString().Split(Convert.ToChar(","))[1].Length);

                if (strSubString.Length > casasDecimais)
                {
                    // Builds the power of ten as text, "1" followed by casasDecimais zeros, so 2
                    // places gives "100", which is read back through ToInt32.
                    valor *= ("1" + "".PadRight(casasDecimais, Convert.ToChar("0"))).ToInt32();
                    valor = Math.Truncate(valor);
                    valor /= ("1" + "".PadRight(casasDecimais, Convert.ToChar("0"))).ToInt32();
                }
            }

            return valor;
        }

        /// <summary>
        /// Drops the time of day, keeping only the date at midnight. The new value's Kind is
        /// Unspecified, whatever the input's Kind was.
        /// </summary>
        public static DateTime ToDateTimeComTime000000(this DateTime valor)
        {
            return new DateTime(valor.Year, valor.Month, valor.Day);
        }

        /// <summary>
        /// ToOADate counts days from the OLE Automation epoch; the constant added shifts that count
        /// onto the Julian day scale, fraction of the day included.
        /// </summary>
        public static Double ToJulianDate(this DateTime data)
        {
            return data.ToOADate() + 2415018.5;
        }

        /// <summary>
        /// Writes the day of the year as three digits followed by the full year, so day 5 gives
        /// "005" followed by the four-digit year.
        /// </summary>
        public static string ToJulianDate2(this DateTime data)
        {
            return string.Format("{0:000}{1}", data.DayOfYear, data.Year);
        }

        /// <summary>
        /// Has no milliseconds, so instants such as 23:59:59.500 on the same day compare greater
        /// than the returned value.
        /// </summary>
        public static DateTime ToDateTimeComTime235959(this DateTime valor)
        {
            return new DateTime(valor.Year, valor.Month, valor.Day, 23, 59, 59);
        }

        /// <summary>
        /// hora must be 0 to 23, or the DateTime constructor throws ArgumentOutOfRangeException;
        /// minutes and seconds are zeroed.
        /// </summary>
        public static DateTime ToDateTimeComTimeHH0000(this DateTime valor, int hora)
        {
            return new DateTime(valor.Year, valor.Month, valor.Day, hora, 0, 0);
        }

        public static DateTime ToDateTimeComTimeHHMMSS(this DateTime valor, int hora, int minuto, int segundo)
        {
            return new DateTime(valor.Year, valor.Month, valor.Day, hora, minuto, segundo);
        }

        /// <summary>
        /// Reads values written with a point as the decimal mark by turning every '.' into ','
        /// before parsing with the current culture. So "10.50" yields 10.50 where ',' is the
        /// decimal separator.
        /// </summary>
        public static Decimal ToDecimalNFeCTe(this String valor)
        {
            Decimal result;
            try
            {
                // A null valor throws here inside the try, and the catch returns zero.
                String valorPoint = valor.Replace(".", ",");
                Decimal.TryParse(valorPoint, out result);
            }
            catch (Exception)
            {
                return Decimal.Zero;
            }

            return result;
        }

        /// <summary>
        /// Returns 0 when the text is not a valid 64-bit integer.
        /// </summary>
        public static Int64 ToLong(this String valor)
        {
            Int64 result;
            Int64.TryParse(valor, out result);
            return result;
        }

        /// <summary>
        /// Only "true" or "false" in any letter case, optionally padded with whitespace, parse;
        /// anything else, including "1", gives false.
        /// </summary>
        public static bool ToBool(this String valor)
        {
            bool result;
            bool.TryParse(valor, out result);
            return result;
        }

        /// <summary>
        /// valor must not be null, because Length is read before anything else.
        /// </summary>
        public static String ToMACFormatado(this String valor)
        {
            // Twelve word characters become three groups of four joined by hyphens, for example
            // "AABBCCDDEEFF" becomes "AABB-CCDD-EEFF"; other lengths come back unchanged.
            if (valor.Length == 12)
            {
                return Regex.Replace(valor, @"(\w{4})(\w{4})(\w{4})", "$1-$2-$3");
            }
            else
                return valor;
        }

        /// <summary>
        /// Eight digits become "12345-678"; eight characters that are not all digits fail to match
        /// the pattern and are returned as they are.
        /// </summary>
        public static String ToCEPFormatado(this String valor)
        {
            if (string.IsNullOrWhiteSpace(valor))
                return string.Empty;
            else if (valor.Length == 8)
            {
                return Regex.Replace(valor, @"(\d{5})(\d{3})", "$1-$2");
            }
            else
                return valor;
        }

        /// <summary>
        /// Only ten-digit numbers are masked, for example "1234567890" becomes "(12) 3456-7890";
        /// any other length, such as eleven digits, is returned unchanged.
        /// </summary>
        public static String ToTelefoneFormatado(this String valor)
        {
            if (string.IsNullOrWhiteSpace(valor))
                return string.Empty;
            else if (valor.Length == 10)
            {
                return Regex.Replace(valor, @"(\d{2})(\d{4})(\d{4})", "($1) $2-$3");
            }
            else
                return valor;
        }

        /// <summary>
        /// Expects the eleven bare digits, for example "12345678901" becomes "123.456.789-01"; text
        /// that already has masks has another length and comes back as given.
        /// </summary>
        public static String ToCPFFormatado(this String valor)
        {
            if (string.IsNullOrWhiteSpace(valor))
                return string.Empty;
            else if (valor.Length == 11)
            {
                return Regex.Replace(valor, @"(\d{3})(\d{3})(\d{3})(\d{2})", "$1.$2.$3-$4");
            }
            else
                return valor;
        }

        /// <summary>
        /// Expects fourteen bare digits, for example "12345678000190" becomes "12.345.678/0001-90".
        /// </summary>
        public static String ToCNPJFormatado(this String valor)
        {
            if (string.IsNullOrWhiteSpace(valor))
                return string.Empty;
            else if (valor.Length == 14)
            {
                return Regex.Replace(valor, @"(\d{2})(\d{3})(\d{3})(\d{4})(\d{2})", "$1.$2.$3/$4-$5");
            }
            else
                return valor;
        }

        /// <summary>
        /// Splits a 44-digit key into eleven groups of four separated by dots. valor must not be
        /// null.
        /// </summary>
        public static String ToChaveDeAcessoFormatadoParaDACTENormal(this String valor)
        {
            if (valor.Length == 44)
            {
                return Regex.Replace(valor, @"(\d{4})(\d{4})(\d{4})(\d{4})(\d{4})(\d{4})(\d{4})(\d{4})(\d{4})(\d{4})(\d{4})", "$1.$2.$3.$4.$5.$6.$7.$8.$9.$10.$11");
            }
            else
                return valor;
        }

        /// <summary>
        /// Encodes as UTF-8 without a byte-order mark; ToStringUTF8 decodes the same bytes back, so
        /// the two round-trip.
        /// </summary>
        public static byte[] ToBytesArray(this String str)
        {
            return Encoding.UTF8.GetBytes(str);
        }

        /// <summary>
        /// Invalid UTF-8 sequences decode to the replacement character instead of throwing.
        /// </summary>
        public static string ToStringUTF8(this byte[] bytes)
        {
            return Encoding.UTF8.GetString(bytes);
        }

        #region VALOR POR EXTENSO.
        /// <summary>
        /// Rotina que converte um número em seu valor por extenso. 
        /// </summary>
        /// <param name="valor"></param>
        /// <returns></returns>
        public static String ToValorPorExtenso(this Decimal valor)
        {
            // Zero, negatives and values of a quadrillion or more are rejected with a fixed
            // message instead of words.
            if (valor <= 0 | valor >= 1000000000000000)
            {
                return "Valor não suportado pelo sistema.";
            }

            // Pads to 15 integer digits plus 2 decimals, so each three-character slice at
            // positions 0, 3, 6, 9 and 12 is the trillions, billions, millions, thousands and
            // units group. Position 15 holds the decimal separator followed by the two cent
            // digits.
            String strValor = valor.ToString("000000000000000.00");
            String valor_por_extenso = string.Empty;

            // Runs six times, with i equal to 0, 3, 6, 9, 12 and 15. The last slice is the
            // separator plus the cents, which Convert.ToDecimal reads as a fraction below 1.
            for (int i = 0; i <= 15; i += 3)
            {
                // Each group is written in words, and the scale word is then added only if the
                // text so far is not empty. " E " follows the scale word when any lower group is
                // non-zero.
                valor_por_extenso += escreva_parte(Convert.ToDecimal(strValor.Substring(i, 3)));
                // The singular form is used when the group equals 1 and the plural when it is
                // larger. For example, 1001.50 produces "UM MIL E " after the thousands group.
                if (i == 0 & valor_por_extenso != string.Empty)
                {
                    if (Convert.ToInt32(strValor.Substring(0, 3)) == 1)
                        valor_por_extenso += " TRILHÃO" + (Convert.ToDecimal(strValor.Substring(3, 12)) > 0 ? " E " : string.Empty);
                    else if (Convert.ToInt32(strValor.Substring(0, 3)) > 1)
                        valor_por_extenso += " TRILHÕES" + (Convert.ToDecimal(strValor.Substring(3, 12)) > 0 ? " E " : string.Empty);
                }
                else if (i == 3 & valor_por_extenso != string.Empty)
                {
                    if (Convert.ToInt32(strValor.Substring(3, 3)) == 1)
                        valor_por_extenso += " BILHÃO" + (Convert.ToDecimal(strValor.Substring(6, 9)) > 0 ? " E " : string.Empty);
                    else if (Convert.ToInt32(strValor.Substring(3, 3)) > 1)
                        valor_por_extenso += " BILHÕES" + (Convert.ToDecimal(strValor.Substring(6, 9)) > 0 ? " E " : string.Empty);
                }
                else if (i == 6 & valor_por_extenso != string.Empty)
                {
                    if (Convert.ToInt32(strValor.Substring(6, 3)) == 1)
                        valor_por_extenso += " MILHÃO" + (Convert.ToDecimal(strValor.Substring(9, 6)) > 0 ? " E " : string.Empty);
                    else if (Convert.ToInt32(strValor.Substring(6, 3)) > 1)
                        valor_por_extenso += " MILHÕES" + (Convert.ToDecimal(strValor.Substring(9, 6)) > 0 ? " E " : string.Empty);
                }
                else if (i == 9 & valor_por_extenso != string.Empty)
                    if (Convert.ToInt32(strValor.Substring(9, 3)) > 0)
                        valor_por_extenso += " MIL" + (Convert.ToDecimal(strValor.Substring(12, 3)) > 0 ? " E " : string.Empty);
                // At the units group, the scale-word check below adds " DE" when the text ends in
                // a bare scale word. For example, 1000000 reaches this point as "UM MILHÃO" and
                // finishes as "UM MILHÃO DE REAIS".
                if (i == 12)
                {
                    // The length guard keeps the tail substrings in range; the shortest scale word
                    // checked here is six characters long.
                    if (valor_por_extenso.Length > 8)
                        if (valor_por_extenso.Substring(valor_por_extenso.Length - 6, 6) == "BILHÃO"
                            | valor_por_extenso.Substring(valor_por_extenso.Length - 6, 6) == "MILHÃO")
                            valor_por_extenso = valor_por_extenso + " DE";
                        else
                            if (valor_por_extenso.Substring(valor_por_extenso.Length - 7, 7) == "BILHÕES"
                                | valor_por_extenso.Substring(valor_por_extenso.Length - 7, 7) == "MILHÕES"
                                | valor_por_extenso.Substring(valor_por_extenso.Length - 7, 7) == "TRILHÃO")
                                valor_por_extenso = valor_por_extenso + " DE";
                            else if (valor_por_extenso.Substring(valor_por_extenso.Length - 8, 8) == "TRILHÕES")
                                valor_por_extenso = valor_por_extenso + " DE";
                    // REAL or REAIS depends on the whole integer part, so 1001.50 gets "REAIS"
                    // after "UM MIL E UM".
                    if (Convert.ToInt64(strValor.Substring(0, 15)) == 1)
                        valor_por_extenso = valor_por_extenso + " REAL";
                    else if (Convert.ToInt64(strValor.Substring(0, 15)) > 1)
                        valor_por_extenso = valor_por_extenso + " REAIS";
                    // The joining " E " before the cents is skipped when there is no integer text,
                    // so 0.50 becomes just "CINQUENTA CENTAVOS".
                    if (Convert.ToInt32(strValor.Substring(16, 2)) > 0 && valor_por_extenso != string.Empty)
                        valor_por_extenso = valor_por_extenso + " E ";
                }
                // Completes the example: 1001.50 ends as "UM MIL E UM REAIS E CINQUENTA CENTAVOS".
                if (i == 15)
                    if (Convert.ToInt32(strValor.Substring(16, 2)) == 1)
                        valor_por_extenso = valor_por_extenso + " CENTAVO";
                    else if (Convert.ToInt32(strValor.Substring(16, 2)) > 1)
                        valor_por_extenso = valor_por_extenso + " CENTAVOS";
            }
            return valor_por_extenso;
        }

        /// <summary>
        /// Writes one group of 0 to 999 in Portuguese words; zero and negatives return an empty
        /// string, so empty groups add nothing.
        /// </summary>
        static string escreva_parte(decimal valor)
        {
            if (valor <= 0) return string.Empty;
            string strValor = string.Empty;

            // The cents slice arrives as a fraction such as 0.50 and is scaled to 50, so it can be
            // spelled like any other group.
            if (valor > 0 & valor < 1)
            {
                valor *= 100;
            }
            // Formats to exactly three digits, so the hundreds, tens and units can be read by
            // position.
            string strParte = valor.ToString("000");
            int cenAux = Convert.ToInt32(strParte.Substring(0, 1));
            int dezAux = Convert.ToInt32(strParte.Substring(1, 1));
            int uniAux = Convert.ToInt32(strParte.Substring(2, 1));
            // An exact hundred is "CEM", but a hundred followed by more digits is "CENTO", as in
            // 115 becoming "CENTO E QUINZE".
            if (cenAux == 1) strValor += (dezAux + uniAux) == 0 ? "CEM" : "CENTO";
            else if (cenAux == 2) strValor += "DUZENTOS";
            else if (cenAux == 3) strValor += "TREZENTOS";
            else if (cenAux == 4) strValor += "QUATROCENTOS";
            else if (cenAux == 5) strValor += "QUINHENTOS";
            else if (cenAux == 6) strValor += "SEISCENTOS";
            else if (cenAux == 7) strValor += "SETECENTOS";
            else if (cenAux == 8) strValor += "OITOCENTOS";
            else if (cenAux == 9) strValor += "NOVECENTOS";

            // Ten to nineteen have their own words and consume the units digit, so the units block
            // further down is skipped for them.
            if (dezAux == 1)
            {
                if (uniAux == 0) strValor += (cenAux > 0 ? " E " : string.Empty) + "DEZ";
                else if (uniAux == 1) strValor += (cenAux > 0 ? " E " : string.Empty) + "ONZE";
                else if (uniAux == 2) strValor += (cenAux > 0 ? " E " : string.Empty) + "DOZE";
                else if (uniAux == 3) strValor += (cenAux > 0 ? " E " : string.Empty) + "TREZE";
                else if (uniAux == 4) strValor += (cenAux > 0 ? " E " : string.Empty) + "QUATORZE";
                else if (uniAux == 5) strValor += (cenAux > 0 ? " E " : string.Empty) + "QUINZE";
                else if (uniAux == 6) strValor += (cenAux > 0 ? " E " : string.Empty) + "DEZESSEIS";
                else if (uniAux == 7) strValor += (cenAux > 0 ? " E " : string.Empty) + "DEZESSETE";
                else if (uniAux == 8) strValor += (cenAux > 0 ? " E " : string.Empty) + "DEZOITO";
                else if (uniAux == 9) strValor += (cenAux > 0 ? " E " : string.Empty) + "DEZENOVE";
            }
            else if (dezAux == 2) strValor += (cenAux > 0 ? " E " : string.Empty) + "VINTE";
            else if (dezAux == 3) strValor += (cenAux > 0 ? " E " : string.Empty) + "TRINTA";
            else if (dezAux == 4) strValor += (cenAux > 0 ? " E " : string.Empty) + "QUARENTA";
            else if (dezAux == 5) strValor += (cenAux > 0 ? " E " : string.Empty) + "CINQUENTA";
            else if (dezAux == 6) strValor += (cenAux > 0 ? " E " : string.Empty) + "SESSENTA";
            else if (dezAux == 7) strValor += (cenAux > 0 ? " E " : string.Empty) + "SETENTA";
            else if (dezAux == 8) strValor += (cenAux > 0 ? " E " : string.Empty) + "OITENTA";
            else if (dezAux == 9) strValor += (cenAux > 0 ? " E " : string.Empty) + "NOVENTA";

            // Joins the tens or hundreds to a units word with " E ", so 21 becomes "VINTE E UM".
            // No joiner is added when nothing precedes the units word.
            if (strParte.Substring(1, 1) != "1" & uniAux != 0 & strValor != string.Empty) strValor += " E ";

            // Skipped for ten to nineteen because their word already covers the units digit.
            if (strParte.Substring(1, 1) != "1")
                if (uniAux == 1) strValor += "UM";
                else if (uniAux == 2) strValor += "DOIS";
                else if (uniAux == 3) strValor += "TRÊS";
                else if (uniAux == 4) strValor += "QUATRO";
                else if (uniAux == 5) strValor += "CINCO";
                else if (uniAux == 6) strValor += "SEIS";
                else if (uniAux == 7) strValor += "SETE";
                else if (uniAux == 8) strValor += "OITO";
                else if (uniAux == 9) strValor += "NOVE";

            return strValor;
        }
        #endregion

        #region Métodos de extensão para ordenar sortExpression.

        /// <summary>
        /// Sorts by a public property named in text such as "Nome DESC". The property name is
        /// matched by reflection with exact case, and the sort is deferred until the result is
        /// enumerated.
        /// </summary>
        public static IEnumerable<T> OrderBy<T>(this IEnumerable<T> list, string sortExpression)
        {
            sortExpression = sortExpression ?? "";
            // Splits on single spaces, so a leading or doubled space yields an empty first part
            // and the list is returned unsorted.
            string[] parts = sortExpression.Split(' ');
            bool descending = false;
            string property = "";

            if (parts.Length > 0 && parts[0] != "")
            {
                property = parts[0];
                if (parts.Length > 1)
                {
                    // Any direction word containing "esc" counts as descending, so "DESC" matches
                    // while "ASC" does not.
                    descending = parts[1].ToLower().Contains("esc");
                }

                // An unknown property name throws before any sorting happens.
                PropertyInfo prop = typeof(T).GetProperty(property);

                if (prop == null)
                {
                    throw new Exception("No property '" + property + "' in + " + typeof(T).Name + "'");
                }

                // These calls pass a lambda, so they bind to Enumerable's OrderBy and
                // OrderByDescending instead of recursing into this string overload.
                if (descending)
                    return list.OrderByDescending(x => prop.GetValue(x, null));
                else
                    return list.OrderBy(x => prop.GetValue(x, null));
            }

            // A null or empty expression returns the same sequence unsorted.
            return list;
        }

        #endregion

        /// <summary>
        /// Pads on the right to the field size but never cuts longer text; null gives a field made
        /// only of spaces.
        /// </summary>
        public static string ToStringTextoFormatadoComEspacos(this string Texto, int TamanhoTotalDoCampo)
        {
            if (Texto != null)
                return Texto.PadRight(TamanhoTotalDoCampo, Convert.ToChar(" "));
            else
                return "".PadRight(TamanhoTotalDoCampo, Convert.ToChar(" "));
        }
        
        /// <summary>
        /// Substitui acentos com seus respectivos caracteres sem acento.
        /// </summary>
        /// <param name="Texto"></param>
        /// <returns></returns>
        public static string ToUTF8(this string Texto)
        {
            // Despite the name, nothing is encoded. Listed accented vowels, ç and º are swapped
            // for plain letters, and every other character, such as ü or ñ, passes through
            // untouched. Null comes back as null.
            string strRetorno = Texto;

            if (Texto == null)
                return strRetorno;

            strRetorno = strRetorno.Replace("ç", "c");
            strRetorno = strRetorno.Replace("Ç", "C");
            strRetorno = strRetorno.Replace("Á", "A");
            strRetorno = strRetorno.Replace("á", "a");
            strRetorno = strRetorno.Replace("À", "A");
            strRetorno = strRetorno.Replace("à", "a");
            strRetorno = strRetorno.Replace("Ã", "A");
            strRetorno = strRetorno.Replace("ã", "a");
            strRetorno = strRetorno.Replace("Â", "A");
            strRetorno = strRetorno.Replace("â", "a");
            strRetorno = strRetorno.Replace("É", "E");
            strRetorno = strRetorno.Replace("é", "e");
            strRetorno = strRetorno.Replace("È", "E");
            strRetorno = strRetorno.Replace("è", "e");
            strRetorno = strRetorno.Replace("Ê", "E");
            strRetorno = strRetorno.Replace("ê", "e");
            strRetorno = strRetorno.Replace("Í", "I");
            strRetorno = strRetorno.Replace("í", "i");
            strRetorno = strRetorno.Replace("Ì", "I");
            strRetorno = strRetorno.Replace("ì", "i");
            strRetorno = strRetorno.Replace("Î", "I");
            strRetorno = strRetorno.Replace("î", "i");
            strRetorno = strRetorno.Replace("Ó", "O");
            strRetorno = strRetorno.Replace("ó", "o");
            strRetorno = strRetorno.Replace("Ò", "O");
            strRetorno = strRetorno.Replace("ò", "o");
            strRetorno = strRetorno.Replace("Õ", "O");
            strRetorno = strRetorno.Replace("õ", "o");
            strRetorno = strRetorno.Replace("Ô", "O");
            strRetorno = strRetorno.Replace("ô", "o");
            strRetorno = strRetorno.Replace("Ú", "U");
            strRetorno = strRetorno.Replace("ú", "u");
            strRetorno = strRetorno.Replace("Ù", "U");
            strRetorno = strRetorno.Replace("ù", "u");
            strRetorno = strRetorno.Replace("Û", "U");
            strRetorno = strRetorno.Replace("û", "u");
            strRetorno = strRetorno.Replace("º", "o");
            return strRetorno;
        }
        
        /// <summary>
        /// Null stays null; otherwise the accents are replaced first and then leading and trailing
        /// whitespace is trimmed.
        /// </summary>
        public static string ToUTF8ComTrim(this string Texto)
        {
            string strRetorno = Texto;

            if (Texto == null)
                return strRetorno;
            else
                return ToUTF8(strRetorno).Trim();
        }
        
        /// <summary>
        /// Função utilizada sempre que imprimir textos de acordo com o layout das NFCe, centraliza o texto colocando espaços no INÍCIO e FIM de acordo com o tamanho ok.
        /// </summary>
        /// <param name="Texto"></param>
        /// <param name="Tamanho"></param>
        /// <returns></returns>
        public static string ToTextoCentralizado(this string Texto, int Tamanho)
        {
            string retorno;
            // Texto must not be null. Empty text, a non-positive size, or text already at least as
            // long as the size is returned unchanged, never cut.
            if (Texto.Length > 0 && Tamanho > 0 && Texto.Length < Tamanho)
            {
                int padLeft = Tamanho - Texto.Length;
                if (padLeft % 2 == 0)
                {
                    retorno = "".PadLeft(padLeft / 2, " "[0]) + Texto + "".PadRight(padLeft / 2, " "[0]);
                }
                else
                {
                    // With an odd gap, the extra space goes on the right. For example, "ABC" in 8
                    // has a gap of 5, giving 2 spaces before and 3 after.
                    retorno = "".PadLeft(padLeft / 2, " "[0]) + Texto + "".PadRight(padLeft / 2 + 1, " "[0]);
                }
            }
            else
            {
                // Longer text is not cut here; ToTextoLimitado is the method that cuts.
                retorno = Texto;
            }

            return retorno;
        }

        /// <summary>
        /// Retorna o texto limitado ao tamanho passado, cortando-o caso seja maior.
        /// </summary>
        /// <param name="Texto">Texto que será limitado.</param>
        /// <param name="Tamanho">Tamanho que será limitado.</param>
        /// <returns>Texto limitado.</returns>
        public static string ToTextoLimitado(this string Texto, int Tamanho)
        {
            // Texto must not be null; text that is equal to or shorter than Tamanho is returned as
            // is.
            return Texto.Length > Tamanho ? Texto.Substring(0, Tamanho) : Texto;
        }

        #region Utilizado principalmente por Sintegra.        
        
        /// <summary>
        /// Procura na string as vírgulas, pontos e barras e as substitue por espaço vazio, o utilizado geralmente para remover máscaras.
        /// </summary>
        /// <param name="Texto"></param>
        /// <returns></returns>
        public static string RemoveMascaras(this string Texto)
        {
            // Removes only the listed separators and then trims the ends. Letters and interior
            // spaces stay, so "(11) 2345-6789" becomes "11 23456789".
            if (Texto == null)
                return null;
            else
                return Texto.Replace(",", "").Replace("-", "").Replace(".", "").Replace("/", "").Replace("\\", "").Replace("_", "").Replace("(", "").Replace(")", "").Trim();
        }
        
        /// <summary>
        /// Faz a mesma função do método RemoveMascaras, mas remove também espaços na string.
        /// </summary>
        /// <param name="Texto"></param>
        /// <returns></returns>
        public static string RemoveMascarasMaisEspacos(this string Texto)
        {
            // Also removes interior ASCII spaces, so the example above becomes "1123456789"; tabs
            // inside the text remain.
            if (Texto == null)
                return null;
            else
                return RemoveMascaras(Texto).Replace(" ", "");
        }
        
        /// <summary>
        /// Utilizado principalmente para formatar valores para SINTEGRA, ele moldará de acordo com o número de Casas Decimais e o TamanhoTotalDoCampo, ele irá truncar todas as partes do decimal que não forem
        /// caber no CasasDecimais e primeiro completará com 0 no campo. Após ele formatará dentro do TamanhoTotalDoCampo com zeros para deixar mais pra esquerda possível, para no SINTEGRA o envelope ficar
        /// certo.
        /// </summary>
        /// <param name="Valor"></param>
        /// <param name="CasasDecimais"></param>
        /// <param name="TamanhoTotalDoCampo"></param>
        /// <returns></returns>
        public static string ToStringNumericoParaSintegra(this decimal Valor, int CasasDecimais, int TamanhoTotalDoCampo)
        {
            string Retorno = string.Empty;
            string Unidade = string.Empty;
            string Decimal = string.Empty;

            //Abaixo coloca dentro dos campos decimal e unidade(Parte inteira do valor passado), caso encontre.
            try
            {
                // Splits the default ToString on ',', so the integer and fraction parts are found
                // only where ',' is the current decimal separator.
                Unidade = Valor.ToString().Split(Convert.ToChar(","))[0];
            }
            catch (Exception)
            {
            }
            try
            {
                // A value with no fraction has no second part; the index error is caught and
                // Decimal stays empty.
                Decimal = Valor.ToString().Split(Convert.ToChar(","))[1];
            }
            catch (Exception)
            { }

            if (CasasDecimais == 0)
            {
                // With no decimal places, the fraction is dropped without rounding and the integer
                // part is zero-padded to the field size.
                string retorno = Unidade.PadLeft(TamanhoTotalDoCampo, Convert.ToChar("0"));

                // Integer parts wider than the field keep their rightmost digits, so 12345 in a
                // field of 3 gives "345".
                if (retorno.Length > TamanhoTotalDoCampo)
                    retorno = retorno.Substring(retorno.Length - TamanhoTotalDoCampo, TamanhoTotalDoCampo);

                return retorno;
            }
            else
            {
                try
                {
                    // Keeps the first CasasDecimais fraction digits, truncating. When the fraction
                    // is shorter, Remove throws, the exception is caught and the fraction is left
                    // as it is for the padding below.
                    Decimal = Decimal.Remove(CasasDecimais);
                }
                catch (Exception)
                {
                }

                Decimal = Decimal.PadRight(CasasDecimais, Convert.ToChar("0")); //Completa com zeros a Parte Decimal(sem a unidade) até o tamanho tobal de casas decimais.

                // For example, 12.345 with 2 places in a field of 8 gives "12" plus "34", padded
                // to "00001234"; the result has no decimal separator.
                Retorno = (Unidade + Decimal).PadLeft(TamanhoTotalDoCampo, Convert.ToChar("0")); //Completa as casas decimais com Zeros na esquerda até o tamanho total do campo passado.

                // The same rightmost cut as above keeps the result at exactly the field size.
                if (Retorno.Length > TamanhoTotalDoCampo)
                    Retorno = Retorno.Substring(Retorno.Length - TamanhoTotalDoCampo, TamanhoTotalDoCampo);

                return Retorno;
            }
        }
        
        /// <summary>
        /// Faz o mesmo que a versão para decimal, formatando o número inteiro para SINTEGRA.
        /// </summary>
        /// <param name="Valor"></param>
        /// <param name="CasasDecimais"></param>
        /// <param name="TamanhoTotalDoCampo"></param>
        /// <returns></returns>
        public static string ToStringNumericoParaSintegra(this int Valor, int CasasDecimais, int TamanhoTotalDoCampo)
        {
            string Retorno = string.Empty;
            string Unidade = string.Empty;
            string Decimal = string.Empty;

            //Abaixo coloca dentro dos campos decimal e unidade(Parte inteira do valor passado), caso encontre.
            try
            {
                // An int's default ToString has no ',', so the whole number is the integer part
                // and the fraction lookup below always fails and is caught.
                Unidade = Valor.ToString().Split(Convert.ToChar(","))[0];
            }
            catch (Exception)
            {

            }
            try
            {
                Decimal = Valor.ToString().Split(Convert.ToChar(","))[1];
            }
            catch (Exception)
            { }

            // Unlike the decimal overload, this one pads but never cuts, so a number wider than
            // the field comes back longer than TamanhoTotalDoCampo.
            if (CasasDecimais == 0)
                return Unidade.PadLeft(TamanhoTotalDoCampo, Convert.ToChar("0"));
            else
            {
                try
                {
                    // Decimal is always empty here, so with CasasDecimais above zero Remove
                    // throws, the exception is caught, and the fraction becomes all zeros below.
                    Decimal = Decimal.Remove(CasasDecimais);
                }
                catch (Exception)
                {
                }

                Decimal = Decimal.PadRight(CasasDecimais, Convert.ToChar("0")); //Completa com zeros a Parte Decimal(sem a unidade) até o tamanho tobal de casas decimais.
                // For example, 5 with 2 places in a field of 6 gives "5" plus "00", padded to
                // "000500".
                Retorno = (Unidade + Decimal).PadLeft(TamanhoTotalDoCampo, Convert.ToChar("0")); //Completa as casas decimais com Zeros na esquerda até o tamanho total do campo passado.

                return Retorno;
            }
        }

        /// <summary>
        /// Verifica se o Texto passa do Tamanho passado, se passar, o trunca, caso tenha menos caracteres, completa com espaços em branco até o tamanho total.
        /// </summary>
        /// <param name="Texto"></param>
        /// <param name="TamanhoTotalDoCampo"></param>
        /// <returns></returns>
        public static string ToStringTextoParaSintegra(this string Texto, int TamanhoTotalDoCampo)
        {
            // Always returns exactly TamanhoTotalDoCampo characters: shorter text is padded with
            // spaces on the right, longer text is cut, and null becomes spaces.
            if (Texto != null)
            {
                if (Texto.Length <= TamanhoTotalDoCampo)
                {
                    return Texto.PadRight(TamanhoTotalDoCampo, Convert.ToChar(" "));
                }
                else
                {
                    // Remove keeps the first TamanhoTotalDoCampo characters and drops the rest.
                    return Texto.Remove(TamanhoTotalDoCampo);
                }
            }
            else
            {
                return "".PadRight(TamanhoTotalDoCampo, Convert.ToChar(" "));
            }
        }
        #endregion
    }
}
