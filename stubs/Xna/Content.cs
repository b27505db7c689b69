// Stand-in for XNA Game Studio 3.x (Microsoft.Xna.Framework): a renderer can't be had here; the math types compute for real, the graphics calls draw nothing.
// This file: Microsoft.Xna.Framework.Content.ContentManager; no .xnb file is read, Load<T> hands back a blank SpriteFont, Effect or Texture2D.
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager : IDisposable
    {
        /// <summary>
        /// Tamanho das texturas devolvidas por Load.
        /// </summary>
        private const int TamanhoTextura = 16;

        private Dictionary<string, object> _Carregados = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public ContentManager(IServiceProvider serviceProvider)
        {
        }

        /// <summary>
        /// Como no XNA, o mesmo nome devolve a mesma instância até Unload.
        /// </summary>
        public virtual T Load<T>(string assetName)
        {
            if (string.IsNullOrEmpty(assetName))
                throw new ArgumentNullException("assetName");

            string Chave = assetName.Replace('/', '\\');
            object Existente;
            if (_Carregados.TryGetValue(Chave, out Existente) && Existente is T)
                return (T)Existente;

            object Novo;
            if (typeof(T) == typeof(SpriteFont))
                Novo = new SpriteFont();
            else if (typeof(T) == typeof(Effect))
                Novo = new Effect(null);
            else if (typeof(T) == typeof(Texture2D))
                Novo = new Texture2D(null, TamanhoTextura, TamanhoTextura, 1, TextureUsage.None, SurfaceFormat.Color);
            else
                throw new NotSupportedException("Tipo de conteúdo não suportado: " + typeof(T).FullName);

            _Carregados[Chave] = Novo;
            return (T)Novo;
        }

        public virtual void Unload()
        {
            foreach (object Item in _Carregados.Values)
            {
                IDisposable Descartavel = Item as IDisposable;
                if (Descartavel != null)
                    Descartavel.Dispose();
            }
            _Carregados.Clear();
        }

        public void Dispose()
        {
            Unload();
            GC.SuppressFinalize(this);
        }
    }
}
