/*
 * Generic Entity Framework repository base for entities derived from BaseClass: untracked reads,
 * deletes, saves, and setting or clearing an archive date. Each instance holds one context, either
 * passed in or a shared singleton, plus a flag saying whether one was passed. Write methods choose
 * a working context: they reuse the held one when its connection string contains ".sdf;" (a SQL
 * Server Compact file) or when it was passed in; otherwise they build a fresh ContextoEF on a new
 * connection and dispose it afterwards. Most writes run inside a TransactionScope from
 * ParametrosGlobaisDomain, chosen by the same ".sdf;" test, and after saving they call ClearCache
 * on both contexts.
 */
using RENVAVEX.Domain;
using RENVAVEX.Domain.Entidades;
using RENVAVEX.Domain.Enums;
using RENVAVEX.Domain.Utils;
using RENVAVEX.Repositorio.Repositorio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Transactions;

namespace RENVAVEX.Repositorio.ServicosRepositorio
{
    /// <summary>
    /// Subclasses get CRUD for one entity type T; every query relies on BaseClass exposing Id,
    /// DataRemovido and DataArquivado.
    /// </summary>
    public abstract class ServicoBase_CRUD<T> where T : BaseClass
    {
        #region Propriedades do Serviço

        /// <summary>
        /// Either the context handed to the constructor or
        /// ParametrosGlobaisService.ContextoSingleton; reads always go through it, and DetachLocal
        /// only inspects its tracked entities.
        /// </summary>
        protected ContextoEF contexto;
        /// <summary>
        /// True only when the constructor received a non-null context; write methods use it to
        /// decide whether to reuse contexto or create and later dispose a separate context.
        /// </summary>
        protected bool IndicadorContextoAlternativo;

        #endregion Propriedades do Serviço

        #region Construtor do Serviço

        protected ServicoBase_CRUD(ContextoEF contextoAlternativo = null)
        {
            // A null argument falls back to the singleton, so services built without a context all
            // share one instance and its change tracker.
            contexto = contextoAlternativo ?? ParametrosGlobaisService.ContextoSingleton;

            IndicadorContextoAlternativo = contextoAlternativo != null;
        }

        #endregion Construtor do Serviço

        #region Métodos Buscar

        /// <summary>
        /// Returns every row, including removed and archived ones, without attaching them to the
        /// change tracker.
        /// </summary>
        public virtual List<T> BuscaTodos()
        {
            return contexto.Set<T>().AsNoTracking().ToList();
        }

        /// <summary>
        /// The predicate and Count run in the database, so totalDeRegistro counts all matching
        /// rows, not just the page. Because campo is a Func rather than an Expression, OrderBy
        /// binds to LINQ to Objects: all matching rows are loaded, then sorted, skipped and taken
        /// in memory. Example: itensPorPagina 10, paginaAtual 3 skips 20 and returns rows 21 to 30;
        /// paginaAtual 1 skips nothing.
        /// </summary>
        public virtual List<T> BuscaPaginado(Expression<Func<T, bool>> predicate, Func<T, object> campo, OrderByDirectonEnum direcao, int itensPorPagina, int paginaAtual, out int totalDeRegistro)
        {
            var list = contexto.Set<T>().AsNoTracking().Where(predicate);
            totalDeRegistro = list.Count();
            // Any direction other than DESC sorts ascending.
            if (direcao == OrderByDirectonEnum.DESC)
            {
                return list.OrderByDescending(campo).Skip(itensPorPagina * (paginaAtual - 1)).Take(itensPorPagina).ToList();
            }
            else
            {
                return list.OrderBy(campo).Skip(itensPorPagina * (paginaAtual - 1)).Take(itensPorPagina).ToList();
            }
        }

        /// <summary>
        /// Active means DataRemovido is null; archived rows are still included.
        /// </summary>
        public virtual List<T> BuscaTodosAtivo()
        {
            return contexto.Set<T>().AsNoTracking().Where(p => p.DataRemovido == null).ToList();
        }

