namespace CALTETEC.Constantes.Erros {
    /// <summary>
    ///   Uma classe de recurso fortemente tipado, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Esta classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente
    // com a opção /str, ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ArvoreCalculos_A {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ArvoreCalculos_A() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CALTETEC.Constantes.Erros.ArvoreCalculos_A", typeof(ArvoreCalculos_A).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que usam essa classe de recurso fortemente tipada.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string HxA00001 {
            get {
                return ResourceManager.GetString("HxA00001", resourceCulture);
            }
        }
        
        internal static string HxA00001Solucao {
            get {
                return ResourceManager.GetString("HxA00001Solucao", resourceCulture);
            }
        }
        
        internal static string HxA00002 {
            get {
                return ResourceManager.GetString("HxA00002", resourceCulture);
            }
        }
        
        internal static string HxA00002Solucao {
            get {
                return ResourceManager.GetString("HxA00002Solucao", resourceCulture);
            }
        }
        
        internal static string HxA00003 {
            get {
                return ResourceManager.GetString("HxA00003", resourceCulture);
            }
        }
        
        internal static string HxA00003Solucao {
            get {
                return ResourceManager.GetString("HxA00003Solucao", resourceCulture);
            }
        }
        
        internal static string HxA00004 {
            get {
                return ResourceManager.GetString("HxA00004", resourceCulture);
            }
        }
        
        internal static string HxA00004Solucao {
            get {
                return ResourceManager.GetString("HxA00004Solucao", resourceCulture);
            }
        }
        
        internal static string HxA00005 {
            get {
                return ResourceManager.GetString("HxA00005", resourceCulture);
            }
        }
        
        internal static string HxA00005Solucao {
            get {
                return ResourceManager.GetString("HxA00005Solucao", resourceCulture);
            }
        }
        
        internal static string HxA00006 {
            get {
                return ResourceManager.GetString("HxA00006", resourceCulture);
            }
        }
        
        internal static string HxA00006Solucao {
            get {
                return ResourceManager.GetString("HxA00006Solucao", resourceCulture);
            }
        }
        
        internal static string HxA00007 {
            get {
                return ResourceManager.GetString("HxA00007", resourceCulture);
            }
        }
        
        internal static string HxA00007Solucao {
            get {
                return ResourceManager.GetString("HxA00007Solucao", resourceCulture);
            }
        }
        
        internal static string HxA00008 {
            get {
                return ResourceManager.GetString("HxA00008", resourceCulture);
            }
        }
        
        internal static string HxA00008Solucao {
            get {
                return ResourceManager.GetString("HxA00008Solucao", resourceCulture);
            }
        }
        
        internal static string HxA00009 {
            get {
                return ResourceManager.GetString("HxA00009", resourceCulture);
            }
        }
        
        internal static string HxA00009Solucao {
            get {
                return ResourceManager.GetString("HxA00009Solucao", resourceCulture);
            }
        }
        
        internal static string HxA00010 {
            get {
                return ResourceManager.GetString("HxA00010", resourceCulture);
            }
        }
        
        internal static string HxA00010Solucao {
            get {
                return ResourceManager.GetString("HxA00010Solucao", resourceCulture);
            }
        }
        
        internal static string HxA00011 {
            get {
                return ResourceManager.GetString("HxA00011", resourceCulture);
            }
        }
        
        internal static string HxA00011Solucao {
            get {
                return ResourceManager.GetString("HxA00011Solucao", resourceCulture);
            }
        }
        
        internal static string HxA00012 {
            get {
                return ResourceManager.GetString("HxA00012", resourceCulture);
            }
        }
        
        internal static string HxA00012Solucao {
            get {
                return ResourceManager.GetString("HxA00012Solucao", resourceCulture);
            }
        }
        
        internal static string HxA00013 {
            get {
                return ResourceManager.GetString("HxA00013", resourceCulture);
            }
        }
        
        internal static string HxA00013Solucao {
            get {
                return ResourceManager.GetString("HxA00013Solucao", resourceCulture);
            }
        }
        
        internal static string HxA00014 {
            get {
                return ResourceManager.GetString("HxA00014", resourceCulture);
            }
        }
        
        internal static string HxA00014Solucao {
            get {
                return ResourceManager.GetString("HxA00014Solucao", resourceCulture);
            }
        }
        
        internal static string HxA00015 {
            get {
                return ResourceManager.GetString("HxA00015", resourceCulture);
            }
        }
        
        internal static string HxA00015Solucao {
            get {
                return ResourceManager.GetString("HxA00015Solucao", resourceCulture);
            }
        }
        
        internal static string HxA00016 {
            get {
                return ResourceManager.GetString("HxA00016", resourceCulture);
            }
        }
        
        internal static string HxA00016Solucao {
            get {
                return ResourceManager.GetString("HxA00016Solucao", resourceCulture);
            }
        }
        
        internal static string HxA00017 {
            get {
                return ResourceManager.GetString("HxA00017", resourceCulture);
            }
        }
        
        internal static string HxA00017Solucao {
            get {
                return ResourceManager.GetString("HxA00017Solucao", resourceCulture);
            }
        }
        
        internal static string HxA00018 {
            get {
                return ResourceManager.GetString("HxA00018", resourceCulture);
            }
        }
        
        internal static string HxA00018Solucao {
            get {
                return ResourceManager.GetString("HxA00018Solucao", resourceCulture);
            }
        }
        
        internal static string HxA00019 {
            get {
                return ResourceManager.GetString("HxA00019", resourceCulture);
            }
        }
        
        internal static string HxA00019Solucao {
            get {
                return ResourceManager.GetString("HxA00019Solucao", resourceCulture);
            }
        }
    }
}
