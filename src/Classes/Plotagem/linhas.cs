/*
 * Collects XNA colored vertices and draws them as a line list, where vertices 0-1, 2-3 and so on
 * each form one segment. Add grows the array by one element on every call, and Render draws only
 * complete pairs.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace CALTETEC.Classes.Plotagem
{
    class Linhas
    {
        VertexPositionColor[] _Linhas;
        int _TotalLinhas;

        internal Linhas()
        {
            _Linhas = new VertexPositionColor[0];
            _TotalLinhas = 0;
        }

        internal VertexPositionColor[] Vertices
        {
            get {return _Linhas;}
        }

        internal void Clear()
        {
            _Linhas = new VertexPositionColor[0];
        }

        internal VertexPositionColor Add(VertexPositionColor Ponto)
        {
            VertexPositionColor[] c = new VertexPositionColor[_Linhas.Length + 1];
            if (c.Length > 1)
                _Linhas.CopyTo(c, 0);

            c[c.Length - 1] = Ponto;
            _Linhas = c;
            // The line count is half the vertex count, rounded down: with 5 vertices, 2 lines are
            // drawn and the fifth vertex waits for its pair.
            _TotalLinhas = c.Length / 2;

            return Ponto;
        }

        internal void Render(GraphicsDevice Device)
        {
            // Rendering needs a device and at least one full pair; otherwise there is nothing to
            // draw.
            if (Device == null || _Linhas.Length < 2)
                return;
            Device.DrawUserPrimitives(Microsoft.Xna.Framework.Graphics.PrimitiveType.LineList, _Linhas, 0, _TotalLinhas);
        }
    }
}
