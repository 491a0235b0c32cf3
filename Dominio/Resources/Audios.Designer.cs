namespace Dominio.Resources {
    /// <summary>
    ///   Uma classe de recurso fortemente tipado, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Esta classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente
    // com a opção /str ou recrie novamente o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Audios {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Audios() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dominio.Resources.Audios", typeof(Audios).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que usam essa classe de recurso fortemente tipado.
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
        
        /// <summary>
        ///   Procura um recurso de áudio localizado como System.IO.UnmanagedMemoryStream (Waveform Audio).
        /// </summary>
        internal static System.IO.UnmanagedMemoryStream VozFeminina01Final {
            get {
                return ResourceManager.GetStream("VozFeminina01Final", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura um recurso de áudio localizado como System.IO.UnmanagedMemoryStream (Waveform Audio).
        /// </summary>
        internal static System.IO.UnmanagedMemoryStream VozFeminina01Pesagem {
            get {
                return ResourceManager.GetStream("VozFeminina01Pesagem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura um recurso de áudio localizado como System.IO.UnmanagedMemoryStream (Waveform Audio).
        /// </summary>
        internal static System.IO.UnmanagedMemoryStream VozFeminina02Final {
            get {
                return ResourceManager.GetStream("VozFeminina02Final", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura um recurso de áudio localizado como System.IO.UnmanagedMemoryStream (Waveform Audio).
        /// </summary>
        internal static System.IO.UnmanagedMemoryStream VozFeminina02Pesagem {
            get {
                return ResourceManager.GetStream("VozFeminina02Pesagem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura um recurso de áudio localizado como System.IO.UnmanagedMemoryStream (Waveform Audio).
        /// </summary>
        internal static System.IO.UnmanagedMemoryStream VozFeminina03Final {
            get {
                return ResourceManager.GetStream("VozFeminina03Final", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura um recurso de áudio localizado como System.IO.UnmanagedMemoryStream (Waveform Audio).
        /// </summary>
        internal static System.IO.UnmanagedMemoryStream VozFeminina03Pesagem {
            get {
                return ResourceManager.GetStream("VozFeminina03Pesagem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura um recurso de áudio localizado como System.IO.UnmanagedMemoryStream (Waveform Audio).
        /// </summary>
        internal static System.IO.UnmanagedMemoryStream VozMasculina01Final {
            get {
                return ResourceManager.GetStream("VozMasculina01Final", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura um recurso de áudio localizado como System.IO.UnmanagedMemoryStream (Waveform Audio).
        /// </summary>
        internal static System.IO.UnmanagedMemoryStream VozMasculina01Pesagem {
            get {
                return ResourceManager.GetStream("VozMasculina01Pesagem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura um recurso de áudio localizado como System.IO.UnmanagedMemoryStream (Waveform Audio).
        /// </summary>
        internal static System.IO.UnmanagedMemoryStream VozMasculina02Final {
            get {
                return ResourceManager.GetStream("VozMasculina02Final", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura um recurso de áudio localizado como System.IO.UnmanagedMemoryStream (Waveform Audio).
        /// </summary>
        internal static System.IO.UnmanagedMemoryStream VozMasculina02Pesagem {
            get {
                return ResourceManager.GetStream("VozMasculina02Pesagem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura um recurso de áudio localizado como System.IO.UnmanagedMemoryStream (Waveform Audio).
        /// </summary>
        internal static System.IO.UnmanagedMemoryStream VozMasculina03Final {
            get {
                return ResourceManager.GetStream("VozMasculina03Final", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura um recurso de áudio localizado como System.IO.UnmanagedMemoryStream (Waveform Audio).
        /// </summary>
        internal static System.IO.UnmanagedMemoryStream VozMasculina03Pesagem {
            get {
                return ResourceManager.GetStream("VozMasculina03Pesagem", resourceCulture);
            }
        }
    }
}
