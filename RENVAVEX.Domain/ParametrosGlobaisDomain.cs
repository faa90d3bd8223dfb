/*
 * Keeps process-wide state shared by the domain layer: the active connection string and whether
 * the database is local, the logged user and company, the module list, the stored license record,
 * transaction scope factories and per-user settings kept in the Windows registry under
 * HKCU\RENVAVEX. Every member is static, so all callers read and write the same values.
 * LicencaAtual decodes the license text held in LicenceDominio into a Licenca, moves its last-use
 * date forward with HoraCerta and writes the re-encoded text back. It falls back to the built-in
 * demo license when there is no record or any step fails. The printer and debug-mode properties go
 * to the registry on every access instead of caching values.
 */
using System;
using System.Collections.Generic;
using System.Transactions;
using RENVAVEX.Domain.Entidades;
using RENVAVEX.Domain.EntidadesDTO;
using RENVAVEX.Domain.InterfacesMEF;
using RENVAVEX.Domain.Utils;
using Microsoft.Win32;
using Newtonsoft.Json;

namespace RENVAVEX.Domain
{
    public static class ParametrosGlobaisDomain
    {
        public static string EnderecoWebservice = "http://www.belvedex.example/atualizador/servicoatualizacao.svc";

        /// <summary>
        /// Ten minutes. Both transaction factories below read it, so a change affects every scope
        /// created afterwards and no scope that is already open.
        /// </summary>
        private static TimeSpan _tempoLimiteTransctionScope = new TimeSpan(0, 10, 0);

        /// <summary>
        ///     Armazena o tempo limite de um TransactionScope
        /// </summary>
        public static TimeSpan TempoLimiteTransctionScope
        {
            get { return _tempoLimiteTransctionScope; }
            set { _tempoLimiteTransctionScope = value; }
        }

        /// <summary>
        /// Builds a new scope on every read, so each use must be wrapped in using and completed by
        /// the caller. Reading the property twice creates two separate scopes.
        /// </summary>
        public static TransactionScope TransactionLocal
        {
            get
            {
                // Read committed with the shared timeout. System.Transactions caps any timeout
                // above its machine-wide maximum.
                var tOpcoes = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadCommitted,
                    Timeout = TempoLimiteTransctionScope
                };
                // Required joins an ambient transaction when one exists and otherwise starts one.
                // Suppress keeps the ambient transaction from following continuations that run
                // after an await.
                return new TransactionScope(TransactionScopeOption.Required, tOpcoes, TransactionScopeAsyncFlowOption.Suppress);
            }
        }


        /// <summary>
        /// Same shape as TransactionLocal but with read uncommitted isolation, so queries inside it
        /// can see rows that other transactions have not committed yet.
        /// </summary>
        public static TransactionScope TransactionSQLServer
        {
            get
            {
                var tOpcoes = new TransactionOptions
                {
                    IsolationLevel = IsolationLevel.ReadUncommitted,
                    Timeout = TempoLimiteTransctionScope
                };
                // No async flow option is passed, so the constructor's default applies, which is
                // also Suppress.
                return new TransactionScope(TransactionScopeOption.Required, tOpcoes);
            }
        }

        /// <summary>
        ///     Pega o endereço padrão para os tipos de banco do sistema
        /// </summary>
        public static string ConnectionString { get; set; }

        /// <summary>
        ///     Indica se o banco de dados ativo é o local ou de rede
        /// </summary>
        public static Boolean IndicadorBancoLocal { get; set; }

        /// <summary>
        /// Holds the encoded license as a key/value record. LicencaAtual reads its ValorString and
        /// overwrites it on every successful read, so a later save of this record stores the
        /// refreshed text.
        /// </summary>
        public static Dominio LicenceDominio { get; set; }

        public static event EventHandler AlterouLicenca;

        /// <summary>
        /// Raises the event with a null sender and empty EventArgs. Subscribers get no details and
        /// must read LicencaAtual again to see the new state.
        /// </summary>
        public static void DisparaEventoAlterouLicenca()
        {
            if (AlterouLicenca != null) AlterouLicenca(null, new EventArgs());
        }