        /// <summary>
        /// The archive holds rows that are not removed but have DataArquivado set.
        /// </summary>
        public virtual List<T> BuscaTodosArquivoMorto()
        {
            return contexto.Set<T>().AsNoTracking().Where(p => p.DataRemovido == null && p.DataArquivado != null).ToList();
        }

        public virtual T BuscaPorID(int IDRegistro)
        {
            // SingleOrDefault gives null when no row has the Id and throws if more than one does;
            // the result is untracked.
            return contexto.Set<T>().AsNoTracking().SingleOrDefault(p => p.Id == IDRegistro);
        }

        public virtual T BuscaPorIDAtivo(int IDRegistro)
        {
            // Same lookup, but a removed row also yields null.
            return contexto.Set<T>().AsNoTracking().SingleOrDefault(p => p.Id == IDRegistro && p.DataRemovido == null);
        }

        public virtual T BuscaPorIDArquivoMorto(int IDRegistro)
        {
            // Null unless the row is both not removed and archived.
            return contexto.Set<T>().AsNoTracking().SingleOrDefault(p => p.Id == IDRegistro && p.DataRemovido == null && p.DataArquivado != null);
        }

        /// <summary>
        /// Returns a deferred query; nothing runs until the caller enumerates it, and results are
        /// untracked, so editing them does not persist through contexto.
        /// </summary>
        public virtual IQueryable<T> BuscarPorExpressao(Expression<Func<T, bool>> predicate)
        {
            return contexto.Set<T>().AsNoTracking().Where(predicate);
        }
        /// <summary>
        /// The count is computed in the database without loading rows.
        /// </summary>
        public int GetTotal(Expression<Func<T, bool>> predicate)
        {
            return contexto.Set<T>().AsNoTracking().Count(predicate);
        }

        #endregion Métodos Buscar

        #region Métodos Excluir

        /// <summary>
        /// A null record is ignored. The record is located again with Find because records from the
        /// read methods are untracked and cannot be removed directly.
        /// </summary>
        public virtual void Excluir(T Registro)
        {
            if (Registro == null)
                return;

            // The scope type follows the held context's connection string: the local one for
            // Compact files, the SQL Server one otherwise.
            using (var transactionScope = contexto.Database.Connection.ConnectionString.Contains(".sdf;") ? ParametrosGlobaisDomain.TransactionLocal : ParametrosGlobaisDomain.TransactionSQLServer)
            {
                T entity = contexto.Set<T>().Find(Registro.Id);
                contexto.Set<T>().Remove(entity);
                contexto.SaveChanges();

                // The delete is committed only when the scope is disposed after Complete; an
                // exception before this line leaves it rolled back.
                transactionScope.Complete();
                contexto.ClearCache();
            }
        }

        /// <summary>
        /// Loads the row untracked and delegates; an Id with no row gives null, so nothing is
        /// deleted and no error is raised.
        /// </summary>
        public virtual void Excluir(int IDRegistro)
        {
            T _registro = BuscaPorID(IDRegistro);
            Excluir(_registro);
        }

