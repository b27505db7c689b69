// Stand-in for XNA Game Studio 3.x (Microsoft.Xna.Framework): a renderer can't be had here; the math types compute for real, the graphics calls draw nothing.
// This file: Vector2, Vector3, Vector4, Matrix, Point, Rectangle (row-vector convention, right-handed, as in XNA).
using System;
using System.Globalization;

namespace Microsoft.Xna.Framework
{
    /// <summary>
    /// Vector2, Vector3, Vector4, Matrix, Point and Rectangle compute with public fields but offer
    /// fewer members than their XNA namesakes. None of them defines == or !=, so code that compares
    /// values with == compiles against XNA but not against this stub. Equals still compares field
    /// by field through ValueType.
    /// </summary>
    [Serializable]
    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public Vector2(float value)
        {
            X = Y = value;
        }

        public static Vector2 Zero
        {
            get { return new Vector2(0f, 0f); }
        }

        /// <summary>
        /// Length is the only vector measure on Vector2 here; XNA's Vector2 also has Normalize,
        /// Dot, Distance and LengthSquared, which this stub leaves out.
        /// </summary>
        public float Length()
        {
            return (float)Math.Sqrt(X * X + Y * Y);
        }

        public static Vector2 operator -(Vector2 value)
        {
            return new Vector2(-value.X, -value.Y);
        }

        public static Vector2 operator +(Vector2 value1, Vector2 value2)
        {
            return new Vector2(value1.X + value2.X, value1.Y + value2.Y);
        }

        public static Vector2 operator -(Vector2 value1, Vector2 value2)
        {
            return new Vector2(value1.X - value2.X, value1.Y - value2.Y);
        }

        public static Vector2 operator *(Vector2 value1, Vector2 value2)
        {
            return new Vector2(value1.X * value2.X, value1.Y * value2.Y);
        }

        public static Vector2 operator *(Vector2 value, float scaleFactor)
        {
            return new Vector2(value.X * scaleFactor, value.Y * scaleFactor);
        }

        public static Vector2 operator *(float scaleFactor, Vector2 value)
        {
            return new Vector2(value.X * scaleFactor, value.Y * scaleFactor);
        }

        public static Vector2 operator /(Vector2 value1, Vector2 value2)
        {
            return new Vector2(value1.X / value2.X, value1.Y / value2.Y);
        }

        public static Vector2 operator /(Vector2 value, float divider)
        {
            float Inverso = 1f / divider;
            return new Vector2(value.X * Inverso, value.Y * Inverso);
        }






