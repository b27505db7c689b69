/*
 * Holds the loaded segments of a time series in load order and answers queries over them as one
 * curve. After all Add calls, FinalizarCarregamento must run to fill the Y range, the X range
 * (start of the first segment, end of the last) and the point total. Segments come in two kinds,
 * selected by Calculado: uniform ones, where a point's time follows from TempoInicial and
 * Interval, and computed ones, whose points are searched by their stored X.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace CALTETEC.Classes.AbrirArquivos.Memoria
{
	/// <summary>
	/// Coleção dos trechos carregados em memória
	/// </summary>
	internal class ColecaoTrechoMemoria : CollectionBase, IDisposable
	{
		/// <summary>
		/// The five aggregate fields are set only by FinalizarCarregamento; Add leaves them
		/// untouched, so they are stale until it runs again.
		/// </summary>
		private float _MaiorY;
		/// <summary>
		/// Maior ordenada entre todos os trechos
		/// </summary>
		public float MaiorY
		{
			get
			{
				return _MaiorY;
			}
		}
		private float _MenorY;
		/// <summary>
		/// Menor ordenada entre todos os trechos
		/// </summary>
		public float MenorY
		{
			get
			{
				return _MenorY;
			}
		}
		private float _MaiorX;
		/// <summary>
		/// Tempo final do último trecho
		/// </summary>
		public float MaiorX
		{
			get
			{
				return _MaiorX;
			}
		}
		private float _MenorX;
		/// <summary>
		/// Tempo inicial do primeiro trecho
		/// </summary>
		public float MenorX
		{
			get
			{
				return _MenorX;
			}
		}
		private uint _TotalPontos;
		/// <summary>
		/// Total de pontos de todos os trechos
		/// </summary>
		public uint TotalPontos
		{
			get
			{
				return _TotalPontos;
			}
		}

		/// <summary>
		/// Trecho na posição indicada
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public TrechoMemoria this[int index]
		{
			get
			{
				return (TrechoMemoria)List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		/// <summary>
		/// Construtor
		/// </summary>
		public ColecaoTrechoMemoria()
		{
		}

		/// <summary>
		/// Adiciona um trecho
		/// </summary>
		/// <param name="Trecho"></param>
		/// <returns></returns>
		public TrechoMemoria Add(TrechoMemoria Trecho)
		{
			List.Add(Trecho);
			return Trecho;
		}

		/// <summary>
		/// Calcula os máximos, mínimos e o total de pontos após o carregamento
		/// </summary>
		public void FinalizarCarregamento()
		{
			// The first segment seeds both Y extremes so later ones can only widen them; with an
			// empty list the Y and X fields keep their previous values while the total becomes
			// zero.
			bool v_Primeiro = true;
			_TotalPontos = 0;
			foreach (TrechoMemoria v_Trecho in List)
			{
				if (v_Primeiro)
				{
					v_Primeiro = false;
					_MaiorY = v_Trecho.MaiorY;
					_MenorY = v_Trecho.MenorY;
				}
				else
				{
					if (_MaiorY < v_Trecho.MaiorY)
					{
						_MaiorY = v_Trecho.MaiorY;
					}
					if (_MenorY > v_Trecho.MenorY)
					{
						_MenorY = v_Trecho.MenorY;
					}
				}
				_TotalPontos += (uint)v_Trecho.TotalPontos;
			}
			if (List.Count > 0)
			{
				_MenorX = ((TrechoMemoria)List[0]).TempoInicial;
				_MaiorX = ((TrechoMemoria)List[List.Count - 1]).TempoFinal;
			}
		}

		/// <summary>
		/// Retorna o índice do ponto mais próximo da posição da câmera
		/// </summary>
		/// <param name="Pausas"></param>
		/// <param name="DescolamentoTempo"></param>
		/// <param name="Posicao"></param>
		/// <param name="MultiplicadorDivisaoVerticalWorld"></param>
		/// <returns></returns>
		public uint RetornarIndexPontoMaisProximoCamera(List<VertexPositionColor[]> Pausas, List<float> DescolamentoTempo, float Posicao, float MultiplicadorDivisaoVerticalWorld)
		{
			// Uniform branch: the position is scaled back to a time, and each segment before the
			// one holding it adds TotalPontos - 1 to the offset. E.g. Posicao 50, multiplier 10,
			// offset 0, TempoInicial 0, Interval 0.5 gives index 10.
			float v_Tempo = Posicao / MultiplicadorDivisaoVerticalWorld;
			float v_Indice = 0f;
			uint v_Deslocamento = 0;
			bool v_Encontrado = false;
			TrechoMemoria v_Trecho = null;
			if (List.Count > 0)
			{
				// The branch is chosen by the first segment alone.
				if (!(List[0] as TrechoMemoria).Calculado)
				{
					for (int i = 0; i < List.Count; i++)
					{
						v_Trecho = (TrechoMemoria)List[i];
						if (i < List.Count - 1)
						{
							// A segment ends where the next entry of Pausas starts, read from the
							// X of its first vertex.
							if (v_Tempo < Pausas[i + 1][0].Position.X)
							{
								v_Indice = v_Tempo - DescolamentoTempo[i] - v_Trecho.TempoInicial;
								v_Indice /= v_Trecho.Interval;
								break;
							}
							v_Deslocamento += (uint)v_Trecho.TotalPontos - 1;
						}
						else
						{
							v_Indice = v_Tempo - DescolamentoTempo[i] - v_Trecho.TempoInicial;
							v_Indice /= v_Trecho.Interval;
						}
					}
				}
				else
				{
					float v_XAnterior = 0f;
					float v_XAtual = 0f;
					// Computed branch: Posicao is used as the time without scaling, and skipped
					// segments add their full TotalPontos.
					v_Tempo = Posicao;
					for (int i = 0; i < List.Count; i++)
					{
						v_Trecho = (TrechoMemoria)List[i];
						if (v_Trecho.TempoFinal >= v_Tempo)
						{
							for (int j = 0; j < v_Trecho.TotalPontos; j++)
							{
								v_XAtual = v_Trecho.RetornaPonto(j).Position.X;
								if (v_XAtual > v_Tempo)
								{
									// The first point whose X passes the time is compared with the
									// previous one and the nearer wins, a tie going to the later;
									// e.g. points at 1.0 and 2.0 give j - 1 for 1.4 and j for 1.5.
									if (j == 0)
									{
										v_Indice = 0f;
									}
									else if (v_Tempo - v_XAnterior < v_XAtual - v_Tempo)
									{
										v_Indice = j - 1;
									}
									else
									{
										v_Indice = j;
									}
									v_Encontrado = true;
								}
								else if (v_XAtual == v_Tempo)
								{
									v_Encontrado = true;
									v_Indice = j;
								}
								v_XAnterior = v_XAtual;
								if (v_Encontrado)
								{
									break;
								}
							}
						}
						else if (v_Trecho.TempoFinal == v_Tempo || i == List.Count - 1)
						{
							// Reached for the last segment when the time lies past its end, giving
							// TotalPontos as the index within that segment.
							v_Indice = v_Trecho.TotalPontos;
							v_Encontrado = true;
						}
						else
						{
							v_Deslocamento += (uint)v_Trecho.TotalPontos;
						}
						if (v_Encontrado)
						{
							break;
						}
					}
				}
			}
			return (uint)v_Indice + v_Deslocamento;
		}

		/// <summary>
		/// Calcula o valor para o tempo informado
		/// </summary>
		/// <param name="Tempo"></param>
		/// <returns></returns>
		public float CalcularValor(float Tempo)
		{
			float v_Valor = 0f;
			for (int i = 0; i < List.Count; i++)
			{
				if (List[i] != null)
				{
					TrechoMemoria v_Trecho = (TrechoMemoria)List[i];
					// The first segment whose end lies after the time is used, or else the last
					// one, so times past the end are served by it.
					if (Tempo < v_Trecho.TempoFinal || i == List.Count - 1)
					{
						if (Tempo == v_Trecho.TempoInicial)
						{
							return v_Trecho.RetornaPonto(0).Position.Y;
						}
						float v_Indice = (Tempo - v_Trecho.TempoInicial) / v_Trecho.Interval;
						if (v_Trecho.Calculado)
						{
							Vector3 v_PontoAnterior = new Vector3();
							for (int j = 0; j < v_Trecho.TotalPontos; j++)
							{
								Vector3 v_Ponto = v_Trecho.RetornaPonto(j).Position;
								if (Tempo < v_Ponto.X)
								{
									if (j == 0)
									{
										break;
									}
									// Linear interpolation by X between the neighbouring points; a
									// time before the first point breaks out with no value.
									v_Valor = (Tempo - v_PontoAnterior.X) / (v_Ponto.X - v_PontoAnterior.X);
									v_Valor *= v_Ponto.Y - v_PontoAnterior.Y;
									v_Valor += v_PontoAnterior.Y;
									return v_Valor;
								}
								if (Tempo == v_Ponto.X)
								{
									return v_Ponto.Y;
								}
								v_PontoAnterior = v_Ponto;
							}
							// Past the last point of the last segment the last Y is returned; this
							// branch does not leave the outer loop, so an unresolved time moves on
							// to later segments and can end as 0.
							if (i == List.Count - 1 && v_Trecho.TotalPontos > 0 && Tempo > v_PontoAnterior.X)
							{
								return v_PontoAnterior.Y;
							}
						}
						else
						{
							// Times before the segment start are clamped to its first point.
							if (v_Indice < 0f)
							{
								v_Indice = 0f;
							}
							if (v_Indice - (int)v_Indice > 0f)
							{
								if (v_Indice < v_Trecho.TotalPontos - 1)
								{
									// E.g. TempoInicial 10, Interval 0.5, Tempo 11.25 gives index
									// 2.5, so Y lies halfway between points 2 and 3 at times 11.0
									// and 11.5; an index at or past the last point returns the
									// last Y.
									float v_TempoInicio = (int)v_Indice * v_Trecho.Interval + v_Trecho.TempoInicial;
									float v_TempoFim = v_TempoInicio + v_Trecho.Interval;
									float v_YInicio = v_Trecho.RetornaPonto((int)v_Indice).Position.Y;
									float v_YFim = v_Trecho.RetornaPonto((int)v_Indice + 1).Position.Y;
									v_Valor = (Tempo - v_TempoInicio) / (v_TempoFim - v_TempoInicio);
									v_Valor *= v_YFim - v_YInicio;
									v_Valor += v_YInicio;
								}
								else
								{
									v_Valor = v_Trecho.RetornaPonto((int)(v_Trecho.TotalPontos - 1)).Position.Y;
								}
							}
							else
							{
								v_Valor = v_Trecho.RetornaPonto((int)v_Indice).Position.Y;
							}
							break;
						}
					}
				}
			}
			return v_Valor;
		}

		/// <summary>
		/// Libera os trechos da coleção
		/// </summary>
		public void Dispose()
		{
			// Each segment is taken out of the list before it is disposed, leaving the collection
			// empty.
			while (List.Count > 0)
			{
				TrechoMemoria v_Trecho = (TrechoMemoria)List[0];
				List.RemoveAt(0);
				v_Trecho.Dispose();
				v_Trecho = null;
			}
		}
	}
}
