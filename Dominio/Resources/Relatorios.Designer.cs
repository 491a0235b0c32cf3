namespace Dominio.Resources {
    /// <summary>
    ///   Modelos de impressão dos relatórios (Stubble, na marcação da PrintCollection).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Relatorios {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Relatorios() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dominio.Resources.Relatorios", typeof(Relatorios).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ListaPrecos {
            get {
                return ResourceManager.GetString("ListaPrecos", resourceCulture);
            }
        }
        
        public static string RelatorioDiario {
            get {
                return ResourceManager.GetString("RelatorioDiario", resourceCulture);
            }
        }
        
        public static string RelatorioFaturamento {
            get {
                return ResourceManager.GetString("RelatorioFaturamento", resourceCulture);
            }
        }
        
        public static string RelatorioFluxoPesagem {
            get {
                return ResourceManager.GetString("RelatorioFluxoPesagem", resourceCulture);
            }
        }
        
        public static string RelatorioListagemPesagens {
            get {
                return ResourceManager.GetString("RelatorioListagemPesagens", resourceCulture);
            }
        }
        
        public static string RelatorioVendaPorPreco {
            get {
                return ResourceManager.GetString("RelatorioVendaPorPreco", resourceCulture);
            }
        }
    }
}
