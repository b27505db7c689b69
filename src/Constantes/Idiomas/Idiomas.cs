using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

namespace CALTETEC.Constantes.Idiomas
{
    /// <summary>
    /// Busca os textos das classes de recurso (.resx) no idioma atual.
    /// </summary>
    internal static class Idiomas
    {
        private static readonly Dictionary<Type, ResourceManager> _Gerenciadores = new Dictionary<Type, ResourceManager>();

        /// <summary>
        /// Retorna o texto da chave na classe de recurso informada, na cultura atual da interface.
        /// Retorna null quando a chave ou o recurso não existe.
        /// </summary>
        public static string RetornaMensagem(string Chave, Type ClasseRecurso)
        {
            if (Chave == null || ClasseRecurso == null)
                return null;

            try
            {
                return RetornaGerenciador(ClasseRecurso).GetString(Chave);
            }
            catch (MissingManifestResourceException)
            {
                return null;
            }
        }

        private static ResourceManager RetornaGerenciador(Type ClasseRecurso)
        {
            lock (_Gerenciadores)
            {
                ResourceManager Gerenciador;
                if (_Gerenciadores.TryGetValue(ClasseRecurso, out Gerenciador))
                    return Gerenciador;

                // The generated resource classes expose a static ResourceManager property; a class
                // without it is read by its own full name.
                PropertyInfo Propriedade = ClasseRecurso.GetProperty("ResourceManager",
                    BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (Propriedade != null)
                    Gerenciador = Propriedade.GetValue(null, null) as ResourceManager;
                if (Gerenciador == null)
                    Gerenciador = new ResourceManager(ClasseRecurso);

                _Gerenciadores[ClasseRecurso] = Gerenciador;
                return Gerenciador;
            }
        }
    }
}
