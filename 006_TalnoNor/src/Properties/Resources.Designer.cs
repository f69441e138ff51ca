namespace TalnoNor.Properties {
    /// <summary>
    ///   Olyan erősen típusos erőforrásosztály keresések lekérdezéséhez stb, amely karakterláncokat stb fog visszaadni.
    /// </summary>
    // Ezt az osztályt az alkalmas eszköz, mint a ResGen vagy a Visual Studio automatikusan létrehozta.
    // Ha hozzá szeretne adni vagy eltávolítani egy tagot, szerkessze a .ResX fájlt, majd futtassa újra a ResGen
    // a az /str opcióval, vagy hozzon újra egy VS-projektet.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Visszaadja az ebben az osztályban használt, cachelt ResourceManager-példányt.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TalnoNor.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Lecseréli az aktuális szál CurrentUICulture-tulajdonságát az összes
        ///   erőforrás-keresés használatával, amelyhez ez az erősen típusos erőforrásosztály van kötve.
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
        ///   Olyan lokalizált erőforrás keresése, amelynek típusa System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap arrow_left_green {
            get {
                object obj = ResourceManager.GetObject("arrow_left_green", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Olyan lokalizált erőforrás keresése, amelynek típusa System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap camera {
            get {
                object obj = ResourceManager.GetObject("camera", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Olyan lokalizált erőforrás keresése, amelynek típusa System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap camera2 {
            get {
                object obj = ResourceManager.GetObject("camera2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Olyan lokalizált erőforrás keresése, amelynek típusa System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CameraBack {
            get {
                object obj = ResourceManager.GetObject("CameraBack", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Olyan lokalizált karakterlánc keresése, mely a(z) Kamera lekérése... értékhez hasonlít.
        /// </summary>
        internal static string ChangeDevice {
            get {
                return ResourceManager.GetString("ChangeDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Olyan lokalizált karakterlánc keresése, mely a(z) Képkocka formátum lekérése... értékhez hasonlít.
        /// </summary>
        internal static string ChangeFrameRate {
            get {
                return ResourceManager.GetString("ChangeFrameRate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Olyan lokalizált karakterlánc keresése, mely a(z) Felbontás lekérése... értékhez hasonlít.
        /// </summary>
        internal static string ChangeResolution {
            get {
                return ResourceManager.GetString("ChangeResolution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Olyan lokalizált karakterlánc keresése, mely a(z) Kattintson a Fotó gombra a fotózáshoz \nÉs a Visszatérés gombra a mentéshez hasonlít.
        /// </summary>
        internal static string ClickSnap {
            get {
                return ResourceManager.GetString("ClickSnap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Olyan lokalizált karakterlánc keresése, mely a(z) Kattintson az Indítás gombra a fotózáshoz hasonlít.
        /// </summary>
        internal static string ClickStart {
            get {
                return ResourceManager.GetString("ClickStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Olyan lokalizált karakterlánc keresése, mely a(z) ?nev? Webkamera lekérése... értékhez hasonlít.
        /// </summary>
        internal static string ErrorCaption1 {
            get {
                return ResourceManager.GetString("ErrorCaption1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Olyan lokalizált karakterlánc keresése, mely a(z) Webkamerát a Gombra kattintva válassza ki. hasonlít.
        /// </summary>
        internal static string ErrorMsg1 {
            get {
                return ResourceManager.GetString("ErrorMsg1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Olyan lokalizált erőforrás keresése, amelynek típusa System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap exit {
            get {
                object obj = ResourceManager.GetObject("exit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Olyan lokalizált erőforrás keresése, amelynek típusa System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap fit_to_size {
            get {
                object obj = ResourceManager.GetObject("fit_to_size", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Olyan lokalizált erőforrás keresése, amelynek típusa System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap help2 {
            get {
                object obj = ResourceManager.GetObject("help2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Olyan lokalizált karakterlánc keresése, mely a(z) A kép mentése közben hiba történt. hasonlít.
        /// </summary>
        internal static string ImageSaveError {
            get {
                return ResourceManager.GetString("ImageSaveError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Olyan lokalizált erőforrás keresése, amelynek típusa System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap information {
            get {
                object obj = ResourceManager.GetObject("information", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Olyan lokalizált erőforrás keresése, amelynek típusa System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap noCamera {
            get {
                object obj = ResourceManager.GetObject("noCamera", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Olyan lokalizált karakterlánc keresése, mely a(z) Nincsen csatlakoztatott készülék hasonlít.
        /// </summary>
        internal static string NoDevice {
            get {
                return ResourceManager.GetString("NoDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Olyan lokalizált karakterlánc keresése, mely a(z) Nincsen webkamera hasonlít.
        /// </summary>
        internal static string NoWebCamera {
            get {
                return ResourceManager.GetString("NoWebCamera", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Olyan lokalizált erőforrás keresése, amelynek típusa System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap photo_scenery {
            get {
                object obj = ResourceManager.GetObject("photo_scenery", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Olyan lokalizált erőforrás keresése, amelynek típusa System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap photo_scenery1 {
            get {
                object obj = ResourceManager.GetObject("photo_scenery1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Olyan lokalizált erőforrás keresése, amelynek típusa System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap preferences {
            get {
                object obj = ResourceManager.GetObject("preferences", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Olyan lokalizált karakterlánc keresése, mely a(z) Tulajdonságok lekérése... értékhez hasonlít.
        /// </summary>
        internal static string Properties {
            get {
                return ResourceManager.GetString("Properties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Olyan lokalizált erőforrás keresése, amelynek típusa System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap recycle {
            get {
                object obj = ResourceManager.GetObject("recycle", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Olyan lokalizált karakterlánc keresése, mely a(z) Fotó hasonlít.
        /// </summary>
        internal static string Snap {
            get {
                return ResourceManager.GetString("Snap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Olyan lokalizált karakterlánc keresése, mely a(z) Indítás hasonlít.
        /// </summary>
        internal static string Start {
            get {
                return ResourceManager.GetString("Start", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Olyan lokalizált erőforrás keresése, amelynek típusa System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap user1 {
            get {
                object obj = ResourceManager.GetObject("user1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