        /// <summary>
        ///     Pega a licenca atual
        /// </summary>
        public static Licenca LicencaAtual
        {
            get
            {
                // Without a stored record the result is a fresh demo license, and the shared
                // record stays null.
                if (LicenceDominio == null)
                    return LicencaPadraoDemo;
                try
                {
                    // Decodes with a fixed key string. codifica below must use the same key, or
                    // the next read fails and ends in the demo license.
                    var license = ServicoCodificacao.decodifica(LicenceDominio.ValorString, "class.Licence.RENVAVEX");

                    // The decoded text is XML for a Licenca. Malformed XML throws and lands in the
                    // catch.
                    var licenca = ServicoSerializacao.DeserializaXmlParaObjeto<Licenca>(license);

                    var dataReal = HoraCerta.DataHoraAtual();
                    // The last-use date only moves forward. With a stored value of 10/05 14:00 and
                    // a current time of 10/05 13:00, 14:00 is kept. A current time of 15:00
                    // replaces it.
                    if (dataReal > licenca.DataUltimoUso)
                        licenca.DataUltimoUso = dataReal;
                    // Re-serializes and re-encodes with the same key, so the stored text carries
                    // the updated last-use date.
                    var xmlSerializado = ServicoSerializacao.SerializaObjetoParaXml(licenca);

                    var xmlCodificado = ServicoCodificacao.codifica(xmlSerializado, "class.Licence.RENVAVEX");

                    if (LicenceDominio == null)
                    {
                        LicenceDominio = new Dominio
                        {
                            Chave = "License",
                            ValorString = xmlCodificado
                        };
                    }
                    else
                    {
                        // Overwrites the shared record in place, so reading this property changes
                        // LicenceDominio even though it is only a getter.
                        LicenceDominio.ValorString = xmlCodificado;
                    }

                    // The copy is made after encoding, so the demo flag set below affects only the
                    // returned object and is never written into the stored text. Clone rejects
                    // types without the serializable mark by throwing, which would send every read
                    // to the catch.
                    var licencaDto = ObjectCopier.Clone(licenca);

                    // A license without network permission is downgraded to demo when the active
                    // database is not local. IndicadorBancoLocal therefore has to be set before
                    // this property is read.
                    if (!licencaDto.IndicadorPermissaoDeUsoRedeLiberado && !IndicadorBancoLocal)
                        licencaDto.IndicadorDemo = true;

                    return licencaDto;
                }
                catch (Exception)
                {
                    // A failure in decoding, parsing, encoding or copying yields the demo license
                    // instead of an exception, so callers cannot tell a broken record from a
                    // missing one.
                    return LicencaPadraoDemo;
                }
            }
        }

