namespace Dominio.Resources {
    // Classe de recurso fortemente tipado do ModelosComanda.resx (pública: lida também por Dominio.EntityFramework e pelo aplicativo).
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ModelosComanda {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ModelosComanda() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Dominio.Resources.ModelosComanda", typeof(ModelosComanda).Assembly);
                }
                return resourceMan;
            }
        }
        
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string ModeloComanda01 {
            get {
                return ResourceManager.GetString("ModeloComanda01", resourceCulture);
            }
        }

        public static string ModeloComanda02 {
            get {
                return ResourceManager.GetString("ModeloComanda02", resourceCulture);
            }
        }

        public static string ModeloComanda03 {
            get {
                return ResourceManager.GetString("ModeloComanda03", resourceCulture);
            }
        }

        public static string ModeloComanda04 {
            get {
                return ResourceManager.GetString("ModeloComanda04", resourceCulture);
            }
        }

        public static string ModeloComanda05 {
            get {
                return ResourceManager.GetString("ModeloComanda05", resourceCulture);
            }
        }

        public static string ModeloComanda06 {
            get {
                return ResourceManager.GetString("ModeloComanda06", resourceCulture);
            }
        }

        public static string ModeloComanda07 {
            get {
                return ResourceManager.GetString("ModeloComanda07", resourceCulture);
            }
        }

        public static string TesteImpressao {
            get {
                return ResourceManager.GetString("TesteImpressao", resourceCulture);
            }
        }
    }
}