        /// <summary>
        /// Deletes a list of records in one transaction; a null or empty list returns at once.
        /// </summary>
        public virtual void ExcluirEmLote(IList<T> ListaRegistro)
        {
            if (ListaRegistro == null || ListaRegistro.Count == 0)
                return;

            var connection = default(DbConnection);
            // The connection is only used if the working context chosen below is a new ContextoEF;
            // its provider follows the global connection string, not the held context's.
            if (!IndicadorContextoAlternativo && ParametrosGlobaisDomain.ConnectionString.Contains(".sdf;"))
            {
                connection = DbProviderFactories.GetFactory("System.Data.SqlServerCe.4.0").CreateConnection();
                connection.ConnectionString = ParametrosGlobaisDomain.ConnectionString;
            }
            else
            {
                connection = DbProviderFactories.GetFactory("System.Data.SqlClient").CreateConnection();
                connection.ConnectionString = ParametrosGlobaisDomain.ConnectionString;
            }

            // Compact file on the held context, or a context passed in: reuse contexto. Otherwise
            // a new ContextoEF owns this connection and is disposed in finally.
            var context = contexto.Database.Connection.ConnectionString.Contains(".sdf;") ? contexto : IndicadorContextoAlternativo ? contexto : new ContextoEF(connection, true);

            using (var transactionScope = contexto.Database.Connection.ConnectionString.Contains(".sdf;") ? ParametrosGlobaisDomain.TransactionLocal : ParametrosGlobaisDomain.TransactionSQLServer)
            {
                // Kept so the finally block can restore the context's validation setting whatever
                // happens.
                var ValidateOnSaveEnabled = context.Configuration.ValidateOnSaveEnabled;
                try
                {
                    context.Configuration.ValidateOnSaveEnabled = false;

                    foreach (var Registro in ListaRegistro)
                    {
                        // With the shared context on a Compact file, each record is deleted
                        // immediately through Excluir(int), which loads it and opens its own
                        // nested scope; otherwise the record is only attached here and deleted in
                        // one batch below.
                        if (!IndicadorContextoAlternativo && ParametrosGlobaisDomain.ConnectionString.Contains(".sdf;"))
                        {
                            Excluir(Registro.Id);
                        }
                        else
                        {
                            // Detaches any entity with the same Id already tracked by contexto;
                            // attaching a second instance with the same key to that context would
                            // throw.
                            DetachLocal(p => p.Id == Registro.Id);

                            var entity = context.Entry(Registro);
                            if (entity.State == EntityState.Detached)
                                context.Set<T>().Attach(Registro);
                        }
                    }

                    // When the global connection string is a Compact file the rows were already
                    // deleted one by one in the loop, so the batch removal is skipped.
                    if (!ParametrosGlobaisDomain.ConnectionString.Contains(".sdf;"))
                    {
                        context.Set<T>().RemoveRange(ListaRegistro);
                        context.SaveChanges();
                    }

                    transactionScope.Complete();
                    context.ClearCache();
                    contexto.ClearCache();
                }
                catch (Exception)
                {
                    // Disposing the scope without Complete rolls the transaction back before the
                    // exception is rethrown.
                    transactionScope.Dispose();
                    throw;
                }
                finally
                {
                    context.Configuration.ValidateOnSaveEnabled = ValidateOnSaveEnabled;
                    // Only a context created by this method is disposed; the shared or passed-in
                    // context stays open.
                    if (!IndicadorContextoAlternativo && !contexto.Database.Connection.ConnectionString.Contains(".sdf;"))
                        context.Dispose();
                }
            }
        }

