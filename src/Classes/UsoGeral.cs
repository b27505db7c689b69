/*
 * Static helpers shared by the program: folder paths under the user's Documents and under the
 * executable's folder, each created on demand; digit and space checks on strings; Bitmap-to-XNA
 * texture conversion; OS-name and elapsed-time formatting; and an elevated relaunch of the
 * executable with a command argument. The Verificar methods write embedded resources into
 * subfolders of the install folder, and only when a file is missing, so they can be called
 * repeatedly without rewriting anything. Every path helper returns a string ending in a backslash,
 * so callers append names directly.
 */
using CALTETEC.Constantes.Idiomas;
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using Microsoft.Xna.Framework.Graphics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using CALTETEC.Properties;
using System.Text;

namespace CALTETEC.Classes
{
    static class UsoGeral
    {
        /// <summary>
        /// Tipos de comandos para solicitar o retorno do sistema
        /// em caso de alteraçăo de serial na licença
        /// </summary>
        public enum e_Restartar
        {
            /// <summary>
            /// Restartar maps each member to the relaunched process's argument: SolicitarSerial to
            /// PS, DigitarSerial to CS, RemoverLicenca to RVL.
            /// </summary>
            SolicitarSerial = 0,
            DigitarSerial,
            RemoverLicenca,
        }

        #region Pastas
        /// <summary>
        /// Pasta onde será salvo os arquivos de Express em geral
        /// </summary>
        /// <returns>String com o caminho da pasta</returns>
        internal static string PastaCalculosExpress()
        {
            // Calling this also creates the Documents\DRAMEVAN Projetos\CALTETEC chain, so Express is
            // never created under a missing parent.
            string caminhoBase = PastaDocumentosCALTETEC();

            if (!Directory.Exists(caminhoBase + "Express"))
            {
                Directory.CreateDirectory(caminhoBase + "Express");
            }

            // The trailing backslash lets callers append a file name directly, giving
            // Documents\DRAMEVAN Projetos\CALTETEC\Express\ plus the name.
            caminhoBase += "Express\\";

            return caminhoBase;
        }

        /// <summary>
        /// Retorna o caminho da pasta de documentos da CALTETEC
        /// </summary>
        /// <returns>String com o caminho para a pasta</returns>
        internal static string PastaDocumentosCALTETEC()
        {
            // SpecialFolder.Personal resolves to the user's Documents folder on Windows.
            string caminhoBase = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // Adding the backslash only when it is absent keeps the concatenations below from
            // producing a missing or doubled separator.
            if (!caminhoBase.EndsWith("\\"))
            {
                caminhoBase += "\\";
            }

            // The parent is ensured before the CALTETEC child below is checked and created.
            if (!Directory.Exists(caminhoBase + "DRAMEVAN Projetos"))
            {
                Directory.CreateDirectory(caminhoBase + "DRAMEVAN Projetos");
            }

            caminhoBase += "DRAMEVAN Projetos\\";

            if (!Directory.Exists(caminhoBase + "CALTETEC"))
            {
                Directory.CreateDirectory(caminhoBase + "CALTETEC");
            }

            caminhoBase += "CALTETEC\\";

            return caminhoBase;
        }

        /// <summary>
        /// Retorna o caminho da pasta de instalaçăo da CALTETEC
        /// </summary>
        /// <returns>String com o caminho para a pasta</returns>
        internal static string PastaInstalacaoCALTETEC()
        {
            string caminhoBase;

            // The path comes from the running executable's location, not the working directory, so
            // it does not depend on how the program was started.
            FileInfo teste = new FileInfo(Application.ExecutablePath);
            caminhoBase = teste.DirectoryName;

            // For an executable at a drive root, DirectoryName is already C:\, hence the check.
            if (!caminhoBase.EndsWith("\\"))
            {
                caminhoBase += "\\";
            }

            teste = null;

            return caminhoBase;
        }
        #endregion

        #region Métodos auxiliares

