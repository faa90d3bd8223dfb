using System.Globalization;
using System.Threading;

namespace RENVAVEX.Tests
{
    /// <summary>Os testes rodam na cultura pt-BR, como as máquinas dos usuários.</summary>
    public abstract class CulturaPtBR
    {
        protected CulturaPtBR()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");
        }
    }
}
