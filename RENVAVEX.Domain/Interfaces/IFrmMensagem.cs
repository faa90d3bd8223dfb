/*
 * Message window contract: CarregaTela takes text, title, TipoMensagem and an Action; other
 * members swap text or force-close.
 */
using System;

namespace RENVAVEX.Domain.Interfaces
{
    public interface IFrmMensagem
    {
        void CarregaTela(string Mensagem, string Titulo, TipoMensagem Tipo, Action metodo);

        void FecharJanelaForcadamente();

        void TrocaMensagem(string novaMensagem);
    }

    public enum TipoMensagem
    {
        Ok,
        SimNao,
        Panel
    }
}
