/*
 * Records LogDeGlitch entries that describe exceptions. RegistraLog builds an entry and saves it
 * through Salvar. If that throws, RegistraLogEmArquivo writes the same details, plus the save
 * error, to a text file under the temp folder. Deletion by key looks the entry up and hands it to
 * Excluir(LogDeGlitch).
 */
using RENVAVEX.Domain;
using RENVAVEX.Domain.Entidades;
using RENVAVEX.Domain.Enums;
using RENVAVEX.Domain.Exceptions;
using RENVAVEX.Domain.Interfaces;
using RENVAVEX.Domain.Utils;
using RENVAVEX.Repositorio.Repositorio;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Data.SqlServerCe;

namespace RENVAVEX.Repositorio.ServicosRepositorio
{
    public class ServicoLogDeGlitch : ServicoBase_CRUD<LogDeGlitch>, IServicoCRUD<LogDeGlitch>
    {
        #region Contrutores

        public ServicoLogDeGlitch() : base() { }
        public ServicoLogDeGlitch(ContextoEF contextoAlternatico) : base(contextoAlternatico) { }
        #endregion
        #region Excluir
        public override void Excluir(LogDeGlitch Registro)
        {
            ValidaExclusaoRegistro(Registro);
            base.Excluir(Registro);

        }
        public override void Excluir(int IDRegistro)
        {
            // The exclusion check runs here and again inside Excluir(LogDeGlitch), and it is empty
            // both times.
            LogDeGlitch Registro = this.BuscaPorID(IDRegistro);
            ValidaExclusaoRegistro(Registro);
            this.Excluir(Registro);
        }
        #endregion
        public override int Salvar(LogDeGlitch Registro)
        {
            ValidaPersistenciaRegistro(Registro);
            return base.Salvar(Registro);
        }
        public void ValidaPersistenciaRegistro(LogDeGlitch Registro)
        {
            // An unassigned DateTime holds MinValue, so this rejects an entry whose DataHora was
            // never set.
            if (Registro.DataHora == DateTime.MinValue)
                throw new ValidacaoCampoException("O Campo Data/Hora do Log é obrigatório.");
        }

        public void ValidaExclusaoRegistro(LogDeGlitch Registro)
        {

        }

        /// <summary>
        /// The time comes from HoraCerta, the enum is stored as its int value, and Usuario_ID stays
        /// null when no user is passed. Any exception from saving, including a failed DataHora
        /// check, is caught and the details go to a file instead. Exceptions from the file write
        /// are not caught and leave this method.
        /// </summary>
        public void RegistraLog(ExceptionComInner ex, Usuario usuario = null, TipoLogEnum tipolog = TipoLogEnum.Erro, string obs = "")
        {
            try
            {
                LogDeGlitch log = new LogDeGlitch();
                log.DataHora = HoraCerta.DataHoraAtual();
                log.TipoLog = (int)tipolog;
                log.Source = ex.Source;
                log.ErroCompleto = ex.MensagemCompleta();
                log.StackTrace = ex.StackTrace;
                log.Usuario_ID = usuario?.Id;
                log.Observacao = obs;
          
                this.Salvar(log);
            }
            catch(Exception er)
            {
                RegistraLogEmArquivo(ex, er, usuario, tipolog, obs);
            }

        }

        /// <summary>
        /// Static so it can write without a database context. The exc message is included so the
        /// file shows why the database save failed.
        /// </summary>
        public static void RegistraLogEmArquivo(ExceptionComInner ex, Exception exc, Usuario usuario = null, TipoLogEnum tipolog = TipoLogEnum.Erro, string obs = "")
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Source:");
            sb.AppendLine(ex.Source);
            sb.AppendLine(Environment.NewLine + "Usuario:");
            sb.AppendLine(usuario != null ? usuario.Id.ToString() : "Não logado");
            sb.AppendLine(Environment.NewLine + "Mensagem de Erro:");
            sb.AppendLine(ex.MensagemCompleta());
            sb.AppendLine(Environment.NewLine + "Stack Trace:");
            sb.AppendLine(ex.StackTrace);
            sb.AppendLine(Environment.NewLine + "Erro do RegistraLog:");
            sb.AppendLine(exc.Message);
            sb.AppendLine(Environment.NewLine + "Observacoes:");
            sb.AppendLine(obs);
            // CreateDirectory does nothing if the folder already exists. The file name is the
            // current time to the second, with hyphens instead of colons, which Windows file names
            // do not allow. Two entries logged in the same second get the same name.
            Directory.CreateDirectory(System.IO.Path.GetTempPath() + "LogsRENVAVEX");
            ServicoArquivoIO.GravarArquivoComTexto(System.IO.Path.GetTempPath() + "LogsRENVAVEX\\" + HoraCerta.DataHoraAtual().ToString("yyyy-MM-dd HH-mm-ss") + ".log", sb.ToString(), false);
        }
    }
}
