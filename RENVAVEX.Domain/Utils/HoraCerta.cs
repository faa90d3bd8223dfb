/*
 * Produces the current time as UTC plus the local zone's base offset in whole hours, with one more
 * hour while daylight saving applies. Each call also stores the gap to the local clock in
 * DiferencaEntreRelogios.
 */
using System;

namespace RENVAVEX.Domain.Utils
{
    /// <summary>
    ///     Classe estática responsável por retornar a horacerta atual.
    /// </summary>
    public static class HoraCerta
    {
        public static TimeSpan DiferencaEntreRelogios;
        public static bool InternetAtiva = true;

        public static DateTime DataHoraAtual()
        {
            var fusoHorario = TimeZoneInfo.Local;
            DateTime data;
            try
            {
                data = DateTime.Now.ToUniversalTime();
            }
            catch (Exception)
            {
                InternetAtiva = false;
                data = DateTime.Now.ToUniversalTime();
            }

            try
            {
                var horaDeVerao = TimeZoneInfo.Local.IsDaylightSavingTime(DateTime.Now);
                // For example, with a base offset of -3 h, no daylight saving and UTC at 15:00,
                // the result is 12:00. .Hours drops any minutes of the offset.
                DiferencaEntreRelogios = data.AddHours(horaDeVerao ? fusoHorario.BaseUtcOffset.Hours + 1 : fusoHorario.BaseUtcOffset.Hours) - DateTime.Now;
                return DateTime.Now + DiferencaEntreRelogios;
            }
            catch (Exception)
            {
                return DateTime.Now;
            }
        }
    }
}
