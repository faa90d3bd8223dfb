/*
 * Lists the printer names installed on the machine and finds the default one through
 * System.Drawing.Printing.
 */
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace RENVAVEX.Domain.Utils
{
    public static class ServicoImpressoraMaquina
    {
        /// <summary>
        /// Returns every installed printer name, whatever its connection.
        /// </summary>
        public static List<string> GetNetworkPrinters()
        {
            var retorno = new List<string>();
            foreach (string sPrinters in PrinterSettings.InstalledPrinters)
            {
                retorno.Add(sPrinters);
            }
            return retorno;
        }

        /// <summary>
        /// Sets each installed name on PrinterSettings in turn and returns the first that reports
        /// IsDefaultPrinter, or null if none does. The PrintDialog only holds the settings.
        /// </summary>
        public static string ImpressoraPadrao()
        {
            var pd = new PrintDialog();
            pd.PrinterSettings = new PrinterSettings();
            foreach (string sPrinters in PrinterSettings.InstalledPrinters)
            {
                pd.PrinterSettings.PrinterName = sPrinters;
                if (pd.PrinterSettings.IsDefaultPrinter)
                    return sPrinters;
            }
            return null;
        }
    }
}
