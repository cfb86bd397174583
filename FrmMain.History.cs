using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace OneTouchPhoto
{
    public partial class FrmMain
    {
        /// <summary>
        /// One undo or redo step: the picture (in memory, or in a temp file when archived to disk)
        /// and what the rest of the code keeps with it.
        /// </summary>
        private class HistoryItem
        {
            public Bitmap image;
            public string strFile;
            public float fDpiX, fDpiY;
            public Bitmap mask;
            public bool bFiltered, bInverted, bDontSave, bArchive, bPrint;
            public string strName;
            public float fRes;
            public int nCalHr, nCalVr;
        }

        private List<HistoryItem> undoList = new List<HistoryItem>();
        private List<HistoryItem> redoList = new List<HistoryItem>();
        // The entry the change in progress added, so that RemoveFromHistory finds it.
        private HistoryItem histAdded;

        /// <summary>
        /// Records the state before a change. bFiltered tells whether the change leaves a filtered
        /// picture; the entry keeps the state as it is now. Returns false when it cannot be kept.
        /// </summary>
        private bool AddToHistory(bool bFiltered, ref bool bAdded)
        {
            try
            {
                histAdded = SaveState();
            }
            catch (Exception exc)
            {
                WriteLog(exc.Message);
                MessageBoxError(exc.Message);
                return false;
            }

            undoList.Add(histAdded);
            // A new change makes the undone steps unreachable.
            DropAll(redoList);

            bAdded = true;
            EnableUndoRedoControls();
            return true;
        }

        /// <summary>
        /// Drops the entry a failed or cancelled change added and puts its state back. When Undo
        /// has already put it back, the failed state it kept for Redo is dropped instead.
        /// </summary>
        private void RemoveFromHistory()
        {
            if (undoList.Count > 0 && undoList[undoList.Count - 1] == histAdded)
            {
                RestoreState(Pop(undoList));
            }
            else if (redoList.Count > 0)
            {
                DropEntry(Pop(redoList));
            }

            histAdded = null;
            EnableUndoRedoControls();
        }

        /// <summary>
        /// Once the work that needed the memory is done, the newest entry's picture comes back
        /// from its temp file into memory (image); the file is then no longer needed.
        /// </summary>
        private void RestoreImageToStack(ref Bitmap image)
        {
            if (undoList.Count == 0 || undoList[undoList.Count - 1].strFile == null)
            {
                return;
            }

            HistoryItem h = undoList[undoList.Count - 1];
            image = h.image = LoadArchived(h);
        }

        private bool Undo()
        {
            return StepHistory(undoList, redoList);
        }

        private bool Redo()
        {
            return StepHistory(redoList, undoList);
        }

        /// <summary>
        /// Undo and Redo: the current state goes to the other list and the newest entry of this one
        /// is shown again.
        /// </summary>
        private bool StepHistory(List<HistoryItem> from, List<HistoryItem> to)
        {
            if (from.Count == 0)
            {
                return false;
            }

            this.Cursor = Cursors.WaitCursor;
            try
            {
                // A change that failed may have left no picture to keep.
                if (sourceImage != null)
                {
                    to.Add(SaveState());
                }
                RestoreState(Pop(from));
            }
            catch (Exception exc)
            {
                WriteLog(exc.Message);
                this.Cursor = Cursors.Arrow;
                return false;
            }

            EnableUndoRedoControls();
            this.Cursor = Cursors.Arrow;
            return true;
        }

        private void EnableUndoRedoControls()
        {
            undoToolStripMenuItem.Enabled = (undoList.Count > 0);
            redoToolStripMenuItem.Enabled = (redoList.Count > 0);
        }

        private void undoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Undo();
        }

        private void redoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Redo();
        }

        /// <summary>
        /// Drops every entry and removes their temp files (at close, and for a new picture).
        /// </summary>
        private void ClearHistory()
        {
            DropAll(undoList);
            DropAll(redoList);

            histAdded = null;
            EnableUndoRedoControls();
        }

        private HistoryItem SaveState()
        {
            HistoryItem h = new HistoryItem();
            h.fDpiX = sourceImage.HorizontalResolution;
            h.fDpiY = sourceImage.VerticalResolution;
            // A picture over nMaxSavePixels goes to the temp folder instead of memory.
            if (bArchiveToDisk)
            {
                h.strFile = strTempPath + "\\" + Guid.NewGuid().ToString("N") + ".png";
                using (FileStream fs = File.Create(h.strFile))
                {
                    sourceImage.Save(fs, ImageFormat.Png);
                }
            }
            else
            {
                h.image = (Bitmap)sourceImage.Clone();
            }

            h.mask = (cropImageMask != null) ? (Bitmap)cropImageMask.Clone() : null;
            h.bFiltered = filterApplied;
            h.bInverted = bInverted;
            h.bDontSave = bDontSaveImage;
            h.bArchive = bArchiveToDisk;
            h.bPrint = btnPrint.Enabled;
            h.strName = tbFileNameValue.Text;
            h.fRes = fResolution;
            h.nCalHr = rulerCalibrationValue;
            h.nCalVr = rulerCalibrationValueVr;
            return h;
        }

        /// <summary>
        /// Makes an entry the current state and shows it with its size, ruler and buttons.
        /// </summary>
        private void RestoreState(HistoryItem h)
        {
            if (h.image == null)
            {
                h.image = LoadArchived(h);
            }
            if (undoImage == h.image)
            {
                undoImage = null;
            }
            if (sourceImage != null)
            {
                sourceImage.Dispose();
            }
            if (cropImageMask != null)
            {
                cropImageMask.Dispose();
            }
            DropSimulationCopy();

            sourceImage = h.image;
            cropImageMask = h.mask;
            filterApplied = h.bFiltered;
            bInverted = h.bInverted;
            bDontSaveImage = h.bDontSave;
            bArchiveToDisk = h.bArchive;
            tbFileNameValue.Text = h.strName;
            fResolution = h.fRes;
            rulerCalibrationValue = h.nCalHr;
            rulerCalibrationValueVr = h.nCalVr;

            RedisplayImage();

            btnPrint.Enabled = h.bPrint;
            btnSimulation.Enabled = btnApplyFilter.Enabled = (comboBoxFilter.SelectedIndex > 0 && !filterApplied);
        }

        /// <summary>
        /// Reads an archived picture back; its temp file is then removed.
        /// </summary>
        private Bitmap LoadArchived(HistoryItem h)
        {
            // The stream stays with the bitmap; the file itself is free at once.
            Bitmap image = new Bitmap(new MemoryStream(File.ReadAllBytes(h.strFile)));
            image.SetResolution(h.fDpiX, h.fDpiY);
            File.Delete(h.strFile);
            h.strFile = null;
            return image;
        }

        private static HistoryItem Pop(List<HistoryItem> list)
        {
            HistoryItem h = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
            return h;
        }

        private void DropAll(List<HistoryItem> list)
        {
            while (list.Count > 0)
            {
                DropEntry(Pop(list));
            }
        }

        private void DropEntry(HistoryItem h)
        {
            if (h.image != null)
            {
                if (undoImage == h.image)
                {
                    undoImage = null;
                }
                h.image.Dispose();
            }
            if (h.mask != null)
            {
                h.mask.Dispose();
            }
            if (h.strFile != null)
            {
                File.Delete(h.strFile);
            }
        }
    }
}
