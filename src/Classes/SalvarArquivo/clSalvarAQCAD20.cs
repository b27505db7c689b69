/*
 * Writes signals to a text file on a background thread. The file starts with a version header,
 * then one CHANNEL section per signal holding its channel settings and markers, then a POINTS
 * table with one tab-separated column per signal. Salvar returns immediately. Salvando reports
 * progress and status through the callbacks and finishes by raising exactly one of the error,
 * cancelled or completed notifications. On error or cancellation it deletes the partly written
 * file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using CALTETEC.Classes.Calculos.Basicos.Experimento;

namespace CALTETEC.Classes.SalvarArquivo
{
    class clSalvarAQCAD20 : clBaseSalvar, IDisposable
    {
        public clSalvarAQCAD20(List<pltSinal> Sinais)
            : base(Sinais)
        {

        }

        /// <summary>
        /// The path and callbacks are stored in fields before the thread starts, because Salvando
        /// reads them from those fields.
        /// </summary>
        public override void Salvar(string Caminho, d_IntGeralHandler Porcentagem, d_StringGeralHandler Texto)
        {
            _Caminho = Caminho;
            _Porcentagem = Porcentagem;
            _Texto = Texto;

            System.Threading.Thread thread = new System.Threading.Thread(Salvando);
            thread.Start();
        }

        /// <summary>
        /// When _Sinais is null no file is created at all, yet progress still reaches 100 and the
        /// save is reported as completed.
        /// </summary>
        private void Salvando()
        {
            Exception Erro = null;

            if (_Sinais != null)
            {
                _Abortar = false;
                
                bool Primeiro = true;
                int totalTrechos = 0;
                string Texto = "";

                ulong totalPontos = 0;

                ulong atuPonto = 0;
                ulong totalPontosPor = 0;

                int Porcentagem = 0;

                // One cursor per signal tracks its current segment (Trecho), sub-array
                // (Seguimento), index within it and whether it has finished. totalTrechos counts
                // the signals that still have points to write.
                clDadosExport[] Dados = new clDadosExport[_Sinais.Count];

                FileStream fs = null;
                StreamWriter sw = null;

                for (int x = 0; x < Dados.Length; x++)
                {
                    Dados[x] = new clDadosExport();
                }

                totalTrechos = Dados.Length;

                try
                {
                    fs = new FileStream(_Caminho, FileMode.Create);
                    sw = new StreamWriter(fs);

                    #region Preparando
                    if (_Texto != null)
                    {
                        _Texto.Invoke(CALTETEC.Constantes.Idiomas.Idiomas.RetornaMensagem("preparandodados", typeof(CALTETEC.Constantes.Gerais)));
                    }

                    for (int x1 = 0; x1 < _Sinais.Count; x1++)
                    {
                        totalPontos += (ulong)_Sinais[x1].MarcacoesOriginais.Count;
                        for (int x2 = 0; x2 < _Sinais[x1].TrechoMemoria.Count; x2++)
                        {
                            totalPontos += (ulong)_Sinais[x1].TrechoMemoria[x2].TotalPontos;
                        }
                    }

                    // Sets the number of items per one percent of progress, where items are
                    // markers plus points. For example, 1000 items gives 10, so every 10 written
                    // items adds 1 to Porcentagem. With fewer than 100 items this value is 0,
                    // which atuPonto never equals after being incremented, so only the final 100
                    // is reported.
                    totalPontosPor = (ulong)((float)totalPontos * 0.01f);
                    #endregion
                    #region Cabeçalho
                    if (_Texto != null)
                    {
                        _Texto.Invoke(CALTETEC.Constantes.Idiomas.Idiomas.RetornaMensagem("salvandocabecalho", typeof(CALTETEC.Constantes.Gerais)));
                    }

                    sw.WriteLine("Version: 2.0");
                    // The separator of the current culture is recorded because every number below
                    // is formatted with that culture.
                    sw.WriteLine("Decimal Separator: " + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                    #endregion

                    #region Marcações
                    if (_Texto != null)
                    {
                        _Texto.Invoke(CALTETEC.Constantes.Idiomas.Idiomas.RetornaMensagem("salvandomarcacoes", typeof(CALTETEC.Constantes.Gerais)));
                    }

                    for (int x1 = 0; x1 < _Sinais.Count; x1++)
                    {
                        sw.WriteLine();
                        sw.WriteLine("[CHANNEL" + x1.ToString() + "]");
                        sw.WriteLine("Title: " + _Sinais[x1].CanalArquivo.Titulo);
                        sw.WriteLine("Unit: " + _Sinais[x1].CanalArquivo.UnidadeMedida);
                        sw.WriteLine("Zero Value Volts: " + _Sinais[x1].CanalArquivo.ZeroValueVolts.ToString("##0.000"));
                        sw.WriteLine("Value Volts: " + _Sinais[x1].CanalArquivo.ValueVolts.ToString("##0.000"));
                        sw.WriteLine("Gain: " + _Sinais[x1].CanalArquivo.Gain.ToString("##0.000"));
                        
                        for (int x2 = 0; x2 < _Sinais[x1].MarcacoesOriginais.Count; x2++)
                        {
                            sw.WriteLine();
                            sw.WriteLine("Time: " + _Sinais[x1].MarcacoesOriginais[x2].Tempo.ToString("0"));
                            sw.WriteLine("Description: " + _Sinais[x1].MarcacoesOriginais[x2].TextoOriginal);
                            // The Drug line is written only for markers flagged Droga.
                            if (_Sinais[x1].MarcacoesOriginais[x2].Droga)
                            {
                                sw.WriteLine("Drug");
                            }

                            atuPonto++;

                            if (atuPonto == totalPontosPor)
                            {
                                Porcentagem++;
                                atuPonto = 0;
                                if (_Porcentagem != null)
                                {
                                    _Porcentagem.Invoke(Porcentagem);
                                }
                            }
                        }
                        // _Abortar is checked after each channel's markers and before each row of
                        // points; the rest of the file is not written once it is set.
                        if (_Abortar)
                        {
                            break;
                        }
                    }
                    #endregion

                    #region Pontos
                    if (_Texto != null)
                    {
                        _Texto.Invoke(CALTETEC.Constantes.Idiomas.Idiomas.RetornaMensagem("salvandopontos", typeof(CALTETEC.Constantes.Gerais)));
                    }

                    sw.WriteLine();
                    sw.WriteLine("[POINTS]");
                    while (!_Abortar && totalTrechos > 0)
                    {
                        for (int x1 = 0; x1 < _Sinais.Count; x1++)
                        {
                            // Columns are joined with " \t". The first row reads TrechoMemoria[0]
                            // of every signal, so each signal needs at least one segment.
                            if (x1 > 0)
                            {
                                Texto += " \t";
                            }
                            if (Primeiro)
                            {
                                Texto = Texto + "Interval: " + _Sinais[x1].TrechoMemoria[0].Interval.ToString("##0.000") + " ms";
                            }
                            else if (!Dados[x1].Terminado)
                            {
                                // When a signal enters a new segment, its cell holds "Time:
                                // <start> ms" instead of a value, and its points resume on the
                                // following row.
                                if (Dados[x1].NovoTrecho)
                                {
                                    Texto = Texto + "Time: " + _Sinais[x1].TrechoMemoria[Dados[x1].Trecho].TempoInicial.ToString("0") + " ms";
                                    Dados[x1].NovoTrecho = false;
                                }
                                else
                                {
                                    Texto = Texto + _Sinais[x1].TrechoMemoria[Dados[x1].Trecho]._Pontos[Dados[x1].Seguimento][Dados[x1].Index].Position.Y.ToString("##0.000");

                                    atuPonto++;

                                    if (atuPonto == totalPontosPor)
                                    {
                                        Porcentagem++;
                                        atuPonto = 0;
                                        if (_Porcentagem != null)
                                        {
                                            _Porcentagem.Invoke(Porcentagem);
                                        }
                                    }

                                    Dados[x1].Index++;
                                    // Advances the cursor by one point, rolling over to the next
                                    // sub-array and then to the next segment. When the segment
                                    // count is passed, the signal is marked finished and
                                    // contributes only an empty cell to later rows.
                                    if (Dados[x1].Index == _Sinais[x1].TrechoMemoria[Dados[x1].Trecho]._Pontos[Dados[x1].Seguimento].Length)
                                    {
                                        Dados[x1].Index = 0;
                                        Dados[x1].Seguimento++;
                                        if (Dados[x1].Seguimento == _Sinais[x1].TrechoMemoria[Dados[x1].Trecho]._Pontos.Count)
                                        {
                                            Dados[x1].Seguimento = 0;
                                            Dados[x1].Trecho++;
                                            Dados[x1].NovoTrecho = true;
                                            Dados[x1].Terminado = Dados[x1].Trecho == _Sinais[x1].TrechoMemoria.Count;
                                            if (Dados[x1].Terminado)
                                            {
                                                totalTrechos--;
                                            }
                                        }
                                    }

                                }
                            }
                        }
                        // Trailing tabs are trimmed from each row. The loop ends once every signal
                        // has finished.
                        sw.WriteLine(Texto.TrimEnd('\t'));
                        Texto = "";
                        Primeiro = false;
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    Erro = ex;
                }

                #region Fechando
                // The writer is closed first. An error while closing is kept only when no earlier
                // error exists, while errors closing the FileStream are ignored.
                if (sw != null)
                {
                    try
                    {
                        sw.Flush();
                        sw.Close();
                        sw.Dispose();
                    }
                    catch (Exception ex)
                    {
                        if (Erro == null)
                        {
                            Erro = ex;
                        }
                    }
                }
                sw = null;
                if (fs != null)
                {
                    try
                    {
                        fs.Close();
                        fs.Dispose();
                    }
                    catch
                    {
                    }
                }
                fs = null;
                #endregion
            }

            // 100 percent is reported in every case, including errors and cancellation.
            if (_Porcentagem != null)
                _Porcentagem.Invoke(100);

            if (Erro != null)
            {
                try
                {
                    // The partly written file is deleted before the error is raised; a failure to
                    // delete is ignored.
                    File.Delete(_Caminho);
                }
                catch
                {

                }
                InvokeOnErro(Erro);

                return;
            }

            // A cancelled save also deletes the file and raises the cancelled notification instead
            // of the completed one.
            if (_Abortar)
            {
                try
                {
                    File.Delete(_Caminho);
                }
                catch
                {

                }

                InvokeOnCancelado();

                return;
            }

            InvokeOnConcluido();
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
