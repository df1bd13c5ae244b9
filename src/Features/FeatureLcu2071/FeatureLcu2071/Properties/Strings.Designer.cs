namespace FeatureLcu2071 {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Strings {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceStore {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FeatureLcu2071.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo ResourceCulture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        internal static string GreenSceneSettingsLabel {
            get {
                return ResourceStore.GetString("GreenSceneSettings", resourceCulture);
            }
        }
        internal static string PurpleSceneSettingsLabel {
            get {
                return ResourceStore.GetString("PurpleSceneSettings", resourceCulture);
            }
        }
        internal static string RedSceneSettingsLabel {
            get {
                return ResourceStore.GetString("RedSceneSettings", resourceCulture);
            }
        }
        internal static string YellowSceneSettingsLabel {
            get {
                return ResourceStore.GetString("YellowSceneSettings", resourceCulture);
            }
        }
    }
}