        /// <summary>
        /// Builds a new demo Licenca on each read, so changes made to one copy never reach the
        /// next. It is flagged as demo, allows network use and has an empty module list. Its
        /// deadline comes from the current HoraCerta time through ToDateTimeComTime235959.
        /// </summary>
        internal static Licenca LicencaPadraoDemo
        {
            get
            {
                return new Licenca
                {
                    //Campos preenchidos
                    #region Campos Preenchidos

                    ClienteBairro = "Centro",
                    ClienteCidade = "Vila Modelo",
                    ClienteComplemento = "",
                    ClienteDocumento = "00.000.000/0001-00",
                    ClienteLogradouro = "Rua Exemplo",
                    ClienteNome = "BELVEDEX - Conectando Idéias",
                    ClientePessoaDeContato = "Fulano",
                    ClienteTelefone1 = "(00) 0.0000-0000",
                    ClienteUF = "MG",
                    IndicadorDemo = true,
                    IndicadorPermissaoDeUsoMovelLiberado = true,
                    IndicadorPermissaoDeUsoPcsLiberado = true,
                    IndicadorLifeTime = true,
                    NomeDoSistema = "RENVAVEX - Master Emissor de Etiquetas Plus",
                    ClienteNumero = "100",
                    DataLimite = HoraCerta.DataHoraAtual().ToDateTimeComTime235959(),
                    NumeroDeEmpresasAtivas = 1,
                    Observacao = "Versão Demonstração",
                    PoliticaDePrivacidade = "",

                    #endregion


                    //Campos com valor padronizado
                    #region Campos com valor padronizado

                    DataUltimoUso = HoraCerta.DataHoraAtual(),
                    IndicadorPermissaoDeUsoRedeLiberado = true,
                    ListaDeModulos = new List<ChaveValorBoleano>(),
                    NumeroDaLicenca = "DEMONSTRAÇÃO",
                    TermosDeUso = @"
Contrato de Licença de Uso de Software
Partes Contratantes: São partes neste CONTRATO DE LICENÇA DE USO DE SOFTWARE, na qualidade de LICENCIANTE, a empresa BELVEDEX CNPJ:00.000.000 / 0001 - 00, com sede a Rua Exemplo, 100 – Loja, no bairro Centro, CEP 00000 - 000, na cidade de Vila Modelo – MG, e na qualidade de LICENCIADA, o adquirente da presente LICENÇA DE USO DE SOFTWARE devidamente identificado na documentação comercial(proposta comercial ou pedido ou nota fiscal) que acompanha a aquisição desta LICENÇA DE USO DE SOFTWARE.

Esta LICENÇA DE USO deve ser lida com atenção antes do SOFTWARE ser utilizado.A utilização do SOFTWARE, mesmo que parcial ou a título de demonstração, indica que a LICENCIADA está ciente dos termos desta LICENÇA DE USO DE SOFTWARE, concordando com os mesmos. Em caso de discordância dos termos aqui apresentados, a utilização do SOFTWARE deve ser imediatamente interrompida. Esta LICENÇA DE USO DE SOFTWARE se encontra também publicada dentro do próprio SOFTWARE.

Este CONTRATO DE LICENÇA DE USO DE SOFTWARE representa a prova de LICENÇA DE USO e deve ser tratado como propriedade valiosa.

O software objeto desta LICENÇA DE USO, nesta LICENÇA DE USO, pode ser tratado também pela denominação de programa de computador, programa, software ou sistema.

Concessão da LICENÇA DE USO: A LICENCIANTE, proprietária dos direitos do software objeto deste contrato, neste ato e pela melhor forma de direito, outorga a LICENCIADA uma LICENÇA DE USO, em caráter não exclusivo e não transferível, para utilização na forma de programa de computador, objeto desta LICENÇA DE USO, disponibilizado a LICENCIADA para que o utilize, respeitando os termos constantes desta LICENÇA DE USO.

Adesão ao Contrato: A aceitação deste CONTRATO se concretiza na ocasião da utilização, mesmo que parcial ou a título de demonstração do SOFTWARE, ou na aquisição desta LICENÇA DE USO DE SOFTWARE, feita eletronicamente através da internet ou através de pedido direto à LICENCIANTE ou a uma de suas representantes.

Normas e condições gerais:

O SOFTWARE é disponibilizado pela LICENCIANTE para utilização da LICENCIADA.
Para que a LICENCIADA possa utilizar o SOFTWARE se faz necessário que o mesmo esteja devidamente instalado.

A LICENCIADA deve pagar periodicamente, dependendo da forma contratada, a LICENCIANTE um valor ao LICENCIANTE para a sua utilização fora da condição de demonstração.

O valor a pagar para LICENCIAMENTO do SOFTWARE cobrado pela LICENCIANTE está definido na proposta comercial de aquisição da LICENÇA DE USO e pode sofrer modificações se a LICENCIADA optar por outro plano oferecido pela LICENCIANTE. 

Os valores referentes a serviços de suporte, treinamento, instalações, configurações, manutenções e outros solicitados pela LICENCIADA que sejam presenciais, ou solicitações de alteração no sistema, serão previamente orçados e comunicados a LICENCIADA através de nova proposta comercial.Novos serviços somente serão executados mediante a aprovação de suas respectivas propostas.

A LICENCIADA é integralmente responsável pelas informações inseridas no PROGRAMA, pelo cadastramento, permissões, senhas e modo de utilização de seus usuários. A LICENCIANTE ou suas REPRESENTANTES, em hipótese alguma serão responsáveis pelo conteúdo(informações, senhas, backups, cópias de infomações, etc) de qualquer SOFTWARE, não sendo portanto, estas informações revisadas em momento algum. A responsabilidade pelas informações de cada SOFTWARE é sempre de cada LICENCIADA.

A LICENCIANTE, pode a qualquer tempo, suspender ou retirar qualquer SOFTWARE que esteja desrespeitando as regras de conteúdo aqui estabelecidas ou as normas legais em vigor, sem qualquer devolução de quantias pagas pela LICENCIADA.

Sendo desrespeitada qualquer regra aqui estabelecida ou sendo verificada ilegalidade, a LICENCIANTE se reserva do direito de bloquear e / ou excluir o SOFTWARE além de suspender o direito da mesma LICENCIADA de adquirir novo SOFTWARE da LICENCIANTE.

Em caso de não pagamento dos valores referentes ao LICENCIAMENTO e demais taxas devidas, fica a LICENCIADA sujeita a interrupção temporária ou o cancelamento definitivo dos serviços prestados pela LICENCIANTE.
Regras de Uso: As seguintes regras devem ser obedecidas pela LICENCIADA, visando respeito moral e social, bem como o bom e perfeito funcionamento do (s)PROGRAMA(s)(programa de computador, programa, software ou sistema) sendo expressamente proibida a inclusão dos seguintes conteúdos:

É expressamente proibido:
- A utilização do SOFTWARE fora das condições estabelecidas nesta LICENÇA DE USO.
- Traduzir, fazer engenharia reversa, descompilar, copiar imagens, códigos ou quaisquer partes do SOFTWARE para utilização fora dele.
- Alugar, arrendar, atribuir ou transferir o produto licenciado.
- Modificar o produto ou mesclar todas ou qualquer de suas partes com outro programa.
- Remover ou alterar qualquer aviso de copyright, marca registrada, ou outro aviso de direitos de propriedade colocados no SOFTWARE ou em parte do mesmo.

Em nenhuma hipótese a LICENCIADA terá acesso ao código fonte do SOFTWARE ora licenciado, por este se tratar de propriedade intelectual da LICENCIANTE.

Suporte Técnico: O Suporte Técnico fornecido a LICENCIADA limita - se à esclarecimentos sobre o funcinamento do SOFTWARE e sua operação, assim sendo, pressupõe-se o mínimo de conhecimento do uso do computador por parte do (s)usuário(s), o que inclui o uso do computador e suas funções, o uso do sistema operacional sob o qual o sistema irá trabalhar, e do assunto que o SOFTWARE se propõe a resolver.Pressupõe - se também uma configuração adequada do computador no que se refere a utilização do SOFTWARE adquirido e o bom estado de funcionamento deste computador.O Suporte Técnico limita-se ao atendimento aos clientes, não estando incluídos neste serviço ligações telefônicas, que correm sempre por conta da LICENCIADA. O Suporte Técnico da LICENCIANTE garante atendimento gratuito a LICENCIADA que possui seu SOFTWARE instalado e com o LICENCIAMENTO vigente, resumidamente, nos seguintes itens:
- Suporte técnico via acesso remoto em horário comercial para utilização dos recursos constantes no SOFTWARE;
- Suporte técnico via telefone em horário comercial para utilização dos recursos constantes no SOFTWARE;
O Suporte técnico fornecido pela LICENCIANTE não abrange a conexão com a internet, rede interna e computadores da LICENCIADA.

Caso a LICENCIADA necessite de modificações no SOFTWARE para que este atenda melhor suas necessidades o procedimento é o seguinte:
1. A LICENCIADA contacta a LICENCIANTE e informa expressamente o que deseja;
2. A LICENCIANTE analiza o pedido da LICENCIADA quanto a sua viabilidade técnica e envia proposta comercial com o valor e o prazo de conclusão dos serviços solicitados;
3. Após a aprovação da proposta pela LICENCIADA a LICENCIANTE inicia os serviços e disponibiliza as modificações com uma cópia do SOFTWARE para que a LICENCIADA teste e aprove as novas implementações, para que as mesmas sejam incorporadas ao sistema de produção.

Todas as modificações, melhorias e correções efetuadas no SOFTWARE, mesmo que informadas, solicitadas, e eventualmente pagas pela LICENCIADA, ficam incorporadas ao SOFTWARE e sujeitas aos termos desta LICENÇA DE USO DE SOFTWARE, podendo inclusive serem disponibilizadas pela LICENCIANTE a outras LICENCIADAS que utilizem o mesmo modelo de SOFTWARE, assim como a LICENCIADA pode eventualmente receber melhorias de funcionamento, correções e novos recursos no SOFTWARE que utiliza.

A LICENCIADA desde já concorda com modificações, implementação de novos recursos, ou ferramentas, ou melhorias ou correções no modelo de SOFTWARE que utiliza, ficando a critério da LICENCIANTE o gerenciamento e aprovação destas modificações no SOFTWARE. A instalação das atualizações é feita pela LICENCIANTE de forma automática no SOFTWARE.

Prazo de Vigência: O prazo para utilização do SOFTWARE é definido por tempo indeterminado, ou seja o LICENCIADA pode utilizar o SOFTWARE pelo tempo que desejar, devendo durante o tempo que estiver utilizando o SOFTWARE se manter adimplente com o pagamento periódico de sua de seu LICENCIAMENTO.

Condições de Rescisão: A LICENCIADA pode rescindir este contrato a qualquer momento, desde que informe expressamente a LICENCIANTE com antecedência de 30 dias.Em nenhuma hipótese serão devolvidos quaisquer valores pagos. A LICENCIANTE pode rescindir este contrato no caso do não cumprimento pela LICENCIADA de suas obrigações contratuais.

Condições Diversas:
Fica estabelecido também que a LICENCIANTE empregará sempre seus melhores esforços na manutenção e na evolução tecnológica do SOFTWARE que desenvolve.No caso de interrupção do funcionamento do SOFTWARE, a LICENCIANTE se compromete a repor o igual período da interrupção ao término do prazo estipulado. Em hipótese alguma a LICENCIANTE será responsável por lucros cessantes, indenizações de qualquer espécie, danos comerciais, especiais, acidentais, consequenciais ou outros diretos ou indiretos.

A LICENCIANTE se reserva do direito de modificar este contrato de acordo com sua necessidade, com intuito de preservar sua propriedade intelectual e o bom funcionamento de todo o sistema.
Foro de eleição: Fica eleito, desde já, com exclusão de qualquer outro, por mais privilegiado que seja, o foro Central da Comarca da Cidade de Vila Modelo - MG, para dirimir toda e qualquer dúvida ou pendência oriunda deste contrato.

BELVEDEX
CNPJ: 00.000.000 / 0001 - 00
Rua Exemplo, 100 - 00000 - 000 – Vila Modelo – MG – Brasil
Tel.: (00) 0.0000 - 0000 - www.belvedex.example"

                    #endregion
                };
            }
        }

