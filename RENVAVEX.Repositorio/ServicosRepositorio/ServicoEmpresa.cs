/*
 * Manages company records on top of the shared CRUD base. Salvar requires a name and a CPF/CNPJ
 * that no other company holds, stamps the creation date on new records, then delegates to
 * base.Salvar. Deletion has no transaction scope here, unlike the other services. The read methods
 * return detached lists ordered by name for grids and combos, one of them filtering out blocked
 * companies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using RENVAVEX.Domain.Entidades;
using RENVAVEX.Domain.EntidadesDTO;
using RENVAVEX.Domain.Interfaces;
using RENVAVEX.Domain.Exceptions;
using RENVAVEX.Domain.Utils;

namespace RENVAVEX.Repositorio.ServicosRepositorio
{
    public class ServicoEmpresa : ServicoBase_CRUD<Empresa>, IServicoCRUD<Empresa>
    {
        public ServicoEmpresa()
            : base(null)
        {

        }

        public ServicoEmpresa(Repositorio.ContextoEF contextoAlternatico)
            : base(contextoAlternatico)
        {

        }

        /// <summary>
        /// ValidaExclusaoRegistro is empty, so every call reaches base.Excluir directly.
        /// </summary>
        public override void Excluir(Empresa Registro)
        {
            // Valida exclusão
            ValidaExclusaoRegistro(Registro);

            // Chama o método excluir da base infelizmente não podemos proteger a chamada devido as ferramentas de excluir no BD SQLCE não aceitarem
            base.Excluir(Registro);
        }

        /// <summary>
        /// Validation runs before the date stamp, so a rejected record keeps its DataCadastro
        /// unchanged.
        /// </summary>
        public override int Salvar(Empresa Registro)
        {
            // Valida a persistencia
            ValidaPersistenciaRegistro(Registro);

            // Se for registro novo seta a data de cadastro
            if (Registro.IndicadorRegistroNovo) Registro.DataCadastro = HoraCerta.DataHoraAtual();

            // Chama o método salvar da base
            return base.Salvar(Registro);
        }

        public void ValidaPersistenciaRegistro(Empresa Registro)
        {
            if(String.IsNullOrEmpty(Registro.NomeCompletoRazaoSocial)) throw new ValidacaoCampoException("O Campo NomeCompleto/Razão Social é obrigatório.");
            if (String.IsNullOrEmpty(Registro.CPFCNPJ)) throw new ValidacaoCampoException("O Campo CFP/CNPJ é obrigatório.");

            // Valida campos duplicados.
            if (!string.IsNullOrEmpty(Registro.CPFCNPJ))
                if (Registro.Id == 0)
                {
                    // The CPF/CNPJ uniqueness check spans all companies and does not compare
                    // against a trimmed value.
                    if (BuscarPorExpressao(p => p.CPFCNPJ == Registro.CPFCNPJ).SingleOrDefault() != null)
                        throw new ValidacaoCampoException("Já existe um registro com este CPF/CNPJ.");
                }
                else
                {
                    var registroBanco = BuscarPorExpressao(p => p.CPFCNPJ == Registro.CPFCNPJ).SingleOrDefault();
                    // A match on the record's own Id is the record itself, so an edit that keeps
                    // its document passes.
                    if (registroBanco != null && registroBanco.Id != Registro.Id)
                        throw new ValidacaoCampoException("Já existe um registro com este CPF/CNPJ.");
                }
        }

        /// <summary>
        /// Excluir calls this before deleting; it currently checks nothing.
        /// </summary>
        public void ValidaExclusaoRegistro(Empresa Registro)
        {
        }

        public List<Empresa> BuscaTodosClientesAtivos()
        {
            // Keeps only companies whose IndicadorBloqueado is false; sorting and ToList then run
            // the query.
            IQueryable<Empresa> registros = contexto.Empresas.AsNoTracking().
                Where(p => p.IndicadorBloqueado == false);

            return registros.OrderBy(p => p.NomeCompletoRazaoSocial).ToList();
        }

        public List<EmpresaCombo> BuscaTodosCombo()
        {
            // ToList loads every company into memory, and the projection below runs in LINQ to
            // Objects.
            IEnumerable<EmpresaCombo> registros = contexto.Empresas.AsNoTracking().
                ToList().
                Select<Empresa, EmpresaCombo>
                    (p =>
                        new EmpresaCombo
                        {
                            Id = p.Id,
                            CNPJ = p.CPFCNPJ.Length < 14 ? string.Empty : p.CPFCNPJ,
                            CPF = p.CPFCNPJ.Length >= 14 ? string.Empty : p.CPFCNPJ,

                            Fantasia = p.ApelidoFantasia,
                            RazaoSocial = p.NomeCompletoRazaoSocial + (p.IndicadorBloqueado ? " (Bloqueado)" : string.Empty),
                            IndicadorBloqueado = p.IndicadorBloqueado
                        }
                    );

            return registros.OrderBy(p => p.RazaoSocial).ToList();
        }

        public List<Empresa> BuscaTodosPorEmpresa()
        {
            // No filter is applied; every company is returned, ordered by name.
            IQueryable<Empresa> registros = contexto.Empresas.AsNoTracking();
            return registros.OrderBy(p => p.NomeCompletoRazaoSocial).ToList();
        }
    }
}
