/*
 * Holds one project's data (researcher, advisor, start and creation dates, RTF notes) and its
 * experiment collection, and stores them as one row of the "DadosProjeto" table in a .prjanc file
 * through Salvar. The editable setters clear _Salvo and a successful save sets it again, so Salvo
 * tells whether there are unsaved changes. Saving and loading both point _PathProjeto at the file.
 * CaminhoProjeto, NomeProjeto and the folder properties are derived from that path, and both
 * operations make sure a folder exists next to the file for each e_PastasProjetos name. Loading
 * raises Carregado only after a row was read, and Dispose releases both collections and detaches
 * subscribers.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace CALTETEC.Classes.Projeto
{
    class DadosProjetos : IDisposable
    {
        #region Eventos
        public delegate void CarregadoHandler(object sender, EventArgs e);
        public event CarregadoHandler Carregado;
        /// <summary>
        /// Raises Carregado. An exception thrown by any subscriber is caught here and shown with
        /// the localized load-error text plus its details, so it never propagates back into
        /// CarregarProjetos.
        /// </summary>
        private void DispararCarregado()
        {
            try
            {
                if (Carregado != null)
                    Carregado(this, new EventArgs());
            }
            catch (Exception Erro)
            {
                string Mensagem = Constantes.Idiomas.Idiomas.RetornaMensagem("errocarregarprojeto",
                    typeof(Constantes.Gerais));
                string Titulo = Constantes.Idiomas.Idiomas.RetornaMensagem("erro",
                   typeof(Constantes.Gerais));

                MessageBox.Show(Mensagem + "\r\n\r\n" + Erro.ToString(), Titulo,
                   MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
                
        #region Variaveis
        /// <summary>
        /// Written as the first column of every saved row and passed as the table version when
        /// CriarTabela builds the file.
        /// </summary>
        private const float _Versao = 1.0f;
        private string _Pesquisador;
        private string _Orientador;
        private DateTime _DataInicio;
        private DateTime _DataCriacao;
        private string _Informacoes;
        /// <summary>
        /// Starts true in the constructor. The editable setters, MarcarParaSalvar and a failed save
        /// clear it, and only a successful Salvando sets it back; loading assigns the fields
        /// directly and leaves it unchanged.
        /// </summary>
        private bool _Salvo;
        private AbrirArquivos.ColecaoArquivos _Experimentos;
        private AbrirArquivos.Memoria.ArquivosMemoria _ArquivosMemorias;
        private Formularios.frmPrincipal _FormularioPrincipal;
        /// <summary>
        /// Full path of the project file, file name included; it stays empty until the first save
        /// or load.
        /// </summary>
        private string _PathProjeto;
        private Salvar _Salvar;
        /// <summary>
        /// Used as the key arguments when the experiments are serialized and encrypted in Salvando,
        /// and passed to the collection again when CarregarProjetos decodes them.
        /// </summary>
        public string _Senha = "SENHA_PROJETO_PLACEHOLDER";
        #endregion

        #region Propriedades
        /// <summary>
        /// Creates an empty project with blank texts and both dates set to the current time.
        /// </summary>
        public DadosProjetos(Formularios.frmPrincipal FormularioPrincipal) :
            this(FormularioPrincipal, "", "", DateTime.Now, "", DateTime.Now)
        {
        }
        public DadosProjetos(Formularios.frmPrincipal FormularioPrincipal,
            string Pesquisador, string Orientador, DateTime DataInicio, string Informacoes,
            DateTime DataCriacao)
        {
            // The experiment collection is bound to the Experiments project folder, and the
            // memory-file set receives this instance as its owner.
            _Experimentos = new AbrirArquivos.ColecaoArquivos(
                Constantes.Enumeracoes.e_PastasProjetos.Experiments);
            _ArquivosMemorias = new AbrirArquivos.Memoria.ArquivosMemoria(this);
            _Pesquisador = Pesquisador;
            _Orientador = Orientador;
            _DataInicio = DataInicio;
            _Informacoes = Informacoes;
            _DataCriacao = DataCriacao;
            _PathProjeto = "";
            // A freshly built project counts as saved until one of the editable setters changes
            // it.
            _Salvo = true;
            _FormularioPrincipal = FormularioPrincipal;
        }

        /// <summary>
        /// Resposavel pelo pesquisador
        /// </summary>
        public string Pesquisador
        {
            get { return _Pesquisador; }
            set { _Pesquisador = value; _Salvo = false;  }
        }
        /// <summary>
        /// Responsavel pelo orientador
        /// </summary>
        public string Orientador
        {
            get { return _Orientador; }
            set { _Orientador = value; _Salvo = false; }
        }
        /// <summary>
        /// Data em que o projeto começou
        /// </summary>
        public DateTime DataInicio
        {
            get { return _DataInicio; }
            set { _DataInicio = value; _Salvo = false; }
        }
        /// <summary>
        /// Outras informações sobre o projeto (RTF)
        /// </summary>
        public string Informacoes
        {
            get { return _Informacoes; }
            set { _Informacoes = value; _Salvo = false; }
        }
        /// <summary>
        /// Data em que o projeto foi criado
        /// </summary>
        public DateTime DataCriacao
        {
            get { return _DataCriacao; }
            // Unlike the other editable properties, changing the creation date does not clear
            // _Salvo.
            set { _DataCriacao = value;  }
        }
        /// <summary>
        /// Verifica se o projeto foi salvo desde a última modificação
        /// </summary>
        public bool Salvo
        {
            get { return _Salvo; }
        }
        /// <summary>
        /// Resposável pelos experimentos do projeto
        /// </summary>
        public AbrirArquivos.ColecaoArquivos Experimentos
        {
            get { return _Experimentos; }
            // Replacing the collection does not mark the project unsaved either.
            set { _Experimentos = value; }
        }
        /// <summary>
        /// Caminho do projeto (não inclui nome do arquivo)
        /// </summary>
        public string CaminhoProjeto
        {
            // Drops the last segment (the file name) and keeps a trailing backslash.
            // Example: "C:\P\x.prjanc" gives "C:\P\". With no path set yet it returns
            // "", so the folders are then built relative to the current directory.
            get { 
                string[] str = _PathProjeto.Split('\\', '/');

                string Path = "";

                // The loop stops one short of the end so the last segment, the file name, is
                // dropped. Both slash kinds are split on, so the result always uses backslashes.
                for (int x = 0; x < str.Length - 1; x++)
                    Path += str[x] + "\\";

                return Path; }
        }
        /// <summary>
        /// Nome do projeto
        /// </summary>
        public string NomeProjeto
        {
            get
            {
                try
                {
                    // Example: "C:\P\x.prjanc" gives "x". An empty or invalid path makes FileInfo
                    // throw, and the catch returns "".
                    FileInfo file = new FileInfo(_PathProjeto);
                    return file.Name.Replace(file.Extension, "");
                }
                catch { }
                return "";
            }
        }
        /// <summary>
        /// Responsavel pelos arquivos da memoria
        /// </summary>
        public AbrirArquivos.Memoria.ArquivosMemoria ArquivosMemorias
        {
            get { return _ArquivosMemorias; }
        }
        /// <summary>
        /// Acesso ao formulario principal do sistema (CALTETEC.Formularios.frmPrincipal)
        /// </summary>
        public Formularios.frmPrincipal FormularioPrincipal
        {
            get { return _FormularioPrincipal; }
            set { _FormularioPrincipal = value; }
        }
        /// <summary>
        /// Verifica aonde estão localizados os arquivos de analises
        /// </summary>
        public string PastaAnalises
        {
            get
            {
                // Example: with CaminhoProjeto "C:\P\" this gives "C:\P\Analisys\", using the enum
                // name exactly as written.
                return CaminhoProjeto +
                (Constantes.Enumeracoes.e_PastasProjetos.Analisys).ToString() + "\\";
            }
        }
        /// <summary>
        /// Verifica aonde estão localizados os arquivos gerais
        /// </summary>
        public string PastaArquivosGerais
        {
            get
            {
                // Underscores become spaces to match the folders VerificarEstruturaDePasta
                // creates, so General_Archives gives "C:\P\General Archives\".
                return CaminhoProjeto +
                (Constantes.Enumeracoes.e_PastasProjetos.General_Archives).ToString().Replace("_", " ") + "\\";
            }
        }
        #endregion

        #region Funções

        #region Salvar Abrir
        /// <summary>
        /// Salvar dados do projeto
        /// </summary>
        /// <returns></returns>
        public bool Salvar()
        {
            // Saves in place to the current path. Atualizar true reuses an existing table and
            // clears its rows, and no confirmation box is shown.
            return Salvando(_PathProjeto, true);
        }
        /// <summary>
        /// Salvar na localização especificada
        /// </summary>
        /// <param name="Caminho">Caminho completo (deve conter o nome do arquivo)</param>
        /// <returns></returns>
        public bool Salvar(string Caminho)
        {
            // Save-as. Atualizar false always recreates the table at the new path and shows the
            // project-saved message on success.
            return Salvando(Caminho, false);
        }
        private bool Salvando(string Caminho, bool Atualizar)
        {
            try
            {
                // The path is switched before anything is written, so even after a failed save
                // CaminhoProjeto points at the new location.
                _PathProjeto = Caminho;

                _Salvar = new Salvar(Caminho);
                _Salvar.Extensao = ".prjanc";

                // The table is recreated when the file is missing or when saving to a new path;
                // only an in-place save to an existing file reuses it.
                if (!_Salvar.ArquivoExiste() || !Atualizar)
                    CriarArquivo();

                // Existing rows are loaded so that LimparDados can remove them before the single
                // new row is added; CarregarProjetos reads only the first row.
                _Salvar.AbrirTabela("DadosProjeto");
                _Salvar.Carregar();

                if(Atualizar)
                    _Salvar.LimparDados();

                //criptografar arquivos
                string ArquivosCrip = Classes.Criptografia.Criptografia.ConverterByteEmString(
                    Classes.Criptografia.Criptografia.CriptografarParaByte(
                    _Experimentos.Salvar(_Senha), _Senha, _Senha));

                // The column order must match CriarArquivo. The general-archives and analyses
                // columns are always written empty, and the experiments go in as the encrypted
                // string built above.
                _Salvar.Adicionar(_Versao, _Pesquisador, _Orientador, _DataInicio, _Informacoes,
                    _DataCriacao, "", ArquivosCrip, "");

                _Salvar.Salvar();
            }
            catch (Exception Erro)
            {
                // On any failure the project is marked unsaved, the exception text is shown and
                // false is returned, so the folder check below is skipped.
                _Salvo = false;
                string Titulo = Constantes.Idiomas.Idiomas.RetornaMensagem("erro",
                   typeof(Constantes.Gerais));
                MessageBox.Show(Erro.ToString(), Titulo,
                   MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }

            _Salvo = true;

            // Only save-as shows the saved message; in-place saves are silent.
            if (!Atualizar)
            {
                string Mensagem = Constantes.Idiomas.Idiomas.RetornaMensagem("projetosalvo",
                typeof(Constantes.Gerais));
                string Titulo = Constantes.Idiomas.Idiomas.RetornaMensagem("novoprojeto",
                   typeof(Constantes.Gerais));

                MessageBox.Show(Mensagem, Titulo,
                   MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // Creates any project folder still missing beside the saved file.
            VerificarEstruturaDePasta();

            return true;
        }
        /// <summary>
        /// Cria o arquivo caso ele não exista
        /// </summary>
        private void CriarArquivo()
        {
            // Defines the nine typed columns of the DadosProjeto table; Adicionar in Salvando
            // fills them in this same order.
            Classes.XML.EscreverXMLBase.Colunas Col = new Classes.XML.EscreverXMLBase.Colunas();

            Col.Add(new Classes.XML.EscreverXMLBase.Colunas.DadosColunas("versao", Type.GetType("System.Single")));
            Col.Add(new Classes.XML.EscreverXMLBase.Colunas.DadosColunas("pesquisador", Type.GetType("System.String")));
            Col.Add(new Classes.XML.EscreverXMLBase.Colunas.DadosColunas("orientador", Type.GetType("System.String")));
            Col.Add(new Classes.XML.EscreverXMLBase.Colunas.DadosColunas("datainicio", Type.GetType("System.DateTime")));
            Col.Add(new Classes.XML.EscreverXMLBase.Colunas.DadosColunas("informacoes", Type.GetType("System.String")));
            Col.Add(new Classes.XML.EscreverXMLBase.Colunas.DadosColunas("criadoem", Type.GetType("System.DateTime")));
            Col.Add(new Classes.XML.EscreverXMLBase.Colunas.DadosColunas("arquivos_gerais", Type.GetType("System.String")));
            Col.Add(new Classes.XML.EscreverXMLBase.Colunas.DadosColunas("experimentos", Type.GetType("System.String")));
            Col.Add(new Classes.XML.EscreverXMLBase.Colunas.DadosColunas("analises", Type.GetType("System.String")));

            _Salvar.CriarTabela("DadosProjeto", _Versao, Col);
        }
        /// <summary>
        /// Abre a caixa de dialogo para salvar o projeto
        /// </summary>
        /// <param name="CriarPasta">Cria uma pasta com o mesmo nome do arquivo</param>
        /// <returns></returns>
        public string DialogoSalvar(bool CriarPasta)
        {
            // Shows the dialog again until a usable path is chosen or the dialog is cancelled.
            // Declining to overwrite an existing project folder loops back to the dialog.
            while (true)
            {
                string Mensagem="";
                string Titulo="";
                bool Sair = false;

                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Title = Constantes.Idiomas.Idiomas.RetornaMensagem("selecionardestino",
                 typeof(Constantes.Gerais));
                sfd.Filter = (Constantes.Idiomas.Idiomas.RetornaMensagem("tipoprojeto",
                 typeof(Constantes.Gerais))) +
                   " (*.prjanc)|*.prjanc";
               
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    if (CriarPasta)
                    {
                        // Example: choosing "C:\D\Alfa.prjanc" gives Caminho "C:\D\", PNome "Alfa"
                        // and the returned path "C:\D\Alfa\Alfa.prjanc", so the project sits in
                        // its own folder.
                        string[] str = sfd.FileName.Split('\\', '/');

                        if (str.Length > 0)
                        {
                            string Caminho = sfd.FileName.Replace( str[str.Length - 1], "");
                            string PNome = str[str.Length - 1];
                            PNome = PNome.Substring(0, PNome.LastIndexOf('.'));

                            if (Directory.Exists(Caminho + PNome))
                            {
                                Mensagem = Constantes.Idiomas.Idiomas.RetornaMensagem("projetojaexiste",
                                typeof(Constantes.Gerais));
                                Titulo = Constantes.Idiomas.Idiomas.RetornaMensagem("criarprojeto",
                                typeof(Constantes.Gerais));

                                if (MessageBox.Show(Mensagem, Titulo, MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Warning) == DialogResult.Yes)
                                {
                                    // Answering Yes deletes the existing folder with everything in
                                    // it; it is then created again empty.
                                    Directory.Delete(Caminho + PNome, true);
                                    Sair = true;
                                }
                            }
                            else
                                Sair = true;

                            if (Sair)
                            {
                                Directory.CreateDirectory(Caminho + PNome);
                                return Caminho + PNome + "\\" + str[str.Length - 1];
                            } 
                        }
                        else
                            break;
                    }
                    else
                        return sfd.FileName;
                }
                else
                    break;
            }
            // Reached only when a dialog is cancelled, so the caller gets null instead of a path.
            return null;
        }
        /// <summary>
        /// Only returns the chosen .prjanc path, or null on cancel; nothing is loaded here.
        /// </summary>
        public string DialogoAbrir()
        {
            OpenFileDialog sfd = new OpenFileDialog();
            sfd.Title = Constantes.Idiomas.Idiomas.RetornaMensagem("selecionarprojeto",
             typeof(Constantes.Gerais));
            sfd.Filter = (Constantes.Idiomas.Idiomas.RetornaMensagem("tipoprojeto",
             typeof(Constantes.Gerais))) +
               " (*.prjanc)|*.prjanc";

            if (sfd.ShowDialog() == DialogResult.OK)
                return sfd.FileName;

            return null;
        }
        /// <summary>
        /// Pergunta ao usuario se ele deseja salvar seu projeto.
        /// Caso ele queria, salva o projeto
        /// </summary>
        /// <returns></returns>
        public DialogResult PerguntarSalvar()
        {
            DialogResult Resultado;

            string Titulo = Constantes.Idiomas.Idiomas.RetornaMensagem("titulosalvarprojeto",
                typeof(Constantes.Gerais));

            string Msg = Constantes.Idiomas.Idiomas.RetornaMensagem("mensagemperderinformacao",
                typeof(Constantes.Gerais));
            Msg += "\r\n\r\n";
            Msg += Constantes.Idiomas.Idiomas.RetornaMensagem("perguntasalvarprojeto",
                typeof(Constantes.Gerais));

             Resultado = MessageBox.Show(Msg, Titulo, MessageBoxButtons.YesNoCancel,
             MessageBoxIcon.Question);

             // Only Yes saves, and always in place through Salvar(). The pressed button is
             // returned either way, and a failed save does not change it.
             if (Resultado == DialogResult.Yes)
                 this.Salvar();

             return Resultado;
        }
        /// <summary>
        /// Abrir projetos
        /// </summary>
        /// <param name="Caminho">Caminho fisico do arquivo</param>
        public void CarregarProjetos(string Caminho)
        {
            // The path is set first so that CaminhoProjeto and the folder check below refer to the
            // opened file.
            _PathProjeto = Caminho;

            _Salvar = new Salvar(Caminho);
            _Salvar.Extensao = ".prjanc";

            _Salvar.AbrirTabela("DadosProjeto");
            _Salvar.Carregar();

            // An empty table leaves every field unchanged and raises no event.
            if (_Salvar.Count > 0)
            {
                _Salvar.PrimeiroRegistro();

                // Only the first row is read. The string columns are cast directly and the dates
                // go through Convert.ToDateTime.
                _Orientador = (string)_Salvar.Retornar("orientador");
                _Pesquisador = (string)_Salvar.Retornar("pesquisador");
                _Informacoes = (string)_Salvar.Retornar("informacoes");
                _DataCriacao = Convert.ToDateTime(_Salvar.Retornar("criadoem"));
                _DataInicio = Convert.ToDateTime(_Salvar.Retornar("datainicio"));

                // Folders are ensured before the experiment collection is rebuilt.
                VerificarEstruturaDePasta();

                // A fresh collection replaces the previous one and decodes the stored experimentos
                // text with _Senha.
                _Experimentos = new AbrirArquivos.ColecaoArquivos(
                Constantes.Enumeracoes.e_PastasProjetos.Experiments);
                _Experimentos.Carregar((string)_Salvar.Retornar("experimentos"), _Senha);

                // Raised last, once all fields and experiments are in place.
                DispararCarregado();
            }
        }
        /// <summary>
        /// Verifica se a estrutura de pastas existe
        /// </summary>
        private void VerificarEstruturaDePasta()
        {
            // Creates one folder per enum name, with underscores shown as spaces; folders that
            // already exist are left untouched.
            string[] NomeEnum = Enum.GetNames(typeof(Constantes.Enumeracoes.e_PastasProjetos));

            for (int x = 0; x < NomeEnum.Length; x++)
            {
                NomeEnum[x] = NomeEnum[x].Replace("_", " ");

                if (!Directory.Exists(CaminhoProjeto + NomeEnum[x]))
                    Directory.CreateDirectory(CaminhoProjeto + NomeEnum[x]);
            }
        }
        /// <summary>
        /// Marca os dados como não salvo
        /// </summary>
        public void MarcarParaSalvar()
        {
            // Lets other code flag changes made outside the setters of this class.
            _Salvo = false;
        }
        #endregion

        /// <summary>
        /// Disposes both collections and then sets them to null, so a second call skips them.
        /// Clearing Carregado drops every subscriber.
        /// </summary>
        public void Dispose()
        {
            if(_Experimentos != null)
                _Experimentos.Dispose();

            if(_ArquivosMemorias != null)
                _ArquivosMemorias.Dispose();

            _Experimentos = null;
            _ArquivosMemorias = null;
            //Liberar evento
            Carregado = null;
        }
        #endregion
    }
}