        /// <summary>
        /// Retorna se a string é número válido ou năo
        /// </summary>
        /// <param name="Texto">Texto a ser testado</param>
        /// <returns>True se só houver dígitos na string. False se houver erro</returns>
        internal static bool ENumero(string Texto)
        {
            // Null, empty and whitespace-only strings return false before any character is tested,
            // so an all-space string is never counted as a number.
            if (Texto == null || Texto.Trim() == "")
            {
                return false;
            }
            else
            {
                bool ret = true;

                // Only outer spaces are ignored: " 42 " returns true, while "4 2", "-1" and "1.5"
                // return false because a space, sign or separator is not a digit.
                Texto = Texto.Trim();

                for (int i = 0; i < Texto.Length; i++)
                {
                    // &= keeps scanning after a failure, so the result is true only if every
                    // character passes.
                    ret &= UsoGeral.ENumero(Texto[i]);
                }

                return ret;
            }
        }


        /// <summary>
        /// Verifica se o caractere é um dígito de 0 a 9
        /// </summary>
        /// <param name="Letra">O caractere a ser testado</param>
        /// <returns>True se for dígito</returns>
        internal static bool ENumero(char Letra)
        {
            // Compares the character code with 48 to 57, the codes of '0' to '9'. Unlike
            // char.IsDigit, digits from other Unicode scripts return false.
            int numAux = Convert.ToInt32(Letra);

            return (numAux >= 48) && (numAux <= 57);
        }

        /// <summary>
        /// Elimina os espaços duplicados em uma string
        /// </summary>
        /// <param name="StringValidar">String a ser validade, passada por referęncia</param>
        /// <returns>String sem espaços duplicados</returns>
        internal static string ValidarString(string StringValidar)
        {
            // Trimming first removes leading and trailing spaces outright, so only inner runs are
            // left to collapse. A null argument throws here.
            StringValidar = StringValidar.Trim();

            string ret = "";
            // Holds the last character kept in ret. A space is dropped only when the kept
            // character before it was also a space.
            string AuxiliarProxima = "";

            for (int i = 0; i < StringValidar.Length; i++)
            {
                // Example: "a   b" keeps 'a' and the first space, drops the next two spaces, then
                // keeps 'b', giving "a b". Only the space character is collapsed; tabs stay as
                // they are.
                if (StringValidar.Substring(i, 1) != " " || AuxiliarProxima != " ")
                {
                    AuxiliarProxima = StringValidar.Substring(i, 1);
                    ret += AuxiliarProxima;
                }
            }

            return ret;
        }

        /// <summary>
        /// Converte um bitmap em uma textura para o XNA
        /// </summary>
        /// <param name="GraphicsDevice">GraphicsDevice que irá conter a textura</param>
        /// <param name="image">Imagem a ser convertida</param>
        /// <returns>Textura para o XNA</returns>
        public static Texture2D BitmapToTexture2D(GraphicsDevice GraphicsDevice, System.Drawing.Bitmap image)
        {
            int width = image.Width;
            int height = image.Height;

            // The bytes are copied as 32-bit ARGB, whatever the bitmap's own pixel format, and the
            // texture is created as Color; the copied buffer must match that layout byte for byte
            // for the image to appear correctly.
            BitmapData bitmapData = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            // Stride is the byte length of one locked row. With 4 bytes per pixel, a 10×5 image
            // gives 40 × 5 = 200 bytes.
            int byteCount = bitmapData.Stride * bitmapData.Height;

            byte[] pixels = new byte[byteCount];
            IntPtr ptrFirstPixel = bitmapData.Scan0;
            // Copies the locked pixels into a managed array, so SetData can fill the texture from
            // it.
            Marshal.Copy(ptrFirstPixel, pixels, 0, pixels.Length);

            // One mip level, sized like the bitmap, in SurfaceFormat.Color, so SetData takes 4
            // bytes per pixel.
            Microsoft.Xna.Framework.Graphics.Texture2D texture = new Texture2D(GraphicsDevice, image.Width, image.Height, 1, TextureUsage.None, SurfaceFormat.Color);

            texture.SetData(pixels);

            // The bitmap is unlocked but not disposed; image stays with the caller, and so does
            // the returned texture.
            image.UnlockBits(bitmapData);

            return texture;
        }

