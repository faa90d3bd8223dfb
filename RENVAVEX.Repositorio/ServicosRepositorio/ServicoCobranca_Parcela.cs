/*
 * Persists Cobranca_Parcela rows through the shared CRUD base. Saves run the empty persistence
 * check and delegate, each single delete runs in its own transaction scope, and lookups are
 * untracked. BuscaTodosDaCobranca gives ServicoCobranca the stored parcels it deletes or
 * reconciles against.
 */
using RENVAVEX.Domain;
using RENVAVEX.Domain.Entidades;
using RENVAVEX.Domain.Exceptions;
using RENVAVEX.Domain.Interfaces;
using RENVAVEX.Domain.Utils;
using RENVAVEX.Repositorio.Repositorio;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows.Forms;


namespace RENVAVEX.Repositorio.ServicosRepositorio
{
    public class ServicoCobranca_Parcela : ServicoBase_CRUD<Cobranca_Parcela>, IServicoCRUD<Cobranca_Parcela>
    {
        #region Contrutores

        public ServicoCobranca_Parcela() : base() { }
        public ServicoCobranca_Parcela(ContextoEF contextoAlternatico) : base(contextoAlternatico) { }
        #endregion
        #region Busca
        public override Cobranca_Parcela BuscaPorID(int IDRegistro)
        {
            // The result is detached, and null when the key is absent.
            return contexto.Cobranca_Parcelas.AsNoTracking().SingleOrDefault(p => p.Id == IDRegistro);
        }

        #endregion Busca
        #region Salvar e Excluir
        public override void Excluir(Cobranca_Parcela Registro)
        {
            ValidaExclusaoRegistro(Registro);
            // The scope is picked by the ".sdf;" test and completed only after the base delete
            // returns without throwing. Otherwise it is disposed uncompleted.
            using (var tr = contexto.Database.Connection.ConnectionString.Contains(".sdf;")
                                    ? ParametrosGlobaisDomain.TransactionLocal
                                    : ParametrosGlobaisDomain.TransactionSQLServer)
            {
                base.Excluir(Registro);
                tr.Complete();
            }
        }
        public override int Salvar(Cobranca_Parcela Registro)
        {
            ValidaPersistenciaRegistro(Registro);
            return base.Salvar(Registro);
        }
        #endregion
        public void ValidaPersistenciaRegistro(Cobranca_Parcela Registro)
        {

        }

        public void ValidaExclusaoRegistro(Cobranca_Parcela Registro)
        {

        }

        public List<Cobranca_Parcela> BuscaTodosDaCobranca(int idCobranca)
        {
            // Ordered by due date, so installments come back in sequence. A Cobranca with no
            // parcels gives an empty list, which lets the update path in ServicoCobranca delete
            // nothing.
            return contexto.Cobranca_Parcelas.AsNoTracking()
                                .Where(p => p.Cobranca_ID == idCobranca)
                                .OrderBy(p => p.DataDeVencimento)
                                .ToList();
        }
    }
}
