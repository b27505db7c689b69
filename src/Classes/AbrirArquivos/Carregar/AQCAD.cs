/*
 * Loads an acquisition text file into per-channel marker and point collections, and handles two
 * layouts: one whose first line begins with "version" and an older one. Processar peeks at the
 * first line and hands off to the matching parser. Both parsers first read a header of channels
 * and markers, then a tab-separated points section in which each column is one channel. With
 * Integridade true a parser only measures each channel's segments into _DadosDeCadaCanais and then
 * empties _Canais. With it false it fills segments in _Canais, pre-sized from the per-channel
 * segment sizes in the Experimento argument. Status text and progress go out through the Base
 * delegates along the way.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CALTETEC.Classes.AbrirArquivos.Memoria;
using CALTETEC.Constantes.Idiomas;
using CALTETEC.Constantes;
using CALTETEC.Classes.Marcacoes;


namespace CALTETEC.Classes.AbrirArquivos.Carregar
{
    /// <summary>
    /// Implementa a Classe para carregar os dados de um arquivo AQCAD
    /// </summary>
    class AQCAD : Base
    {

        public override void AbrirArquivo(string Caminho) 
        {
            base.AbrirArquivo(Caminho);
        }

        #region Construtor
        /// <summary>
        /// Passes the status, progress and progress-style delegates and the node path straight to
        /// Base, which creates the channel collection from that path.
        /// </summary>
        public AQCAD (Suporte.EscreverEstatusHandler EscreverEstatus,Suporte.ProgressaoHandler Progressao, Suporte.EstiloProgressaoHanlder TipoProgressao, string CaminhoNode) 
            :base(EscreverEstatus,Progressao,TipoProgressao, CaminhoNode){ }
        #endregion

        /// <summary>
        /// Processa o arquivo AQCAD, primeiro tenta o AQCAD20, se não conseguir ler será feita a leitura pelo modo AQCAD old mode.
        /// </summary>
        /// <param name="Experimento">Informações do Experimento</param>
        /// <param name="Integridade">Indica se está sendo verificada a integridade ou se é o carregamento da memoria</param>
        override public void Processar(DadosExperimento Experimento,bool Integridade) 
        {
            string Linha = "";
            // Reads only the first line to pick the layout, then sets the underlying stream back
            // to position 0 before dispatching.
            Linha = _Ler.ReadLine();
            _Ler.BaseStream.Position = 0;

            // A first line starting with "version" in any letter case selects the newer parser; an
            // empty file (null line) or any other first line falls back to the old layout.
            if (Linha != null && Linha.ToLower().IndexOf("version") == 0)
            {
                ProcessarAQCAD20(Experimento, Integridade);
            }
            else
            {
                ProcessarAQCAD(Experimento, Integridade);
            }
        }

        /// <summary>
        /// Processa o antigo arquivo AQCAD
        /// </summary>
        /// <param name="Experimento">Informações do Experimento</param>
        /// <param name="Integridade">Indica se está sendo verificada a integridade ou se é o carregamento da memoria</param>
        private void ProcessarAQCAD(DadosExperimento Experimento,bool Integridade)
        {
            string TextoCompleto = ""; //Linha que está sendo carregada
            DadosMarcacao MarcacaoCorrente = null; //Marcação que está sendo carregado
            CanaisArquivo CanalCorrente = null;
            int NumeroCanalAnterior = 0;
            int NumeroCanalTemp = 0;
            string[] aux;
            string[] Valores;
            long TotalLinhas = 0; //Total de Linhas
            long LinhasProcessadas = 0; //Linhas que já foram processadas
            float FatorMultiply = 0;
            int PorcentagemCorrente = 0;
            bool PrimeiroValor = true;
            byte TotalCanaisIncompletos = 0;

            _TotalCanais = 0; 

            // Per-channel loading state (current segment, position inside it, interval, high-speed
            // flag, accumulated time), indexed by data column; it stays empty until the first data
            // line fixes the channel count.
            AuxiliarCarregarCanal.s_DadosCarregando[] DadosInicial = new AuxiliarCarregarCanal.s_DadosCarregando[0] { };
            float ValorStr = 0;
            float XStr = 0;      

            // Returns without loading anything when either the reader or the file stream field is
            // unset.
            if (_Ler == null || _Arquivo == null)
            {
                return;
            }

            //Calcula o Total de Linhas e o Fator de Incremento para Atualizar a tela

            System.Text.RegularExpressions.Regex Expressao = new System.Text.RegularExpressions.Regex(@"[[PONTOS]]");

            aux = Expressao.Split(this._Ler.ReadToEnd());

            Expressao = new System.Text.RegularExpressions.Regex("\r\n");

            if (aux.Length == 1)
            {
                TotalLinhas = Expressao.Split(aux[0]).Length;
            }
            else if (aux.Length == 2)
            {
                TotalLinhas = Expressao.Split(aux[1]).Length;
            }

            _Ler.BaseStream.Position = 0;
            // The line count used for progress comes from splitting the whole file on CRLF;
            // FatorMultiply is 1% of it, so a 5,000-line file gets a step of 50 lines between
            // progress updates.
            TotalLinhas = Expressao.Split(this._Ler.ReadToEnd()).Length;
            FatorMultiply = TotalLinhas * 0.01F;

            Expressao = null;
            aux = new string[] { };


            // Runs after the whole-file text and its split arrays are dropped, so those large
            // strings can be reclaimed before parsing starts.
            GC.Collect();


            //Reposiciona no Inicio do Arquivo
            _Ler.BaseStream.Position = 0;
            AtualizarProgressao(0);
            _AlterarEstilo(ProgressBarStyle.Blocks);
            Escrever(Idiomas.RetornaMensagem("processandomarcacoes", typeof(Gerais)));

            while (!_Ler.EndOfStream)
            {
                TextoCompleto = _Ler.ReadLine();
                // Because && binds tighter than ||, a marker boundary is either a "[canal" line,
                // or a blank line that ends a marker whose Letra text is already set.
                if (TextoCompleto.Trim().ToLower().StartsWith("[canal") || TextoCompleto.Trim() == "" && MarcacaoCorrente != null && MarcacaoCorrente.TextoOriginal != "")
                {
                    // The finished marker goes into the current channel only when loading into
                    // memory; in integrity mode markers are dropped. On the first "[canal" line
                    // there is no marker yet, so nothing is added.
                    if (MarcacaoCorrente != null && !Integridade)
                    {
                        CanalCorrente.Marcacoes.Add(MarcacaoCorrente);
                    }

                    MarcacaoCorrente = new DadosMarcacao();

                    if (TextoCompleto.Trim().ToLower().StartsWith("[canal"))
                    {
                        _TotalCanais++;

                        // The channel number is whatever remains after removing "[canal" and "]",
                        // so "[Canal 3]" gives 3; non-numeric text makes Convert throw and ends
                        // the load.
                        NumeroCanalTemp = System.Convert.ToInt32(TextoCompleto.ToLower().Replace("[canal", "").Replace("]", "").Trim());

                        // A new channel object is only created when the number read differs from
                        // the previous one, or when no channel exists yet.
                        if (CanalCorrente == null || NumeroCanalTemp != NumeroCanalAnterior)
                        {
                            CanalCorrente = new CanaisArquivo();

                            if (!Integridade)
                            {
                                _Canais.Add(CanalCorrente);
                            }
                        }
                        NumeroCanalAnterior = NumeroCanalTemp;
                    }
                }
                else
                {
                    // Index 1 matches a line such as "[PONTOS]", whose bracket comes first; the
                    // break ends the marker loop and leaves the reader on the first line after
                    // that header.
                    if (TextoCompleto.ToLower().IndexOf("pontos") == 1)
                    {                        
                        LinhasProcessadas += 1;
                        break;                        
                    }
                    else
                    {
                        // The prefix test ignores letter case, but only the exact text "Letra:" is
                        // removed from the stored value.
                        if (TextoCompleto.Length >= 6 && TextoCompleto.ToLower().Substring(0, 6) == "letra:")
                        {
                            MarcacaoCorrente.TextoOriginal = TextoCompleto.Replace("Letra:", "").Trim();
                        }
                        else if (TextoCompleto.Length >= 6 && TextoCompleto.ToLower().Substring(0, 6) == "tempo:")
                        {
                            double TempoTemp = 0;
                            try
                            {
                                // An unparsable time becomes 0 instead of stopping the load.
                                TempoTemp = System.Convert.ToInt64(TextoCompleto.Replace("Tempo:", "").Trim());
                            }
                            catch { TempoTemp = 0; }
                            MarcacaoCorrente.Tempo = (float)TempoTemp;
                        }
                        else if (TextoCompleto.Length >= 12 && TextoCompleto.ToLower().Substring(0, 12) == "observações:")
                        {
                            MarcacaoCorrente.Observacao = TextoCompleto.Replace("Observações:", "").Trim();
                        }
                        else
                            if (MarcacaoCorrente != null && TextoCompleto.Length >= 7 && TextoCompleto.ToLower().Substring(0, 7) != "número:")
                            {
                                MarcacaoCorrente.Observacao += "\r\n" + TextoCompleto;
                            }
                    }
                }
                LinhasProcessadas += 1;
                // The (int) guard skips progress updates when the file has fewer than 100 lines,
                // since the step would be 0 and the modulo would divide by zero.
                if ((int)FatorMultiply > 0 && LinhasProcessadas % (int)FatorMultiply == 0)
                {
                    PorcentagemCorrente = (int)((100F / TotalLinhas) * LinhasProcessadas);
                    AtualizarProgressao(PorcentagemCorrente);
                }
            }
            //-------------------------------------------------------------------------------------------//
            //------------------------------Fim Processando as Marcações-------------------------------//
            //-------------------------------------------------------------------------------------------//

            Escrever(Idiomas.RetornaMensagem("processandopontos", typeof(Gerais)));

            System.Text.RegularExpressions.Regex Separador = new Regex(@"\t");

            while (!_Ler.EndOfStream)
            {

                TextoCompleto = _Ler.ReadLine();

                // Only lines with an "@" after the first character are point lines; each tab field
                // has the form step@value.
                if (TextoCompleto.IndexOf("@") > 0)
                {
                    if (PrimeiroValor) //Essa Estrutura é apenas para o primeiro valor.
                    {
                        
                        // The first point line fixes the channel count from its number of tab
                        // fields, and both collections are padded to that count so every column
                        // has a channel and an information slot.
                        TotalCanaisIncompletos = (byte)Separador.Split(TextoCompleto).Length;

                        while (_Canais.Count < TotalCanaisIncompletos)
                        {
                            _Canais.Add(new CanaisArquivo());
                            _DadosDeCadaCanais.Add(new ColecaoInfExperimento.Informacoes());
                        }

                        DadosInicial = new AuxiliarCarregarCanal.s_DadosCarregando[TotalCanaisIncompletos];
                        _TotalCanais = TotalCanaisIncompletos;

                        if (!Integridade)
                        {
                            // In memory mode, each channel's segments are created up front with
                            // the point counts given in Experimento, so the loop below only fills
                            // existing segments.
                            for (int i = 0; i < _Canais.Count; i++)
                            {
                                for (int i2 = 0; i2 < Experimento.InformacoesExperimento[i].TotalPontosTrecho.Length; i2++)
                                {
                                    _Canais[i].Trechos.Add(new TrechoMemoria(Experimento.InformacoesExperimento[i].TotalPontosTrecho[i2], Experimento.InformacoesExperimento[i].Calculo));
                                }
                            }
                        }

                    
                        PrimeiroValor = false;
                    }

                    aux = Separador.Split(TextoCompleto);
                    for (int i = 0; i < aux.Length; i++)
                    {
                        // Fields that do not split into exactly two parts around "@" are skipped,
                        // and their channel's position does not advance.
                        Valores = aux[i].Split(new string[] { "@" }, StringSplitOptions.None);
                        if (Valores.Length == 2)
                        {
                            ValorStr = System.Convert.ToSingle(Valores[0]);
                            XStr = System.Convert.ToSingle(Valores[1]);

                            if (!Integridade)
                            {
                                TrechoMemoria Trecho = _Canais[i].Trechos[DadosInicial[i].Trecho];

                                // A point stays in the current segment while the interval is still
                                // unknown, while its step equals the interval, or while the
                                // channel is high-speed (interval below 1) and the step is 1 or
                                // more. Example: steps 0, 10, 10, 50 put three points in segment
                                // 0, and then 50 opens segment 1.
                                if (DadosInicial[i].Intervalo == 0 || ValorStr == DadosInicial[i].Intervalo || (ValorStr >= 1F && DadosInicial[i].AltaVelocidade))
                                {
                                    if (DadosInicial[i].Posicao == 1)
                                    {
                                        // The second point (position 1) fixes the channel interval
                                        // from its step and marks the channel high-speed when that
                                        // step is below 1.
                                        DadosInicial[i].Intervalo = ValorStr;
                                        DadosInicial[i].AltaVelocidade = ValorStr < 1F;
                                        Trecho.Interval = DadosInicial[i].Intervalo;
                                    }
                                    else if (DadosInicial[i].Posicao == 0)
                                    {
                                        // The first point of segment 0 takes its start time from
                                        // the experiment's start-time table.
                                        Trecho.TempoInicial = Experimento.InformacoesExperimento[i].TempoInicialTrechos[DadosInicial[i].Trecho];
                                    }

                                    Trecho.Add(XStr);
                                }
                                else
                                {
                                    // A step that breaks the interval starts the next segment.
                                    // Position goes back to 0 and is incremented to 1 below, so
                                    // the following point re-reads the interval.
                                    DadosInicial[i].Posicao = 0;
                                    DadosInicial[i].Trecho++;
                                    Trecho = _Canais[i].Trechos[DadosInicial[i].Trecho];
                                    Trecho.Add(XStr);
                                    Trecho.TempoInicial = Experimento.InformacoesExperimento[i].TempoInicialTrechos[DadosInicial[i].Trecho];
                                    Trecho.Interval = DadosInicial[i].Intervalo;
                                }
                            }
                            else
                            {
                                // Integrity mode records segment metadata instead of values. At
                                // position 0 the step is stored as the first start time, and at
                                // position 1 it becomes the interval. Any later step that differs
                                // from the interval stores the cumulative point count and a start
                                // time equal to that step plus the time accumulated so far.
                                if (DadosInicial[i].Intervalo == 0 || (ValorStr != DadosInicial[i].Intervalo && !DadosInicial[i].AltaVelocidade))
                                {
                                    if (DadosInicial[i].Intervalo == 0)
                                    {
                                        if (DadosInicial[i].Posicao == 1)
                                        {
                                            DadosInicial[i].Intervalo = ValorStr;
                                        }
                                        else if (DadosInicial[i].Posicao == 0)
                                        {
                                            _DadosDeCadaCanais[i].AdicionarArray(ValorStr);
                                        }
                                    }
                                    else if (ValorStr != DadosInicial[i].Intervalo)
                                    {
                                        _DadosDeCadaCanais[i].AdicionarArray(DadosInicial[i].Posicao); //Total de Pontos
                                        _DadosDeCadaCanais[i].AdicionarArray(ValorStr + DadosInicial[i].XAnterior); //Tempo Inicial
                                    }
                                }
                                // XAnterior sums every step of the channel, so it holds the
                                // elapsed time used to compute later segment start times.
                                DadosInicial[i].XAnterior += ValorStr;
                            }
                            DadosInicial[i].Posicao++;
                        }
                    }
                }
                LinhasProcessadas += 1;
                // Percent is clamped to 100 because the line count can overshoot the CRLF-based
                // total.
                if (LinhasProcessadas % FatorMultiply == 0)
                {
                    PorcentagemCorrente = (int)((100F / TotalLinhas) * LinhasProcessadas);
                    if (PorcentagemCorrente > 100) { PorcentagemCorrente = 100; }
                    AtualizarProgressao(PorcentagemCorrente);
                }
            }
            //-------------------------------------------------------------------------//
            //-----------------Fim Processando Dados do Arquivo------------------------//
            //-------------------------------------------------------------------------//
            if (Integridade)
            {
                // A channel with one more start time than counts still needs its last segment
                // closed, so its final cumulative position is appended.
                for (int i = 0; i < _DadosDeCadaCanais.Count; i++)
                {
                    if (_DadosDeCadaCanais[i].TotalPontosTrecho.Length < _DadosDeCadaCanais[i].TempoInicialTrechos.Length)
                    {
                        _DadosDeCadaCanais[i].AdicionarArray(DadosInicial[i].Posicao);
                    }
                }

                long TotalPontosTemp = 0;
                // The stored counts are cumulative positions and are turned into per-segment
                // counts. Example: 100, 250, 400 become 100, 150, 150, because each entry has the
                // running total of the earlier ones subtracted.
                for (int i = 0; i < _DadosDeCadaCanais.Count; i++)
                {
                    TotalPontosTemp = 0;
                    for (int i2 = 0; i2 < _DadosDeCadaCanais[i].TotalPontosTrecho.Length; i2++)
                    {
                        _DadosDeCadaCanais[i].TotalPontosTrecho[i2] -= TotalPontosTemp;
                        TotalPontosTemp += _DadosDeCadaCanais[i].TotalPontosTrecho[i2];
                    }
                }
            }
            AtualizarProgressao(100);
            Escrever("Finalizando...");
            // The channel count is taken from _Canais before integrity mode clears it, so
            // TotalCanais still reports it afterwards.
            _TotalCanais = _Canais.Count;

            Escrever(Idiomas.RetornaMensagem("liberandomemoria", typeof(Gerais)));
            aux = null;
            Valores = null;
            DadosInicial = null;
            Separador = null;
            if (Integridade) //Caso esteja  carregando só verificando a Integridade do Arquivo
            {
                // Integrity mode leaves no channels loaded; only _DadosDeCadaCanais keeps its
                // results.
                _Canais.Clear();
                MarcacaoCorrente = null;
            }
            GC.Collect();
            Escrever();
        }

        /// <summary>
        /// Processa o novo arquivo AQCAD.
        /// </summary>
        /// <param name="Experimento">Informações do Experimento</param>
        /// <param name="Integridade">Indica se está sendo verificada a integridade ou se é o carregamento da memoria</param>
        private void ProcessarAQCAD20(DadosExperimento Experimento, bool Integridade) 
        {
            // The path is copied first because FecharArquivo clears _CaminhoArquivo and closes the
            // base reader; this parser reads through its own reader opened on that path.
            string CaminhoArquivo = _CaminhoArquivo;

            FecharArquivo();

            System.IO.FileInfo Info = new System.IO.FileInfo(CaminhoArquivo);
            // Code page 1252 maps each character to one byte, which keeps the character count used
            // for progress in line with the file length in bytes.
            System.IO.StreamReader Ler = new System.IO.StreamReader(CaminhoArquivo, Encoding.GetEncoding(1252));

            string Linha = "";
            CanaisArquivo CanalAtual = null;
            DadosMarcacao MarcacaoAtual = null;
            string SeparadorArquivo = "";
            // TotalLinhasTemp holds the next percent that triggers a progress update, so 0% is not
            // reported again.
            long TotalBytes = 0, TotalLinhasTemp = 1, CorrenteTotalBytes = 0;
            float FatorAumento;
            bool Fim = false;
            s_Posicoes[] Posicao;
            string[] Valores;
            float ValorLido;
            bool PrimeiroValor = true;
            bool Aux = false;

            // Percent per byte of file. Example: a 10,000-byte file gives 0.01, so 250 bytes read
            // means 2%.
            FatorAumento = 100F / Info.Length;
            Info = null;

            AtualizarProgressao(0);
            _AlterarEstilo(ProgressBarStyle.Blocks);
            Escrever(Idiomas.RetornaMensagem("processandomarcacoes", typeof(Gerais)));
            // Fim is set by the "[points]" line, which ends the header loop and leaves the reader
            // at the first points line.
            while (!Ler.EndOfStream && !Fim)
            {
                Linha = Ler.ReadLine();
                ////////////////////////
                //Lista de Verificação//
                ////////////////////////
                if (Linha.ToLower().IndexOf("decimal separator") == 0)
                {
                    // Skips "decimal separator" (17 characters) plus one separating character; the
                    // rest is the file's decimal mark, later replaced by the machine's own before
                    // parsing numbers.
                    SeparadorArquivo = Linha.Substring(18, Linha.Length - 18).Trim();
                }
                else if (Linha.StartsWith("*"))
                {
                    Aux = true;
                }
                else if (Aux)
                {
                    if (Linha.ToLower().StartsWith("[datetime]"))
                    {
                        Aux = false;
                    }
                }
                else if (Linha.ToLower().IndexOf("channel") == 1)
                {
                    if (Linha.ToLower().IndexOf("channel") == 1)
                    {
                        if (MarcacaoAtual != null && !Integridade) // Se existe uma Marcação Preenchida coloca ela na coleção
                        {
                            CanalAtual.Marcacoes.Add(MarcacaoAtual);
                        }

                        if (CanalAtual != null) // Se existe um Canal Preenchido coloca ele na coleção
                        {
                            _Canais.Add(CanalAtual);
                        }

                        CanalAtual = new CanaisArquivo();
                        MarcacaoAtual = null;
                    }
                }
                else if (Linha.ToLower().IndexOf("time") == 0)
                {
                    if (MarcacaoAtual != null && !Integridade) // Se já exite um tempo resgatado coloca ele na coleção
                    {
                        CanalAtual.Marcacoes.Add(MarcacaoAtual);
                    }

                    MarcacaoAtual = new DadosMarcacao();
                    // A marker time is parsed with the machine's culture, after replacing the
                    // file's separator when one was declared.
                    MarcacaoAtual.Tempo = float.Parse(SeparadorArquivo == "" ? Linha.Substring(5, Linha.Length - 5).Trim() : Linha.Substring(5, Linha.Length - 5).Trim().Replace(SeparadorArquivo, _SeparadorDecimal));
                    // Markers are numbered from 1 in channel order, from how many markers the
                    // channel already holds.
                    if (CanalAtual != null)
                    {
                        MarcacaoAtual.Numero = CanalAtual.Marcacoes.Count + 1;
                    }
                }
                else if (Linha.ToLower().IndexOf("title") == 0)
                {
                    if (CanalAtual != null)
                    {
                        // The fixed substring offsets here and below equal the keyword length plus
                        // one separator character: "title" 5+1, "unit" 4+1, "description" 11+1.
                        CanalAtual.Titulo = Linha.Substring(6, Linha.Length - 6).Trim();
                    }
                }
                else if (Linha.ToLower().IndexOf("unit") == 0)
                {
                    if (CanalAtual != null)
                    {
                        CanalAtual.UnidadeMedida = Linha.Substring(5, Linha.Length - 5).Trim();
                    }
                }
                else if (Linha.ToLower().IndexOf("description") == 0)
                {
                    if (MarcacaoAtual != null)
                    {
                        MarcacaoAtual.TextoOriginal = Linha.Substring(12, Linha.Length - 12).Trim();
                    }
                }
                else if (Linha.ToLower().IndexOf("drug") == 0)
                {
                    if (MarcacaoAtual != null)
                    {
                        MarcacaoAtual.Droga = true;
                    }
                }
                else if (Linha.ToLower().IndexOf("zero value volts:") == 0)
                {
                    if (CanalAtual != null)
                    {
                        // "zero value volts:" (17 characters) and "value volts:" (12) are matched
                        // at index 0, so the first never triggers the second.
                        CanalAtual.ZeroValueVolts = System.Convert.ToSingle(Linha.Substring(17, Linha.Length - 17).Trim().Replace(SeparadorArquivo,_SeparadorDecimal));
                    }
                }
                else if (Linha.ToLower().IndexOf("value volts:") == 0)
                {
                    if (CanalAtual != null)
                    {
                        CanalAtual.ValueVolts = System.Convert.ToSingle(Linha.Substring(12, Linha.Length - 12).Trim().Replace(SeparadorArquivo, _SeparadorDecimal));
                    }
                }
                else if (Linha.ToLower().IndexOf("gain:") == 0)
                {
                    if (CanalAtual != null)
                    {
                        CanalAtual.Gain = System.Convert.ToSingle(Linha.Substring(5, Linha.Length - 5).Trim().Replace(SeparadorArquivo, _SeparadorDecimal));
                    }
                }
                else if (Linha.ToLower().IndexOf("[points]") == 0)
                {
                    Fim = true;

                    if (MarcacaoAtual != null && CanalAtual != null && !Integridade)
                    {
                        CanalAtual.Marcacoes.Add(MarcacaoAtual);
                    }
                    MarcacaoAtual = null;

                    if (CanalAtual != null)
                    {
                        _Canais.Add(CanalAtual);
                    }
                    CanalAtual = null;
                }

                ///////////////////////
                //Fim Verificação    //
                ///////////////////////
                CorrenteTotalBytes += Linha.Length;
                CalcularPorcentagem(ref CorrenteTotalBytes, ref TotalBytes, FatorAumento, ref TotalLinhasTemp);
                CorrenteTotalBytes += 2; //Correção do Final da Linha
            }

            // One position record per channel, indexed by the tab column of the points section.
            Posicao = new s_Posicoes[_Canais.Count];

            Escrever(Idiomas.RetornaMensagem("processandopontos", typeof(Gerais)));
            while (!Ler.EndOfStream)
            {
                Linha = Ler.ReadLine();
                Valores = Linha.Split(new string[] { "\t" }, StringSplitOptions.None);

                if (PrimeiroValor)
                {
                    PrimeiroValor = false;

                    for (int i = 0; i < _Canais.Count; i++)
                    {
                        // Segment index starts at -1, so the first "time" cell of a column opens
                        // segment 0.
                        Posicao[i].Trecho = -1;
                        _DadosDeCadaCanais.Add(new ColecaoInfExperimento.Informacoes());
                    }

                    if (!Integridade)
                    {
                        for (int i = 0; i < _Canais.Count; i++)
                        {
                            // Channels flagged Calculo in the experiment get a single segment
                            // sized for all their points and store time-value pairs; other
                            // channels get one segment per recorded size.
                            if (!Experimento.InformacoesExperimento[i].Calculo)
                            {
                                for (int i2 = 0; i2 < Experimento.InformacoesExperimento[i].TotalPontosTrecho.Length; i2++)
                                {
                                    _Canais[i].Trechos.Add(new TrechoMemoria(Experimento.InformacoesExperimento[i].TotalPontosTrecho[i2], Experimento.InformacoesExperimento[i].Calculo));
                                }
                            }
                            else
                            {
                                _Canais[i].Trechos.Add(new TrechoMemoria(Experimento.InformacoesExperimento[i].TotalPontos(), true));
                                Posicao[i].Calculo = true;
                            }
                        }
                    }
                }

                for (int i = 0; i < Valores.Length; i++)
                {
                    if (Valores[i].ToLower().IndexOf("interval") == 0)
                    {
                        // An "interval" cell sets the sample step for its column after removing
                        // "ms" and fixing the decimal mark; the offset 9 skips "interval" plus one
                        // character.
                        Posicao[i].Interval = float.Parse(Valores[i].Substring(9, Valores[i].Length - 9).Replace("ms", "").Replace(SeparadorArquivo, _SeparadorDecimal).Trim());
                    }
                    else if (Valores[i].ToLower().IndexOf("time") == 0)
                    {
                        if (!Posicao[i].Calculo)
                        {
                            // A "time" cell opens a new segment. The test skips only the case of
                            // segment 0 with no points yet.
                            if (Posicao[i].Trecho != 0 || Posicao[i].Posicao != 0)
                            {
                                Posicao[i].Tempo = float.Parse(Valores[i].Substring(5, Valores[i].Length - 5).Replace("ms", "").Replace(SeparadorArquivo, _SeparadorDecimal).Trim());

                                // Before moving on, the number of points of the segment just ended
                                // is recorded, then the new start time is recorded and the
                                // position reset.
                                if (Posicao[i].Trecho >= 0 && !Posicao[i].Calculo)
                                {
                                    _DadosDeCadaCanais[i].AdicionarArray(Posicao[i].Posicao);
                                }

                                if (Integridade || !Posicao[i].Calculo || Posicao[i].Trecho == -1)
                                {
                                    Posicao[i].Posicao = 0;
                                    _DadosDeCadaCanais[i].AdicionarArray(Posicao[i].Tempo);
                                    Posicao[i].Trecho++;
                                }

                                if (!Integridade)
                                {
                                    // In memory mode the pre-created segment receives its start
                                    // time and the current interval.
                                    _Canais[i].Trechos[Posicao[i].Trecho].TempoInicial = Posicao[i].Tempo;
                                    _Canais[i].Trechos[Posicao[i].Trecho].Interval = Posicao[i].Interval;
                                }
                            }
                            //Calculo
                            if (_DadosDeCadaCanais[i].TotalPontosTrecho.Length == 5)
                            {
                                // When the first five segments recorded each hold exactly one
                                // point, the column switches to Calculo mode with position 5.
                                // Later "time" cells then only update the time instead of opening
                                // segments.
                                Posicao[i].Calculo = _DadosDeCadaCanais[i].TotalPontosTrecho[0] == 1 && _DadosDeCadaCanais[i].TotalPontosTrecho[1] == 1 && _DadosDeCadaCanais[i].TotalPontosTrecho[2] == 1 && _DadosDeCadaCanais[i].TotalPontosTrecho[3] == 1 && _DadosDeCadaCanais[i].TotalPontosTrecho[4] == 1;

                                if (Posicao[i].Calculo)
                                {
                                    Posicao[i].Posicao = 5;
                                }
                            }
                        }
                        else
                        {
                            // In Calculo mode all values go into one segment, 0, and each "time"
                            // cell just resets the running time.
                            if (Posicao[i].Trecho == -1)
                            {
                                Posicao[i].Trecho = 0;
                            }

                            Posicao[i].Tempo = float.Parse(Valores[i].Substring(5, Valores[i].Length - 5).Replace("ms", "").Replace(SeparadorArquivo, _SeparadorDecimal).Trim());
                        }

                    }
                    else if (Valores[i] != null && Valores[i].Trim() != "")
                    {
                        try
                        {
                            // Any other non-blank cell is a sample value in the file's decimal
                            // format.
                            ValorLido = float.Parse(Valores[i].Replace(SeparadorArquivo, _SeparadorDecimal));

                            if (!Integridade)
                            {
                                // Calculo segments store the running time with each value; others
                                // store the value alone and rely on start time and interval.
                                if (Posicao[i].Calculo)
                                {
                                    _Canais[i].Trechos[Posicao[i].Trecho].Add(Posicao[i].Tempo, ValorLido);
                                }
                                else
                                {
                                    _Canais[i].Trechos[Posicao[i].Trecho].Add(ValorLido);
                                }
                            }
                            // After each value the position grows by one and the running time by
                            // the interval, so Tempo is the time of the next sample.
                            Posicao[i].Posicao++;
                            Posicao[i].Tempo += Posicao[i].Interval;
                        }
                        catch (Exception e) 
                        {
                            // A value that fails to parse or store is shown in a message box and
                            // the load goes on; that column's position and time do not advance.
                            System.Windows.Forms.MessageBox.Show(e.ToString());
                        }
                    }
                }

                CorrenteTotalBytes += Linha.Length;
                CalcularPorcentagem(ref CorrenteTotalBytes, ref TotalBytes, FatorAumento, ref TotalLinhasTemp);
                CorrenteTotalBytes += 2; //Correção do Final da Linha
            }

            // Appends each column's last segment count, since no further "time" cell closes it.
            for (int i = 0; i < Posicao.Length; i++)
            {
                _DadosDeCadaCanais[i].AdicionarArray(Posicao[i].Posicao);
                // Calculo channels keep only a total point count; their segment arrays are
                // emptied.
                if (Posicao[i].Calculo)
                {
                    _DadosDeCadaCanais[i].SetTotalPontos(Posicao[i].Posicao);
                    _DadosDeCadaCanais[i].TempoInicialTrechos = new float[]{ };
                    _DadosDeCadaCanais[i].TotalPontosTrecho = new long[] { };
                    _DadosDeCadaCanais[i].Calculo = true;
                }
            }
            Escrever(Idiomas.RetornaMensagem("liberandomemoria", typeof(Gerais)));
            Valores = null;
            _TotalCanais = _Canais.Count;

            if (Integridade)
            {
                _Canais.Clear();
                MarcacaoAtual = null;
            }
            else
            {
                // In memory mode each channel's segment collection is finalized after all values
                // are added.
                for (int i = 0; i < _Canais.Count; i++)
                {
                    _Canais[i].Trechos.FinalizarCarregamento();
                }
            }

            GC.Collect();
            Escrever();
            // Disposes the local reader opened at the start of this parser.
            if (Ler != null)
            {
                Ler.Dispose();
                Ler.Close();
            }
            Ler = null;
        }

        /// <summary>
        /// Calcula a Porcentagem para Aumentar na Barra de Progresso
        /// </summary>
        /// <param name="BytesProcessados">Os Bytes que Já foram Processados</param>
        /// <param name="PorcentagemCorrente">A Porcentagem Atual (Chamar pelo Ref)</param>
        /// <param name="Fator">Fator de Acerto</param>
        /// <param name="ProximaPorcentagem">Valor de Maior Bloco de Leitura do Arquivo</param>
        private void CalcularPorcentagem(ref long BytesProcessados, ref long PorcentagemCorrente, float Fator, ref long ProximaPorcentagem)
        {
            // Converts processed bytes to a percent with the per-byte factor and only reports when
            // it reaches the threshold. That limits updates to at most one per percent.
            PorcentagemCorrente = (long)(Fator * BytesProcessados);
            if (PorcentagemCorrente >= ProximaPorcentagem)
            {
                if (PorcentagemCorrente > 100)
                { PorcentagemCorrente = 100; }

                AtualizarProgressao((int)PorcentagemCorrente);
                // The next update is due one percent above the value just reported. Example:
                // reporting 2 sets the threshold to 3.
                ProximaPorcentagem = PorcentagemCorrente + 1;
            }
        }

        /// <summary>
        /// Estrutura com as Posições para cada Trecho dos Canais
        /// </summary>
        private struct s_Posicoes
        {
            /// <summary>
            /// Posição Corrente
            /// </summary>
            public int Posicao;
            /// <summary>
            /// Intervalo.
            /// </summary>
            public float Interval;
            /// <summary>
            /// Tempo Inicial do Trecho
            /// </summary>
            public float Tempo;
            /// <summary>
            /// Número do Trecho que esta sendo referenciado pelos valores, começa no -1
            /// </summary>
            public int Trecho;
            /// <summary>
            /// Se É apenas para calcular os Valores que estão no Canal.
            /// </summary>
            public bool Calculo;
        }
    }
}