        /// <summary>
        /// Same deletion as ExcluirEmLote but with no TransactionScope, and each record is cloned
        /// with ObjectCopier.Clone before attaching, so the caller's objects are never tracked by
        /// the context.
        /// </summary>
        public virtual void ExcluirEmLoteSemTransaction(IList<T> ListaRegistro)
        {
            if (ListaRegistro == null || ListaRegistro.Count == 0)
                return;

            var connection = default(DbConnection);
            if (!IndicadorContextoAlternativo && ParametrosGlobaisDomain.ConnectionString.Contains(".sdf;"))
            {
                connection = DbProviderFactories.GetFactory("System.Data.SqlServerCe.4.0").CreateConnection();
                connection.ConnectionString = ParametrosGlobaisDomain.ConnectionString;
            }
            else
            {
                connection = DbProviderFactories.GetFactory("System.Data.SqlClient").CreateConnection();
                connection.ConnectionString = ParametrosGlobaisDomain.ConnectionString;
            }

            var context = contexto.Database.Connection.ConnectionString.Contains(".sdf;") ? contexto : IndicadorContextoAlternativo ? contexto : new ContextoEF(connection, true);
            var ValidateOnSaveEnabled = context.Configuration.ValidateOnSaveEnabled;
            try
            {
                context.Configuration.ValidateOnSaveEnabled = false;

                var ListaClonada = new List<T>();
                foreach (var RegistroOriginal in ListaRegistro)
                {
                    // Clears a tracked instance with the same Id from contexto so the clone can be
                    // attached without a key conflict.
                    DetachLocal(p => p.Id == RegistroOriginal.Id);

                    var Registro = ObjectCopier.Clone(RegistroOriginal);
                    ListaClonada.Add(Registro);
                    var entity = context.Entry(Registro);
                    if (entity.State == EntityState.Detached)
                        context.Set<T>().Attach(Registro);
                }

                // RemoveRange marks all clones Deleted and SaveChanges issues the deletes
                // together.
                context.Set<T>().RemoveRange(ListaClonada);
                context.SaveChanges();
                context.ClearCache();
                contexto.ClearCache();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                context.Configuration.ValidateOnSaveEnabled = ValidateOnSaveEnabled;
                if (!IndicadorContextoAlternativo && !contexto.Database.Connection.ConnectionString.Contains(".sdf;"))
                    context.Dispose();
            }
        }

        /// <summary>
        /// Deletes by Id without loading rows: each Id becomes a new T with only Id set, is
        /// attached and marked Deleted. T therefore needs a public parameterless constructor.
        /// </summary>
        public virtual void ExcluirEmLote(IList<int> ListaIDRegistro)
        {
            using (var transactionScope = contexto.Database.Connection.ConnectionString.Contains(".sdf;") ? ParametrosGlobaisDomain.TransactionLocal : ParametrosGlobaisDomain.TransactionSQLServer)
            {
                var ValidateOnSaveEnabled = contexto.Configuration.ValidateOnSaveEnabled;
                try
                {
                    contexto.Configuration.ValidateOnSaveEnabled = false;

                    foreach (var IDRegistro in ListaIDRegistro)
                    {
                        // An already tracked instance with this Id would make Attach throw, so it
                        // is detached first.
                        DetachLocal(p => p.Id == IDRegistro);

                        T Registro = (T)Activator.CreateInstance(typeof(T));
                        Registro.Id = IDRegistro;
                        contexto.Set<T>().Attach(Registro);
                        contexto.Entry(Registro).State = EntityState.Deleted;

                        // SaveChanges runs once per Id, issuing one delete per call; an Id with no
                        // row affects zero rows, EF throws, and the uncompleted scope rolls back
                        // the earlier deletes.
                        contexto.SaveChanges();
                    }

                    transactionScope.Complete();
                    contexto.ClearCache();
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    contexto.Configuration.ValidateOnSaveEnabled = ValidateOnSaveEnabled;
                }
            }
        }

        #endregion Métodos Excluir

        #region Métodos Salvar

