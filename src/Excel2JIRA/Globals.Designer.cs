using Excel2JIRA.Ribbon.GroupEventHelpers;
using Excel2JIRA.Ribbon;
using Microsoft.Office.Tools.Excel;
using System.Xml;using System.Windows.Forms;


namespace Excel2JIRA {
    using System;
    
    /// <summary>
    ///   A class representing the globals for the VSTO assemblies.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
    internal sealed partial class Globals {
        
        private Globals() {
        }
        
        private static Mainframe _Mainframe;
        
        internal static Mainframe Mainframe {
            get {
                return _Mainframe;
            }
            set {
                if ((_Mainframe == null)) {
                    _Mainframe = value;
                    return;
                }
                throw new System.NotSupportedException();
            }
        }
        
        private static Microsoft.Office.Tools.Excel.ApplicationFactory _factory;
        
        internal static Microsoft.Office.Tools.Excel.ApplicationFactory Factory {
            get {
                return _factory;
            }
            set {
                if ((_factory == null)) {
                    _factory = value;
                    return;
                }
                throw new System.NotSupportedException();
            }
        }
        
        private static ThisRibbonCollection _ThisRibbonCollection;
        
        internal static ThisRibbonCollection Ribbons {
            get {
                if ((_ThisRibbonCollection == null)) {
                    _ThisRibbonCollection = new ThisRibbonCollection(_factory.GetRibbonFactory());
                }
                return _ThisRibbonCollection;
            }
        }
    }
    
    /// <summary>
    ///   The ribbons of the add-in (Globals.Ribbons).
    /// </summary>
    internal sealed partial class ThisRibbonCollection : Microsoft.Office.Tools.Ribbon.RibbonCollectionBase {
        
        internal ThisRibbonCollection(global::Microsoft.Office.Tools.Ribbon.RibbonFactory factory) : 
                base(factory) {
        }
    }
}
