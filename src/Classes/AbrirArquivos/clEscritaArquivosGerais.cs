/*
 * Writes text to a file that the constructor creates, or empties if it already exists, through a
 * StreamWriter laid over a FileStream. Escrever and EscreverLinha report success as a Boolean
 * instead of throwing, and they flush after each write only when FlushTodaVezQueEscrever is set.
 * Dispose closes the writer and then the stream.
 */
using System;
using System.IO;

namespace CALTETEC.Classes.AbrirArquivos
{
    internal class clEscritaArquivosGerais: IDisposable
    {
        private FileStream _Arquivo;
        private StreamWriter _Escrever;
        private Boolean _FlushTodaVezQueEscrever;

        public clEscritaArquivosGerais(String CaminhoArquivo)
        {
            // FileMode.Create replaces the contents of an existing file, so writing always starts
            // from an empty file.
            _Arquivo = new System.IO.FileStream(CaminhoArquivo, FileMode.Create);
            _Escrever = new System.IO.StreamWriter(_Arquivo);
            _FlushTodaVezQueEscrever = false;
        }

        public Boolean FlushTodaVezQueEscrever
        {
           set{ _FlushTodaVezQueEscrever = value; }
           get { return _FlushTodaVezQueEscrever; }
        }

        /// <summary>
        /// Returns false after Dispose has nulled the writer, or when Write throws; any exception
        /// is swallowed.
        /// </summary>
        public Boolean Escrever(String Texto)
        {
            try
            {
                if (_Escrever != null)
                {
                    _Escrever.Write(Texto);
                    if (_FlushTodaVezQueEscrever) _Escrever.Flush();

                    return true;
                }
            }
            catch{}

            return false;
        }

        /// <summary>
        /// Same contract as Escrever, but WriteLine also appends the writer's line terminator.
        /// </summary>
        public Boolean EscreverLinha(String Texto)
        {
            try
            {
                if (_Escrever != null)
                {
                    _Escrever.WriteLine(Texto);
                    if (_FlushTodaVezQueEscrever) _Escrever.Flush();

                    return true;
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// The writer is closed before the stream so its buffered text is pushed into the stream
        /// first. Each field is nulled once closed, so a second Dispose does nothing and later
        /// writes return false.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (_Escrever != null)
                {
                    _Escrever.Close();
                    _Escrever.Dispose();
                    _Escrever = null;
                }
            }
            catch { }

            try
            {
                if (_Arquivo != null)
                {
                    _Arquivo.Close();
                    _Arquivo.Dispose();
                    _Arquivo = null;
                }
            }
            catch { }
        }
    }
}
