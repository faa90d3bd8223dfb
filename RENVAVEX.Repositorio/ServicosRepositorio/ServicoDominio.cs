/*
 * Reads and writes Dominio entries, which are looked up by their Chave string. Saving and deleting
 * run empty checks and go straight to the base class, with no transaction scope of their own,
 * unlike the other services here.
 */
using RENVAVEX.Domain;
using RENVAVEX.Domain.Entidades;
using RENVAVEX.Domain.Exceptions;
using RENVAVEX.Domain.Interfaces;
using RENVAVEX.Domain.Utils;
using RENVAVEX.Repositorio.Repositorio;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows.Forms;


namespace RENVAVEX.Repositorio.ServicosRepositorio
{
    public class ServicoDominio : ServicoBase_CRUD<Dominio>, IServicoCRUD<Dominio>
    {
        #region Contrutores

        public ServicoDominio() : base() { }
        public ServicoDominio(ContextoEF contextoAlternatico) : base(contextoAlternatico) { }
        #endregion


        #region Salvar e Excluir
        public override void Excluir(Dominio Registro)
        {
            ValidaExclusaoRegistro(Registro);
            base.Excluir(Registro);
        }
        public override int Salvar(Dominio Registro)
        {
            ValidaPersistenciaRegistro(Registro);
            return base.Salvar(Registro);
        }
        #endregion
        public void ValidaPersistenciaRegistro(Dominio Registro)
        {

        }

        public void ValidaExclusaoRegistro(Dominio Registro)
        {

        }

        public Dominio BuscaUnicaPorChave(string chave)
        {
            // SingleOrDefault returns null when no entry has the key and throws
            // InvalidOperationException when more than one does. Keys that repeat belong in
            // BuscaListaPorChave.
            return contexto.Dominios.AsNoTracking().SingleOrDefault(p => p.Chave == chave);
        }

        public List<Dominio> BuscaListaPorChave(string chave)
        {
            // Returns all entries sharing the key, sorted by Descricao, or an empty list when
            // there are none.
            return contexto.Dominios.AsNoTracking().Where(p => p.Chave == chave).OrderBy(p => p.Descricao).ToList();
        }

        public Dominio BuscaLicenca()
        {
            // Uses the fixed key "License", with the same single-match rules as
            // BuscaUnicaPorChave.
            return contexto.Dominios.AsNoTracking().SingleOrDefault(p => p.Chave == "License");
        }
    }
}
