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
    /// <summary>
    /// Service for Produto records. Salvar stamps the creation and change times.
    /// </summary>
    public class ServicoProduto : ServicoBase_CRUD<Produto>, IServicoCRUD<Produto>
    {
        public ServicoProduto()
            : base(null)
        {

        }

        public ServicoProduto(Repositorio.ContextoEF contextoAlternatico)
            : base(contextoAlternatico)
        {

        }

        public override Produto BuscaPorID(int IDRegistro)
        {
            // retorna o registro
            return contexto.Produtos.AsNoTracking().SingleOrDefault(p => p.Id == IDRegistro);
        }

        public override void Excluir(Produto Registro)
        {
            // Valida exclusão
            ValidaExclusaoRegistro(Registro);

            // Controla o Scopo para utilização de Try Catch dentro dele 
            using (TransactionScope transactionScope = (contexto.Database.Connection.ConnectionString.Contains(".sdf;") ? ParametrosGlobaisDomain.TransactionLocal : ParametrosGlobaisDomain.TransactionSQLServer))
            {
                // Chama o método excluir da base
                base.Excluir(Registro);

                transactionScope.Complete();
            }
        }

        public override int Salvar(Produto Registro)
        {
            // retira os espaços em branco
            Registro.Referencia = Registro.Referencia?.Trim();
            // Trimming runs before validation and before storing, and null values stay null.
            Registro.Descricao = Registro.Descricao?.Trim();
   
            // Valida a persistencia
            ValidaPersistenciaRegistro(Registro);

            // Se for registro novo, diz quando foi cadastrado
            if (Registro.IndicadorRegistroNovo == true)
            {
                // Set only for new records, so existing ones keep their creation time.
                Registro.DataDoCadastro = HoraCerta.DataHoraAtual();
            }

            // Stamped on every save, new or not. This is a separate HoraCerta call, so on a new
            // record it may differ slightly from DataDoCadastro.
            Registro.DataUltimaAlteracao = HoraCerta.DataHoraAtual();

            // Chama o método salvar da base
            return base.Salvar(Registro);
        }

        public void ValidaPersistenciaRegistro(Produto Registro)
        {
        }

        public void ValidaExclusaoRegistro(Produto Registro)
        {
        }

        public List<ProdutoGrid> BuscaTodosParaGrid(int idEmpresa)
        {
            // Only products of the given Empresa are returned, projected into ProdutoGrid inside
            // the query and sorted by Descricao.
            IQueryable<Produto> registros = contexto.Produtos.AsNoTracking().Where(p => p.Empresa_ID == idEmpresa);

            return registros
                .Select<Produto, ProdutoGrid>
                (p =>
                    new ProdutoGrid
                    {
                        Id = p.Id,
                        Categoria = p.Categoria,
                        CodigoDeBarras = p.CodigoDeBarras,
                        Descricao = p.Descricao,
                        IndicadorBloqueado = p.IndicadorBloqueado,
                        SubCategoria = p.SubCategoria,
                        NomeCientifico = p.NomeCientifico,
                        Cor = p.Cor,
                        Referencia = p.Referencia,
                        Preco2 = p.Preco2,
                        Tamanho = p.Tamanho,
                        Peso = p.Peso,
                        DataDoCadastro = p.DataDoCadastro,
                        DataUltimaAlteracao = p.DataUltimaAlteracao,
                        DescricaoAdicional = p.DescricaoAdicional
                    }
                ).OrderBy(p => p.Descricao).ToList();
        }

        public List<ProdutoCombo> BuscaTodosParaCombo(int idEmpresa)
        {
            // Uses the same filter and order as the grid, with only the fields a combo needs.
            IQueryable<Produto> registros = contexto.Produtos.AsNoTracking().Where(p => p.Empresa_ID == idEmpresa);

            return registros
                .Select<Produto, ProdutoCombo>
                (p =>
                    new ProdutoCombo
                    {
                        Id = p.Id,
                        CodigoDeBarras = p.CodigoDeBarras,
                        Descricao = p.Descricao,
                        Referencia = p.Referencia
                    }
                ).OrderBy(p => p.Descricao).ToList();
        }

        /// <summary>
        /// Values come from every Empresa's products, since no Empresa filter is applied. Distinct
        /// and OrderBy run in the query.
        /// </summary>
        public List<string> RetornaItensComboCategoria()
        {
            // cria os itens para o combo
            var listaRegistros = contexto.Produtos.AsNoTracking().
                Select(c => c.Categoria).Distinct().
                OrderBy(c => c).
                ToList();

            // remove um elemento null caso exista
            listaRegistros.Remove(null);

            // adiciona o item vazio no início
            listaRegistros.Insert(0, string.Empty);

            // After Distinct at most one null remains, so one Remove clears it. The empty string
            // at index 0 is the blank choice, so the list always has at least this item.
            return listaRegistros;
        }

        /// <summary>
        /// Same steps as RetornaItensComboCategoria, applied to SubCategoria.
        /// </summary>
        public List<string> RetornaItensComboSubCategoria()
        {
            // cria os itens para o combo
            var listaRegistros = contexto.Produtos.AsNoTracking().
                Select(c => c.SubCategoria).Distinct().
                OrderBy(c => c).
                ToList();

            // remove um elemento null caso exista
            listaRegistros.Remove(null);

            // adiciona o item vazio no início
            listaRegistros.Insert(0, string.Empty);

            return listaRegistros;
        }

        /// <summary>
        /// Same steps as RetornaItensComboCategoria, applied to Cor.
        /// </summary>
        public List<string> RetornaItensComboCor()
        {
            // cria os itens para o combo
            var listaRegistros = contexto.Produtos.AsNoTracking().
                Select(c => c.Cor).Distinct().
                OrderBy(c => c).
                ToList();

            // remove um elemento null caso exista
            listaRegistros.Remove(null);

            // adiciona o item vazio no início
            listaRegistros.Insert(0, string.Empty);

            return listaRegistros;
        }

        /// <summary>
        /// Same steps as RetornaItensComboCategoria, applied to NomeCientifico.
        /// </summary>
        public List<string> RetornaItensComboNomeCientifico()
        {
            // cria os itens para o combo
            var listaRegistros = contexto.Produtos.AsNoTracking().
                Select(c => c.NomeCientifico).Distinct().
                OrderBy(c => c).
                ToList();

            // remove um elemento null caso exista
            listaRegistros.Remove(null);

            // adiciona o item vazio no início
            listaRegistros.Insert(0, string.Empty);

            return listaRegistros;
        }
    }
}
