/*
 * Manages Cobranca headers together with their Cobranca_Parcela rows. Reads are untracked and load
 * the parcels eagerly, plus the Pessoa for printing. The grid query also works out owed, paid and
 * total amounts for each Cobranca. Salvar with a parcel list checks the external code within the
 * company, saves the header, then inserts or reconciles the parcels inside one transaction scope.
 * Excluir by key deletes the parcels before the header. Parcel work goes to new
 * ServicoCobranca_Parcela instances built with the parameterless constructor, not this service's
 * context.
 */
using RENVAVEX.Domain;
using RENVAVEX.Domain.Entidades;
using RENVAVEX.Domain.EntidadesDTO;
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
    public class ServicoCobranca : ServicoBase_CRUD<Cobranca>, IServicoCRUD<Cobranca>
    {
        #region Contrutores

        public ServicoCobranca() : base() { }
        public ServicoCobranca(ContextoEF contextoAlternatico) : base(contextoAlternatico) { }
        #endregion
        #region Busca
        /// <summary>
        /// Busca no banco uma Cobranca, dado seu ID.
        /// Obs: Para ser usado em telas de edicao
        /// </summary>
        /// <param name="IDRegistro">ID da Cobranca a ser buscado.</param>
        /// <returns>Retorna a Cobranca, ou null caso nao exista.</returns>
        public Cobranca BuscaParaEdicao(int IDRegistro)
        {
            return contexto.Cobrancas.AsNoTracking()
                        .Include(p => p.ListaDeParcelas)
                        .SingleOrDefault(p => p.Id == IDRegistro);
        }

        #endregion Busca
        #region Salvar e Excluir
        public override void Excluir(Cobranca Registro)
        {
            ValidaExclusaoRegistro(Registro);
            // Same transaction choice as the other services: ".sdf;" in the connection string
            // picks the local scope.
            using (var tr = contexto.Database.Connection.ConnectionString.Contains(".sdf;")
                                    ? ParametrosGlobaisDomain.TransactionLocal
                                    : ParametrosGlobaisDomain.TransactionSQLServer)
            {
                base.Excluir(Registro);
                tr.Complete();
            }
        }
        public override void Excluir(int IDRegistro)
        {
            // BuscaPorID comes from the base class. An unknown key ends the call silently, without
            // opening a transaction.
            Cobranca Registro = this.BuscaPorID(IDRegistro);
            if (Registro == null)
                return;
            // Parcels are read before the scope opens. Inside it they are deleted first, then the
            // header goes through Excluir(Cobranca), which opens its own nested scope. The outer
            // Complete is reached only if both calls return without throwing.
            List<Cobranca_Parcela> listaCP = new ServicoCobranca_Parcela().BuscaTodosDaCobranca(Registro.Id);
            using (var tr = contexto.Database.Connection.ConnectionString.Contains(".sdf;")
                                    ? ParametrosGlobaisDomain.TransactionLocal
                                    : ParametrosGlobaisDomain.TransactionSQLServer)
            {
                new ServicoCobranca_Parcela().ExcluirEmLote(listaCP);
                this.Excluir(Registro);
                tr.Complete();
            }
        }
        public override int Salvar(Cobranca Registro)
        {
            // This runs only the one-argument check, which is empty. The external-code uniqueness
            // check is the two-argument overload, and it is called from Salvar with a parcel list.
            ValidaPersistenciaRegistro(Registro);
            return base.Salvar(Registro);
        }
        #endregion
        public void ValidaPersistenciaRegistro(Cobranca Registro)
        {

        }

        public Cobranca BuscarParaImpressao(int iDCobranca)
        {
            // Loads the parcels and the Pessoa in one untracked query, and returns null when the
            // key is absent.
            return contexto.Cobrancas.AsNoTracking()
                  .Include(p => p.ListaDeParcelas)
                  .Include(p => p.Pessoa)
                  .SingleOrDefault(p => p.Id == iDCobranca);
        }

        /// <summary>
        /// A blank or whitespace CodigoExterno skips the check. Stored codes are compared with the
        /// trimmed input, limited to the company through Pessoa.Empresa_ID. A new record (Id 0)
        /// fails on any match. An existing record fails only when the match has another Id: saving
        /// record 7 again with its own code passes, but taking record 9's code fails. If two stored
        /// rows already match, SingleOrDefault throws InvalidOperationException instead of the
        /// validation message.
        /// </summary>
        public void ValidaPersistenciaRegistro(Cobranca Registro, int idEmpresa)
        {
            if (!string.IsNullOrWhiteSpace(Registro.CodigoExterno))
                if (Registro.Id == 0)
                {
                    if (this.BuscarPorExpressao(p => p.CodigoExterno == Registro.CodigoExterno.Trim() &&
                                                    p.Pessoa.Empresa_ID == idEmpresa).SingleOrDefault() != null)
                        throw new ValidacaoCampoException("Já existe um registro com este Codigo Externo.");
                }
                else
                {
                    Cobranca cobrancaDiferente = this.BuscarPorExpressao(p => p.CodigoExterno == Registro.CodigoExterno.Trim() &&
                                                                              p.Pessoa.Empresa_ID == idEmpresa).SingleOrDefault();
                    if (cobrancaDiferente != null && cobrancaDiferente.Id != Registro.Id)
                        throw new ValidacaoCampoException("Já existe um registro com este Codigo Externo.");
                }
        }
        public void ValidaExclusaoRegistro(Cobranca Registro)
        {

        }

        public int Salvar(Cobranca registro, List<Cobranca_Parcela> listaParcelas)
        {
            // Holds the value returned by Salvar. The code uses it as every parcel's Cobranca_ID
            // and as the method's result.
            int retorno = 0;
            // EmpresaID is nullable, so .Value throws when no company is set, before any
            // transaction opens.
            this.ValidaPersistenciaRegistro(registro, ParametrosGlobaisDomain.EmpresaID.Value);
            using (var tr = contexto.Database.Connection.ConnectionString.Contains(".sdf;")
                                  ? ParametrosGlobaisDomain.TransactionLocal
                                  : ParametrosGlobaisDomain.TransactionSQLServer)
            {
                try
                {


                    // Id 0 marks an insert, so all parcels are new and go in one batch.
                    if (registro.Id == 0)
                    {
                        retorno = this.Salvar(registro);
                        foreach (Cobranca_Parcela par in listaParcelas)
                        {
                            // Clearing the navigation leaves only the foreign key, pointing at the
                            // header just saved, to link the parcel.
                            par.Cobranca = null;
                            par.Cobranca_ID = retorno;
                        };
                        new ServicoCobranca_Parcela().SalvarEmLote(listaParcelas);
                    }
                    else
                    {
                        retorno = this.Salvar(registro);

                        // Update path: stored parcels whose Id is missing from the incoming list
                        // are deleted, then every incoming parcel is saved. For example, stored
                        // Ids 1, 2, 3 with incoming 1, 3 and a new one with Id 0 delete 2, then
                        // save 1, 3 and the new one.
                        List<Cobranca_Parcela> listaAntes = new ServicoCobranca_Parcela().BuscaTodosDaCobranca(retorno);
                        List<Cobranca_Parcela> listaParaExcluir = new List<Cobranca_Parcela>();
                        foreach (Cobranca_Parcela lancNoBanco in listaAntes)
                        {
                            if (listaParcelas.Count(p => p.Id == lancNoBanco.Id) == 0)
                            {
                                listaParaExcluir.Add(lancNoBanco);
                            }
                        }
                        new ServicoCobranca_Parcela().ExcluirEmLote(listaParaExcluir);

                        foreach (Cobranca_Parcela par in listaParcelas)
                        {
                            par.Cobranca = null;
                            par.Cobranca_ID = retorno;
                            new ServicoCobranca_Parcela().Salvar(par);
                        };
                    }
                    // Reached only when every save and delete above returned. Any exception goes
                    // to the catch and is rethrown with the scope not completed.
                    tr.Complete();
                }
                catch (Exception)
                {

                    tr.Dispose();
                    throw;
                }
            }
            return retorno;
        }

        public List<Cobranca> BuscaTodosDaPessoa(int idPessoa)
        {
            // Newest emission first. An unknown person gives an empty list.
            return contexto.Cobrancas.AsNoTracking()
                                                .Where(p => p.Pessoa_ID == idPessoa)
                                                .OrderByDescending(p => p.DataDaEmissao)
                                                .ToList();
        }

        public List<CobrancaGrid> BuscaTodosParaGrid(int idEmpresa)
        {
            // Projects CobrancaGrid rows for one company, newest emission first, and carries each
            // parcel list for the totals below.
            var retorno = contexto.Cobrancas.AsNoTracking()
                                                .Include(p => p.ListaDeParcelas)
                                                .Include(p => p.Pessoa)
                                                .Where(p => p.Pessoa.Empresa_ID == idEmpresa)
                                                .Select(p => new CobrancaGrid
                                                {
                                                    CodigoExterno = p.CodigoExterno,
                                                    DataDaCompra = p.DataDaCompra,
                                                    DataDaEmissao = p.DataDaEmissao,
                                                    PessoaString = p.Pessoa.NomeCompletoRazaoSocial,
                                                    Id = p.Id,
                                                    ListaDeParcelas = p.ListaDeParcelas,
                                                }).OrderByDescending(p => p.DataDaEmissao).ToList();

            foreach (CobrancaGrid item in retorno)
            {
                // Totals are worked out in memory from ValorAPagar: unpaid parcels (DataPago null)
                // give ValorDevendo, paid ones give ValorPago, and all of them give ValorTotal.
                // Parcels of 100 paid plus 50 and 50 unpaid give 100 owed, 100 paid and 200 total.
                // With no parcels, each total is zero.
                item.ValorDevendo = (item.ListaDeParcelas.Where(a => a.DataPago == null).Sum(s => s.ValorAPagar));
                item.ValorPago = (item.ListaDeParcelas.Where(a => a.DataPago != null).Sum(s => s.ValorAPagar));
                item.ValorTotal = (item.ListaDeParcelas.Sum(s => s.ValorAPagar));
            }
            return retorno;
        }
    }
}
