using System;
using System.Drawing;
using System.Windows.Forms;

namespace OneTouchPhoto
{
    public partial class FrmMain
    {
        private bool AddToHistory(bool bFiltered, ref bool bAdded) { throw new NotImplementedException(); }
        private void RemoveFromHistory() { throw new NotImplementedException(); }
        private void RestoreImageToStack(ref Bitmap image) { throw new NotImplementedException(); }
        private bool Undo() { throw new NotImplementedException(); }
        private bool Redo() { throw new NotImplementedException(); }
        private void EnableUndoRedoControls() { throw new NotImplementedException(); }
        private void undoToolStripMenuItem_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void redoToolStripMenuItem_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
    }
}
