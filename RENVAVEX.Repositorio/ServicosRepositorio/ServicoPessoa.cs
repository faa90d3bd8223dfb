/*
 * Manages people (customers) per company on top of the shared CRUD base. Salvar trims name and
 * city, requires a CPF/CNPJ of 11 or 14 characters that is unique within the company, then
 * delegates to base.Salvar. Deleting by Id first removes the person's charges through
 * ServicoCobranca and then the person, all in one transaction scope. Deleting by entity refuses
 * while any charge still points at the person. The read methods return detached, name-ordered
 * lists for grids and combos.
 */
using System;
using System.Collections.Generic;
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
    public class ServicoPessoa : ServicoBase_CRUD<Pessoa>, IServicoCRUD<Pessoa>
    {
        public ServicoPessoa()
            : base(null)
        {

        }

        public ServicoPessoa(Repositorio.ContextoEF contextoAlternatico)
            : base(contextoAlternatico)
        {

        }

        public override Pessoa BuscaPorID(int IDRegistro)
        {
            // retorna o registro
            return contexto.Pessoas.AsNoTracking().SingleOrDefault(p => p.Id == IDRegistro);
        }

        /// <summary>
        /// The scope follows the same rule as elsewhere: TransactionLocal for an .sdf connection
        /// string, otherwise TransactionSQLServer.
        /// </summary>
        public override void Excluir(Pessoa Registro)
        {
            // Valida exclusão
            ValidaExclusaoRegistro(Registro);

            // Controla o Scopo para utilização de Try Catch dentro dele 
            using (TransactionScope transactionScope = (contexto.Database.Connection.ConnectionString.Contains(".sdf;") ? ParametrosGlobaisDomain.TransactionLocal : ParametrosGlobaisDomain.TransactionSQLServer))
            {
                // Chama o método excluir da base
                base.Excluir(Registro);

                // Without Complete the scope rolls the delete back when disposed.
                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Order matters here. Excluir(Pessoa) refuses while charges reference the person, so the
        /// charges are deleted first.
        /// </summary>
        public override void Excluir(int IDRegistro)
        {
            // primeiro busca o registro
            Pessoa regExcluir = BuscaPorID(IDRegistro);
            // An unknown Id is ignored silently rather than raising an error.
            if (regExcluir == null)
                return;

            // busca as cobrancas que devem ser excluidas
            List<Cobranca> cobrancas = new ServicoCobranca().BuscaTodosDaPessoa(regExcluir.Id);

            // Controla o Scopo para utilização de Try Catch dentro dele 
            using (TransactionScope transactionScope = (contexto.Database.Connection.ConnectionString.Contains(".sdf;") ? ParametrosGlobaisDomain.TransactionLocal : ParametrosGlobaisDomain.TransactionSQLServer))
            {
                foreach (var p in cobrancas)
                {
                    // A new ServicoCobranca is created for each charge. If any deletion throws,
                    // the scope is left without Complete and the work inside it rolls back.
                    new ServicoCobranca().Excluir(p.Id);
                }

                // This goes through the entity overload, so ValidaExclusaoRegistro runs again
                // after the charges are gone.
                Excluir(regExcluir);

                // finaliza a transação
                transactionScope.Complete();
            }
        }

        public override int Salvar(Pessoa Registro)
        {
            // retira os espaços em branco
            Registro.NomeCompletoRazaoSocial = Registro.NomeCompletoRazaoSocial?.Trim();
            // The null-conditional Trim keeps null as null. A name of only spaces becomes "" and
            // then fails validation.
            Registro.Cidade = Registro.Cidade?.Trim();

            // Valida a persistencia
            ValidaPersistenciaRegistro(Registro);

            // Chama o método salvar da base
            return base.Salvar(Registro);
        }

        public void ValidaPersistenciaRegistro(Pessoa Registro)
        {
            // CPFCNPJ is not trimmed before the length check, so surrounding spaces count toward
            // its length.
            if (string.IsNullOrWhiteSpace(Registro.CPFCNPJ))
                throw new ValidacaoCampoException("O campo CPF / CNPJ é obrigatório.");

            // Only the length is checked. "12345678901" (11) and "123.456.789-01" (14) both pass.
            if (Registro.CPFCNPJ?.Length != 11 && Registro.CPFCNPJ?.Length != 14)
                throw new ValidacaoCampoException("O campo CPF / CNPJ deve conter 11 ou 14 caracteres.");
            
            if (string.IsNullOrWhiteSpace(Registro.NomeCompletoRazaoSocial))
                throw new ValidacaoCampoException("O campo Nome Completo/Razao Social é obrigatório.");

            // Valida campos duplicados.
            if (Registro.Id == 0)
            {
                // Uniqueness is per company: the same document may exist once in each Empresa_ID.
                if (BuscarPorExpressao(p => p.CPFCNPJ == Registro.CPFCNPJ.Trim() && p.Empresa_ID == Registro.Empresa_ID).SingleOrDefault() != null)
                    throw new ValidacaoCampoException("Já existe um registro com este CPF / CNPJ.");
            }
            else
            {
                var registroBanco = BuscarPorExpressao(p => p.CPFCNPJ == Registro.CPFCNPJ.Trim() && p.Empresa_ID == Registro.Empresa_ID).SingleOrDefault();
                // Matching its own Id lets an edit keep its document; any other Id is a conflict.
                if (registroBanco != null && registroBanco.Id != Registro.Id)
                    throw new ValidacaoCampoException("Já existe um registro com este CPF / CNPJ.");
            }
        }

        public void ValidaExclusaoRegistro(Pessoa Registro)
        {
            // Verifica se esta sendo referenciado por outros registros
            if (contexto.Cobrancas.Any(p => p.Pessoa_ID == Registro.Id))
                throw new ValidacaoCampoException("Não é possível excluir pois existe(m) cobrança(s) associada(s).");
        }

        public List<Pessoa> BuscaTodosDaEmpresa(int idEmpresa)
        {
            IQueryable<Pessoa> registros = contexto.Pessoas.AsNoTracking().
                Where(p => p.Empresa_ID == idEmpresa);

            return registros.OrderBy(p => p.NomeCompletoRazaoSocial).ToList();
        }

        public Pessoa BuscaPorDocumentoDaEmpresa(int idEmpresa, string cpfcnpj)
        {
            // The document is trimmed before comparing. SingleOrDefault returns null when there is
            // no match and throws if the company has duplicates.
            return contexto.Pessoas.AsNoTracking().
                SingleOrDefault(p => p.Empresa_ID == idEmpresa && p.CPFCNPJ == cpfcnpj.Trim());
        }

        public List<PessoaCombo> BuscaTodosDaEmpresaCombo(int idEmpresa)
        {
            // Filtering, ordering and projection all stay in the IQueryable, so the database does
            // the work before ToList.
            IQueryable<Pessoa> registrosOrdenados = contexto.Pessoas.AsNoTracking().
                Where(p => p.Empresa_ID == idEmpresa).
                OrderBy(p => p.NomeCompletoRazaoSocial);

            return registrosOrdenados.
                Select<Pessoa, PessoaCombo>
                (p =>
                    new PessoaCombo
                    {
                        Id = p.Id,
                        ApelidoNomeFantasia = p.ApelidoNomeFantasia,
                        CPFCNPJ = p.CPFCNPJ,
                        NomeCompletoRazaoSocial = p.NomeCompletoRazaoSocial
                    }
                ).ToList();
        }

        /// <summary>
        /// Lists the distinct cities of every person, across all companies, in alphabetical order.
        /// </summary>
        public List<string> RetornaItensComboCidade()
        {
            // cria os itens para o combo
            var listaRegistros = contexto.Pessoas.AsNoTracking().
                Select(c => c.Cidade).Distinct().
                OrderBy(c => c).
                ToList();

            // remove um elemento null caso exista
            listaRegistros.Remove(null);

            // adiciona o item vazio no início
            listaRegistros.Insert(0, string.Empty);

            // Distinct leaves at most one null, which Remove drops. The inserted "" at index 0
            // gives the combo a blank first choice.
            return listaRegistros;
        }
    }
}
