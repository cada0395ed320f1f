/*
 * Holds process-wide static references for the add-in. The add-in object and the application
 * factory are each assigned once, and the ribbon collection is built lazily from that factory on
 * first read. Because Ribbons calls into the factory, Factory must be assigned before Ribbons is
 * first read, or the lazy build fails with a null reference.
 */
using System;
using Microsoft.Office.Tools.Excel;
using Excel4Cytetia.CytetiaSvc;
using Excel4Cytetia.Logic;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
namespace Excel4Cytetia {
    /// <summary>
    ///   Container for all generated root objects.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
    internal sealed partial class Globals {
        
        /// <summary>
        /// Backing store for Factory; it stays null until the setter runs once.
        /// </summary>
        private static global::Microsoft.Office.Tools.Excel.ApplicationFactory _factory;
        
        /// <summary>
        /// Private so the class is used only through its static members.
        /// </summary>
        private Globals() {
        }
        
        internal static ThisAddIn ThisAddIn {
            get {
                return Globals._ThisAddIn;
            }
            set {
                // Set-once guard: the first non-null assignment is kept, and any later one throws
                // NotSupportedException, even when it passes the same instance.
                if ((Globals._ThisAddIn == null)) {
                    Globals._ThisAddIn = value;
                }
                else {
                    throw new System.NotSupportedException();
                }
            }
        }
        
        /// <summary>
        ///   Gets the <see cref="Microsoft.Office.Tools.Excel.ApplicationFactory"/> that represents the <see cref="Microsoft.Office.Interop.Excel.Application"/> root object.
        /// </summary>
        internal static global::Microsoft.Office.Tools.Excel.ApplicationFactory Factory {
            get {
                return Globals._factory;
            }
            set {
                if ((Globals._factory == null)) {
                    Globals._factory = value;
                }
                else {
                    throw new System.NotSupportedException();
                }
            }
        }
        
        /// <summary>
        ///   Gets the <see cref="Excel4Cytetia.ThisRibbonCollection"/> that represents the <see cref="Microsoft.Office.Tools.Ribbon.RibbonCollection"/> for the document.
        /// </summary>
        internal static ThisRibbonCollection Ribbons {
            get {
                if ((Globals._ThisRibbonCollection == null)) {
                    // Built on first access and cached, so every later read returns the same
                    // collection.
                    Globals._ThisRibbonCollection = new ThisRibbonCollection(Globals._factory.GetRibbonFactory());
                }
                return Globals._ThisRibbonCollection;
            }
        }
    }
}
