using RENVAVEX.Domain.Enums;
using System;
using System.Xml.Serialization;

namespace RENVAVEX.Domain.Entidades
{
    [Serializable]
    public abstract class BaseClass
    {
        #region propriedades

        public virtual int Id { get; set; }

        public virtual DateTime? DataRemovido { get; set; }

        public virtual DateTime? DataArquivado { get; set; }

        public virtual FlagEnum Flag { get; set; }

        /// <summary>
        /// Serve para gravar o Md5 para comparar as entidades na hora de atualizar no servidor
        /// </summary>
        public virtual string MD5 { get; set; }

        /// <summary>
        /// Serve para controle de biding, evitando instanciar inumeras variaveis para outra verificacao
        /// </summary>
        [XmlIgnore]
        public virtual bool IndicadorRegistroSelecionado { get; set; }

        /// <summary>
        /// True only while Id is 0, so a new record is recognized by its Id alone. Not serialized
        /// to XML, because it is always derived from Id.
        /// </summary>
        [XmlIgnore]
        public virtual bool IndicadorRegistroNovo { get { return this.Id.Equals(0); } }

        #endregion


    }
}
