// Stand-in for XNA Game Studio 3.x (Microsoft.Xna.Framework): a renderer can't be had here; the math types compute for real, the graphics calls draw nothing.
// This file: device, viewport and vertices of Microsoft.Xna.Framework.Graphics.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum DeviceType
    {
        Hardware = 1,
        Reference = 2,
        NullReference = 4
    }

    public enum PrimitiveType
    {
        PointList = 1,
        LineList = 2,
        LineStrip = 3,
        TriangleList = 4,
        TriangleStrip = 5,
        TriangleFan = 6
    }

    public enum SurfaceFormat
    {
        Unknown = -1,
        Color = 1
    }

    public enum VertexElementFormat
    {
        Vector3 = 2,
        Color = 4
    }

    public enum VertexElementMethod
    {
        Default = 0
    }

    public enum VertexElementUsage
    {
        Position = 0,
        Color = 10
    }

    /// <summary>
    /// Capacidades do adaptador; só o que o programa lê.
    /// </summary>
    public sealed class GraphicsDeviceCapabilities
    {
        internal GraphicsDeviceCapabilities()
        {
        }

        /// <summary>
        /// Valor típico de uma placa Direct3D 9 (0xFFFFF).
        /// </summary>
        public int MaxPrimitiveCount
        {
            get { return 0xFFFFF; }
        }
    }

    public sealed class GraphicsAdapter
    {
        private static readonly GraphicsAdapter _Padrao = new GraphicsAdapter();

        private GraphicsAdapter()
        {
        }

        public static GraphicsAdapter DefaultAdapter
        {
            get { return _Padrao; }
        }

        /// <summary>
        /// deviceType is ignored and the same fixed capabilities come back every time, whereas XNA
        /// queries the adapter for that device type.
        /// </summary>
        public GraphicsDeviceCapabilities GetCapabilities(DeviceType deviceType)
        {
            return new GraphicsDeviceCapabilities();
        }
    }

    public class PresentationParameters
    {
        public int BackBufferWidth;
        public int BackBufferHeight;
        public SurfaceFormat BackBufferFormat = SurfaceFormat.Color;
        public IntPtr DeviceWindowHandle;
        public bool IsFullScreen;

        public PresentationParameters Clone()
        {
            return (PresentationParameters)MemberwiseClone();
        }
    }

    [Serializable]
    public struct Viewport
    {
        private int _X;
        private int _Y;
        private int _Width;
        private int _Height;
        private float _MinDepth;
        private float _MaxDepth;

        public int X
        {
            get { return _X; }
            set { _X = value; }
        }

        public int Y
        {
            get { return _Y; }
            set { _Y = value; }
        }

        public int Width
        {
            get { return _Width; }
            set { _Width = value; }
        }

        public int Height
        {
            get { return _Height; }
            set { _Height = value; }
        }

        public float MinDepth
        {
            get { return _MinDepth; }
            set { _MinDepth = value; }
        }

        public float MaxDepth
        {
            get { return _MaxDepth; }
            set { _MaxDepth = value; }
        }

        /// <summary>
        /// Mundo -> tela: world * view * projection, divide por w, x de [-1,1] para [X, X+Width],
        /// y invertido para [Y, Y+Height], z para [MinDepth, MaxDepth].
        /// </summary>
        public Vector3 Project(Vector3 source, Matrix projection, Matrix view, Matrix world)
        {
            Matrix Transformacao = Matrix.Multiply(Matrix.Multiply(world, view), projection);
            Vector3 Vetor = Vector3.Transform(source, Transformacao);
            float W = source.X * Transformacao.M14 + source.Y * Transformacao.M24 + source.Z * Transformacao.M34 + Transformacao.M44;
            if (!QuaseIgual(W, 1f))
                Vetor = Vetor / W;
            Vetor.X = (Vetor.X + 1f) * 0.5f * _Width + _X;
            Vetor.Y = (-Vetor.Y + 1f) * 0.5f * _Height + _Y;
            Vetor.Z = Vetor.Z * (_MaxDepth - _MinDepth) + _MinDepth;
            return Vetor;
        }

        /// <summary>
        /// Tela -> mundo: o inverso de Project.
        /// </summary>
        public Vector3 Unproject(Vector3 source, Matrix projection, Matrix view, Matrix world)
        {
            Matrix Transformacao = Matrix.Invert(Matrix.Multiply(Matrix.Multiply(world, view), projection));
            source.X = (source.X - _X) / _Width * 2f - 1f;
            source.Y = -((source.Y - _Y) / _Height * 2f - 1f);
            source.Z = (source.Z - _MinDepth) / (_MaxDepth - _MinDepth);
            Vector3 Vetor = Vector3.Transform(source, Transformacao);
            float W = source.X * Transformacao.M14 + source.Y * Transformacao.M24 + source.Z * Transformacao.M34 + Transformacao.M44;
            if (!QuaseIgual(W, 1f))
                Vetor = Vetor / W;
            return Vetor;
        }

        private static bool QuaseIgual(float a, float b)
        {
            float Diferenca = a - b;
            return Diferenca >= -float.Epsilon && Diferenca <= float.Epsilon;
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                "{{X:{0} Y:{1} Width:{2} Height:{3} MinDepth:{4} MaxDepth:{5}}}",
                _X, _Y, _Width, _Height, _MinDepth, _MaxDepth);
        }
    }

    [Serializable]
    public struct VertexElement
    {
        public short Stream;
        public short Offset;
        public VertexElementFormat VertexElementFormat;
        public VertexElementMethod VertexElementMethod;
        public VertexElementUsage VertexElementUsage;
        public byte UsageIndex;

        public VertexElement(short stream, short offset, VertexElementFormat elementFormat, VertexElementMethod elementMethod, VertexElementUsage elementUsage, byte usageIndex)
        {
            Stream = stream;
            Offset = offset;
            VertexElementFormat = elementFormat;
            VertexElementMethod = elementMethod;
            VertexElementUsage = elementUsage;
            UsageIndex = usageIndex;
        }
    }

    [Serializable]
    public struct VertexPositionColor
    {
        public Vector3 Position;
        public Color Color;

        public static readonly VertexElement[] VertexElements = new VertexElement[]
        {
            new VertexElement(0, 0, VertexElementFormat.Vector3, VertexElementMethod.Default, VertexElementUsage.Position, 0),
            new VertexElement(0, 12, VertexElementFormat.Color, VertexElementMethod.Default, VertexElementUsage.Color, 0)
        };

        public VertexPositionColor(Vector3 position, Color color)
        {
            Position = position;
            Color = color;
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{{Position:{0} Color:{1}}}", Position, Color);
        }
    }

    /// <summary>
    /// Base dos recursos ligados a um GraphicsDevice.
    /// </summary>
    public abstract class GraphicsResource : IDisposable
    {
        private GraphicsDevice _Dispositivo;
        private bool _Descartado;

        internal GraphicsResource(GraphicsDevice graphicsDevice)
        {
            _Dispositivo = graphicsDevice;
        }

        public GraphicsDevice GraphicsDevice
        {
            get { return _Dispositivo; }
        }

        public bool IsDisposed
        {
            get { return _Descartado; }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            _Descartado = true;
        }
    }

    public class VertexDeclaration : GraphicsResource
    {
        public VertexDeclaration(GraphicsDevice graphicsDevice, VertexElement[] elements)
            : base(graphicsDevice)
        {
            if (elements == null)
                throw new ArgumentNullException("elements");
        }
    }

    /// <summary>
    /// Dispositivo gráfico sem renderizador: guarda viewport, parâmetros de apresentação e
    /// declaração de vértices; as chamadas de desenho não desenham nada.
    /// </summary>
    public class GraphicsDevice : IDisposable
    {
        private PresentationParameters _Parametros;
        private Viewport _Viewport;
        private VertexDeclaration _VertexDeclaration;
        private Color _CorLimpeza;
        private bool _Descartado;

        public event EventHandler DeviceResetting;
        public event EventHandler DeviceReset;

        /// <summary>
        /// adapter and deviceType are ignored and no real device is created, whereas XNA creates
        /// the device on that adapter with that device type.
        /// </summary>
        public GraphicsDevice(GraphicsAdapter adapter, DeviceType deviceType, IntPtr renderWindowHandle, PresentationParameters presentationParameters)
        {
            if (presentationParameters == null)
                throw new ArgumentNullException("presentationParameters");
            _Parametros = presentationParameters.Clone();
            if (_Parametros.DeviceWindowHandle == IntPtr.Zero)
                _Parametros.DeviceWindowHandle = renderWindowHandle;
            _CorLimpeza = Color.Black;
            AjustarViewport();
        }

        /// <summary>
        /// Cria o dispositivo com o back buffer do tamanho dado.
        /// </summary>
        public GraphicsDevice(int width, int height)
            : this(GraphicsAdapter.DefaultAdapter, DeviceType.Hardware, IntPtr.Zero, CriarParametros(width, height))
        {
        }

        /// <summary>
        /// Sizes below 1 become 1, so CriarParametros(0, 480) gives a 1 × 480 back buffer and
        /// viewport; XNA's GraphicsDevice has no width-and-height constructor like the one that
        /// uses this.
        /// </summary>
        private static PresentationParameters CriarParametros(int width, int height)
        {
            PresentationParameters Parametros = new PresentationParameters();
            Parametros.BackBufferWidth = Math.Max(width, 1);
            Parametros.BackBufferHeight = Math.Max(height, 1);
            return Parametros;
        }

        private void AjustarViewport()
        {
            Viewport Novo = new Viewport();
            Novo.X = 0;
            Novo.Y = 0;
            Novo.Width = _Parametros.BackBufferWidth;
            Novo.Height = _Parametros.BackBufferHeight;
            Novo.MinDepth = 0f;
            Novo.MaxDepth = 1f;
            _Viewport = Novo;
        }

        public PresentationParameters PresentationParameters
        {
            get { return _Parametros; }
        }

        public Viewport Viewport
        {
            get { return _Viewport; }
            set { _Viewport = value; }
        }

        public VertexDeclaration VertexDeclaration
        {
            get { return _VertexDeclaration; }
            set { _VertexDeclaration = value; }
        }

        public bool IsDisposed
        {
            get { return _Descartado; }
        }

        /// <summary>
        /// Cor do último Clear; é o conteúdo que ResolveBackBuffer copia.
        /// </summary>
        internal Color CorLimpeza
        {
            get { return _CorLimpeza; }
        }

        /// <summary>
        /// Nothing is cleared: the color is only remembered for ResolveBackBuffer, whereas XNA
        /// fills the render target with it.
        /// </summary>
        public void Clear(Color color)
        {
            _CorLimpeza = color;
        }

        /// <summary>
        /// The arguments are neither checked nor used and nothing is drawn, whereas XNA draws
        /// primitiveCount primitives from vertexData.
        /// </summary>
        public void DrawUserPrimitives<T>(PrimitiveType primitiveType, T[] vertexData, int vertexOffset, int primitiveCount) where T : struct
        {
        }

        public void ResolveBackBuffer(ResolveTexture2D resolveTarget)
        {
            if (resolveTarget == null)
                throw new ArgumentNullException("resolveTarget");
            // The target gets only the last Clear color, so anything drawn after that Clear is
            // absent, whereas XNA copies the back buffer's actual pixels.
            resolveTarget.CorPreenchimento = _CorLimpeza;
        }

        /// <summary>
        /// Does nothing, whereas XNA shows the back buffer in the device window.
        /// </summary>
        public void Present()
        {
        }

        public void Reset()
        {
            Reset(_Parametros);
        }

        public void Reset(PresentationParameters presentationParameters)
        {
            if (presentationParameters == null)
                throw new ArgumentNullException("presentationParameters");
            if (DeviceResetting != null)
                DeviceResetting(this, EventArgs.Empty);
            _Parametros = presentationParameters.Clone();
            AjustarViewport();
            if (DeviceReset != null)
                DeviceReset(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            if (_Descartado)
                return;
            _Descartado = true;
            GC.SuppressFinalize(this);
        }
    }
}