        // Método criado para resolver erro ao ocorrer selecao de coleção de entidades na entidade que esta sendo gravada
        // Para corrigir a falha foi setado as propriedades virtuais de entidade com nulo, pois o registro
        // sera salvo e depois em outro trabalho é refeita a selecao dos elementos filhos
        public virtual Int32 Salvar(T RegistroOriginal)
        {
            // Inserts when Id is 0, otherwise updates, and returns the Id. In the Compact branch
            // with the shared context the record is cloned, so the nulling below touches only the
            // clone; in every other case the caller's own object has those properties set to null.
            var connection = default(DbConnection);
            T Registro;
            if (!IndicadorContextoAlternativo && ParametrosGlobaisDomain.ConnectionString.Contains(".sdf;"))
            {
                connection = DbProviderFactories.GetFactory("System.Data.SqlServerCe.4.0").CreateConnection();
                connection.ConnectionString = ParametrosGlobaisDomain.ConnectionString;
                Registro = ObjectCopier.Clone(RegistroOriginal);
            }
            else
            {
                connection = DbProviderFactories.GetFactory("System.Data.SqlClient").CreateConnection();
                connection.ConnectionString = ParametrosGlobaisDomain.ConnectionString;
                Registro = RegistroOriginal;
            }

            // Same context choice as the batch methods: reuse contexto for Compact files or a
            // passed-in context, otherwise a new ContextoEF owning this connection.
            var context = contexto.Database.Connection.ConnectionString.Contains(".sdf;") ? contexto : IndicadorContextoAlternativo ? contexto : new ContextoEF(connection, true);
            try
            {
                // Matches each writable public property whose type name contains ".Entidades.",
                // which includes generic collections of entity types since their full name carries
                // the argument type; a setter that throws is skipped and that property keeps its
                // value.
                var propertyInfos = Registro.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
                foreach (var propertyInfo in propertyInfos.Where(p => p.CanWrite))
                {
                    if (propertyInfo.PropertyType.FullName != null && propertyInfo.PropertyType.FullName.Contains(".Entidades."))
                    {
                        try
                        {
                            propertyInfo.SetValue(Registro, null, null);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                // Id 0 marks a new row: Add inserts it and SaveChanges fills in the generated Id.
                // Otherwise Find loads the tracked entity and SetValues copies the scalar values
                // onto it, so only changed columns are written; an Id with no row makes Find
                // return null and Entry throws.
                if (Registro.Id == 0)
                {
                    context.Set<T>().Add(Registro);
                }
                else
                {
                    T entity = context.Set<T>().Find(Registro.Id);
                    context.Entry(entity).CurrentValues.SetValues(Registro);
                }
                context.SaveChanges();
                // Copies the Id back so the caller's object has the generated key even when a
                // clone was saved.
                RegistroOriginal.Id = Registro.Id;

                context.ClearCache();
                contexto.ClearCache();
                return Registro.Id;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Disposes the working context only when this method created it.
                if (!IndicadorContextoAlternativo && !contexto.Database.Connection.ConnectionString.Contains(".sdf;"))
                    context.Dispose();
            }
        }

        /// <summary>
        /// Saves a list in one transaction. Every record is cloned, its entity-typed properties
        /// nulled, then inserted when Id is 0 or attached as Modified, which writes all columns
        /// without loading the row.
        /// </summary>
        public virtual void SalvarEmLote(IList<T> ListaDeRegistro)
        {
            if (ListaDeRegistro == null || ListaDeRegistro.Count == 0)
                return;

            var connection = default(DbConnection);
            if (!IndicadorContextoAlternativo && ParametrosGlobaisDomain.ConnectionString.Contains(".sdf;"))
            {
                connection = DbProviderFactories.GetFactory("System.Data.SqlServerCe.4.0").CreateConnection();
                connection.ConnectionString = ParametrosGlobaisDomain.ConnectionString;
            }
            else
            {
                connection = DbProviderFactories.GetFactory("System.Data.SqlClient").CreateConnection();
                connection.ConnectionString = ParametrosGlobaisDomain.ConnectionString;
            }

            var context = contexto.Database.Connection.ConnectionString.Contains(".sdf;") ? contexto : IndicadorContextoAlternativo ? contexto : new ContextoEF(connection, true);

            using (var transactionScope = contexto.Database.Connection.ConnectionString.Contains(".sdf;") ? ParametrosGlobaisDomain.TransactionLocal : ParametrosGlobaisDomain.TransactionSQLServer)
            {
                try
                {
                    var ListaClonada = new List<T>();
                    foreach (var RegistroOriginal in ListaDeRegistro)
                    {
                        var Registro = ObjectCopier.Clone(RegistroOriginal);
                        ListaClonada.Add(Registro);
                        var propertyInfos = Registro.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
                        foreach (var propertyInfo in propertyInfos.Where(p => p.CanWrite))
                        {
                            // Unlike Salvar, this check does not guard against a null FullName.
                            if (propertyInfo.PropertyType.FullName.Contains(".Entidades."))
                            {
                                try
                                {
                                    propertyInfo.SetValue(Registro, null, null);
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }

                        if (Registro.Id == 0)
                        {
                            context.Set<T>().Add(Registro);
                        }
                        else
                        {
                            context.Set<T>().Attach(Registro);
                            context.Entry(Registro).State = EntityState.Modified;
                        }
                    }
                    context.SaveChanges();
                    // Ids are copied back by index, which works because the clones were added in
                    // the same order as the input; e.g. two new records get their generated keys
                    // written to input positions 0 and 1.
                    for (var i = 0; i < ListaClonada.Count; i++)
                        ListaDeRegistro[i].Id = ListaClonada[i].Id;

                    transactionScope.Complete();
                    context.ClearCache();
                    contexto.ClearCache();
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    if (!IndicadorContextoAlternativo && !contexto.Database.Connection.ConnectionString.Contains(".sdf;"))
                        context.Dispose();
                }
            }
        }

        /// <summary>
        /// Same clone, null and save sequence as SalvarEmLote, but with no TransactionScope, so the
        /// single SaveChanges is the only unit of work.
        /// </summary>
        public virtual void SalvarEmLoteSemTransaction(IList<T> ListaDeRegistro)
        {
            if (ListaDeRegistro == null || ListaDeRegistro.Count == 0)
                return;

            var connection = default(DbConnection);
            if (!IndicadorContextoAlternativo && ParametrosGlobaisDomain.ConnectionString.Contains(".sdf;"))
            {
                connection = DbProviderFactories.GetFactory("System.Data.SqlServerCe.4.0").CreateConnection();
                connection.ConnectionString = ParametrosGlobaisDomain.ConnectionString;
            }
            else
            {
                connection = DbProviderFactories.GetFactory("System.Data.SqlClient").CreateConnection();
                connection.ConnectionString = ParametrosGlobaisDomain.ConnectionString;
            }

            var context = contexto.Database.Connection.ConnectionString.Contains(".sdf;") ? contexto : IndicadorContextoAlternativo ? contexto : new ContextoEF(connection, true);

            try
            {
                var ListaClonada = new List<T>();
                foreach (var RegistroOriginal in ListaDeRegistro)
                {
                    var Registro = ObjectCopier.Clone(RegistroOriginal);
                    ListaClonada.Add(Registro);
                    var propertyInfos = Registro.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
                    foreach (var propertyInfo in propertyInfos.Where(p => p.CanWrite))
                    {
                        if (propertyInfo.PropertyType.FullName.Contains(".Entidades."))
                        {
                            try
                            {
                                propertyInfo.SetValue(Registro, null, null);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }

                    if (Registro.Id == 0)
                    {
                        context.Set<T>().Add(Registro);
                    }
                    else
                    {
                        context.Set<T>().Attach(Registro);
                        context.Entry(Registro).State = EntityState.Modified;
                    }
                }

                context.SaveChanges();
                for (var i = 0; i < ListaClonada.Count; i++)
                    ListaDeRegistro[i].Id = ListaClonada[i].Id;
                context.ClearCache();
                contexto.ClearCache();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (!IndicadorContextoAlternativo && !contexto.Database.Connection.ConnectionString.Contains(".sdf;"))
                    context.Dispose();
            }
        }

        /// <summary>
        /// Saves the caller's objects directly: no cloning and no nulling of related entities, so
        /// Add and Attach take in whatever entity graph each record references, and generated Ids
        /// land on the caller's objects.
        /// </summary>
        public virtual void SalvarEmLoteSemTransactionESemLimpaEntidade(List<T> ListaDeRegistro)
        {
            if (ListaDeRegistro == null || ListaDeRegistro.Count == 0)
                return;

            var connection = default(DbConnection);
            if (!IndicadorContextoAlternativo && ParametrosGlobaisDomain.ConnectionString.Contains(".sdf;"))
            {
                connection = DbProviderFactories.GetFactory("System.Data.SqlServerCe.4.0").CreateConnection();
                connection.ConnectionString = ParametrosGlobaisDomain.ConnectionString;
            }
            else
            {
                connection = DbProviderFactories.GetFactory("System.Data.SqlClient").CreateConnection();
                connection.ConnectionString = ParametrosGlobaisDomain.ConnectionString;
            }

            var context = contexto.Database.Connection.ConnectionString.Contains(".sdf;") ? contexto : IndicadorContextoAlternativo ? contexto : new ContextoEF(connection, true);

            try
            {
                foreach (var Registro in ListaDeRegistro)
                {
                    if (Registro.Id == 0)
                    {
                        context.Set<T>().Add(Registro);
                    }
                    else
                    {
                        context.Set<T>().Attach(Registro);
                        context.Entry(Registro).State = EntityState.Modified;
                    }
                }

                context.SaveChanges();
                context.ClearCache();
                contexto.ClearCache();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (!IndicadorContextoAlternativo && !contexto.Database.Connection.ConnectionString.Contains(".sdf;"))
                    context.Dispose();
            }
        }

        #endregion Métodos Salvar

        #region Métodos ArquivoMorto

        /// <summary>
        /// Loads the row untracked, stamps DataArquivado with HoraCerta.DataHoraAtual() and saves
        /// through Salvar, which opens no scope of its own and so runs inside this one; an Id with
        /// no row gives null and the assignment throws.
        /// </summary>
        public virtual void ArquivarParaArquivoMorto(int id)
        {
            using (var transactionScope = contexto.Database.Connection.ConnectionString.Contains(".sdf;") ? ParametrosGlobaisDomain.TransactionLocal : ParametrosGlobaisDomain.TransactionSQLServer)
            {
                try
                {
                    var registro = this.BuscaPorID(id);
                    registro.DataArquivado = HoraCerta.DataHoraAtual();
                    this.Salvar(registro);
                    transactionScope.Complete();
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Reverses the archive step by clearing DataArquivado and saving, within one scope; an Id
        /// with no row throws on the assignment.
        /// </summary>
        public virtual void DesarquivarDoArquivoMorto(int id)
        {
            using (var transactionScope = contexto.Database.Connection.ConnectionString.Contains(".sdf;") ? ParametrosGlobaisDomain.TransactionLocal : ParametrosGlobaisDomain.TransactionSQLServer)
            {
                try
                {
                    var registro = this.BuscaPorID(id);
                    registro.DataArquivado = null;
                    this.Salvar(registro);
                    transactionScope.Complete();
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        #endregion Métodos ArquivoMorto

        #region Métodos Auxiliares

        /// <summary>
        /// Joins the items with Environment.NewLine, none after the last: ["a","b","c"] gives "a",
        /// newline, "b", newline, "c"; an empty list gives an empty string.
        /// </summary>
        protected string RetornaStringFromListStringParaCombos(List<string> lista)
        {
            string resposta = string.Empty;
            for (int i = 0; i < lista.Count; i++)
            {
                resposta += lista[i];
                if (i + 1 < lista.Count)
                    resposta += Environment.NewLine;
            }
            return resposta;
        }

        /// <summary>
        /// Searches only entities already tracked by contexto (Local runs no query) and detaches
        /// the first match, so a later Attach of another instance with the same key does not
        /// conflict.
        /// </summary>
        public virtual void DetachLocal(Func<T, Boolean> predicate)
        {
            var entity = contexto.Set<T>().Local.Where(predicate).FirstOrDefault();
            if (entity != null)
            {
                contexto.Entry(entity).State = EntityState.Detached;
            }
        }
        #endregion Métodos Auxiliares
    }
}
