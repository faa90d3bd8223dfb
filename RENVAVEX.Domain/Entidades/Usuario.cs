using RENVAVEX.Domain.EntidadesDTO;
using RENVAVEX.Domain.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace RENVAVEX.Domain.Entidades
{
    [Serializable()]
    public class Usuario : BaseClassEmpresa
    {

        #region Construtores
        public Usuario()
        {
        }
        #endregion


        #region Propriedades

        public virtual String NomeCompleto { get; set; }
        public virtual String Senha { get; set; }

        public virtual Boolean IndicadorAdministrador { get; set; }
        public virtual Boolean IndicadorSuperUsuario { get; set; }

        [MaxLength]
        public virtual String XMLPerfilDeAcesso { get; set; }
        [MaxLength]
        public virtual String XMLNavBarGroupEstado { get; set; }

        public virtual Boolean IndicadorBloqueado { get; set; }
        #endregion

        #region Métodos

        public override String ToString()
        {
            return this.NomeCompleto;
        }

        #region Permissão
        /// <summary>
        /// Atribui e recupera as permissões ao usuário no formato de uma classeCahveValorBooleano
        /// </summary>
        public virtual List<ChaveValorBoleano> ListaDePermissoes
        {
            get
            {
                // Deserializes the XML on every read, so each call returns a new list. Changing
                // that list does not persist; assign the whole list back to save.
                List<ChaveValorBoleano> l = ServicoSerializacao.DeserializaXmlParaObjeto<List<ChaveValorBoleano>>(XMLPerfilDeAcesso);

                // A null deserialization result becomes an empty list, so this getter never
                // returns null.
                if (l != null)
                    return l;
                return new List<ChaveValorBoleano>();
            }
            set
            {
                // Replaces all stored permissions with the serialized form of the given list.
                XMLPerfilDeAcesso = ServicoSerializacao.SerializaObjetoParaXml<List<ChaveValorBoleano>>(value);
            }
        }

        /// <summary>
        /// Atribui e Recupera os estados da NavBar.
        /// Lista de ChaveValorBoleano.(Chave é nomedo navBarGropu e Valor é o estado Aberto/Fechado).
        /// </summary>
        public virtual List<ChaveValorBoleano> ListaDeNavBarGroupEstado
        {
            get
            {
                // Same as ListaDePermissoes: a new list on each read, and a null result becomes an
                // empty list.
                List<ChaveValorBoleano> l = ServicoSerializacao.DeserializaXmlParaObjeto<List<ChaveValorBoleano>>(XMLNavBarGroupEstado);

                if (l != null)
                    return l;
                return new List<ChaveValorBoleano>();
            }
            set
            {
                XMLNavBarGroupEstado = ServicoSerializacao.SerializaObjetoParaXml<List<ChaveValorBoleano>>(value);
            }
        }

        /// <summary>
        /// Verifica se o usuário tem permissão a determinada funcionalidade.
        /// Todo usuário Administrado tem permissão a todas as funcionalidades.
        /// </summary>
        /// <param name="Funcionalidade"></param>
        /// <returns></returns>
        public Boolean VerificaPermissao(String Funcionalidade)
        {
            // Administrators skip the permission list entirely and are granted everything.
            if (this.IndicadorAdministrador)
                return true;
            else
            {
                // The key must appear exactly once. If it is missing or duplicated, access is
                // denied even when an entry is true.
                if (this.ListaDePermissoes.Count(p => p.Chave == Funcionalidade) == 1)
                {
                    // Reads the property again, so the XML is deserialized a second time.
                    ChaveValorBoleano df = this.ListaDePermissoes.SingleOrDefault(p => p.Chave == Funcionalidade);
                    if (df != null && df.Valor)
                        return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Verifica se o grupo da NavBar está marcado como aberto para o usuário.
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public Boolean VerificaNavBarGroupEstado(String groupName)
        {
            // A group counts as open only if its name appears exactly once with Valor true.
            // Duplicates read as closed.
            if (this.ListaDeNavBarGroupEstado.Count(p => p.Chave == groupName) == 1)
            {
                ChaveValorBoleano df = this.ListaDeNavBarGroupEstado.SingleOrDefault(p => p.Chave == groupName);
                if (df != null && df.Valor)
                    return true;
            }
            return false;
        }
        #endregion
        #endregion

    }
}
