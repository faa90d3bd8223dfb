/*
 * Print-layout descriptor holding a module code, description, layout type, file path and an
 * optional FastReport report. The type description comes from the enum, and LayoutImpressaoMTX
 * reads the MTX file again on each access, drops command lines and returns the rest as one string.
 * On any error it shows a message dialog and returns null instead of throwing.
 */
using FastReport; 
using RENVAVEX.Domain.Enums;
using RENVAVEX.Domain.Forms;
using RENVAVEX.Domain.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace RENVAVEX.Domain.EntidadesDTO
{
    /// <summary>
    /// Entidade de ajuda para os impressores
    /// Guarda o código do módulo, a descrição, o tipo e o caminho do layout
    /// </summary>
    [Serializable()]
    public class LayoutImpressao
    {
        #region Propriedades

        public string Codigo_Modulo { get; set; }
        public string Descricao { get; set; }
        public TipoLayoutImpressaoEnum TipoLayoutImpressao { get; set; }
        public string CaminhoPath { get; set; }

        public string TipoLayoutImpressaoDescription
        {
            get
            {
                return this.TipoLayoutImpressao.ToDescription();
            }
        }

        public String LayoutImpressaoMTX
        {
            get
            {
                String sreturn;
                try
                {
                    // Any other layout type is refused; the exception is caught below, so the
                    // caller gets null after the dialog.
                    if (this.TipoLayoutImpressao != TipoLayoutImpressaoEnum.MTX)
                        throw new Exception("Tentativa de ler um layout MTX sendo que o layout setado não é um layout MTX.");

                    IList<string> arquivolinhas = ServicoArquivoIO.LerArquivoComTextoComLinhasSeparadas(this.CaminhoPath);
                    // Lines that start with "[" are treated as commands; all other lines, blank
                    // ones included, stay in their order.
                    List<String> comandosEMTX = arquivolinhas.Where(p => p.StartsWith("[")).ToList();
                    // Each Remove call deletes the first equal line, once per collected command,
                    // so repeated command lines all go.
                    comandosEMTX.ForEach(p => arquivolinhas.Remove(p));
                    // Lines are rejoined with the platform newline: "A", "[X]", "B" becomes "A",
                    // newline, "B".
                    sreturn = String.Join(Environment.NewLine, arquivolinhas);
                }
                catch (Exception ex)
                {
                    // Failures from the type check or the file read appear in a modal FrmMensagem
                    // titled "ERRO", so the getter blocks until the dialog is closed.
                    new RENVAVEX.Domain.Forms.FrmMensagem(ex.Message,"ERRO").ShowDialog();
                    sreturn = null;
                }
                return sreturn;
            }
        }

        public FastReport.Report FastReport { get; set; }

        #endregion
    }
}