        /// <summary>
        /// Verifica a versăo do windows
        /// </summary>
        /// <returns></returns>
        internal static string getOSLegacy()
        {
            // Returns a short Windows name from OSVersion. Unlisted combinations, such as any
            // Major 10 or a platform that is neither 9x nor NT, fall through and return an empty
            // string.
            System.OperatingSystem osInfo = System.Environment.OSVersion;
            System.Version osVersion = osInfo.Version;
            string OSName = "";
            if (osInfo.Platform == System.PlatformID.Win32Windows)
            {
                // The 9x family is told apart by minor version alone: 0, 10 and 90.
                switch (osVersion.Minor)
                {
                    case 0:
                        OSName = "95";
                        break;
                    case 10:
                        switch (osVersion.Revision.ToString())
                        {
                            case "2222A":
                                OSName = "98SE";
                                break;
                            default:
                                OSName = "98";
                                break;
                        }
                        break;
                    case 90:
                        OSName = "Me";
                        break;
                }
            }
            if (osInfo.Platform == System.PlatformID.Win32NT)
            {
                switch (osVersion.Major)
                {
                    case 3:
                        OSName = "NT 3.51";
                        break;
                    case 4:
                        OSName = "NT 4.0";
                        break;
                    case 5:
                        // 5.0 is reported as 2000; any other 5.x, such as 5.1 or 5.2, reads as XP.
                        if (osVersion.Minor == 0)
                        {
                            OSName = "2000";
                        }
                        else
                        {
                            OSName = "XP";
                        }
                        break;
                    case 6:
                        // Only 6.0 is Vista; every other 6.x minor, so 6.1, 6.2 and 6.3 alike,
                        // returns "7".
                        if (osVersion.Minor == 0)
                        {
                            OSName = "Vista";
                        }
                        else
                        {
                            OSName = "7";
                        }

                        break;
                }
            }
            return OSName;
        }

        /// <summary>
        /// Retorna em formato de string o tempo cronológico
        /// </summary>
        /// <param name="Tempo">Tempo em milisegundos</param>
        /// <param name="ms">Se será retornado em segundos ou din milisegundos</param>
        /// <returns>String formatada para exibiçăo</returns>
        public static string FormatarTempo(float Tempo, bool ms)
        {
            int horas, minutos, segundos, milisegundos;
            string ret = "";

            // Peels off hours, minutes, seconds and milliseconds by division and remainder.
            // Example: 3723456 ms gives 1 h with 123456 left, 2 min with 3456 left, then 3 s and
            // 456 ms.
            horas = (int)(Tempo / (1000f * 60f * 60f)); //Quantidade em horas
            Tempo = Tempo % (1000f * 60f * 60f);     //Resto

            minutos = (int)(Tempo / (1000f * 60f)); //Quantidade em minutos
            Tempo = Tempo % (1000f * 60f);          //Resto

            segundos = (int)(Tempo / (1000f));      //Quantidade em segundos
            milisegundos = (int)(Tempo % (1000f));    //Resto

            // The example above formats as "01:02:03". Hours have no cap at 24, and "00" is only a
            // minimum width, so 100 hours prints three digits.
            ret = horas.ToString("00") + ":" + minutos.ToString("00") + ":" + segundos.ToString("00");

            if (ms)
            {
                // Milliseconds are joined with a colon, not a dot, as in "01:02:03:456".
                ret += ":" + milisegundos.ToString("000");
            }

            return ret;
        }
        #endregion

        #region Verificar

        /// <summary>
        /// Classe para criar um cursor a partir de um arquivo
        /// </summary>
        public class AdvancedCursors
        {
            /// <summary>
            /// P/Invoke into User32's LoadCursorFromFile, which loads .cur and animated .ani files
            /// and returns a zero handle when it cannot.
            /// </summary>
            [System.Runtime.InteropServices.DllImport("User32.dll")]
            private static extern IntPtr LoadCursorFromFile(String str);

            public static Cursor Create(string filename)
            {
                IntPtr hCurs = LoadCursorFromFile(filename);

                // A zero handle means the load failed, so an ApplicationException naming the file
                // is thrown instead of a Cursor being built from it.
                if (!IntPtr.Zero.Equals(hCurs))
                    return new Cursor(hCurs);
                else
                    throw new ApplicationException("Could not create cursor from file " + filename);
            }
        }

