namespace VolumeControlPanel.Properties
{


    /// <summary>
    ///   用於查詢當地語系化字串等的強類型資源類別。
    /// </summary>
    // 這個類別是自動利用 StronglyTypedResourceBuilder
    // 類別透過 ResGen 或 Visual Studio 這類的工具所產生。
    // 若要加入或移除成員，請編輯您的 .ResX 檔然後重新執行 ResGen
    // (利用 /str 選項)，或重建 VS 專案。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        /// <summary>
        ///   傳回這個類別使用的快取 ResourceManager 執行個體。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VolumeControlPanel.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   覆寫目前執行緒的 CurrentUICulture 屬性，對象是使用
        ///   這個強類型資源類別的所有資源查閱。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   查閱類似 Image\mic.png 的本地化字串。
        /// </summary>
        internal static string IMGMic
        {
            get
            {
                return ResourceManager.GetString("IMGMic", resourceCulture);
            }
        }

        /// <summary>
        ///   查閱類似 Image\mic_disable.png 的本地化字串。
        /// </summary>
        internal static string IMGMic_Disable
        {
            get
            {
                return ResourceManager.GetString("IMGMic_Disable", resourceCulture);
            }
        }

        /// <summary>
        ///   查閱類似 Image\mic_over.png 的本地化字串。
        /// </summary>
        internal static string IMGMic_Over
        {
            get
            {
                return ResourceManager.GetString("IMGMic_Over", resourceCulture);
            }
        }

        /// <summary>
        ///   查閱類似 Image\speaker.png 的本地化字串。
        /// </summary>
        internal static string IMGSpeaker
        {
            get
            {
                return ResourceManager.GetString("IMGSpeaker", resourceCulture);
            }
        }

        /// <summary>
        ///   查閱類似 Image\speaker_disable.png 的本地化字串。
        /// </summary>
        internal static string IMGSpeaker_Disable
        {
            get
            {
                return ResourceManager.GetString("IMGSpeaker_Disable", resourceCulture);
            }
        }

        /// <summary>
        ///   查閱類似 Image\speaker_over.png 的本地化字串。
        /// </summary>
        internal static string IMGSpeaker_Over
        {
            get
            {
                return ResourceManager.GetString("IMGSpeaker_Over", resourceCulture);
            }
        }

        /// <summary>
        ///   查閱類似 mic 的 Bitmap 的資源。
        /// </summary>
        internal static System.Drawing.Bitmap mic
        {
            get
            {
                object obj = ResourceManager.GetObject("mic", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查閱類似 mic_disable 的 Bitmap 的資源。
        /// </summary>
        internal static System.Drawing.Bitmap mic_disable
        {
            get
            {
                object obj = ResourceManager.GetObject("mic_disable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查閱類似 mic_over 的 Bitmap 的資源。
        /// </summary>
        internal static System.Drawing.Bitmap mic_over
        {
            get
            {
                object obj = ResourceManager.GetObject("mic_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查閱類似 speaker 的 Bitmap 的資源。
        /// </summary>
        internal static System.Drawing.Bitmap speaker
        {
            get
            {
                object obj = ResourceManager.GetObject("speaker", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查閱類似 speaker_disable 的 Bitmap 的資源。
        /// </summary>
        internal static System.Drawing.Bitmap speaker_disable
        {
            get
            {
                object obj = ResourceManager.GetObject("speaker_disable", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   查閱類似 speaker_over 的 Bitmap 的資源。
        /// </summary>
        internal static System.Drawing.Bitmap speaker_over
        {
            get
            {
                object obj = ResourceManager.GetObject("speaker_over", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
