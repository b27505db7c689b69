/*
 * Keeps one registration list per mouse event kind (down, up, move, shake, wheel) and dispatches
 * each event to its list in registration order. Registration skips any object whose
 * ControleBase.Text matches an entry already listed, while removal goes by the object itself.
 * Dispatch stops at the first entry that implements IEventosMouse and reports the event handled.
 * It returns that entry's cursor unless it is Cursors.Default, otherwise Cursors.Default. Each
 * list is its own lock, held during both registration and dispatch.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CALTETEC.Classes.Plotagem;
using CALTETEC.Interfaces;

namespace CALTETEC.Controles.Grafico
{
  internal class clGerenciaEventos
  {
    /// <summary>
    /// Each list serves as its own lock object, so calls for different event kinds do not block
    /// each other.
    /// </summary>
    private List<ClasseBase> _MouseDown;
    private List<ClasseBase> _MouseUp;
    private List<ClasseBase> _MouseMove;
    private List<ClasseBase> _MouseShaked;
    private List<ClasseBase> _MouseWheel;

    public clGerenciaEventos()
    {
      _MouseDown = new List<ClasseBase>();
      _MouseUp = new List<ClasseBase>();
      _MouseMove = new List<ClasseBase>();
      _MouseShaked = new List<ClasseBase>();
      _MouseWheel = new List<ClasseBase>();
    }

    /// <summary>
    /// Duplicates are found by the Text of the entry's ControleBase, not by reference. A different
    /// instance whose control has the same Text is silently dropped.
    /// </summary>
    public void AdicionarMouseDown(ClasseBase Classe)
    {
      lock (_MouseDown)
      {
        foreach (ClasseBase c in _MouseDown)
        {
          if (c.ControleBase.Text == Classe.ControleBase.Text)
            return;
        }

        _MouseDown.Add(Classe);
      }
    }

    /// <summary>
    /// List.Remove deletes the first entry equal to Classe and does nothing if none is present. An
    /// object rejected earlier as a Text duplicate is therefore not found here.
    /// </summary>
    public void RemoverMouseDown(ClasseBase Classe)
    {
      lock (_MouseDown)
      {
        _MouseDown.Remove(Classe);
      }
    }

    public void AdicionarMouseUP(ClasseBase Classe)
    {
      lock (_MouseUp)
      {
        foreach (ClasseBase c in _MouseUp)
        {
          if (c.ControleBase.Text == Classe.ControleBase.Text)
            return;
        }

        _MouseUp.Add(Classe);
      }
    }

    public void RemoverMouseUP(ClasseBase Classe)
    {
      lock (_MouseUp)
      {
        _MouseUp.Remove(Classe);
      }
    }

    public void AdicionarMouseMove(ClasseBase Classe)
    {
      lock (_MouseMove)
      {
        foreach (ClasseBase c in _MouseMove)
        {
          if (c.ControleBase.Text == Classe.ControleBase.Text)
            return;
        }

        _MouseMove.Add(Classe);
      }
    }

    public void RemoverMouseMove(ClasseBase Classe)
    {
      lock (_MouseMove)
      {
        _MouseMove.Remove(Classe);
      }
    }

    public void AdicionarMouseShaked(ClasseBase Classe)
    {
      lock (_MouseShaked)
      {
        foreach (ClasseBase c in _MouseShaked)
        {
          if (c.ControleBase.Text == Classe.ControleBase.Text)
            return;
        }

        _MouseShaked.Add(Classe);
      }
    }

    public void RemoverMouseShaked(ClasseBase Classe)
    {
      lock (_MouseShaked)
      {
        _MouseShaked.Remove(Classe);
      }
    }

    public void AdicionarMouseWheel(ClasseBase Classe)
    {
      lock (_MouseWheel)
      {
        foreach (ClasseBase c in _MouseWheel)
        {
          if (c.ControleBase.Text == Classe.ControleBase.Text)
            return;
        }

        _MouseWheel.Add(Classe);
      }
    }

    public void RemoverMouseWheel(ClasseBase Classe)
    {
      lock (_MouseWheel)
      {
        _MouseWheel.Remove(Classe);
      }
    }

    /// <summary>
    /// Entries run in the order they were added. One that is not IEventosMouse, or that returns
    /// false, lets the next one try. With no entries, or none returning true, the result is
    /// Cursors.Default.
    /// </summary>
    public Cursor DispararMouseDown(object sender, MouseEventArgs e)
    {
      Cursor vCursor = Cursors.Default;

      // The lock is held while handlers run. Because it is reentrant, a handler on the same thread
      // can add or remove entries here, and the index loop then continues over the changed list.
      lock (_MouseDown)
      {
        for (int i = 0; i < _MouseDown.Count; i++)
        {
          if (_MouseDown[i] is IEventosMouse)
          {
            IEventosMouse v = (IEventosMouse)_MouseDown[i];

            // The first true return ends dispatch, so later entries never see this event.
            if (v.MouseDown(sender, e))
            {
              if (_MouseDown[i].Cursor != Cursors.Default)
                vCursor = _MouseDown[i].Cursor;

              break;
            }
          }
        }
      }

      return vCursor;
    }

    public Cursor DispararMouseUp(object sender, MouseEventArgs e)
    {
      Cursor vCursor = Cursors.Default;

      lock (_MouseUp)
      {
        for (int i = 0; i < _MouseUp.Count; i++)
        {
          if (_MouseUp[i] is IEventosMouse)
          {
            IEventosMouse v = (IEventosMouse)_MouseUp[i];

            if (v.MouseUp(sender, e))
            {
              if (_MouseUp[i].Cursor != Cursors.Default)
                vCursor = _MouseUp[i].Cursor;

              break;
            }
          }
        }
      }

      return vCursor;
    }

    public Cursor DispararMouseMove(object sender, MouseEventArgs e)
    {
      Cursor vCursor = Cursors.Default;

      lock (_MouseMove)
      {
        for (int i = 0; i < _MouseMove.Count; i++)
        {
          if (_MouseMove[i] is IEventosMouse)
          {
            IEventosMouse v = (IEventosMouse)_MouseMove[i];

            if (v.MouseMove(sender, e))
            {
              if (_MouseMove[i].Cursor != Cursors.Default)
                vCursor = _MouseMove[i].Cursor;
              
              break;
            }
          }
        }
      }

      return vCursor;
    }

    /// <summary>
    /// Shake dispatch carries no MouseEventArgs, so handlers receive only the sender.
    /// </summary>
    public Cursor DispararMouseShaked(object sender)
    {
      Cursor vCursor = Cursors.Default;

      lock (_MouseShaked)
      {
        for (int i = 0; i < _MouseShaked.Count; i++)
        {
          if (_MouseShaked[i] is IEventosMouse)
          {
            IEventosMouse v = (IEventosMouse)_MouseShaked[i];

            if (v.MouseShaked(sender))
            {
              if (_MouseShaked[i].Cursor != Cursors.Default)
                vCursor = _MouseShaked[i].Cursor;

              break;
            }
          }
        }
      }

      return vCursor;
    }

    public Cursor DispararMouseWheel(object sender, MouseEventArgs e)
    {
      Cursor vCursor = Cursors.Default;

      lock (_MouseWheel)
      {
        for (int i = 0; i < _MouseWheel.Count; i++)
        {
          if (_MouseWheel[i] is IEventosMouse)
          {
            IEventosMouse v = (IEventosMouse)_MouseWheel[i];

            if (v.MouseWheel(sender, e))
            {
              if (_MouseWheel[i].Cursor != Cursors.Default)
                vCursor = _MouseWheel[i].Cursor;

              break;
            }
          }
        }
      }

      return vCursor;
    }
  }
}
