using System.Globalization;
using System.Threading;
using Xunit;

// Os testes mexem em estado global (licença, proxy, registro, impressoras) e abrem janelas: rodam um de cada vez.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RENVAVEX.Tests
{
    /// <summary>Os testes rodam na cultura pt-BR, como as máquinas dos usuários.</summary>
    public abstract class CulturaPtBR
    {
        protected CulturaPtBR()
        {
            // The base constructor runs before each test body, so parsing such as "1.234,5" always
            // sees the pt-BR separators.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");
        }
    }
}
