/*
 * Holds the DadosArquivo entries of one project folder kind and keeps them in step with the
 * directories on disk. Each entry is addressed by its Caminho, the backslash-joined parent path,
 * plus its NomeArquivo, and most methods split incoming paths on backslashes to get those two
 * parts. The folder kind picks the on-disk folder name and, in Carregar, the entry class built
 * from each XML row. Carregar decrypts and reads entries and Salvar writes them back as XML.
 * Remove and MudarCaminhoArquivo edit the list so that entries below a removed or moved folder
 * follow it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Reflection;

namespace CALTETEC.Classes.AbrirArquivos
{
    /// <summary>
    /// Entries live in CollectionBase's untyped List, so every access casts to DadosArquivo;
    /// Dispose empties it and disposes each entry.
    /// </summary>
    class ColecaoArquivos:CollectionBase,IDisposable
    {
        /// <summary>
        /// Parent starts null and changes only through the Parent property.
        /// </summary>
        public ColecaoArquivos(Constantes.Enumeracoes.e_PastasProjetos Tipo)
        {
            _Tipo = Tipo;
            _Parent = null;
        }

        /// <summary>
        /// Without a kind given, the collection is for General_Archives.
        /// </summary>
        public ColecaoArquivos():this(CALTETEC.Constantes.Enumeracoes.e_PastasProjetos.General_Archives){}

        public DadosArquivo this[int index]
        {
            get {return (DadosArquivo)List[index];}
            set { List[index] = value; }
        }

        /// <summary>
        /// Name lookup ignores case and surrounding spaces. The getter returns the first match or
        /// null. The setter replaces every matching entry and does nothing if none match.
        /// </summary>
        public DadosArquivo this[string Arquivo]
        {
            get
            {
                for (int x = 0; x < List.Count; x++)
                {
                    if (((DadosArquivo)List[x]).NomeArquivo.ToLower().Trim() == Arquivo.ToLower().Trim())
                        return ((DadosArquivo)List[x]);
                }
                return null;
            }
            set
            {
                for (int x = 0; x < List.Count; x++)
                {
                    if (((DadosArquivo)List[x]).NomeArquivo.ToLower().Trim() == Arquivo.ToLower().Trim())
                        List[x] = value;
                }
            }
        }

        private Constantes.Enumeracoes.e_PastasProjetos _Tipo;
        public Constantes.Enumeracoes.e_PastasProjetos Tipo { get { return _Tipo; } }

        /// <summary>
        /// Derived from the folder kind on each read, e.g. General_Archives gives "General
        /// Archives".
        /// </summary>
        public string Pasta { get { return RetornarNomePasta(_Tipo); } }

        private DadosArquivo _Parent;
        public DadosArquivo Parent
        { get { return _Parent; } set { _Parent = value; } }
        
        /// <summary>
        /// Returns the same instance it was given; duplicates are not checked.
        /// </summary>
        public DadosArquivo Add( DadosArquivo Dados )
        {
            List.Add(Dados);
            return Dados;
        }

        /// <summary>
        /// CaminhoProjeto is joined without a separator, so it must already end in one: "P\" with
        /// Experiments and "X" makes "P\Experiments\X". The new entry goes into this collection
        /// whatever DentroDe is. Any exception is shown in a message box and reported as false, and
        /// in that case no entry is added.
        /// </summary>
        public bool CriarPasta(string CaminhoProjeto,string Nome,CALTETEC.Constantes.Enumeracoes.e_PastasProjetos DentroDe)
        {
            bool Retorno;
            try
            {
                string CaminhoFinal = CaminhoProjeto + RetornarNomePasta(DentroDe) + @"\" + Nome;
                Directory.CreateDirectory(CaminhoFinal);
                this.Add(new DadosArquivo(Nome, false));
                Retorno = true;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
                Retorno = false;
            }
            return Retorno;
        }

        /// <summary>
        /// Matches Caminhos[0] exactly, case included, and returns that entry only when Caminhos
        /// has one or two parts; longer paths, or no match, give null. Caminhos must not be empty
        /// when the list has entries.
        /// </summary>
        public DadosArquivo RetornarUltimo(string[] Caminhos)
        {
            for (int y = 0; y < List.Count; y++)
            {
                if (this[y].NomeArquivo == Caminhos[0])
                {
                    if (Caminhos.Length <= 2)
                        return this[y];
                }
            }
            return null;
        }

        /// <summary>
        /// Compares ignoring case and surrounding spaces, like the string indexer.
        /// </summary>
        public bool Existe(string Nome)
        {
            for(int x = 0; x < List.Count; x++)
            {
                if (Nome.ToLower().Trim() == this[x].NomeArquivo.ToLower().Trim())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Checks a path one segment at a time: the first segment must name a folder entry (Arquivo
        /// false), and the rest is checked by calling this method again on the same instance. For
        /// "A\B" it looks for folder A, then folder B, among this collection's own entries. When
        /// every segment matches, the empty remainder returns this; otherwise the result is null.
        /// An empty or separator-only path also returns this.
        /// </summary>
        public ColecaoArquivos SelecionarDados(string CaminhoDados)
        {
            if (CaminhoDados == "")
                return this;
            string[] Caminhos = CaminhoDados.Split(new string[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);
            string NovoCaminho = "";
            string NomePasta = "";

            // Rebuilds the path without its first segment, so "A\B\C" leaves "B\C".
            for (int x = 1; x < Caminhos.Length; x++)
            {
                if (x > 1)
                    NovoCaminho += @"\";
                NovoCaminho += Caminhos[x];
            }

            if (Caminhos.Length > 0)
                NomePasta = Caminhos[0];
            if (NomePasta == "")
                return this;

            foreach (DadosArquivo Dados in List)
                if (Dados.Arquivo == false)
                    if (Dados.NomeArquivo == NomePasta)
                        return SelecionarDados(NovoCaminho);
            return null;
        }

        /// <summary>
        /// Splits the path into a parent and a last name, and both must match exactly: "A\B\c.txt"
        /// looks for Caminho "A\B" and NomeArquivo "c.txt". A single name is looked up among root
        /// entries, whose Caminho is empty. Returns null if nothing matches.
        /// </summary>
        public DadosArquivo RetornarDadosArquivo(string Caminho)
        {
            string[] Caminhos = Caminho.Split(new string[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);
            string NovoCaminho = "";
            string Nome = "";

            for (int x = 0; x < Caminhos.Length; x++)
            {
                if (x < Caminhos.Length - 1)
                {
                    if (x > 0)
                        NovoCaminho += @"\";
                    NovoCaminho += Caminhos[x];
                }
                else
                    Nome = Caminhos[x];
            }

            foreach (DadosArquivo Dados in List)
            {
                if (Dados.Caminho == NovoCaminho && Dados.NomeArquivo == Nome)
                    return Dados;
            }
            return null;
        }

        public string RetornarNomePasta(CALTETEC.Constantes.Enumeracoes.e_PastasProjetos Pasta)
        { 
            return Pasta.ToString().Replace("_", " "); 
        }

        /// <summary>
        /// Lists every folder kind in declaration order, spelled the way RetornarNomePasta spells
        /// it.
        /// </summary>
        public string[] ListaPastas()
        {
            string[] Valores = Enum.GetNames(typeof(CALTETEC.Constantes.Enumeracoes.e_PastasProjetos));
            for (int x = 0; x < Valores.Length; x++)
                Valores[x] = Valores[x].Replace("_", " ");
            return Valores;
        }

        /// <summary>
        /// Acts only on an existing file or folder at CaminhoProjeto + Pasta + "\" + Caminho;
        /// otherwise nothing happens.
        /// </summary>
        public void RemoveArquivoPasta(string Caminho,string CaminhoProjeto)
        {
            string Complemento = CaminhoProjeto + this.Pasta + "\\" + Caminho;
            if(File.Exists(Complemento) || Directory.Exists(Complemento))
            {
                // FileInfo is used for folders too, since its Attributes report the Directory flag
                // for either.
                FileInfo info = new FileInfo(Complemento);
                // Compares the whole attribute set, so a file with any other flag besides Archive or
                // Normal (Mono's plain file), or a folder with extra flags, is left on disk.
                if (info.Attributes == FileAttributes.Archive || info.Attributes == FileAttributes.Normal)
                    File.Delete(Complemento);
                else if (info.Attributes == FileAttributes.Directory)
                    Directory.Delete(Complemento, true);
            }
        }

        /// <summary>
        /// The list is edited before the disk because Remover looks at the item on disk to tell a
        /// file from a folder. If the disk were cleared first, Remover would never see a plain file
        /// and would always go on to remove subordinate entries.
        /// </summary>
        public void Remove(string CaminhoDados, string CaminhoProjeto, string NomeArquivoPasta)
        {
            string CaminhoCompleto = CaminhoProjeto + this.Pasta + @"\" + CaminhoDados;
            Remover(CaminhoDados, CaminhoCompleto, NomeArquivoPasta);
            RemoveArquivoPasta(CaminhoDados, CaminhoProjeto); //Aqui ele apaga o arquivo que esta na pasta de arquivos e pastas do computador
        }

        /// <summary>
        /// Finds the entry named NomeArquivoPasta whose Caminho equals the parent part of
        /// CaminhoDados ("A\B\x.aqd" gives parent "A\B") and removes it. When CaminhoCompleto is a
        /// plain file, with attributes exactly Archive or Normal, it stops there. For a folder, or
        /// a path missing from disk, it also removes every entry under CaminhoDados. Only the first
        /// match is removed.
        /// </summary>
        private void Remover(string CaminhoDados, string CaminhoCompleto, string NomeArquivoPasta)
        {
            bool Arquivo = false;
            string[] Caminhos = CaminhoDados.Split(new string[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);
            string NovoCaminho = "";
            for (int x = 0; x < Caminhos.Length; x++)
            {
                if (x < Caminhos.Length - 1)
                {
                    if (x > 0)
                        NovoCaminho += @"\";
                    NovoCaminho += Caminhos[x];
                }
            }
            for (int x = 0; x < List.Count; x++)
            {
                DadosArquivo Dados = (DadosArquivo)List[x];
                if (File.Exists(CaminhoCompleto) || Directory.Exists(CaminhoCompleto))
                {
                    FileInfo info = new FileInfo(CaminhoCompleto);
                    Arquivo = info.Attributes == FileAttributes.Archive || info.Attributes == FileAttributes.Normal;
                }

                if (Dados.NomeArquivo == NomeArquivoPasta)
                {
                    if (NovoCaminho != Dados.Caminho)
                        continue;
                    // The loop ends right after this removal, so the shifted indexes are never
                    // read.
                    List.RemoveAt(x);
                    if (Arquivo == true)
                        break;
                    RemoverTodosSubordinados(CaminhoDados);
                    return;
                }
            }
        }

        /// <summary>
        /// Removes entries whose path is Parent or lies below it; x is stepped back after each
        /// removal so the next entry is not skipped.
        /// </summary>
        private void RemoverTodosSubordinados(string Parent)
        {
            for (int x = 0; x < List.Count; x++)
            {
                DadosArquivo Dados = (DadosArquivo)List[x];
                string C = Dados.Caminho;
                // Ordinal prefix test on paths with a separator appended: for Parent "A\B",
                // entries with Caminho "A\B" and "A\B\C" are removed, but "A\BC" is kept.
                if ((C + @"\").StartsWith(Parent + @"\", StringComparison.Ordinal))
                {
                    List.RemoveAt(x);
                    x--;
                }
            }
        }

        /// <summary>
        /// Blank or null input leaves the collection unchanged. Otherwise the text is turned into
        /// bytes, decrypted with Senha passed as both key arguments, and read as XML shaped by the
        /// embedded schema. Each row of the first table becomes a new entry, appended after any
        /// existing ones. Experiments builds DadosExperimento, while General_Archives and Analisys
        /// build DadosArquivo.
        /// </summary>
        public virtual void Carregar(string Dados, string Senha)
        {
            if (Dados == null || Dados.Trim() == "")
                return;
            byte[] Coberto = CALTETEC.Classes.Criptografia.Criptografia.ConverterStringEmBytes(Dados);
            MemoryStream XmlDados = new MemoryStream(CALTETEC.Classes.Criptografia.Criptografia.DescriptografarParaBytes(Coberto, Senha, Senha));

            DataSet dsTemp = new DataSet();
            // The resource name must match the embedded schema exactly; Salvar reads the same one.
            Stream xsdStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.SchemaArquivos.xsd");
            dsTemp.ReadXmlSchema(xsdStream);
            dsTemp.ReadXml(XmlDados);
            for (int x = 0; x < dsTemp.Tables[0].Rows.Count; x++)
            {
                switch (this._Tipo)
                {
                    case CALTETEC.Constantes.Enumeracoes.e_PastasProjetos.Experiments:
                        DadosExperimento dado = new DadosExperimento("");
                        dado.Carregar(dsTemp.Tables[0].Rows[x], Senha);
                        this.Add(dado);
                        break;
                    case CALTETEC.Constantes.Enumeracoes.e_PastasProjetos.General_Archives:
                    case CALTETEC.Constantes.Enumeracoes.e_PastasProjetos.Analisys:
                        DadosArquivo Dados2 = new DadosArquivo("");
                        Dados2.Carregar(dsTemp.Tables[0].Rows[x], Senha);
                        this.Add(Dados2);
                        break;
                }
            }
        }
        
        /// <summary>
        /// Moves one entry from CaminhoAntigo to CaminhoNovo, comparing parent paths made of every
        /// segment but the last. For a path ending in ".aqd" (any case), it matches the entry named
        /// NomeArquivoPasta. Otherwise it moves the entry named by the last old segment, looked up
        /// among root entries when the old path has one segment. A second pass then rewrites the
        /// Caminho of every entry lying under CaminhoAntigo.
        /// </summary>
        internal void MudarCaminhoArquivo(string CaminhoAntigo, string CaminhoNovo, string NomeArquivoPasta)
        {
            string[] CaminhoPartesNovo = CaminhoNovo.Split(new string[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);
            string CaminhoTratadoNovo = "";
            string[] CaminhoPartesAntigo = CaminhoAntigo.Split(new string[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);
            string CaminhoTratadoAntigo = "";
            // p is cleared only when an .aqd entry is found and moved; in every other case the
            // second pass runs.
            bool p = true;
            for (int x = 0; x < CaminhoPartesAntigo.Length - 1; x++)
            {
                if (x > 0)
                    CaminhoTratadoAntigo += @"\";
                CaminhoTratadoAntigo += CaminhoPartesAntigo[x];
            }
            for (int x = 0; x < CaminhoPartesNovo.Length - 1; x++)
            {
                if (x > 0)
                    CaminhoTratadoNovo += @"\";
                CaminhoTratadoNovo += CaminhoPartesNovo[x];
            }

            foreach (DadosArquivo dado in List)
            {
                if (CaminhoAntigo.ToLower().EndsWith(".aqd"))
                {
                    if (CaminhoTratadoAntigo == dado.Caminho)
                    {
                        if (dado.NomeArquivo == NomeArquivoPasta)
                        {
                            dado.Caminho = CaminhoTratadoNovo;
                            p = false;
                            break;
                        }
                    }
                }
                else if (CaminhoPartesAntigo.Length == 1)
                {
                    if (dado.Caminho == "")
                        if (dado.NomeArquivo == CaminhoPartesAntigo[0])
                        {
                            dado.Caminho = CaminhoTratadoNovo;
                            break;
                        }
                }
                else
                {
                    if (dado.Caminho == CaminhoTratadoAntigo)
                        if (dado.NomeArquivo == CaminhoPartesAntigo[CaminhoPartesAntigo.Length - 1])
                        {
                            dado.Caminho = CaminhoTratadoNovo;
                            break;
                        }
                }
            }
            if (p == true)
            {
                // The new prefix loses its trailing separator because the remainder is joined back
                // on with one.
                if (CaminhoNovo.EndsWith(@"\"))
                    CaminhoNovo = CaminhoNovo.Substring(0, CaminhoNovo.Length - 1);
                foreach (DadosArquivo dado in List)
                {
                    string s = dado.Caminho;
                    // A trailing separator is added so a path equal to CaminhoAntigo still splits
                    // into two pieces; the split stops there, so the old text further along, as
                    // in "A\A\", is kept.
                    if(!s.EndsWith(@"\"))
                        s+=@"\";
                    string[] CaminhosAlterados = s.Split(new string[] { CaminhoAntigo }, 2, StringSplitOptions.None);
                    // Only paths starting with CaminhoAntigo change. Take CaminhoAntigo "A\B\" and
                    // CaminhoNovo "C\B\": Caminho "A\B\D" becomes "A\B\D\", splits into "" and
                    // "D\", and ends as "C\B\D". Caminho "A\B" splits into two empty pieces and
                    // becomes "C\B". "A\BX" does not split and is kept.
                    if (CaminhosAlterados.Length > 1)
                    {
                        //Familia de caminhos INCLUINDO a palavra CaminhoAntigo
                        if (CaminhosAlterados[0].Trim() == "")
                        {
                            dado.Caminho = CaminhoNovo;
                            if (CaminhosAlterados[1] != "")
                                dado.Caminho += @"\" + CaminhosAlterados[1].TrimEnd('\\');
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starting after Index, gathers the tails of consecutive Separadas items that begin with
        /// NomePasta plus a separator (case ignored), joins them with CRLF, and moves Index to the
        /// last one taken. The first non-match after a match ends the scan. For NomePasta "A",
        /// items "A", "A\x", "A\y", "B\z" and Index 0, it returns "x" and "y" on two lines and sets
        /// Index to 2. Each item checked must be longer than NomePasta, or Substring throws.
        /// </summary>
        private string VerificarExisteSubordinada(string NomePasta, string[] Separadas, ref int Index)
        {
            string Retorno = "";
            for (int x = Index + 1; x < Separadas.Length; x++)
            {
                if (Separadas[x].ToLower().Substring(0, NomePasta.Length + 1) == NomePasta.ToLower() + @"\")
                {
                    if (Retorno != "")
                        Retorno += "\r\n";
                    Retorno += Separadas[x].Substring(NomePasta.Length + 1, Separadas[x].Length - NomePasta.Length - 1);
                    Index = x;
                }
                else if (Retorno != "")
                    break;
            }
            return Retorno;
        }

        /// <summary>
        /// Saves with an empty Pasta.
        /// </summary>
        internal string Salvar(string Senha)
        {
            return Salvar("", Senha);
        }

        /// <summary>
        /// Each entry writes its own rows into a DataSet built from the embedded schema, given
        /// Pasta and Senha. The XML is returned as plain text and is not run through the cipher
        /// here, while Carregar decrypts its input.
        /// </summary>
        internal string Salvar(string Pasta, string Senha)
        {
            DataSet dsTemp = new DataSet();
            Stream xsdStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.SchemaArquivos.xsd");
            dsTemp.ReadXmlSchema(xsdStream);
            
            foreach (DadosArquivo dado in this.List)
            {
                dado.Salvar(dsTemp, Pasta, Senha);
            }
            
            // GetXml leaves out the XML declaration, so one naming iso-8859-1 is put in front.
            string retorno = "<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n" + dsTemp.GetXml();
            dsTemp.Dispose();
            dsTemp = null;
            
            return retorno;
        }

        #region IDisposable Members

        /// <summary>
        /// Takes entries off the front one by one and disposes each, so the list ends empty and a
        /// second call does nothing; Parent is not touched.
        /// </summary>
        public void Dispose()
        {
            while (this.List.Count > 0)
            {
                DadosArquivo dado = (DadosArquivo)List[0];
                List.RemoveAt(0);
                if (dado != null)
                    dado.Dispose();
                dado = null;
            }
        }

        #endregion
    }
}
