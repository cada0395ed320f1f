namespace Excel4Cytetia.Properties {
    
    
    /// <summary>
    ///   The add-in's images. The question-mark icon is a blank placeholder.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        internal Resources() {
        }
        
        internal static global::System.Drawing.Bitmap qm {
            get {
                return new global::System.Drawing.Bitmap(16, 16);
            }
        }
    }
}
