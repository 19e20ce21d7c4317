// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.EditorValueException): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

/// <summary>A value an editor could not hand on; SourceException is the error the data source raised.</summary>
public class EditorValueException : Exception {
    public EditorValueException(Exception sourceException, string message) : base(message, sourceException) { SourceException = sourceException; }
    public Exception SourceException { get; }
}
