/*
 * Draws a clickable sprite button on an XNA graphics control and drives its look from WinForms
 * mouse events. The host forwards MouseMove, MouseDown and MouseUp to the button. Each handler
 * hit-tests against the normal texture's bounds and moves _Estatus between Nenhum, MouseSobre,
 * MousePressionado and Selecionado, and Render picks the texture for that state. A left press
 * followed by a left release inside the button raises onClicando and then onClicado. With
 * CheckOnClick on, that click leaves the button selected until the next release toggles it back.
 * An optional caption is drawn to the left of the button over a bordered background built with
 * System.Drawing, and SetPosicao recomputes its placement whenever the button moves.
 */
using System;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using CALTETEC.Controles.Grafico;

namespace CALTETEC.Classes.Calculos.Basicos.Experimento
{
    /// <summary>
    /// Every texture and the font come from the _ContentManager of the control passed to the
    /// constructor. The button keeps that control to load the disabled image and to build the
    /// caption background later.
    /// </summary>
    class clBotoesAuxiliares : IDisposable
    {
        /// <summary>
        /// Shared signature for all three events; the sender passed is always this button.
        /// </summary>
        public delegate void UsoGeralHandler(Object sender);
        public event UsoGeralHandler onClicando;
        public event UsoGeralHandler onClicado;
        public event UsoGeralHandler onVisibleChanged;

