/*
 * Persists CadastroGenerico records through the shared CRUD base. It adds an untracked lookup by
 * key, a required-field check before saving, and a transaction scope around deletion. Salvar
 * validates and then delegates to the base. Excluir validates, opens a scope, and completes it
 * only after the base delete returns.
 */
using RENVAVEX.Domain;
using RENVAVEX.Domain.Entidades;
using RENVAVEX.Domain.Exceptions;
using RENVAVEX.Domain.Interfaces;
using RENVAVEX.Domain.Utils;
using RENVAVEX.Repositorio.Repositorio;
using System;
using System.Data.Entity;
using System.Linq;
using System.Windows.Forms;


namespace RENVAVEX.Repositorio.ServicosRepositorio
{
    public class ServicoCadastroGenerico : ServicoBase_CRUD<CadastroGenerico>, IServicoCRUD<CadastroGenerico>
    {
        #region Contrutores

        public ServicoCadastroGenerico() : base() { }
        public ServicoCadastroGenerico(ContextoEF contextoAlternatico) : base(contextoAlternatico) { }
        #endregion
        #region Busca
        public override CadastroGenerico BuscaPorID(int IDRegistro)
        {
            // AsNoTracking means the context does not track the returned entity, so edits to it
            // are written only if it is passed back through Salvar. The result is null when no row
            // has that key.
            return contexto.CadastrosGenerico.AsNoTracking().SingleOrDefault(p => p.Id == IDRegistro);
        }

        #endregion Busca
        #region Salvar e Excluir
        public override void Excluir(CadastroGenerico Registro)
        {
            ValidaExclusaoRegistro(Registro);
            // A connection string containing ".sdf;" selects the local transaction, and any other
            // selects the SQL Server one. If the base delete throws, Complete is skipped and the
            // scope is disposed uncompleted.
            using (var tr = contexto.Database.Connection.ConnectionString.Contains(".sdf;")
                                    ? ParametrosGlobaisDomain.TransactionLocal
                                    : ParametrosGlobaisDomain.TransactionSQLServer)
            {
                base.Excluir(Registro);
                tr.Complete();
            }
        }
        public override int Salvar(CadastroGenerico Registro)
        {
            ValidaPersistenciaRegistro(Registro);
            return base.Salvar(Registro);
        }
        #endregion
        public void ValidaPersistenciaRegistro(CadastroGenerico Registro)
        {
            // A null or empty Entidade is rejected before anything reaches the base save.
            if (string.IsNullOrEmpty(Registro.Entidade))
                throw new ValidacaoCampoException("O Campo Entidade é obrigatório.");
        }

        public void ValidaExclusaoRegistro(CadastroGenerico Registro)
        {

        }
    }
}