        /// <summary>
        /// Derives a six-character code that changes every hour. The current HoraCerta time is
        /// formatted as day, month, year and hour, hashed through GetSHA1Hash, and the seventh to
        /// twelfth characters of the hash text are kept. Two machines produce the same code only
        /// when their clocks fall in the same hour and their cultures format the date alike,
        /// because '/' in a custom format is replaced by the culture's date separator.
        /// </summary>
        internal static string ChaveDoDia()
        {
            // Substring(6, 6) needs hash text of at least twelve characters. Shorter text throws
            // ArgumentOutOfRangeException.
            return ServicoCodificacao.GetSHA1Hash(HoraCerta.DataHoraAtual().ToString("dd/MM/yyyy HH")).Substring(6, 6);
        }

        /// <summary>
        ///     Pega a lista de módulos
        /// </summary>
        public static IEnumerable<IModulo> ListaModulos { get; set; }

        /// <summary>
        ///     Pega o Usuario logado no sistema
        /// </summary>
        public static Usuario UsuarioLogado { get; set; }

        /// <summary>
        ///     Pega a empresa logada no sistema
        /// </summary>
        public static EmpresaCombo EmpresaLogada { get; set; }

        /// <summary>
        /// Pega o codigo da empresa logada no sistema
        /// </summary>
        public static int? EmpresaID => EmpresaLogada.Id != 0 ? EmpresaLogada.Id : (int?)null;

