namespace Dominio.Resources {
    // Classe de recurso fortemente tipado do Terminais.resx (pública: lida também por Dominio.EntityFramework e pelo aplicativo).
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Terminais {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Terminais() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Dominio.Resources.Terminais", typeof(Terminais).Assembly);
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

        public static System.Drawing.Bitmap Terminal01 {
            get {
                object obj = ResourceManager.GetObject("Terminal01", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Terminal02 {
            get {
                object obj = ResourceManager.GetObject("Terminal02", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Terminal03 {
            get {
                object obj = ResourceManager.GetObject("Terminal03", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Terminal04 {
            get {
                object obj = ResourceManager.GetObject("Terminal04", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Terminal05 {
            get {
                object obj = ResourceManager.GetObject("Terminal05", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Terminal06 {
            get {
                object obj = ResourceManager.GetObject("Terminal06", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
