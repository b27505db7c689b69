/*
 * Detects a horizontal mouse shake: each X jump of more than 10 pixels whose direction differs
 * from the previous one counts as a reversal. At 8 reversals AtualizarPosicao latches true, then
 * returns false until ResetarShake, which IncrementarEstouro also calls on its 150th count.
 */
using System;
using System.Windows.Forms;

namespace CALTETEC.Classes
{
  class Shake:IDisposable
  {    
    private int _Estouros = 150;
    private byte _Inversoes = 8;

    private int _TotalEstouros;
    private int _PosicaoXAnterior;
    private byte _TotalInversoes;
    private bool _IndoEsquerda;
    private bool _Shaked;
    
    public void IncrementarEstouro()
    {
      this._TotalEstouros++;

      if (this._TotalEstouros == _Estouros)
        ResetarShake();
    }

    public void ResetarShake()
    {
      this._TotalEstouros = 0;
      this._TotalInversoes = 0;
      this._Shaked = false;
    }

    public bool AtualizarPosicao(MouseEventArgs e)
    {
      if (this._Shaked)
        return false;

      int vDiferenca = e.X - this._PosicaoXAnterior;

      if (vDiferenca < 0)
        vDiferenca *= -1;

      // Smaller moves keep the old reference X, so drift adds up: starting from 100, a move to 105
      // is ignored but a later move to 112 counts.
      if (vDiferenca > 10)
      {
        bool vIndoEsquerda = (e.X - this._PosicaoXAnterior) < 0;

        if (vIndoEsquerda != this._IndoEsquerda)
          this._TotalInversoes++;

        this._PosicaoXAnterior = e.X;
        this._IndoEsquerda = vIndoEsquerda;
      }

      this._Shaked = this._TotalInversoes >= _Inversoes;

      return this._Shaked;
    }

    public byte TotalInversoes
    {
      get { return this._TotalInversoes; }
    }

    #region IDisposable Members

    public void Dispose()
    {        
    }

    #endregion
  }
}
