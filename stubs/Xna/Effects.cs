// Stand-in for XNA Game Studio 3.x (Microsoft.Xna.Framework): a renderer can't be had here; the math types compute for real, the graphics calls draw nothing.
// This file: Effect, BasicEffect, techniques, passes and parameters of Microsoft.Xna.Framework.Graphics.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Graphics
{
    public sealed class EffectPool : IDisposable
    {
        public void Dispose()
        {
        }
    }

    public sealed class EffectPass
    {
        internal EffectPass()
        {
        }

        /// <summary>
        /// Begin and End do nothing here, whereas in XNA, Begin applies the pass's states and
        /// shaders to the device.
        /// </summary>
        public void Begin()
        {
        }

        public void End()
        {
        }
    }

    public sealed class EffectPassCollection : IEnumerable<EffectPass>
    {
        private List<EffectPass> _Passos = new List<EffectPass>();

        /// <summary>
        /// This collection always holds one pass, just as the technique collection always holds one
        /// technique, whereas XNA lists those that the compiled effect declares.
        /// </summary>
        internal EffectPassCollection()
        {
            _Passos.Add(new EffectPass());
        }

        public int Count
        {
            get { return _Passos.Count; }
        }

        public EffectPass this[int index]
        {
            get { return _Passos[index]; }
        }

        public IEnumerator<EffectPass> GetEnumerator()
        {
            return _Passos.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public sealed class EffectTechnique
    {
        private EffectPassCollection _Passos = new EffectPassCollection();

        internal EffectTechnique()
        {
        }

        public EffectPassCollection Passes
        {
            get { return _Passos; }
        }
    }

    public sealed class EffectTechniqueCollection : IEnumerable<EffectTechnique>
    {
        private List<EffectTechnique> _Tecnicas = new List<EffectTechnique>();

        internal EffectTechniqueCollection()
        {
            _Tecnicas.Add(new EffectTechnique());
        }

        public int Count
        {
            get { return _Tecnicas.Count; }
        }

        public EffectTechnique this[int index]
        {
            get { return _Tecnicas[index]; }
        }

        public IEnumerator<EffectTechnique> GetEnumerator()
        {
            return _Tecnicas.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Parâmetro de efeito: os valores são aceitos e descartados, pois não há shader.
    /// </summary>
    public sealed class EffectParameter
    {
        internal EffectParameter()
        {
        }

        public void SetValue(bool value)
        {
        }

        public void SetValue(int value)
        {
        }

        public void SetValue(float value)
        {
        }

        public void SetValue(Vector2 value)
        {
        }

        public void SetValue(Vector3 value)
        {
        }

        public void SetValue(Vector4 value)
        {
        }

        public void SetValue(Matrix value)
        {
        }
    }

    /// <summary>
    /// Parâmetros por nome; um nome pedido pela primeira vez cria o parâmetro, já que o arquivo
    /// do shader não é lido.
    /// </summary>
    public sealed class EffectParameterCollection
    {
        private Dictionary<string, EffectParameter> _Parametros = new Dictionary<string, EffectParameter>();

        internal EffectParameterCollection()
        {
        }

        /// <summary>
        /// An unknown name gets a new parameter here, whereas XNA returns null for a name that the
        /// effect does not declare.
        /// </summary>
        public EffectParameter this[string name]
        {
            get
            {
                if (name == null)
                    return null;
                EffectParameter Parametro;
                if (!_Parametros.TryGetValue(name, out Parametro))
                {
                    Parametro = new EffectParameter();
                    _Parametros.Add(name, Parametro);
                }
                return Parametro;
            }
        }
    }

    public class Effect : IDisposable
    {
        private GraphicsDevice _Dispositivo;
        private EffectTechniqueCollection _Tecnicas;
        private EffectTechnique _TecnicaAtual;
        private EffectParameterCollection _Parametros;
        private bool _Descartado;

        internal Effect(GraphicsDevice graphicsDevice)
        {
            _Dispositivo = graphicsDevice;
            _Tecnicas = new EffectTechniqueCollection();
            _TecnicaAtual = _Tecnicas[0];
            _Parametros = new EffectParameterCollection();
        }

        public GraphicsDevice GraphicsDevice
        {
            get { return _Dispositivo; }
        }

        public EffectTechniqueCollection Techniques
        {
            get { return _Tecnicas; }
        }

        public EffectTechnique CurrentTechnique
        {
            get { return _TecnicaAtual; }
            set { _TecnicaAtual = value; }
        }

        public EffectParameterCollection Parameters
        {
            get { return _Parametros; }
        }

        public bool IsDisposed
        {
            get { return _Descartado; }
        }

        /// <summary>
        /// Begin, End and CommitChanges do nothing, whereas XNA starts the effect, ends it and
        /// pushes changed parameters to the device.
        /// </summary>
        public void Begin()
        {
        }

        public void End()
        {
        }

        public void CommitChanges()
        {
        }

        public void Dispose()
        {
            _Descartado = true;
            GC.SuppressFinalize(this);
        }
    }

    public class BasicEffect : Effect
    {
        private Matrix _World = Matrix.Identity;
        private Matrix _View = Matrix.Identity;
        private Matrix _Projection = Matrix.Identity;
        private bool _VertexColorEnabled;

        /// <summary>
        /// effectPool is ignored, and World, View and Projection are only stored, never fed to a
        /// shader as XNA's BasicEffect does.
        /// </summary>
        public BasicEffect(GraphicsDevice device, EffectPool effectPool)
            : base(device)
        {
            if (device == null)
                throw new ArgumentNullException("device");
        }

        public Matrix World
        {
            get { return _World; }
            set { _World = value; }
        }

        public Matrix View
        {
            get { return _View; }
            set { _View = value; }
        }

        public Matrix Projection
        {
            get { return _Projection; }
            set { _Projection = value; }
        }

        public bool VertexColorEnabled
        {
            get { return _VertexColorEnabled; }
            set { _VertexColorEnabled = value; }
        }
    }
}
