namespace Foundation.Properties {
    
    
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションを指定して ResGen を
    // 実行し直すか、または VS プロジェクトをビルドし直します。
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
        ///   このクラスで使用されるキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Foundation.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型付けされたこのリソース クラスを使用して、すべての resource lookup に対し、
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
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
        ///   &apos;count&apos; はデータ要素の型の要素数として表される配列のサイズを超えています。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrorCountArgumentTooLarge {
            get {
                return ResourceManager.GetString("ErrorCountArgumentTooLarge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &apos;offset&apos; はバイト数で表される配列のサイズを超えています。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ErrorOffsetArgumentTooLarge {
            get {
                return ResourceManager.GetString("ErrorOffsetArgumentTooLarge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ネットワーク デバイスを特定するための情報が適切でないため無効です。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string InvalidDeviceAddress {
            get {
                return ResourceManager.GetString("InvalidDeviceAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在選択されているビューからのみ削除するかどうかを選択するダイアログでの選択肢の項目 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string SameAsWindows {
            get {
                return ResourceManager.GetString("SameAsWindows", resourceCulture);
            }
        }
    }
}
