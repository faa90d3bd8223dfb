/*
 * Saves and queries Usuario records on top of the shared CRUD base. Salvar validates first and
 * then hashes the password, unless it holds the marker "-SENHA-INALTERADA-"; in that case it
 * copies the stored hash back. BuscaPorIDSemSenha hands out that marker instead of the hash, so a
 * user loaded that way and saved again keeps the old password.
 */
using RENVAVEX.Domain.Entidades;
using RENVAVEX.Domain.Exceptions;
using RENVAVEX.Domain.Interfaces;
using RENVAVEX.Domain.Utils;
using RENVAVEX.Repositorio.Repositorio;
using System.Collections.Generic;
using System.Data.Entity;
using System.Diagnostics;
using System.Linq;

namespace RENVAVEX.Repositorio.ServicosRepositorio
{
    public class ServicoUsuario : ServicoBase_CRUD<Usuario>, IServicoCRUD<Usuario>
    {
        #region Construtores

        [DebuggerStepThrough]
        public ServicoUsuario() : base(null) { }
        [DebuggerStepThrough]
        public ServicoUsuario(ContextoEF contextoAlternatico) : base(contextoAlternatico) { }

        #endregion

        #region Sobrecarga de Métodos CRUD

        public List<Usuario> BuscaTodosPorEmpresa(int? idEmpresa)
        {
            return contexto.Usuarios.AsNoTracking().Where(p => p.Empresa_ID == idEmpresa).OrderBy(p => p.NomeCompleto).ToList();
        }

        /// <summary>
        /// Excluir Usuario
        /// </summary>
        /// <param name="Registro"></param>
        public override void Excluir(Usuario Registro)
        {
            ValidaExclusaoRegistro(Registro);

            base.Excluir(Registro);
        }

        public override int Salvar(Usuario Registro)
        {
            // Validation runs before hashing, so the 6-character minimum is checked against the
            // plain text and not the hash.
            ValidaPersistenciaRegistro(Registro);

            //Encriptando a senha
            if (Registro.Senha != "-SENHA-INALTERADA-")
            {
                // Any value other than the marker is treated as plain text and hashed, even one
                // that already holds a stored hash.
                Registro.Senha = ServicoCodificacao.GetSHA1Hash(Registro.Senha);
            }
            else
            {
                //Não alterou a senha 
                var usuarioDaBase = BuscaPorID(Registro.Id);
                // Copies the stored hash back so the marker text itself is never written as the
                // password.
                Registro.Senha = usuarioDaBase.Senha;
            }

            return base.Salvar(Registro);
        }

        /// <summary>
        /// Skips hashing and marker handling, so Senha is written exactly as given.
        /// </summary>
        public int SalvarSemEncriptarSenha(Usuario Registro)
        {
            ValidaPersistenciaRegistro(Registro);

            return base.Salvar(Registro);
        }

        #endregion

        #region Validações

        public void ValidaPersistenciaRegistro(Usuario Registro)
        {
            if (string.IsNullOrEmpty(Registro.NomeCompleto))
                throw new ValidacaoCampoException("O Campo Nome Completo é obrigatório.");

            if (string.IsNullOrEmpty(Registro.Senha))
                throw new ValidacaoCampoException("O Campo Senha é obrigatório.");

            // The marker bypasses the length rule: "abc" fails, but "-SENHA-INALTERADA-" passes.
            if (Registro.Senha != "-SENHA-INALTERADA-" && Registro.Senha.Length < 6)
                throw new ValidacaoCampoException("O Campo Senha deve conter pelo menos 6 caracteres.");

            if (Registro.Id == 0) //Insert
            {
                // Names must be unique within one company. SingleOrDefault also throws if two
                // matching rows already exist.
                if (BuscarPorExpressao(p => p.NomeCompleto == Registro.NomeCompleto && p.Empresa_ID == Registro.Empresa_ID).SingleOrDefault() != null)
                    throw new ValidacaoCampoException("Já existe um registro com este Nome Completo.");
            }
            else //Update                              
            {
                var registroBanco = BuscarPorExpressao(p => p.NomeCompleto == Registro.NomeCompleto && p.Empresa_ID == Registro.Empresa_ID).SingleOrDefault();

                // On update, a match that is the record itself is allowed, so saving without
                // renaming passes.
                if (registroBanco != null && registroBanco.Id != Registro.Id)
                    throw new ValidacaoCampoException("Já existe um registro com este Nome Completo.");
            }
        }

        /// <summary>
        /// Excluir still calls this, so checks added here run before every deletion.
        /// </summary>
        public void ValidaExclusaoRegistro(Usuario Registro)
        {
            //Não tem validação
        }

        #endregion

        #region Consultas

        public Usuario BuscaPorIDSemSenha(int idUsuario)
        {
            // AsNoTracking means replacing the hash with the marker does not mark any tracked
            // entity as changed.
            var usuario = contexto.Usuarios.AsNoTracking().SingleOrDefault(p => p.Id == idUsuario);

            if (usuario != null)
                usuario.Senha = "-SENHA-INALTERADA-";

            return usuario;
        }

        public Usuario BuscaUsuarioPorNome(int? idEmpresa, string nome)
        {
            // Throws if more than one user in the company has this name.
            return contexto.Usuarios.AsNoTracking().Where(p => p.Empresa_ID == idEmpresa).SingleOrDefault(p => p.NomeCompleto == nome);
        }

        public virtual List<Usuario> BuscaTodosUsuariosAtivoDaEmpresa(int idEmpresa)
        {
            // Lazy loading is switched off in ContextoEF, so Empresa is filled only because of
            // this Include.
            return contexto.Usuarios.AsNoTracking().Include(p => p.Empresa).Where(p => p.IndicadorBloqueado == false && p.Empresa_ID == idEmpresa).ToList();
        }

        #endregion
    }
}
