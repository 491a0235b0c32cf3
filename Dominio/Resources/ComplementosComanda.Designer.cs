namespace Dominio.Resources {
    // Classe de recurso fortemente tipado do ComplementosComanda.resx (pública: lida também por Dominio.EntityFramework e pelo aplicativo).
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ComplementosComanda {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ComplementosComanda() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Dominio.Resources.ComplementosComanda", typeof(ComplementosComanda).Assembly);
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

        public static string ComplementoComanda01 {
            get {
                return ResourceManager.GetString("ComplementoComanda01", resourceCulture);
            }
        }

        public static string ComplementoComanda02 {
            get {
                return ResourceManager.GetString("ComplementoComanda02", resourceCulture);
            }
        }

        public static string ComplementoComanda03 {
            get {
                return ResourceManager.GetString("ComplementoComanda03", resourceCulture);
            }
        }

        public static string ComplementoComanda04 {
            get {
                return ResourceManager.GetString("ComplementoComanda04", resourceCulture);
            }
        }

        public static string ComplementoComanda05 {
            get {
                return ResourceManager.GetString("ComplementoComanda05", resourceCulture);
            }
        }
    }
}
