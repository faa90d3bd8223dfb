using System;
using System.Linq;

namespace RENVAVEX.Domain.Utils
{
    /// <summary>
    /// Validação dos dígitos verificadores de CPF e CNPJ, com ou sem máscara.
    /// </summary>
    public static class ServicoValidacao
    {
        public static bool ValidaCPF(string cpf)
        {
            return ValidaDigitos(cpf, 11, new[] { 10, 9, 8, 7, 6, 5, 4, 3, 2 });
        }

        public static bool ValidaCNPJ(string cnpj)
        {
            return ValidaDigitos(cnpj, 14, new[] { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 });
        }

        /// <summary>
        /// Calcula os dois dígitos verificadores (módulo 11) e compara com os informados.
        /// O segundo dígito usa os pesos do primeiro precedidos do próximo peso.
        /// </summary>
        private static bool ValidaDigitos(string valor, int tamanho, int[] pesos)
        {
            var numeros = valor.RemoveMascarasMaisEspacos();
            // Repeated-digit values such as 11111111111 pass the modulo check, so they are
            // rejected explicitly.
            if (numeros == null || numeros.Length != tamanho || !numeros.All(char.IsDigit) || numeros.Distinct().Count() == 1)
                return false;

            var digitos = numeros.Select(c => c - '0').ToArray();
            // For CPF the first weights are 10 to 2 and the second are 11 to 2. This also covers
            // the first check digit.
            var pesosSegundo = new[] { pesos[0] + 1 }.Concat(pesos).ToArray();

            return digitos[tamanho - 2] == DigitoVerificador(digitos, pesos)
                && digitos[tamanho - 1] == DigitoVerificador(digitos, pesosSegundo);
        }

        private static int DigitoVerificador(int[] digitos, int[] pesos)
        {
            // Only the first pesos.Length digits are weighted. A remainder of 0 or 1 gives digit
            // 0; a remainder of 3 gives 8.
            var resto = pesos.Select((peso, i) => digitos[i] * peso).Sum() % 11;
            return resto < 2 ? 0 : 11 - resto;
        }
    }
}
