using DevExpress.XtraNavBar;
using RENVAVEX.Domain.Entidades;
using RENVAVEX.Domain.EntidadesDTO;

namespace RENVAVEX.Domain.InterfacesMEF
{
    /// <summary>
    /// Each module exposes its name, version, code and information as strings, its DevExpress
    /// NavBar group and items, and the permission types it defines. The Set methods give the module
    /// the logged-in company, user and licence; nothing here fixes the order they are called in.
    /// </summary>
    public interface IModulo
    {
        /// Metodo retorna o nome do modulo.
        /// \return Retorna nome do modulo.
        string GetNomeModulo();

        /// Metodo retorna versao do modulo.
        /// \return Retorna a versao do modulo.	
        string GetVersaoDLL();

        /// Metodo retorna o codigo do modulo
        /// \return Retorna o codigo do modulo.	
        string GetCodigoModulo();

        /// Metodo retorna as informacoes do modulo.
        /// \return Retornar as informacoes do modulo.		
        string GetInformacoesDoModulo();

        /// Metodo retorna item principal da navbar.
        /// \return Retorna item principal da navbar.
        NavBarGroup GetNavBarGroupPrincipal();

        /// Metodo retorna os itens da navbar.
        /// \return Retorna os itens da navbar.
        NavBarItem[] GetNavBarItems();

        /// <summary>
        /// Método responsável por retornar os tipos de permissões dentro do módulo.
        /// </summary>
        /// <returns>Lista de tipos de permissões.</returns>
        TipoPermissao[] GetTiposDePermissaoUsuario();

        /// Metodo que transfere empresa logada para Modulo.
        /// \param empresa Empresa logada.
        void SetEmpresaLogada(Empresa empresa);

        /// Metodo que transfere usuario logado para Modulo.
        /// \param usuario Usuario logado.
        void SetUsuarioLogado(Usuario usuario);

        /// Metodo que transfere dados da licenca para Modulo.
        /// \param licenca Licenca.
        void SetLicencaSistema(Licenca licenca);
    }
}
