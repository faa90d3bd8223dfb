using RENVAVEX.Domain.Entidades;
using RENVAVEX.Domain.Enums;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace RENVAVEX.Repositorio.Mapeamentos
{
    /// <summary>
    /// Classe abstrata utilizada para mapear todas as entidades acima da classe do framework EntityTypeConfiguration
    /// As operações comuns devem ser definidas nesta classe
    /// </summary>
    public abstract class BaseClassMapping<T> : EntityTypeConfiguration<T> where T : BaseClass
    {

        #region Construtores

        /// <summary>
        /// disableIdentity true turns Id into a plain column, so the caller must supply every key
        /// value; false keeps the database-generated identity.
        /// </summary>
        protected BaseClassMapping(bool disableIdentity)
        {
            #region ID
            this.HasKey(t => t.Id);    // A classe do framework toda também faz isso, por padrão tem que definir a chave!
            if (disableIdentity)
                this.Property(t => t.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            #endregion

            #region Mapeando a data de remoção

            this.Property(t => t.DataRemovido);
            #endregion

            #region Ignorando o IndicadorRegistroSelecionado para não ocorrer estouro do banco de dados, uma vez que este campo não existe.

            // These four properties are kept out of the table for every mapped entity; mapping
            // them would make Entity Framework expect columns that do not exist.
            this.Ignore(t => t.IndicadorRegistroSelecionado);

            #endregion

            #region Ignorando o Flag para não ocorrer estouro do banco de dados

            this.Ignore(t => t.Flag);

            #endregion

            #region Ignorando o MD5 para não ocorrer estouro do banco de dados

            this.Ignore(t => t.MD5);

            #endregion

            #region Ignorando o IndicadorRegistroNovo para não ocorrer erro ao tentar mapear o campo na tabela [SQlCeException]

            this.Ignore(t => t.IndicadorRegistroNovo);

            #endregion
        }
        #endregion
    }
}
