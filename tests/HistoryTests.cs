/*
 * Checks the form's undo and redo history over mirror, crop and filter changes, including entries
 * archived to temp files and entries dropped when a change is cancelled or fails. The tests open a
 * picture through ResizeTests, change it through the form's handlers or private methods called by
 * name, and compare pictures pixel by pixel. The helpers read menu-item state, the sizes of
 * undoList and redoList, and the files in strTempPath. Each form is disposed at the end of its
 * test.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace OneTouchPhoto.Tests
{
    public class HistoryTests
    {
        /// <summary>
        /// The sizes are compared first, so the loops stay in range for both pictures.
        /// </summary>
        static void AssertSamePixels(Bitmap a, Bitmap b)
        {
            Assert.Equal(a.Size, b.Size);
            for (int y = 0; y < a.Height; y++)
                for (int x = 0; x < a.Width; x++)
                    Assert.Equal(a.GetPixel(x, y).ToArgb(), b.GetPixel(x, y).ToArgb());
        }

        /// <summary>
        /// A clone, so later in-place changes to the form's picture don't alter the copy.
        /// </summary>
        static Bitmap Copy(FrmMain frm) { return (Bitmap)ResizeTests.Source(frm).Clone(); }

        static bool Enabled(FrmMain frm, string item) { return ((ToolStripMenuItem)TestApp.Get(frm, item)).Enabled; }

        static int Count(FrmMain frm, string list) { return ((ICollection)TestApp.Get(frm, list)).Count; }

        static string[] TempFiles(FrmMain frm) { return Directory.GetFiles((string)TestApp.Get(frm, "strTempPath")); }

        [Fact]
        public void UndoAndRedoOverMirrorResizeAndFilterGiveThePicturesBack()
        {
            using (FrmMain frm = ResizeTests.Open(60, 40, 100, ResizeTests.Gradient))
            {
                Bitmap original = Copy(frm);
                TestApp.Call(frm, "btnMirror_Click", frm, EventArgs.Empty);
                // A crop width of 0.3 in halves the picture's 0.6 in width, giving 30 × 20.
                ResizeTests.TypeWidth(frm, "0.3");
                TestApp.Call(frm, "btnApplyCrop_Click", frm, EventArgs.Empty);
                Assert.Equal(new Size(30, 20), ResizeTests.Source(frm).Size);
                ((ComboBox)TestApp.Get(frm, "comboBoxFilter")).SelectedIndex = 1;
                TestApp.Call(frm, "btnApplyFilter_Click", frm, EventArgs.Empty);
                Bitmap filtered = Copy(frm);
                Assert.True((bool)TestApp.Get(frm, "filterApplied"));

                // Three changes made three entries, so three undos reach the original and a
                // further Undo returns false.
                for (int i = 0; i < 3; i++) TestApp.Call(frm, "undoToolStripMenuItem_Click", frm, EventArgs.Empty);
                AssertSamePixels(original, ResizeTests.Source(frm));
                Assert.Equal(0.60m, ResizeTests.Box(frm, "ddCropWidth").Value);
                Assert.False((bool)TestApp.Get(frm, "filterApplied"));
                Assert.True(((Control)TestApp.Get(frm, "btnApplyFilter")).Enabled);
                Assert.False(Enabled(frm, "undoToolStripMenuItem"));
                Assert.False((bool)TestApp.Call(frm, "Undo"));

                // Three redos bring back the filtered picture and leave nothing to redo.
                for (int i = 0; i < 3; i++) TestApp.Call(frm, "redoToolStripMenuItem_Click", frm, EventArgs.Empty);
                AssertSamePixels(filtered, ResizeTests.Source(frm));
                Assert.True((bool)TestApp.Get(frm, "filterApplied"));
                Assert.False(Enabled(frm, "redoToolStripMenuItem"));

                // A new change clears what could be redone.
                TestApp.Call(frm, "Undo");
                TestApp.Call(frm, "btnMirror_Click", frm, EventArgs.Empty);
                Assert.Equal(0, Count(frm, "redoList"));
            }
        }

        [Fact]
        public void ArchivedHistoryGoesToTempFilesAndComesBackEqual()
        {
            using (FrmMain frm = ResizeTests.Open(60, 40, 10, ResizeTests.Gradient))
            {
                Bitmap original = Copy(frm);
                TestApp.Set(frm, "bArchiveToDisk", true);
                object[] args = { false, false };
                // The second argument is passed by reference and comes back true. With archiving
                // on, the entry is written as one temp file.
                Assert.True((bool)TestApp.Call(frm, "AddToHistory", args));
                Assert.True((bool)args[1]);
                Assert.Single(TempFiles(frm));
                // An in-place flip is a change made after the entry was taken.
                ResizeTests.Source(frm).RotateFlip(RotateFlipType.RotateNoneFlipY);
                Bitmap changed = Copy(frm);

                Assert.True((bool)TestApp.Call(frm, "Undo"));
                AssertSamePixels(original, ResizeTests.Source(frm));
                Assert.Single(TempFiles(frm));   // now the redo entry's
                Assert.True((bool)TestApp.Call(frm, "Redo"));
                AssertSamePixels(changed, ResizeTests.Source(frm));

                // After the filter the newest entry's picture comes back into memory.
                args = new object[] { null };
                // The argument array receives the picture returned by reference. That picture is
                // the original, and its temp file is deleted.
                TestApp.Call(frm, "RestoreImageToStack", args);
                AssertSamePixels(original, (Bitmap)args[0]);
                Assert.Empty(TempFiles(frm));

                Assert.True((bool)TestApp.Call(frm, "AddToHistory", false, false));
                Assert.Single(TempFiles(frm));
                // Clearing the history removes the archived file too.
                TestApp.Call(frm, "ClearHistory");
                Assert.Empty(TempFiles(frm));
            }
        }

        [Fact]
        public void ACancelledOrFailedChangeLeavesNoEntry()
        {
            // 3 x 2 in, so the filter is still running when the watcher cancels it.
            using (FrmMain frm = ResizeTests.Open(300, 200, 100, (x, y) => Color.FromArgb(x % 256, y, 0)))
            {
                Bitmap original = Copy(frm);
                ((ComboBox)TestApp.Get(frm, "comboBoxFilter")).SelectedIndex = 1;
                // The watcher sets the abort flag once the filter has counted two steps. StepCount
                // is reset before the watcher starts, so an earlier count can't trigger it at
                // once.
                Thread watcher = new Thread(() =>
                {
                    while (PBCount.StepCount < 2) Thread.Sleep(1);
                    PBCount.StepAbort = true;
                });
                PBCount.StepCount = 0;
                watcher.Start();
                TestApp.Call(frm, "btnApplyFilter_Click", frm, EventArgs.Empty);
                watcher.Join();
                // The static flag is cleared once the watcher is joined, so the later calls run
                // normally.
                PBCount.StepAbort = false;
                AssertSamePixels(original, ResizeTests.Source(frm));
                Assert.False((bool)TestApp.Get(frm, "filterApplied"));
                // The cancelled filter leaves the picture unchanged and adds no undo entry.
                Assert.Equal(0, Count(frm, "undoList"));
                Assert.False(Enabled(frm, "undoToolStripMenuItem"));

                // A failure after which an Undo already put the picture back: the failed state it kept goes.
                Assert.True((bool)TestApp.Call(frm, "AddToHistory", false, false));
                ResizeTests.Source(frm).RotateFlip(RotateFlipType.RotateNoneFlipY);
                Assert.True((bool)TestApp.Call(frm, "Undo"));
                // Undo moved the flipped state to redoList. RemoveFromHistory drops it and leaves
                // the original picture in place.
                TestApp.Call(frm, "RemoveFromHistory");
                AssertSamePixels(original, ResizeTests.Source(frm));
                Assert.Equal(0, Count(frm, "redoList"));
            }
        }
    }
}
