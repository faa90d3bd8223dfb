using System;

namespace RENVAVEX.Domain.Interfaces
{
    /// <summary>
    /// Contract for CRUD forms. Interface members are public, so implementing forms must declare
    /// the grid double-click and load handlers public under exactly these names. PostRecord reports
    /// through its return value whether the record was saved.
    /// </summary>
    public interface IFrmCRUD
    {
        /// Método responsável por preencher os controles com os valores de acordo com a criação de um novo registro
        void AppendControls();

        /// Método responsável por preencher os controles com os valores de acordo com a edição de um registro
        void EditControls();

        /// Método responsável por recarregar os dados da grid conforme a ação realizada
        void BindGrid();

        /// Método responsável por excluir o registro conforme a seleção dentro da grid
        void DeleteRecord();

        /// Método responsável por salvar o registro conforme a categoria (Entrada ou Saída)
        /// \return Retorna um valor true, caso salve o registro e false, caso a ação não seja realizada. 
        bool PostRecord();

        /// Evento de duplo clique na grid para edição
        /// \param sender Indica o tipo de objeto que o mouse aciona o evento
        /// \param e Indica os argumentos de evento
        void gvwAcesso_DoubleClick(object sender, EventArgs e);

        /// Evento de carregamento da janela
        /// \param sender Indica o tipo de objeto que o mouse aciona o evento
        /// \param e Indica os argumentos de evento
        void frm_Load(object sender, EventArgs e);
    }
}
