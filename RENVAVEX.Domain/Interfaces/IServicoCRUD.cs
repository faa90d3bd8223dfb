using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using RENVAVEX.Domain.Enums;
using RENVAVEX.Domain.Interfaces;
using RENVAVEX.Domain.EntidadesDTO;

namespace RENVAVEX.Domain.Interfaces
{
    /// @ingroup Interface_Dominio
    ///
    /// Interface de serviço com os métodos genéricos para o CRUD de qualquer entidade
    /// Utiliza o conceito de Generics do C#
    public interface IServicoCRUD<T>
    {
        /// Método responsável por buscar todos os registros no banco de dados.
        /// \return Retorna um conjunto de registros de uma entidade no formato de uma lista genérica. 
        List<T> BuscaTodos();

        /// Método responsável por buscar todos os registros de uma página separando-os como registros totais e registros por página
        /// \return Retorna um conjunto de registros de uma entidade no formato de uma lista genérica.
        List<T> BuscaPaginado(Expression<Func<T, bool>> predicate, Func<T, object> campo, OrderByDirectonEnum direcao, int itensPorPagina, int paginaAtual, out int totalDeRegistro);

        /// Método responsável por buscar um registro no banco de dados pelo seu respectivo ID.
        /// \param IDRegistro Número do registro
        /// \return Retorna um registro de uma determinada entidade 
        T BuscaPorID(int IDRegistro);

        /// Método responsável por buscar um registro no banco de dados por uma condição estabelecida.
        /// \param predicate Condição a ser aplicada para pesquisar os registros desejados
        /// \return Retorna uma lista de registros de uma determinada entidade de acordo com a condição determinada  
        IQueryable<T> BuscarPorExpressao(Expression<Func<T, bool>> predicate);

        /// Método responsável por buscar o tamanho da lista de registros no banco de dados por uma condição estabelecida.
        /// \param predicate Condição a ser aplicada para pesquisar os registros desejados
        /// \return Número total de registros de acordo com a condição estabelecida 
        int GetTotal(Expression<Func<T, bool>> predicate);

        /// Método responsável por excluir um registro no banco de dados.
        /// \param Registro Objeto que será excluído 
        void Excluir(T Registro);

        /// Método responsável por excluir um registro no banco de dados.
        /// \param IDRegistro ID da linha no banco de dados que será excluída 
        void Excluir(int IDRegistro);

        /// Método responsável por excluir uma lista de registro no banco de dados.
        /// \param ListaRegistro Lista de registros que serão excluídos 
        void ExcluirEmLote(IList<T> ListaRegistro);

        /// Método responsável por excluir uma lista de registro no banco de dados.
        /// \param ListaIDRegistro Lista de códigos das linhas que serão excluídas 
        void ExcluirEmLote(IList<int> ListaIDRegistro);

        /// Método responsável por salvar ou atualizar o registro no banco.
        /// \param Registro Objeto que será inserido ou atualizado.
        int Salvar(T Registro);

        /// Método responsável por salvar ou atualizar uma lista de registros no banco de dados
        /// \param ListaDeRegistro Lista de objetos que serão salvos ou atualizados.
        void SalvarEmLote(IList<T> ListaDeRegistro);

        /// Método responsável por validar se o registro pode ser salvo ou atualizado.
        /// \param Registro Objeto que será validado e inserido ou atualizado
        void ValidaPersistenciaRegistro(T Registro);

        /// Método responsável por validar se o registro pode ser excluído.
        /// \param Registro Objeto que será validado e excluído
        void ValidaExclusaoRegistro(T Registro);
        
    }

}
