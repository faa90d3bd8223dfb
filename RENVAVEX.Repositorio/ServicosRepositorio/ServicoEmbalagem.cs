/*
 * Saves and deletes packaging records through the shared CRUD base. Before saving it rejects an
 * empty description or one already used in the same company. Salvar validates first and calls
 * base.Salvar only if no exception was thrown. Excluir runs its exclusion check, then deletes
 * inside a TransactionScope chosen from the connection string.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using RENVAVEX.Domain;
using RENVAVEX.Domain.Entidades;
using RENVAVEX.Domain.EntidadesDTO;
using RENVAVEX.Domain.Interfaces;
using RENVAVEX.Domain.Exceptions;
using RENVAVEX.Domain.Utils;

namespace RENVAVEX.Repositorio.ServicosRepositorio
{
    public class ServicoEmbalagem : ServicoBase_CRUD<Embalagem>, IServicoCRUD<Embalagem>
    {
        public ServicoEmbalagem()
            : base(null)
        {

        }

        public ServicoEmbalagem(Repositorio.ContextoEF contextoAlternatico)
            : base(contextoAlternatico)
        {

        }

        /// <summary>
        /// AsNoTracking returns the row detached from the context, so changes to it are not tracked
        /// by that context; null when no row has the Id.
        /// </summary>
        public override Embalagem BuscaPorID(int IDRegistro)
        {
            // retorna o registro
            return contexto.Embalagens.AsNoTracking().SingleOrDefault(p => p.Id == IDRegistro);
        }

        /// <summary>
        /// The scope is TransactionLocal when the connection string names an .sdf file (SQL Server
        /// Compact), otherwise TransactionSQLServer.
        /// </summary>
        public override void Excluir(Embalagem Registro)
        {
            // Valida exclusão
            ValidaExclusaoRegistro(Registro);

            // Controla o Scopo para utilização de Try Catch dentro dele 
            using (TransactionScope transactionScope = (contexto.Database.Connection.ConnectionString.Contains(".sdf;") ? ParametrosGlobaisDomain.TransactionLocal : ParametrosGlobaisDomain.TransactionSQLServer))
            {
                // Chama o método excluir da base
                base.Excluir(Registro);

                // If base.Excluir throws, Complete is never reached, and disposing the scope rolls
                // the delete back.
                transactionScope.Complete();
            }
        }

        public override int Salvar(Embalagem Registro)
        {
            // Valida a persistencia
            ValidaPersistenciaRegistro(Registro);

            // Chama o método salvar da base
            return base.Salvar(Registro);
        }

        public void ValidaPersistenciaRegistro(Embalagem Registro)
        {
            // Only null or "" is rejected here; a description of spaces passes this test.
            if (String.IsNullOrEmpty(Registro.Descricao))
                throw new ValidacaoCampoException("O Campo Descrição é obrigatório.");

            if (Registro.Id == 0)
            {
                // Id 0 marks a new record, so any row in the same company with the trimmed
                // description is a conflict. SingleOrDefault itself throws if more than one row
                // matches.
                if (BuscarPorExpressao(p => p.Descricao == Registro.Descricao.Trim() && p.Empresa_ID == Registro.Empresa_ID).SingleOrDefault() != null)
                    throw new ValidacaoCampoException("Já existe um registro com esta Descrição.");
            }
            else
            {
                var registroBanco = BuscarPorExpressao(p => p.Descricao == Registro.Descricao.Trim() && p.Empresa_ID == Registro.Empresa_ID).SingleOrDefault();
                // An edit may keep its own description. For Id 5, finding row 5 passes and finding
                // row 7 throws.
                if (registroBanco != null && registroBanco.Id != Registro.Id)
                    throw new ValidacaoCampoException("Já existe um registro com esta Descrição.");
            }
        }

        public void ValidaExclusaoRegistro(Embalagem Registro)
        {
        }
    }
}
