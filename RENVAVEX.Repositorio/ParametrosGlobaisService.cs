using RENVAVEX.Repositorio.Repositorio;

namespace RENVAVEX.Repositorio
{
    public static class ParametrosGlobaisService
    {
        private static ContextoEF _contextoSingleton;

        /// <summary>
        ///     Contexto único que os serviços compartilham quando não recebem um contexto alternativo.
        ///     Criado no primeiro uso, com a ParametrosGlobaisDomain.ConnectionString de então.
        /// </summary>
        public static ContextoEF ContextoSingleton
        {
            // Built once on the first read and reused afterwards; later changes to the global
            // connection string do not reach it.
            get { return _contextoSingleton ?? (_contextoSingleton = new ContextoEF()); }
        }
    }
}
