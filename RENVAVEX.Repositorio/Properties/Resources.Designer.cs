namespace RENVAVEX.Repositorio.Properties
{
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Reflection;
    using System.Resources;
    using System.Globalization;
    using System.ComponentModel;
    
    /// <summary>
    ///   Uma classe de recurso fortemente tipado para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Essa classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente
    // com a opção /str ou recrie seu projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("RENVAVEX.Repositorio.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos são executadas usando essa classe de recursos fortemente tipada.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a INSERT INTO cadastrogenerico (NomeBancoDados, Flag, IndicadorRegistroNovo, DataRemovido, Empresa_ID, Dominio_ID, NomeG, Nome1, Codigo, CodigoReferencia) VALUES(N&apos;BDPrincipal&apos;, N&apos;0&apos;, N&apos;0&apos;, NULL, NULL, NULL, N&apos;Cobranca&apos;, N&apos;Parcela&apos;, N&apos;pcl&apos;, N&apos;pcl&apos;);
        ///
        ///INSERT INTO cadastrogenerico (NomeBancoDados, Flag, IndicadorRegistroNovo, DataRemovido, Empresa_ID, Dominio_ID, NomeG, Nome1, Codigo, CodigoReferencia) VALUES(N&apos;BDPrincipal&apos;, N&apos;0&apos;, N&apos;0&apos;, NULL, NULL, NULL, N&apos;Cobranca&apos;, N&apos;Descontos/Acréscimos&apos;, N&apos;des&apos;, N&apos;des&apos;);
        ///
        ///INSERT INTO cadastrogenerico (NomeBancoDados, Flag, IndicadorRegistroNovo, DataRemovido, [o resto da cadeia de caracteres foi truncado]&quot;;.
        /// </summary>
        internal static string InsertParaBancoNovo {
            get {
                return ResourceManager.GetString("InsertParaBancoNovo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a INSERT INTO cadastrogenerico (NomeBancoDados, Flag, IndicadorRegistroNovo, DataRemovido, Empresa_ID, Dominio_ID, NomeG, Nome1, Codigo, CodigoReferencia) VALUES(&apos;BDPrincipal&apos;, &apos;0&apos;, &apos;0&apos;, NULL, NULL, NULL, &apos;Cobranca&apos;, &apos;Parcela&apos;, &apos;pcl&apos;, &apos;pcl&apos;);
        ///
        ///INSERT INTO cadastrogenerico (NomeBancoDados, Flag, IndicadorRegistroNovo, DataRemovido, Empresa_ID, Dominio_ID, NomeG, Nome1, Codigo, CodigoReferencia) VALUES(&apos;BDPrincipal&apos;, &apos;0&apos;, &apos;0&apos;, NULL, NULL, NULL, &apos;Cobranca&apos;, &apos;Descontos/Acréscimos&apos;, &apos;des&apos;, &apos;des&apos;);
        ///
        ///INSERT INTO cadastrogenerico (NomeBancoDados, Flag, IndicadorRegistroNovo, DataRemovido, Empresa_ID, Dominio_ID, NomeG, Nome1, Codigo, Codig [o resto da cadeia de caracteres foi truncado]&quot;;.
        /// </summary>
        internal static string InsertParaBancoNovoSQLCompact {
            get {
                return ResourceManager.GetString("InsertParaBancoNovoSQLCompact", resourceCulture);
            }
        }
    }
}
