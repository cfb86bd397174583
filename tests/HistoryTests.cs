using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace OneTouchPhoto.Tests
{
    public class HistoryTests
    {
        static void AssertSamePixels(Bitmap a, Bitmap b)
        {
            Assert.Equal(a.Size, b.Size);
            for (int y = 0; y < a.Height; y++)
                for (int x = 0; x < a.Width; x++)
                    Assert.Equal(a.GetPixel(x, y).ToArgb(), b.GetPixel(x, y).ToArgb());
        }

        static Bitmap Copy(FrmMain frm) { return (Bitmap)ResizeTests.Source(frm).Clone(); }

        static bool Enabled(FrmMain frm, string item) { return ((ToolStripMenuItem)TestApp.Get(frm, item)).Enabled; }

        static int Count(FrmMain frm, string list) { return ((ICollection)TestApp.Get(frm, list)).Count; }

        static string[] TempFiles(FrmMain frm) { return Directory.GetFiles((string)TestApp.Get(frm, "strTempPath")); }

        [Fact]
        public void UndoAndRedoOverMirrorAndResizeGiveThePicturesBack()
        {
            using (FrmMain frm = ResizeTests.Open(60, 40, 10, ResizeTests.Gradient))
            {
                Bitmap original = Copy(frm);
                TestApp.Call(frm, "btnMirror_Click", frm, EventArgs.Empty);
                ResizeTests.TypeWidth(frm, "3");
                TestApp.Call(frm, "btnApplyCrop_Click", frm, EventArgs.Empty);
                Bitmap resized = Copy(frm);
                Assert.Equal(new Size(30, 20), resized.Size);

                TestApp.Call(frm, "undoToolStripMenuItem_Click", frm, EventArgs.Empty);
                Assert.Equal(6.00m, ResizeTests.Box(frm, "ddCropWidth").Value);
                TestApp.Call(frm, "undoToolStripMenuItem_Click", frm, EventArgs.Empty);
                AssertSamePixels(original, ResizeTests.Source(frm));
                Assert.False(Enabled(frm, "undoToolStripMenuItem"));
                Assert.False((bool)TestApp.Call(frm, "Undo"));

                TestApp.Call(frm, "redoToolStripMenuItem_Click", frm, EventArgs.Empty);
                TestApp.Call(frm, "redoToolStripMenuItem_Click", frm, EventArgs.Empty);
                AssertSamePixels(resized, ResizeTests.Source(frm));
                Assert.Equal(3.00m, ResizeTests.Box(frm, "ddCropWidth").Value);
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
                Assert.True((bool)TestApp.Call(frm, "AddToHistory", args));
                Assert.True((bool)args[1]);
                Assert.Single(TempFiles(frm));
                ResizeTests.Source(frm).RotateFlip(RotateFlipType.RotateNoneFlipY);
                Bitmap changed = Copy(frm);

                Assert.True((bool)TestApp.Call(frm, "Undo"));
                AssertSamePixels(original, ResizeTests.Source(frm));
                Assert.Single(TempFiles(frm));   // now the redo entry's
                Assert.True((bool)TestApp.Call(frm, "Redo"));
                AssertSamePixels(changed, ResizeTests.Source(frm));

                // After the filter the newest entry's picture comes back into memory.
                args = new object[] { null };
                TestApp.Call(frm, "RestoreImageToStack", args);
                AssertSamePixels(original, (Bitmap)args[0]);
                Assert.Empty(TempFiles(frm));

                Assert.True((bool)TestApp.Call(frm, "AddToHistory", false, false));
                Assert.Single(TempFiles(frm));
                TestApp.Call(frm, "ClearHistory");
                Assert.Empty(TempFiles(frm));
            }
        }

        [Fact]
        public void RemoveFromHistoryTakesBackAFailedChange()
        {
            using (FrmMain frm = ResizeTests.Open(60, 40, 10, ResizeTests.Gradient))
            {
                Bitmap original = Copy(frm);
                Assert.True((bool)TestApp.Call(frm, "AddToHistory", false, false));
                ResizeTests.Source(frm).RotateFlip(RotateFlipType.RotateNoneFlipY);
                TestApp.Call(frm, "RemoveFromHistory");
                AssertSamePixels(original, ResizeTests.Source(frm));
                Assert.Equal(0, Count(frm, "undoList"));
                Assert.False(Enabled(frm, "undoToolStripMenuItem"));

                // When an Undo already put the state back, the failed state it kept goes.
                Assert.True((bool)TestApp.Call(frm, "AddToHistory", false, false));
                ResizeTests.Source(frm).RotateFlip(RotateFlipType.RotateNoneFlipY);
                Assert.True((bool)TestApp.Call(frm, "Undo"));
                TestApp.Call(frm, "RemoveFromHistory");
                AssertSamePixels(original, ResizeTests.Source(frm));
                Assert.Equal(0, Count(frm, "redoList"));
            }
        }
    }
}
