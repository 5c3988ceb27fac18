namespace MelbeVex.Ui.Competition.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MelbeVex.Ui.Competition.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string CalculationParameter {
            get {
                return ResourceManager.GetString("CalculationParameter", resourceCulture);
            }
        }
        
        public static string CategoryCodeIndex {
            get {
                return ResourceManager.GetString("CategoryCodeIndex", resourceCulture);
            }
        }
        
        public static string CategorySortOrder {
            get {
                return ResourceManager.GetString("CategorySortOrder", resourceCulture);
            }
        }
        
        public static string Components {
            get {
                return ResourceManager.GetString("Components", resourceCulture);
            }
        }
        
        public static string Custom {
            get {
                return ResourceManager.GetString("Custom", resourceCulture);
            }
        }
        
        public static string CustomSettings {
            get {
                return ResourceManager.GetString("CustomSettings", resourceCulture);
            }
        }
        
        public static string CustomSetup {
            get {
                return ResourceManager.GetString("CustomSetup", resourceCulture);
            }
        }
        
        public static string CustomSetups {
            get {
                return ResourceManager.GetString("CustomSetups", resourceCulture);
            }
        }
        
        public static string CustomValidation {
            get {
                return ResourceManager.GetString("CustomValidation", resourceCulture);
            }
        }
        
        public static string CustomValidations {
            get {
                return ResourceManager.GetString("CustomValidations", resourceCulture);
            }
        }
        
        public static string Deductions {
            get {
                return ResourceManager.GetString("Deductions", resourceCulture);
            }
        }
        
        public static string EntryOrder {
            get {
                return ResourceManager.GetString("EntryOrder", resourceCulture);
            }
        }
        
        public static string ErrorTooManyJudgesChosen {
            get {
                return ResourceManager.GetString("ErrorTooManyJudgesChosen", resourceCulture);
            }
        }

        public static string InfoCustomSettings {
            get {
                return ResourceManager.GetString("InfoCustomSettings", resourceCulture);
            }
        }

        public static string InfoSettings {
            get {
                return ResourceManager.GetString("InfoSettings", resourceCulture);
            }
        }
        
        public static string JudgingDuringWarmup {
            get {
                return ResourceManager.GetString("JudgingDuringWarmup", resourceCulture);
            }
        }
        
        public static string LanguageSupport {
            get {
                return ResourceManager.GetString("LanguageSupport", resourceCulture);
            }
        }
        
        public static string LoadingTimeScheduleIndicator {
            get {
                return ResourceManager.GetString("LoadingTimeScheduleIndicator", resourceCulture);
            }
        }
        
        public static string NameOfDance {
            get {
                return ResourceManager.GetString("NameOfDance", resourceCulture);
            }
        }
        
        public static string NumberOfEntries {
            get {
                return ResourceManager.GetString("NumberOfEntries", resourceCulture);
            }
        }
        
        public static string NumberOfNations {
            get {
                return ResourceManager.GetString("NumberOfNations", resourceCulture);
            }
        }
        
        public static string NumberOfParticipants {
            get {
                return ResourceManager.GetString("NumberOfParticipants", resourceCulture);
            }
        }
        
        public static string PrintCategorySettings {
            get {
                return ResourceManager.GetString("PrintCategorySettings", resourceCulture);
            }
        }
        
        public static string RepetitionFactor {
            get {
                return ResourceManager.GetString("RepetitionFactor", resourceCulture);
            }
        }
        
        public static string SegmentIceRink {
            get {
                return ResourceManager.GetString("SegmentIceRink", resourceCulture);
            }
        }
        
        public static string SegmentIceRinkNotAssigned {
            get {
                return ResourceManager.GetString("SegmentIceRinkNotAssigned", resourceCulture);
            }
        }
        
        public static string SegmentSortOrder {
            get {
                return ResourceManager.GetString("SegmentSortOrder", resourceCulture);
            }
        }
        
        public static string SequenceFactor {
            get {
                return ResourceManager.GetString("SequenceFactor", resourceCulture);
            }
        }
        
        public static string Times {
            get {
                return ResourceManager.GetString("Times", resourceCulture);
            }
        }
        
        public static string TotalScoreFactor {
            get {
                return ResourceManager.GetString("TotalScoreFactor", resourceCulture);
            }
        }
        
        public static string VarietyBonus {
            get {
                return ResourceManager.GetString("VarietyBonus", resourceCulture);
            }
        }
    }
}