        public override string ToString()
        {
            CultureInfo Cultura = CultureInfo.CurrentCulture;
            return string.Format(Cultura, "{{X:{0} Y:{1}}}", X.ToString(Cultura), Y.ToString(Cultura));
        }
    }

    [Serializable]
    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Vector3(float value)
        {
            X = Y = Z = value;
        }

        public Vector3(Vector2 value, float z)
        {
            X = value.X;
            Y = value.Y;
            Z = z;
        }

        /// <summary>
        /// Of XNA's named Vector3 constants only Zero, Up and Backward exist here; One, Down,
        /// Forward, Left, Right and the unit axes are left out.
        /// </summary>
        public static Vector3 Zero
        {
            get { return new Vector3(0f, 0f, 0f); }
        }

        public static Vector3 Up
        {
            get { return new Vector3(0f, 1f, 0f); }
        }

        public static Vector3 Backward
        {
            get { return new Vector3(0f, 0f, 1f); }
        }

        public float Length()
        {
            return (float)Math.Sqrt(X * X + Y * Y + Z * Z);
        }

        public void Normalize()
        {
            float Inverso = 1f / Length();
            X *= Inverso;
            Y *= Inverso;
            Z *= Inverso;
        }

        public static Vector3 Normalize(Vector3 value)
        {
            value.Normalize();
            return value;
        }

        public static float Dot(Vector3 vector1, Vector3 vector2)
        {
            return vector1.X * vector2.X + vector1.Y * vector2.Y + vector1.Z * vector2.Z;
        }

        public static Vector3 Cross(Vector3 vector1, Vector3 vector2)
        {
            return new Vector3(
                vector1.Y * vector2.Z - vector1.Z * vector2.Y,
                vector1.Z * vector2.X - vector1.X * vector2.Z,
                vector1.X * vector2.Y - vector1.Y * vector2.X);
        }

        /// <summary>
        /// Transforma a posição (w = 1) pela matriz, sem dividir por w, como no XNA.
        /// </summary>
        public static Vector3 Transform(Vector3 position, Matrix matrix)
        {
            return new Vector3(
                position.X * matrix.M11 + position.Y * matrix.M21 + position.Z * matrix.M31 + matrix.M41,
                position.X * matrix.M12 + position.Y * matrix.M22 + position.Z * matrix.M32 + matrix.M42,
                position.X * matrix.M13 + position.Y * matrix.M23 + position.Z * matrix.M33 + matrix.M43);
        }

        public static Vector3 operator -(Vector3 value)
        {
            return new Vector3(-value.X, -value.Y, -value.Z);
        }

        public static Vector3 operator +(Vector3 value1, Vector3 value2)
        {
            return new Vector3(value1.X + value2.X, value1.Y + value2.Y, value1.Z + value2.Z);
        }

        public static Vector3 operator -(Vector3 value1, Vector3 value2)
        {
            return new Vector3(value1.X - value2.X, value1.Y - value2.Y, value1.Z - value2.Z);
        }

        public static Vector3 operator *(Vector3 value1, Vector3 value2)
        {
            return new Vector3(value1.X * value2.X, value1.Y * value2.Y, value1.Z * value2.Z);
        }

        public static Vector3 operator *(Vector3 value, float scaleFactor)
        {
            return new Vector3(value.X * scaleFactor, value.Y * scaleFactor, value.Z * scaleFactor);
        }

        public static Vector3 operator *(float scaleFactor, Vector3 value)
        {
            return new Vector3(value.X * scaleFactor, value.Y * scaleFactor, value.Z * scaleFactor);
        }

        public static Vector3 operator /(Vector3 value1, Vector3 value2)
        {
            return new Vector3(value1.X / value2.X, value1.Y / value2.Y, value1.Z / value2.Z);
        }

        public static Vector3 operator /(Vector3 value, float divider)
        {
            float Inverso = 1f / divider;
            return new Vector3(value.X * Inverso, value.Y * Inverso, value.Z * Inverso);
        }






        public override string ToString()
        {
            CultureInfo Cultura = CultureInfo.CurrentCulture;
            return string.Format(Cultura, "{{X:{0} Y:{1} Z:{2}}}", X.ToString(Cultura), Y.ToString(Cultura), Z.ToString(Cultura));
        }
    }

    [Serializable]
    public struct Vector4
    {
        public float X;
        public float Y;
        public float Z;
        public float W;

        public Vector4(float x, float y, float z, float w)
        {
            X = x;
            Y = y;
            Z = z;
            W = w;
        }

        public Vector4(Vector2 value, float z, float w)
        {
            X = value.X;
            Y = value.Y;
            Z = z;
            W = w;
        }

        public Vector4(Vector3 value, float w)
        {
            X = value.X;
            Y = value.Y;
            Z = value.Z;
            W = w;
        }

        public Vector4(float value)
        {
            X = Y = Z = W = value;
        }

        public static Vector4 Zero
        {
            get { return new Vector4(0f, 0f, 0f, 0f); }
        }

        public float Length()
        {
            return (float)Math.Sqrt(X * X + Y * Y + Z * Z + W * W);
        }

        public static Vector4 operator -(Vector4 value)
        {
            return new Vector4(-value.X, -value.Y, -value.Z, -value.W);
        }

        public static Vector4 operator +(Vector4 value1, Vector4 value2)
        {
            return new Vector4(value1.X + value2.X, value1.Y + value2.Y, value1.Z + value2.Z, value1.W + value2.W);
        }

        public static Vector4 operator -(Vector4 value1, Vector4 value2)
        {
            return new Vector4(value1.X - value2.X, value1.Y - value2.Y, value1.Z - value2.Z, value1.W - value2.W);
        }

        /// <summary>
        /// XNA also multiplies and divides two Vector4 values component by component, but this stub
        /// offers only scaling by a float, here and in the division below.
        /// </summary>
        public static Vector4 operator *(Vector4 value, float scaleFactor)
        {
            return new Vector4(value.X * scaleFactor, value.Y * scaleFactor, value.Z * scaleFactor, value.W * scaleFactor);
        }

        public static Vector4 operator *(float scaleFactor, Vector4 value)
        {
            return value * scaleFactor;
        }

        public static Vector4 operator /(Vector4 value, float divider)
        {
            float Inverso = 1f / divider;
            return value * Inverso;
        }






        public override string ToString()
        {
            CultureInfo Cultura = CultureInfo.CurrentCulture;
            return string.Format(Cultura, "{{X:{0} Y:{1} Z:{2} W:{3}}}", X.ToString(Cultura), Y.ToString(Cultura), Z.ToString(Cultura), W.ToString(Cultura));
        }
    }

    /// <summary>
    /// Matriz 4x4 na convenção do XNA: vetores-linha (v * M), translação em M41..M43, sistema destro.
    /// </summary>
    [Serializable]
    public struct Matrix
    {
        public float M11, M12, M13, M14;
        public float M21, M22, M23, M24;
        public float M31, M32, M33, M34;
        public float M41, M42, M43, M44;

        public Matrix(float m11, float m12, float m13, float m14,
                      float m21, float m22, float m23, float m24,
                      float m31, float m32, float m33, float m34,
                      float m41, float m42, float m43, float m44)
        {
            M11 = m11; M12 = m12; M13 = m13; M14 = m14;
            M21 = m21; M22 = m22; M23 = m23; M24 = m24;
            M31 = m31; M32 = m32; M33 = m33; M34 = m34;
            M41 = m41; M42 = m42; M43 = m43; M44 = m44;
        }

        /// <summary>
        /// Besides Identity, the only builders are CreateLookAt, CreateOrthographic and
        /// CreatePerspectiveFieldOfView. XNA's CreateTranslation, CreateScale and
        /// CreateRotationX/Y/Z, and its Translation, Forward and Up properties, are absent from
        /// this stub.
        /// </summary>
        public static Matrix Identity
        {
            get
            {
                return new Matrix(1f, 0f, 0f, 0f,
                                  0f, 1f, 0f, 0f,
                                  0f, 0f, 1f, 0f,
                                  0f, 0f, 0f, 1f);
            }
        }

        public static Matrix CreateLookAt(Vector3 cameraPosition, Vector3 cameraTarget, Vector3 cameraUpVector)
        {
            Vector3 EixoZ = Vector3.Normalize(cameraPosition - cameraTarget);
            Vector3 EixoX = Vector3.Normalize(Vector3.Cross(cameraUpVector, EixoZ));
            Vector3 EixoY = Vector3.Cross(EixoZ, EixoX);
            Matrix Resultado;
            Resultado.M11 = EixoX.X;
            Resultado.M12 = EixoY.X;
            Resultado.M13 = EixoZ.X;
            Resultado.M14 = 0f;
            Resultado.M21 = EixoX.Y;
            Resultado.M22 = EixoY.Y;
            Resultado.M23 = EixoZ.Y;
            Resultado.M24 = 0f;
            Resultado.M31 = EixoX.Z;
            Resultado.M32 = EixoY.Z;
            Resultado.M33 = EixoZ.Z;
            Resultado.M34 = 0f;
            Resultado.M41 = -Vector3.Dot(EixoX, cameraPosition);
            Resultado.M42 = -Vector3.Dot(EixoY, cameraPosition);
            Resultado.M43 = -Vector3.Dot(EixoZ, cameraPosition);
            Resultado.M44 = 1f;
            return Resultado;
        }

        public static Matrix CreateOrthographic(float width, float height, float zNearPlane, float zFarPlane)
        {
            Matrix Resultado = new Matrix();
            Resultado.M11 = 2f / width;
            Resultado.M22 = 2f / height;
            Resultado.M33 = 1f / (zNearPlane - zFarPlane);
            Resultado.M43 = zNearPlane / (zNearPlane - zFarPlane);
            Resultado.M44 = 1f;
            return Resultado;
        }

        public static Matrix CreatePerspectiveFieldOfView(float fieldOfView, float aspectRatio, float nearPlaneDistance, float farPlaneDistance)
        {
            if (fieldOfView <= 0f || fieldOfView >= Math.PI)
                throw new ArgumentOutOfRangeException("fieldOfView");
            if (nearPlaneDistance <= 0f)
                throw new ArgumentOutOfRangeException("nearPlaneDistance");
            if (farPlaneDistance <= 0f)
                throw new ArgumentOutOfRangeException("farPlaneDistance");
            if (nearPlaneDistance >= farPlaneDistance)
                throw new ArgumentOutOfRangeException("nearPlaneDistance");

            float EscalaY = 1f / (float)Math.Tan(fieldOfView * 0.5f);
            float EscalaX = EscalaY / aspectRatio;
            Matrix Resultado = new Matrix();
            Resultado.M11 = EscalaX;
            Resultado.M22 = EscalaY;
            Resultado.M33 = farPlaneDistance / (nearPlaneDistance - farPlaneDistance);
            Resultado.M34 = -1f;
            Resultado.M43 = nearPlaneDistance * farPlaneDistance / (nearPlaneDistance - farPlaneDistance);
            return Resultado;
        }

        public static Matrix Multiply(Matrix matrix1, Matrix matrix2)
        {
            Matrix R;
            R.M11 = matrix1.M11 * matrix2.M11 + matrix1.M12 * matrix2.M21 + matrix1.M13 * matrix2.M31 + matrix1.M14 * matrix2.M41;
            R.M12 = matrix1.M11 * matrix2.M12 + matrix1.M12 * matrix2.M22 + matrix1.M13 * matrix2.M32 + matrix1.M14 * matrix2.M42;
            R.M13 = matrix1.M11 * matrix2.M13 + matrix1.M12 * matrix2.M23 + matrix1.M13 * matrix2.M33 + matrix1.M14 * matrix2.M43;
            R.M14 = matrix1.M11 * matrix2.M14 + matrix1.M12 * matrix2.M24 + matrix1.M13 * matrix2.M34 + matrix1.M14 * matrix2.M44;
            R.M21 = matrix1.M21 * matrix2.M11 + matrix1.M22 * matrix2.M21 + matrix1.M23 * matrix2.M31 + matrix1.M24 * matrix2.M41;
            R.M22 = matrix1.M21 * matrix2.M12 + matrix1.M22 * matrix2.M22 + matrix1.M23 * matrix2.M32 + matrix1.M24 * matrix2.M42;
            R.M23 = matrix1.M21 * matrix2.M13 + matrix1.M22 * matrix2.M23 + matrix1.M23 * matrix2.M33 + matrix1.M24 * matrix2.M43;
            R.M24 = matrix1.M21 * matrix2.M14 + matrix1.M22 * matrix2.M24 + matrix1.M23 * matrix2.M34 + matrix1.M24 * matrix2.M44;
            R.M31 = matrix1.M31 * matrix2.M11 + matrix1.M32 * matrix2.M21 + matrix1.M33 * matrix2.M31 + matrix1.M34 * matrix2.M41;
            R.M32 = matrix1.M31 * matrix2.M12 + matrix1.M32 * matrix2.M22 + matrix1.M33 * matrix2.M32 + matrix1.M34 * matrix2.M42;
            R.M33 = matrix1.M31 * matrix2.M13 + matrix1.M32 * matrix2.M23 + matrix1.M33 * matrix2.M33 + matrix1.M34 * matrix2.M43;
            R.M34 = matrix1.M31 * matrix2.M14 + matrix1.M32 * matrix2.M24 + matrix1.M33 * matrix2.M34 + matrix1.M34 * matrix2.M44;
            R.M41 = matrix1.M41 * matrix2.M11 + matrix1.M42 * matrix2.M21 + matrix1.M43 * matrix2.M31 + matrix1.M44 * matrix2.M41;
            R.M42 = matrix1.M41 * matrix2.M12 + matrix1.M42 * matrix2.M22 + matrix1.M43 * matrix2.M32 + matrix1.M44 * matrix2.M42;
            R.M43 = matrix1.M41 * matrix2.M13 + matrix1.M42 * matrix2.M23 + matrix1.M43 * matrix2.M33 + matrix1.M44 * matrix2.M43;
            R.M44 = matrix1.M41 * matrix2.M14 + matrix1.M42 * matrix2.M24 + matrix1.M43 * matrix2.M34 + matrix1.M44 * matrix2.M44;
            return R;
        }

        /// <summary>
        /// Inversa pela matriz adjunta (cofatores). Uma matriz singular dá infinitos/NaN, como no XNA.
        /// </summary>
        public static Matrix Invert(Matrix matrix)
        {
            float a = matrix.M11, b = matrix.M12, c = matrix.M13, d = matrix.M14;
            float e = matrix.M21, f = matrix.M22, g = matrix.M23, h = matrix.M24;
            float i = matrix.M31, j = matrix.M32, k = matrix.M33, l = matrix.M34;
            float m = matrix.M41, n = matrix.M42, o = matrix.M43, p = matrix.M44;

            float kp_lo = k * p - l * o;
            float jp_ln = j * p - l * n;
            float jo_kn = j * o - k * n;
            float ip_lm = i * p - l * m;
            float io_km = i * o - k * m;
            float in_jm = i * n - j * m;

            float a11 = f * kp_lo - g * jp_ln + h * jo_kn;
            float a12 = -(e * kp_lo - g * ip_lm + h * io_km);
            float a13 = e * jp_ln - f * ip_lm + h * in_jm;
            float a14 = -(e * jo_kn - f * io_km + g * in_jm);

            float Determinante = a * a11 + b * a12 + c * a13 + d * a14;
            float InvDet = 1f / Determinante;

            Matrix R;
            R.M11 = a11 * InvDet;
            R.M21 = a12 * InvDet;
            R.M31 = a13 * InvDet;
            R.M41 = a14 * InvDet;

            R.M12 = -(b * kp_lo - c * jp_ln + d * jo_kn) * InvDet;
            R.M22 = (a * kp_lo - c * ip_lm + d * io_km) * InvDet;
            R.M32 = -(a * jp_ln - b * ip_lm + d * in_jm) * InvDet;
            R.M42 = (a * jo_kn - b * io_km + c * in_jm) * InvDet;

            float gp_ho = g * p - h * o;
            float fp_hn = f * p - h * n;
            float fo_gn = f * o - g * n;
            float ep_hm = e * p - h * m;
            float eo_gm = e * o - g * m;
            float en_fm = e * n - f * m;

            R.M13 = (b * gp_ho - c * fp_hn + d * fo_gn) * InvDet;
            R.M23 = -(a * gp_ho - c * ep_hm + d * eo_gm) * InvDet;
            R.M33 = (a * fp_hn - b * ep_hm + d * en_fm) * InvDet;
            R.M43 = -(a * fo_gn - b * eo_gm + c * en_fm) * InvDet;

            float gl_hk = g * l - h * k;
            float fl_hj = f * l - h * j;
            float fk_gj = f * k - g * j;
            float el_hi = e * l - h * i;
            float ek_gi = e * k - g * i;
            float ej_fi = e * j - f * i;

            R.M14 = -(b * gl_hk - c * fl_hj + d * fk_gj) * InvDet;
            R.M24 = (a * gl_hk - c * el_hi + d * ek_gi) * InvDet;
            R.M34 = -(a * fl_hj - b * el_hi + d * ej_fi) * InvDet;
            R.M44 = (a * fk_gj - b * ek_gi + c * ej_fi) * InvDet;
            return R;
        }

        /// <summary>
        /// Multiplication is the only Matrix operator in this stub; XNA also defines addition,
        /// subtraction, unary minus, division and ==.
        /// </summary>
        public static Matrix operator *(Matrix matrix1, Matrix matrix2)
        {
            return Multiply(matrix1, matrix2);
        }






        public override string ToString()
        {
            CultureInfo Cultura = CultureInfo.CurrentCulture;
            return string.Format(Cultura, "{{ {{M11:{0} M12:{1} M13:{2} M14:{3}}} {{M21:{4} M22:{5} M23:{6} M24:{7}}} {{M31:{8} M32:{9} M33:{10} M34:{11}}} {{M41:{12} M42:{13} M43:{14} M44:{15}}} }}",
                M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44);
        }
    }

    [Serializable]
    public struct Point
    {
        public int X;
        public int Y;

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }






        public override string ToString()
        {
            CultureInfo Cultura = CultureInfo.CurrentCulture;
            return string.Format(Cultura, "{{X:{0} Y:{1}}}", X.ToString(Cultura), Y.ToString(Cultura));
        }
    }

    [Serializable]
    public struct Rectangle
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public int Left
        {
            get { return X; }
        }

        public int Right
        {
            get { return X + Width; }
        }

        public int Top
        {
            get { return Y; }
        }

        public int Bottom
        {
            get { return Y + Height; }
        }

        /// <summary>
        /// Contains takes only a point here; XNA also has Contains(Rectangle), Intersects, Offset,
        /// Inflate and Location, which this stub leaves out.
        /// </summary>
        public bool Contains(int x, int y)
        {
            return X <= x && x < X + Width && Y <= y && y < Y + Height;
        }

        public bool Contains(Point value)
        {
            return Contains(value.X, value.Y);
        }






        public override string ToString()
        {
            CultureInfo Cultura = CultureInfo.CurrentCulture;
            return string.Format(Cultura, "{{X:{0} Y:{1} Width:{2} Height:{3}}}", X, Y, Width, Height);
        }
    }
}