        /// <summary>
        /// Cria os cursors necessários na pasta de instalaçăo
        /// </summary>
        internal static void VerificarCursors()
        {
            // The Cursors folder is created before CriarCursors writes into it.
            string PastaBase = UsoGeral.PastaInstalacaoCALTETEC();
            if (!Directory.Exists(PastaBase + "Cursors"))
            {
                Directory.CreateDirectory(PastaBase + "Cursors");
            }

            // Each resource's bytes are decoded with code page 1252 here and encoded with code
            // page 1252 again when CriarCursors writes them, so the file content passes through
            // that code page in both directions.
            CriarCursors("ZoomArea.ani", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.ZoomArea));
            CriarCursors("ZoomH.ani", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.ZoomH));
            CriarCursors("ZoomV.ani", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.ZoomV));
            CriarCursors("Pan.cur", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.Pan));
        }

        private static void CriarCursors(string NomeCursor, string Conteudo)
        {
            string PastaBase = UsoGeral.PastaInstalacaoCALTETEC();
            // A file already on disk is never rewritten, even if its resource content differs. The
            // '/' after the backslash-terminated base is accepted by Windows file APIs.
            if (!File.Exists(PastaBase + "Cursors/" + NomeCursor))
            {
                // false selects overwrite rather than append. It only matters if the file appears
                // between the check and this line.
                StreamWriter sw = new StreamWriter(PastaBase + "Cursors/" + NomeCursor, false, System.Text.Encoding.GetEncoding(1252));

                sw.Write(Conteudo);
                // Dispose flushes the buffered text to disk and closes the file.
                sw.Dispose();
                sw = null;
            }
        }

        /// <summary>
        /// Cria as texturas necessárias na pasta de instalaçăo
        /// </summary>
        internal static void VerificarTexturas()
        {
            // Same pattern as the cursors: the Texturas folder is ensured, then each .xnb resource
            // is written there only if that file is missing.
            string PastaBase = UsoGeral.PastaInstalacaoCALTETEC();
            if (!Directory.Exists(PastaBase + "Texturas"))
            {
                Directory.CreateDirectory(PastaBase + "Texturas");
            }

            CriarTexturas("FundoBotoesZoom.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.FundoBotoesZoom));
            CriarTexturas("FundoBotoesZoomSelecionado.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.FundoBotoesZoomSelecionado));
            CriarTexturas("FundoBotoesZoomPressionado.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.FundoBotoesZoomPressionado));
            CriarTexturas("ImagemZoomArea.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.ImagemZoomArea));
            CriarTexturas("ImagemZoomHorizontal.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.ImagemZoomHorizontal));
            CriarTexturas("ImagemZoomVertical.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.ImagemZoomVertical));
            CriarTexturas("ImagemPan.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.ImagemPan));
            CriarTexturas("EdicaoGraficos.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.EdicaoGraficos));
            CriarTexturas("MouseBEC.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.MouseBEC));
            CriarTexturas("FundoTituloCanais.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.FundoTituloCanais));
            CriarTexturas("FundoTituloCanaisO.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.FundoTituloCanaisO));
            CriarTexturas("FundoTituloCanaisC.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.FundoTituloCanaisC));
            CriarTexturas("SetaLateralTituloCanaisD.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.SetaLateralTituloCanaisD));
            CriarTexturas("SetaLateralTituloCanaisE.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.SetaLateralTituloCanaisE));
            CriarTexturas("SetaLateralTituloCanaisO.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.SetaLateralTituloCanaisO));
            CriarTexturas("SetaLateralTituloCanaisC.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.SetaLateralTituloCanaisC));
            CriarTexturas("FundoCombo.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.FundoCombo));
            CriarTexturas("SombraFundoCombo.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.SombraFundoCombo));
            CriarTexturas("FundoSelecaoCombo.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.FundoSelecaoCombo));
            CriarTexturas("FundoScrollCanais.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.FundoScrollCanais));
            CriarTexturas("BarraScrollCanal.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.BarraScrollCanal));
            CriarTexturas("BarraScrollCanalO.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.BarraScrollCanalO));
            CriarTexturas("BarraScrollCanalC.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.BarraScrollCanalC));
            CriarTexturas("BotaoScrollCanais.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.BotaoScrollCanais));
            CriarTexturas("BotaoScrollCanaisO.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.BotaoScrollCanaisO));
            CriarTexturas("BotaoScrollCanaisC.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.BotaoScrollCanaisC));
            CriarTexturas("Marcacoes.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.Marcacoes));
            CriarTexturas("Undo.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.Undo));
            CriarTexturas("UndoDisable.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.UndoDisable));
            CriarTexturas("FitVertical.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.FitVertical));
        }

        private static void CriarTexturas(string NomeTextura, string Conteudo)
        {
            string PastaBase = UsoGeral.PastaInstalacaoCALTETEC();
            // Identical to CriarCursors except for the Texturas subfolder; NomeTextura is used as
            // the file name unchanged.
            if (!File.Exists(PastaBase + "Texturas/" + NomeTextura))
            {
                StreamWriter sw = new StreamWriter(PastaBase + "Texturas/" + NomeTextura, false, System.Text.Encoding.GetEncoding(1252));

                sw.Write(Conteudo);
                sw.Dispose();
                sw = null;
            }
        }

        /// <summary>
        /// Cria o arquivo de fonte na pasta CALTETEC, se ainda năo existir
        /// </summary>
        internal static void VerficarContent()
        {
            // Writes under the executable's folder, via PastaInstalacaoCALTETEC, not under
            // Documents.
            string PastaBase = UsoGeral.PastaInstalacaoCALTETEC();
            if (!Directory.Exists(PastaBase + "Content"))
            {
                Directory.CreateDirectory(PastaBase + "Content");
            }

            CriarContent("Arial.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.Arial));
            CriarContent("MeuEfeito.xnb", System.Text.Encoding.GetEncoding(1252).GetString(global::CALTETEC.Properties.Resources.MeuEfeito));
        }

        private static void CriarContent(string NomeTextura, string Conteudo)
        {
            string PastaBase = UsoGeral.PastaInstalacaoCALTETEC();
            // Existing Content files are kept as they are, as with cursors and textures.
            if (!File.Exists(PastaBase + "Content/" + NomeTextura))
            {
                StreamWriter sw = new StreamWriter(PastaBase + "Content/" + NomeTextura, false, System.Text.Encoding.GetEncoding(1252));

                sw.Write(Conteudo);
                sw.Dispose();
                sw = null;
            }
        }

        /// <summary>
        /// Restarta o sistema como usuário administrador
        /// </summary>        
        public static bool Restartar(e_Restartar Comando)
        {
            // PS is both the initial value and the default branch, so SolicitarSerial and any
            // value outside the enum pass PS.
            string Parametros = "PS";
            switch (Comando)
            {
                case e_Restartar.DigitarSerial:
                    Parametros = "CS";
                    break;
                case e_Restartar.RemoverLicenca:
                    Parametros = "RVL";
                    break;
                default:
                    Parametros = "PS";
                    break;
            }


            // Nothing is launched unless the user answers Yes. The title and text come from
            // Idiomas lookups by key against CALTETEC.Constantes.Gerais.
            if (MessageBox.Show(Idiomas.RetornaMensagem("programaprecisareiniciarparaacao", typeof(CALTETEC.Constantes.Gerais)), Idiomas.RetornaMensagem("reiniciar", typeof(CALTETEC.Constantes.Gerais)), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                // Relaunches the same executable with the command code as its only argument.
                ProcessStartInfo startInfo = new ProcessStartInfo(Application.ExecutablePath, Parametros);
                startInfo.UseShellExecute = true;
                // The runas verb asks Windows to start the process elevated, which brings up the
                // UAC prompt. A verb is honoured only with UseShellExecute set to true.
                startInfo.Verb = "runas";
                // If the user declines elevation, Process.Start throws a Win32Exception, which
                // this method does not catch.
                Process.Start(startInfo);

                // true means only that the new process was started. The current process keeps
                // running, and closing it is left to the caller.
                return true;
            }

            return false;
        }

        #endregion
    }
}
