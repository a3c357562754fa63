// Stand-in for MigraDoc (MigraDoc.Rendering.Windows): WPF control that previews a document given as DDL text
// (compile-only, shows nothing).
using System.Windows.Controls;

namespace MigraDoc.Rendering.Windows
{
    public class DocumentPreview : UserControl
    {
        /// <summary>The document to show, in MigraDoc's DDL.</summary>
        public string Ddl { get; set; }
    }
}
