// Stand-in for XNA Game Studio 3.x (Microsoft.Xna.Framework): a renderer can't be had here; the math types compute for real, the graphics calls draw nothing.
// This file: Microsoft.Xna.Framework.Graphics.Color (a struct in the Graphics namespace in 3.x, packed as A B G R, R in the low byte).
using System;
using System.Globalization;

namespace Microsoft.Xna.Framework.Graphics
{
    [Serializable]
    public struct Color : IEquatable<Color>
    {
        private uint _Valor;

        public Color(byte r, byte g, byte b)
        {
            _Valor = Empacotar(r, g, b, 255);
        }

        public Color(byte r, byte g, byte b, byte a)
        {
            _Valor = Empacotar(r, g, b, a);
        }

        public Color(float r, float g, float b)
        {
            _Valor = Empacotar(ParaByte(r), ParaByte(g), ParaByte(b), 255);
        }

        public Color(float r, float g, float b, float a)
        {
            _Valor = Empacotar(ParaByte(r), ParaByte(g), ParaByte(b), ParaByte(a));
        }

        public Color(Vector3 vector)
            : this(vector.X, vector.Y, vector.Z)
        {
        }

        public Color(Vector4 vector)
            : this(vector.X, vector.Y, vector.Z, vector.W)
        {
        }

        public Color(Color rgb, byte a)
        {
            _Valor = Empacotar(rgb.R, rgb.G, rgb.B, a);
        }

        private static uint Empacotar(byte r, byte g, byte b, byte a)
        {
            return (uint)r | ((uint)g << 8) | ((uint)b << 16) | ((uint)a << 24);
        }

        private static byte ParaByte(float valor)
        {
            if (float.IsNaN(valor) || valor < 0f)
                return 0;
            if (valor > 1f)
                return 255;
            return (byte)Math.Round(valor * 255f);
        }

        public byte R
        {
            get { return (byte)_Valor; }
            set { _Valor = (_Valor & 0xFFFFFF00u) | value; }
        }

        public byte G
        {
            get { return (byte)(_Valor >> 8); }
            set { _Valor = (_Valor & 0xFFFF00FFu) | ((uint)value << 8); }
        }

        public byte B
        {
            get { return (byte)(_Valor >> 16); }
            set { _Valor = (_Valor & 0xFF00FFFFu) | ((uint)value << 16); }
        }

        public byte A
        {
            get { return (byte)(_Valor >> 24); }
            set { _Valor = (_Valor & 0x00FFFFFFu) | ((uint)value << 24); }
        }

        public Vector4 ToVector4()
        {
            return new Vector4(R / 255f, G / 255f, B / 255f, A / 255f);
        }

        /// <summary>
        /// Only eleven named colors exist in this stub, whereas XNA's Color has the full named set;
        /// the ones given here carry the same channel values as XNA's.
        /// </summary>
        public static Color Black
        {
            get { return new Color(0, 0, 0, 255); }
        }

        public static Color Blue
        {
            get { return new Color(0, 0, 255, 255); }
        }

        public static Color Gold
        {
            get { return new Color(255, 215, 0, 255); }
        }

        public static Color Green
        {
            get { return new Color(0, 128, 0, 255); }
        }

        public static Color Honeydew
        {
            get { return new Color(240, 255, 240, 255); }
        }

        public static Color LightGreen
        {
            get { return new Color(144, 238, 144, 255); }
        }

        public static Color LightSeaGreen
        {
            get { return new Color(32, 178, 170, 255); }
        }

        public static Color LightSkyBlue
        {
            get { return new Color(135, 206, 250, 255); }
        }

        public static Color Orange
        {
            get { return new Color(255, 165, 0, 255); }
        }

        public static Color Red
        {
            get { return new Color(255, 0, 0, 255); }
        }

        public static Color White
        {
            get { return new Color(255, 255, 255, 255); }
        }

        public static bool operator ==(Color a, Color b)
        {
            return a._Valor == b._Valor;
        }

        public static bool operator !=(Color a, Color b)
        {
            return a._Valor != b._Valor;
        }

        public bool Equals(Color other)
        {
            return _Valor == other._Valor;
        }

        public override bool Equals(object obj)
        {
            return obj is Color && Equals((Color)obj);
        }

        public override int GetHashCode()
        {
            return _Valor.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{{R:{0} G:{1} B:{2} A:{3}}}", R, G, B, A);
        }
    }
}
