/*
 * Keeps the marks of one channel number in a list. An int index reads by position, while a long
 * index searches by each mark's Numero. ToString writes a "[CANAL n]" header followed by every
 * mark, and Dispose empties the list.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace CALTETEC.Classes.Marcacoes
{
	class DadosCanal : CollectionBase, IDisposable
	{
		//Número do canal
		private long _Canal;
		public DadosCanal(long Canal)
		{
			_Canal = Canal;
		}
		public DadosMarcacao this[int index]
		{
			get { return (DadosMarcacao)(this.List[index]); }
			set { this.List[index] = value; }
		}
		/// <summary>
		/// An int argument selects the position indexer, so a long must be passed to search by
		/// number. Get returns the first match or null. Set replaces every match and does nothing
		/// when none matches.
		/// </summary>
		public DadosMarcacao this[long NumeroMarcacao]
		{
			get
			{
				for (int Contador = 0; Contador < this.List.Count; Contador++)
				{
					if (((DadosMarcacao)this.List[Contador]).Numero == NumeroMarcacao)
						return (DadosMarcacao)(this.List[Contador]);
				}
				return null;
			}
			set
			{
				for (int Contador = 0; Contador < this.List.Count; Contador++)
				{
					if (((DadosMarcacao)this.List[Contador]).Numero == NumeroMarcacao)
						this.List[Contador] = value;
				}
			}
		}
		public long Canal
		{
			get { return _Canal; }
			set { _Canal = value; }
		}
		public Int32 Add(DadosMarcacao Dados)
		{
			return this.List.Add(Dados);
		}

		#region IDisposable Members
		public override string ToString()
		{
			string Texto;
			Texto = "[CANAL " + _Canal.ToString() + "]";
			foreach (DadosMarcacao Marcacao in this.List)
			{
				Texto += "\r\n" + Marcacao.ToString() + "\r\n";
			}
			return Texto;
		}
		public void Dispose()
		{
			this.Clear();
		}

		#endregion
	}
}
