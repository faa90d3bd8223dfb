using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Reflection;

namespace RENVAVEX.Repositorio.Repositorio
{
    public static class DbContextExtensions
    {
        /// <summary>
        /// Método desanexar
        /// </summary>
        /// <param name="context"></param>
        /// <param name="entity"></param>
        public static void Detach(this DbContext context, object entity)
        {
            // Any exception from the detach is swallowed, so this never fails. Callers cannot tell
            // whether the entity was actually detached.
            try
            {
                var objectContext = ((IObjectContextAdapter)context).ObjectContext;
                objectContext.Detach(entity);
            }
            catch (Exception)
            {
            }
        }


        //CASO USE O CONTEXTO COM O CACHE PODE-SE LIMPAR O MESMO USANDO ESTE MÉTODO

        /// <summary>
        /// Limpa o cache do EntityFramework
        /// </summary>
        /// <param name="context"></param>
        public static void ClearCache(this ContextoEF context)
        {
            // The method is found by name through reflection. If ContextoEF has no ClearCache
            // instance method, the call silently does nothing.
            var method = context.GetType().GetMethod("ClearCache", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            if (method != null)
                method.Invoke(context, null);
        }
    }
}