        /// <summary>
        /// Armazena o caminho ou endereço de rede da Impressora de Etiquetas a ser utilizado no sistema
        /// </summary>
        public static string ImpressoraMTX
        {
            //Impressora Normal
            get { return (string)RetornaValorRegistro("ImpressoraMTX"); }
            // Stores the printer path as a registry value. The getter casts the stored object to
            // string and returns null when nothing has been saved. RegistryKey.SetValue throws
            // ArgumentNullException for a null value.
            set { GravaValorRegistro("ImpressoraMTX", value); }
        }

        /// <summary>
        /// Armazena se o modo de debug do gerador de etiquetas MTX está ativo ou não.
        /// </summary>
        public static bool ModoDebugImpressaoMTX
        {
            get
            {
                var atual = RetornaValorRegistro("ModoDebugImpressaoMTX");
                // A missing registry value reads as false. Otherwise the stored text goes through
                // ToBool.
                return atual == null ? false : atual.ToString().ToBool();

            }
            // SetValue stores a bool as the string "True" or "False", which is why the getter
            // reads it back through ToString.
            set { GravaValorRegistro("ModoDebugImpressaoMTX", value); }
        }

        /// <summary>
        /// Armazena se o modo de debug do gerador de etiquetas Fast está ativo ou não.
        /// </summary>
        public static bool ModoDebugImpressaoFast
        {
            get
            {
                var atual = RetornaValorRegistro("ModoDebugImpressaoFast");
                // Follows the same read rule as ModoDebugImpressaoMTX, under its own value name.
                return atual == null ? false : atual.ToString().ToBool();

            }
            // Saved as text like the MTX flag, so the Fast generator's setting is independent of
            // the other two.
            set { GravaValorRegistro("ModoDebugImpressaoFast", value); }
        }

