/*
 * Log entry categories: authentication outcomes, errors and database updates, each with Portuguese
 * Description text.
 */
using System;
using System.ComponentModel;

namespace RENVAVEX.Domain.Enums
{
    [Serializable]
    public enum TipoLogEnum
    {
        /// <summary>
        /// Desconhecida is zero, the value of any unset field.
        /// </summary>
        [Description("Desconhecido")]
        Desconhecida,
        [Description("Autenticação Bem Sucedida")]
        AutenticacaoBemSucedida,
        [Description("Autenticação Mal Sucedida")]
        AutenticacaoMalSucedida,
        [Description("Erro")]
        Erro,
        [Description("Atualização de Banco de Dados")]
        AtualizacaoBancoDeDados
    }
}