        /// <summary>
        /// Any exception from the handlers is swallowed, so a failing onClicando handler cannot
        /// stop MouseUp from changing state and raising onClicado afterwards.
        /// </summary>
        private void InvokeOnClicando()
        {
            try
            {
                if (onClicando != null)
                {
                    onClicando(this);
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void InvokeOnClicado()
        {
            try
            {
                if (onClicado != null)
                {
                    onClicado(this);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Raised from the Visible setter, and so also when Habilitar changes; exceptions from
        /// handlers are discarded.
        /// </summary>
        private void InvokeOnVisibleChanged()
        {
            try
            {
                if (onVisibleChanged != null)
                {
                    onVisibleChanged(this);
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Controls when Render draws the caption: always, never, or only while the last MouseMove
        /// found the pointer over the button. Sempre is the default value of the unset field, so a
        /// new button shows its caption always.
        /// </summary>
        public enum e_QuandoPlotarTexto
        {
            Sempre, Nunca, MouseSobre
        }

        /// <summary>
        /// Chains to the image-only constructor first, so the textures and _ControleGrafico are set
        /// before GerarPosicaoTexto reads the button height and CriarBorda builds the background.
        /// If the font fails to load, the error is ignored, _Texto stays empty and _Fonte stays
        /// null, so no caption is ever drawn.
        /// </summary>
        public clBotoesAuxiliares(ctrlXNAControl ControleGrafico, String TexturaBotao, String TexturaBotaoSelecionado, String TexturaBotaoPressionado, String Imagem, Vector2 Posicao,
                                  String FonteTexto, String Texto)
            :

            this(ControleGrafico, TexturaBotao, TexturaBotaoSelecionado, TexturaBotaoPressionado, Imagem, Posicao)
        {
            if ((ControleGrafico != null) &&
                    FonteTexto != null && FonteTexto.Trim() != "")
            {
                try
                {
                    this._Fonte = ControleGrafico._ContentManager.Load<SpriteFont>(FonteTexto);
                    this._Texto = Texto;
                    GerarPosicaoTexto();
                }
                catch (Exception ex)
                {
                }


            }
        }

        /// <summary>
        /// Tint passed to every button draw; White leaves texture colours unchanged.
        /// </summary>
        Color _Cor = Color.White;
        String _Texto = "";
        Color _CorTexto = Color.Black;
        /// <summary>
        /// GDI colours used only by CriarBorda to fill and outline the caption background bitmap.
        /// </summary>
        System.Drawing.Color _CorFundoTexto = System.Drawing.Color.LightYellow;
        System.Drawing.Color _CorBordaTexto = System.Drawing.Color.Black;

        bool _Visible = true;
        /// <summary>
        /// Setting true while Habilitar is false still leaves _Visible false, yet onVisibleChanged
        /// is raised whenever the requested value differs from the stored one. A hidden button
        /// draws nothing and ignores all mouse input.
        /// </summary>
        public bool Visible
        {
            get
            {
                return _Visible;
            }
            set
            {
                if (_Visible != value)
                {
                    _Visible = value && _Habilitar;
                    InvokeOnVisibleChanged();

                }
            }
        }

        bool _CheckOnClick = true;
        /// <summary>
        /// When turned off while the button is selected, the state drops to MouseSobre or Nenhum
        /// according to the last hover test. Without CheckOnClick, a click never leads to
        /// Selecionado.
        /// </summary>
        public bool CheckOnClick
        {
            get
            {
                return _CheckOnClick;
            }
            set
            {
                if (value != _CheckOnClick)
                {
                    _CheckOnClick = value;
                    if (!_CheckOnClick &&
                        _Estatus == e_Estatus.Selecionado)
                    {
                        if (_MouseSobre)
                        {
                            _Estatus = e_Estatus.MouseSobre;
                        }
                        else
                        {
                            _Estatus = e_Estatus.Nenhum;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ControleGrafico must be non-null, because its content manager loads the three state
        /// textures. Only Imagem is optional; when present it is drawn over the state texture. The
        /// button starts enabled, shown and in state Nenhum.
        /// </summary>
        public clBotoesAuxiliares(ctrlXNAControl ControleGrafico, String TexturaBotao, String TexturaBotaoSelecionado, String TexturaBotaoPressionado, String Imagem, Vector2 Posicao)
        {

            this._TexturaBotao = ControleGrafico._ContentManager.Load<Texture2D>(TexturaBotao);
            this._TexturaBotaoSelecionado = ControleGrafico._ContentManager.Load<Texture2D>(TexturaBotaoSelecionado);
            this._TexturaBotaoPressionado = ControleGrafico._ContentManager.Load<Texture2D>(TexturaBotaoPressionado);
            if (Imagem != null && Imagem.Trim() != "")
            {
                this._Imagem = ControleGrafico._ContentManager.Load<Texture2D>(Imagem);
            }
            _Posicao = Posicao;
            _Estatus = e_Estatus.Nenhum;
            _ControleGrafico = ControleGrafico;
            _Habilitar = true;

            _Enable = true;
            _CaminhoImagemDisable = "";
        }

        /// <summary>
        /// In Render, Nenhum draws no state texture, only the overlay image; MouseSobre draws the
        /// normal texture, MousePressionado the pressed one and Selecionado the selected one.
        /// </summary>
        public enum e_Estatus { MouseSobre, MousePressionado, Selecionado, Nenhum };
        ctrlXNAControl _ControleGrafico;
        Texture2D _TexturaBotao;
        Texture2D _TexturaBotaoSelecionado;
        Texture2D _TexturaBotaoPressionado;
        Vector2 _Posicao;
        public Vector2 Posicao { get { return _Posicao; } }
        Texture2D _Imagem;

        Texture2D _ImagemDisable;

        e_Estatus _Estatus;
        public e_Estatus Estatus
        {
            get { return _Estatus; }
            // Setting Estatus bypasses all transitions and raises no events.
            set { _Estatus = value; }
        }

        /// <summary>
        /// Result of the last hit test in MouseMove, recorded even while disabled; it drives hover
        /// captions and the CheckOnClick fallback state.
        /// </summary>
        bool _MouseSobre = false;

        SpriteFont _Fonte;
        Vector2 _PosicaoTexto;

        e_QuandoPlotarTexto _QuandoPlotarTexto;
        public e_QuandoPlotarTexto QuandoPlotarTexto
        {
            get { return _QuandoPlotarTexto; }
            set { _QuandoPlotarTexto = value; }
        }

        /// <summary>
        /// Bordered background texture built by CriarBorda, drawn behind the caption at
        /// _PosicaoFundo.
        /// </summary>
        Texture2D _FundoTexto;
        Vector2 _PosicaoFundo;



        bool _Habilitar;
        /// <summary>
        /// A change flips Visible through its setter, which ANDs with _Habilitar. Setting Habilitar
        /// to false therefore always ends with the button hidden and raises onVisibleChanged.
        /// </summary>
        public bool Habilitar
        {
            get
            {
                return _Habilitar;
            }
            set
            {
                if (_Habilitar != value)
                {
                    _Habilitar = value;
                    Visible = !_Visible;
                }
            }
        }

        bool _Enable;
        /// <summary>
        /// When false, Render draws only ImagemDisable, if any, plus the caption. The mouse
        /// handlers then return false without changing state, though MouseMove still records hover.
        /// </summary>
        public bool Enable
        {
            get
            {
                return _Enable;
            }
            set
            {
                if (_Enable != value)
                {
                    _Enable = value;
                }
            }
        }


        String _CaminhoImagemDisable;
        /// <summary>
        /// Setting a path loads the disabled-state texture. A load failure is swallowed and leaves
        /// no disabled image, so Render then draws no button image while disabled.
        /// </summary>
        public String ImagemDisable
        {
            get
            {
                return _CaminhoImagemDisable;
            }
            set
            {
                try
                {
                    _ImagemDisable = null;
                    if (_CaminhoImagemDisable != value)
                    {
                        this._CaminhoImagemDisable = value;
                        if (_ControleGrafico != null &&
                            _CaminhoImagemDisable != null)
                        {
                            _ImagemDisable = _ControleGrafico._ContentManager.Load<Texture2D>(_CaminhoImagemDisable);
                        }
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }



        /// <summary>
        /// Posicao has no setter, so this is the way to move the button; it also recomputes the
        /// caption and background positions.
        /// </summary>
        public void SetPosicao(float X, float Y)
        {
            this._Posicao.X = X;
            this._Posicao.Y = Y;
            GerarPosicaoTexto();

        }

        /// <summary>
        /// Right-aligns the caption 4 pixels left of the button and centres it vertically on the
        /// button texture, using integer division for the texture height. Example: button at (100,
        /// 50), texture height 32, caption 40×12: X = 100 − 40 − 4 = 56, Y = 50 + 16 − 6 = 60. This
        /// must run before CriarBorda, which copies the position.
        /// </summary>
        private void GerarPosicaoTexto()
        {
            if (_Fonte == null) { return; }
            _PosicaoTexto.X = _Posicao.X - _Fonte.MeasureString(_Texto).X - 4;
            _PosicaoTexto.Y = _Posicao.Y;
            if (_TexturaBotao != null)
            {
                _PosicaoTexto.Y += (_TexturaBotao.Height / 2 - _Fonte.MeasureString(_Texto).Y / 2);
            }

            CriarBorda();
        }

        private void CriarBorda()
        {
            if (_ControleGrafico != null &&
                _Fonte != null)
            {

                // The bitmap is 6 pixels wider than the text and exactly as tall. Together with
                // the background shifted 3 pixels left, this gives 3 pixels of padding on each
                // side of the caption.
                Vector2 Tamanho = _Fonte.MeasureString(_Texto);

                System.Drawing.Bitmap MapaDeBits;
                System.Drawing.Graphics Grafico;
                System.Drawing.Pen Caneta;

                MapaDeBits = new System.Drawing.Bitmap((int)(Tamanho.X + 6), (int)(Tamanho.Y));
                Grafico = System.Drawing.Graphics.FromImage(MapaDeBits);
                Caneta = new System.Drawing.Pen(this._CorBordaTexto);
                Grafico.Clear(_CorFundoTexto);

                // Subtracting the pen width keeps the right and bottom edges of the outline inside
                // the bitmap, since a GDI rectangle of width w drawn from 0 covers w + 1 pixels.
                Grafico.DrawRectangle(Caneta, 0, 0, MapaDeBits.Width - Caneta.Width, MapaDeBits.Height - Caneta.Width);
                // A new texture is built on every call and replaces the previous one; the GDI
                // objects are disposed below once the conversion is done.
                _FundoTexto = UsoGeral.BitmapToTexture2D(_ControleGrafico.Device, MapaDeBits);

                _PosicaoFundo.X = _PosicaoTexto.X - 3;
                _PosicaoFundo.Y = _PosicaoTexto.Y;

                Caneta.Dispose();
                Caneta = null;

                Grafico.Dispose();
                Grafico = null;

                MapaDeBits.Dispose();
                MapaDeBits = null;
            }
        }


        /// <summary>
        /// Must be called between the caller's SpriteBatch Begin and End. The caption is drawn
        /// whatever Enable is, background first so the text sits on top.
        /// </summary>
        public void Render(SpriteBatch spriteBatch)
        {
            if (!_Visible) { return; }
            if (_Enable)
            {

                switch (this._Estatus)
                {
                    case e_Estatus.MouseSobre:
                        spriteBatch.Draw(_TexturaBotao, _Posicao, _Cor);
                        break;
                    case e_Estatus.MousePressionado:

                        spriteBatch.Draw(_TexturaBotaoPressionado, _Posicao, _Cor);
                        break;
                    case e_Estatus.Selecionado:
                        spriteBatch.Draw(_TexturaBotaoSelecionado, _Posicao, this._Cor);
                        break;
                }
                if (_Imagem != null)
                {
                    spriteBatch.Draw(_Imagem, _Posicao, _Cor);
                }
            }
            else
            {
                if (_ImagemDisable != null)
                {
                    spriteBatch.Draw(_ImagemDisable, _Posicao, _Cor);
                }
            }
            // Draws the caption when QuandoPlotarTexto is Sempre, or when it is MouseSobre and the
            // pointer was over the button at the last MouseMove.
            if ((_MouseSobre && _QuandoPlotarTexto == e_QuandoPlotarTexto.MouseSobre) || _QuandoPlotarTexto == e_QuandoPlotarTexto.Sempre)
            {
                if (_QuandoPlotarTexto != e_QuandoPlotarTexto.Nunca)
                {
                    if (_Fonte != null && _Texto != null && _Texto.Trim() != "")
                    {
                        if (_FundoTexto != null)
                        {
                            spriteBatch.Draw(_FundoTexto, _PosicaoFundo, Color.White);

                        }
                        spriteBatch.DrawString(_Fonte, _Texto, _PosicaoTexto, this._CorTexto);
                    }
                }
            }

        }

        /// <summary>
        /// Determina se o clique foi no botão
        /// 
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool MouseSobre(MouseEventArgs e)
        {

            // Bounds are inclusive and use the normal texture's size, so a 32×32 button at (100,
            // 50) accepts X from 100 to 132 and Y from 50 to 82.
            if (!_Visible) { return false; }
            return ((e.X >= _Posicao.X) &&
                    (e.X <= (_Posicao.X + _TexturaBotao.Width)) &&
                    (e.Y >= _Posicao.Y) &&
                    (e.Y <= (_Posicao.Y + _TexturaBotao.Height)));
        }

        /// <summary>
        /// Returns true only while enabled and with the pointer over the button. Hover is recorded
        /// before the Enable check, so hover captions still work on a disabled button. Only Nenhum
        /// and MouseSobre swap here; Selecionado and MousePressionado survive the pointer leaving.
        /// </summary>
        public bool MouseMove(Object sender, MouseEventArgs e)
        {
            if (!_Visible) { return false; }
            _MouseSobre = MouseSobre(e);
            if (!_Enable) { return false; }
            if (_MouseSobre)
            {
                if (_Estatus == clBotoesAuxiliares.e_Estatus.Nenhum)
                {
                    _Estatus = clBotoesAuxiliares.e_Estatus.MouseSobre;
                }
                return true;
            }
            else
            {
                if (_Estatus == clBotoesAuxiliares.e_Estatus.MouseSobre)
                {
                    _Estatus = clBotoesAuxiliares.e_Estatus.Nenhum;

                }
            }
            return false;


        }

        /// <summary>
        /// Only a left press inside the button moves MouseSobre to MousePressionado. A press on a
        /// selected button keeps Selecionado, and the next release clears it. Returns true for any
        /// left press inside, even when the state is unchanged.
        /// </summary>
        public bool MouseDown(Object sender, MouseEventArgs e)
        {
            if (!_Visible) { return false; }
            if (!_Enable) { return false; }
            try
            {
                
                if (MouseSobre(e))
                {
                    if (e.Button == System.Windows.Forms.MouseButtons.Left)
                    {
                        switch (_Estatus)
                        {
                              
                            case e_Estatus.MouseSobre:
                                _Estatus = e_Estatus.MousePressionado;
                                break;

                        }
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }


            return false;

        }
        /// <summary>
        /// Completes a click only on a left release inside the button. Handlers see the old state
        /// in onClicando and the new one in onClicado. From MousePressionado the state becomes
        /// Selecionado with CheckOnClick, or MouseSobre without it. From Selecionado it returns to
        /// MouseSobre.
        /// </summary>
        public bool MouseUp(Object sender, MouseEventArgs e)
        {
            if (!_Visible) { return false; }
            if (!_Enable) { return false; }
            try
            {
                if (MouseSobre(e))
                {
                    
                   
                    if (e.Button == System.Windows.Forms.MouseButtons.Left)
                    {
                        switch (this._Estatus)
                        {
                            case e_Estatus.MousePressionado:
                                InvokeOnClicando();
                                if (_CheckOnClick)
                                {
                                    _Estatus = e_Estatus.Selecionado;
                                }
                                else
                                {
                                    _Estatus = e_Estatus.MouseSobre;
                                }
                                InvokeOnClicado();
                                return true;
                            case e_Estatus.Selecionado:
                                InvokeOnClicando();
                                this._Estatus = e_Estatus.MouseSobre;
                                InvokeOnClicado();
                                return true;

                        }
                        
                    }
                }
                else
                {
                    // Releasing outside after a press cancels the click without raising events.
                    if (_Estatus == e_Estatus.MousePressionado)
                    {
                        _Estatus = e_Estatus.Nenhum;
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        #region IDisposable Members

        /// <summary>
        /// Clears all three event handler lists and drops the references to textures, font and
        /// control, so the button raises no further events.
        /// </summary>
        public void Dispose()
        {
            this.onClicando = null;
            this.onClicado = null;



            if (_TexturaBotao != null)
            {
                _TexturaBotao = null;
            }
            if (_TexturaBotaoSelecionado != null)
            {
                _TexturaBotaoSelecionado = null;
            }
            if (_TexturaBotaoPressionado != null)
            {
                _TexturaBotaoPressionado = null;
            }

            if (_Imagem != null)
            {
                _Imagem = null;
            }


            _Fonte = null;
            if (_FundoTexto != null)
            {
                _FundoTexto = null;
            }


            _ControleGrafico = null;


            onVisibleChanged = null;
        }

        #endregion
    }
}