        /// <summary>
        /// Armazena se o modo de debug do gerador de etiquetas Express está ativo ou não.
        /// </summary>
        public static bool ModoDebugImpressaoExpress
        {
            get
            {
                var atual = RetornaValorRegistro("ModoDebugImpressaoExpress");
                // Follows the same read rule as the other debug flags. A missing value means the
                // Express generator's debug mode is off.
                return atual == null ? false : atual.ToString().ToBool();

            }
            // Each of the three debug flags is a separate registry value, so enabling one never
            // changes the others.
            set { GravaValorRegistro("ModoDebugImpressaoExpress", value); }
        }


        /// <summary>
        ///     Retorna um valor do registro do aplicativo
        /// </summary>
        /// <param name="chave"></param>
        public static object RetornaValorRegistro(string chave)
        {
            // CreateSubKey opens HKCU\RENVAVEX or creates it when it is missing, so even a read
            // leaves the key in place. The key is disposed after each call, so every access
            // reopens it.
            using (var rk = Registry.CurrentUser.CreateSubKey("RENVAVEX"))
            {
                // GetValue returns null when the named value does not exist, and the debug-mode
                // getters map that null to false.
                return rk?.GetValue(chave);
            }
        }

        /// <summary>
        ///     Grava um registro no aplicativo
        /// </summary>
        /// <param name="chave"></param>
        /// <param name="valor"></param>
        public static void GravaValorRegistro(string chave, object valor)
        {
            // Writes to the current user's hive, so each Windows account keeps its own printer
            // path and debug flags.
            using (var rk = Registry.CurrentUser.CreateSubKey("RENVAVEX"))
            {
                // SetValue creates the value or replaces it, and its registry type is chosen from
                // the runtime type of valor.
                rk?.SetValue(chave, valor);
            }
        }
    }
}
