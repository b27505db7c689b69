using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

// Mono's Windows Forms has one X11 driver for the process: windows on two UI threads at once crash it.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace CALTETEC.Tests
{
    /// <summary>
    /// Runs the program's code as a user would on the UI thread, answering its modal windows.
    /// </summary>
    internal static class Janelas
    {
        /// <summary>
        /// Runs Acao on a new STA thread; every modal window that opens meanwhile (message boxes
        /// and dialogs) is answered with the result that Resposta gives for it.
        /// </summary>
        public static void Executar(Func<Form, DialogResult> Resposta, Action Acao)
        {
            List<Form> Respondendo = new List<Form>();
            Exception Erro = null;
            Thread T = new Thread(() =>
            {
                System.Windows.Forms.Timer Relogio = new System.Windows.Forms.Timer { Interval = 50 };
                Relogio.Tick += (s, e) =>
                {
                    Form Ultima = null;
                    foreach (Form F in Application.OpenForms)
                        if (F.Modal && F.Visible)
                            Ultima = F;
                    if (Ultima != null && !Respondendo.Contains(Ultima))
                    {
                        // Answered from the message loop, not from inside the tick, so that a
                        // window the answer opens is answered in turn.
                        Respondendo.Add(Ultima);
                        Ultima.BeginInvoke(new Action(() =>
                        {
                            DialogResult R = Resposta(Ultima);
                            if (R != DialogResult.None)
                                Ultima.DialogResult = R;
                            Respondendo.Remove(Ultima);
                        }));
                    }
                };
                Relogio.Start();
                try { Acao(); }
                catch (Exception Ex) { Erro = Ex; }
                finally { Relogio.Stop(); Relogio.Dispose(); }
            });
            T.SetApartmentState(ApartmentState.STA);
            T.Start();
            T.Join();
            if (Erro != null)
                throw new Exception(Erro.Message, Erro);
        }

        public static void Executar(DialogResult Resposta, Action Acao)
        {
            Executar(F => Resposta, Acao);
        }

        /// <summary>
        /// Lets queued window messages, timers and BeginInvoke calls run until Condicao holds.
        /// </summary>
        public static bool Esperar(Func<bool> Condicao, int Milissegundos = 10000)
        {
            DateTime Fim = DateTime.Now.AddMilliseconds(Milissegundos);
            while (!Condicao() && DateTime.Now < Fim)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return Condicao();
        }
    
        /// <summary>
        /// Answers a file dialog as a user types Caminho in its name box and presses Open/Save.
        /// </summary>
        public static DialogResult Arquivo(Form Dialogo, string Caminho)
        {
            foreach (Control C in Dialogo.Controls)
                if (C is ComboBox && ((ComboBox)C).DropDownStyle != ComboBoxStyle.DropDownList)
                    C.Text = Caminho;
            foreach (Control C in Dialogo.Controls)
                if (C is Button && C.Text != "Cancel" && C.Text != "Help")
                {
                    ((Button)C).PerformClick();
                    break;
                }
            return DialogResult.None;
        }

        /// <summary>
        /// Calls a form's private event handler as its control would.
        /// </summary>
        public static void Clicar(object Alvo, string Metodo)
        {
            for (Type Tipo = Alvo.GetType(); Tipo != null; Tipo = Tipo.BaseType)
            {
                MethodInfo M = Tipo.GetMethod(Metodo, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (M != null)
                {
                    M.Invoke(Alvo, new object[] { Alvo, EventArgs.Empty });
                    return;
                }
            }
            throw new MissingMethodException(Alvo.GetType().Name, Metodo);
        }

        public static T Campo<T>(object Alvo, string Nome)
        {
            for (Type Tipo = Alvo.GetType(); Tipo != null; Tipo = Tipo.BaseType)
            {
                FieldInfo F = Tipo.GetField(Nome, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (F != null)
                    return (T)F.GetValue(Alvo);
            }
            throw new MissingFieldException(Alvo.GetType().Name, Nome);
        }
    }
}
