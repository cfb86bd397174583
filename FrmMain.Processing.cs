/*
 * Does the picture work of the main form: turning and mirroring, the material list, loading a file
 * on a worker thread, size checks, and turning a photo into a 1-bit engraving image or a grayscale
 * preview of it. The entry picked in comboBoxFilter maps through filterComboList to a filterList
 * entry, whose settings drive both FilterTheImage and SimulateTheResult. Long jobs run on the UI
 * thread while ProgressThread shows a modal dialog on a thread of its own. The two share PBCount:
 * StepAbort carries a cancel, and each job sets StepCount to StepTotal at its end and then joins
 * that thread.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Threading;
using System.Timers;
using Ionic.Zip;
using System.Xml.Linq;
using System.Security.Cryptography;
using System.Security.Principal;

#endregion

namespace OneTouchPhoto
{
	/// <summary>
	/// Description of FrmMain.
	/// </summary>
	public partial class FrmMain : System.Windows.Forms.Form
	{
		private void btnRotate_Click(object sender, System.EventArgs e)
		{
			// A quarter turn each click.
			TurnImage(RotateFlipType.Rotate90FlipNone);
		}

		// Rotate and Mirror: the picture turned or flipped by turn, with a history entry.
		private void TurnImage(RotateFlipType turn)
		{
			// The size check can stop here if the user answers No to the too-large warning, before
			// anything is changed.
			if (!CheckForSaveWarning())
			{
				return;
			}

			// The crop frame holds the picture that goes: crop mode ends first, as at an open.
			if (imageCropping != null)
			{
				ExitCropMode();
			}

			DropSimulationCopy();

			this.Cursor = Cursors.WaitCursor;
			// Set by AddToHistory only when an entry was really made, so the catch removes only an
			// entry this call added.
			bool bAddHistory = false;

			try
			{
				ddCropWidth.Value.ToString();
				ddCropHeight.Value.ToString();
				MenuStrip.Focus();

				// The undo entry is taken before any bitmap turns; if it cannot be made, nothing
				// is turned.
				if (!AddToHistory(filterApplied, ref bAddHistory))
				{
					this.Cursor = Cursors.Arrow;
					return;
				}

				// The displayed image, the source, the display copy and the crop mask are all
				// turned together so the mask stays aligned with the image.
				pbMain.Image.RotateFlip(turn);
				// libgdiplus (Mono) frees a 24-bit picture that has been drawn twice when it turns
				// it, which ends the program; a copy of it turns safely.
				Bitmap bmpTurn = (Bitmap)sourceImage.Clone();
				sourceImage.Dispose();
				sourceImage = bmpTurn;
				sourceImage.RotateFlip(turn);

				if (dispImage != null)
				{
					dispImage.RotateFlip(turn);
				}

				if (cropImageMask != null)
				{
					cropImageMask.RotateFlip(turn);
				}

				// The picture box is rebuilt from the turned source and mask, so any earlier turn
				// of pbMain.Image is replaced by this display.
				DisplayImage(sourceImage, cropImageMask);
				pbMain.Refresh();

				// A quarter turn swaps width and height, so the rulers and the size fields are
				// recalculated.
				if (rulerInch)
				{
					SetInchRuler();
				}
				else if (rulerMM)
				{
					SetMillimeterRuler();
				}

				SetWidthHeight();
			}
			catch (Exception exc)
			{
				WriteLog(exc.Message);
				MessageBoxWarning(exc.Message);
				if (bAddHistory)
				{
					RemoveFromHistory();
				}
			}

			this.Cursor = Cursors.Arrow;
		}

		private void InitFilterCombo()
		{
			// Remembers which filterList entry was selected (not its combo position), so the same
			// material is selected again after the list is rebuilt even if its position changes.
			// -1 means nothing is selected and falls back to the header entry.
			int nSelItem = -1;
			if (comboBoxFilter.SelectedIndex > 0)
			{
				// filterComboList[i] holds the filterList index of combo item i + 1, because item
				// 0 is the header; the count check keeps SelectedIndex - 1 inside the list.
				if (filterComboList.Count >= comboBoxFilter.SelectedIndex)
				{
					nSelItem = filterComboList[comboBoxFilter.SelectedIndex - 1];
				}
			}

			comboBoxFilter.Items.Clear();		// Clear the items list
			filterComboList.Clear();

			String strString = "--- ";
			strString += TText.Get(5080, "Select Material");
			strString += " ---";

			// Item 0 is always this header, which is why a selected index of 0 means no material.
			comboBoxFilter.Items.Add(strString);

			//*** Initialize the combo box with the standard materials
			for (int nNdx = 0; nNdx < nStandardFilters; nNdx++)
			{
				// The shown name is the translated text under nCatName, with the abbreviation as
				// its default; a zero nCatName uses the abbreviation as it stands.
				if (filterList[nNdx].nCatName != 0)
				{
					strString = TText.Get(filterList[nNdx].nCatName, filterList[nNdx].strAbbrev);
				}
				else
				{
					strString = filterList[nNdx].strAbbrev;
				}

				// Check for exists to maintain alphabetical sort
				int nNewIndex = comboBoxFilter.Items.Add(strString) - 1;
				if (nNewIndex >= 0)
				{
					if (nNewIndex >= nNdx)
					{
						filterComboList.Add(nNdx);
					}
					else
					{
						// nNewIndex must be a dup
						filterComboList.Insert(nNewIndex, nNdx);
					}
				}
			}

			// Custom materials are added only when custom use is enabled in the settings.
			int nCF = nCustomFilters;
            if (ts.bEnableCustom)
            {
				//*** Initialize the combo box with the Custom configured materials
				int nNdx = nStandardFilters;
				for (int i = 0; i < nCF; i++)
				{
					if (xp.strCustomFilter(i).Length > 0)
					{
						// Just add a star and maintain the material order
						strString = CUSTOMCHARSTR;		// Just add a star and maintain the material order
						strString += xp.strCustomFilter(i);

						int nNewIndex = comboBoxFilter.Items.Add(strString) - 1;
						if (nNewIndex >= nNdx)
						{
							filterComboList.Add(nNdx);
						}
						else
						{
							// nNewIndex must be a dup
							filterComboList.Insert(nNewIndex, nNdx);
						}

						nNdx++;
					}
				}
			}

			int nSel = 0;
			// Searches the rebuilt map for the remembered filter index; position nNdx in the map
			// is combo item nNdx + 1.
			for (int nNdx = 0; nNdx < filterComboList.Count; nNdx++)
			{
				if (filterComboList[nNdx] == nSelItem)
				{
					nSel = nNdx + 1;
					break;
				}
			}

			comboBoxFilter.SelectedIndex = nSel;

			// The tooltip shows the full name, which may not fit in the narrow closed combo.
			FilterToolTip.SetToolTip(comboBoxFilter, comboBoxFilter.Items[nSel].ToString());
		}

		private void comboBoxFilter_DropdownItemSelected(object sender, MyComboBox.DropdownItemSelectedEventArgs e)
		{
			// No item under the pointer, or the list is scrolling: the tooltip would point at the
			// wrong entry, so it is hidden.
			if ((e.SelectedItem < 0) || (e.Scrolled))
			{
				toolTip.Hide(comboBoxFilter);
			}
			else
			{
				toolTip.Show(comboBoxFilter.Items[e.SelectedItem].ToString(), comboBoxFilter, e.Bounds.Location);
			}
		}

		private void comboBoxFilter_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nSelIndex = comboBoxFilter.SelectedIndex;

			// Apply and Preview are only usable with a material chosen, a picture loaded and no
			// filter yet applied; a filtered picture is already 1-bit.
			bool bEnable = (comboBoxFilter.SelectedIndex > 0 && pbMain.Image != null && !filterApplied);
			btnApplyFilter.Enabled = bEnable;
			btnSimulation.Enabled = bEnable;

			if (btnApplyFilter.Enabled)
			{
				btnApplyFilter.Focus();
			}

			FilterToolTip.SetToolTip(comboBoxFilter, comboBoxFilter.Text);

			if (nSelIndex > 0)
			{
				// The background is tied to the old material, so it is dropped and rebuilt for the
				// new one.
				if (backImage != null)
				{
					backImage.Dispose();
					backImage = null;
				}

				GetSavedMatSettings();

				// A running preview is redone at once for the newly chosen material.
				if (bSimulating)
				{
					SimulateTheResult();
				}
			}
		}

		private void comboBoxFilter_DropDown(object sender, System.EventArgs e)
		{
			// Opening widens the combo by half to the left; closing takes off a third of the wider
			// width, which returns it to its size. Example: 200 wide opens to 300 and 100 further
			// left, then closes by 100 back to 200.
			int nNewWidth = comboBoxFilter.Size.Width / 2;
			Point pt = comboBoxFilter.Location;
			pt.X -= nNewWidth;
			comboBoxFilter.Location = pt;
			comboBoxFilter.Width += nNewWidth;

			textBoxFilter.Visible = true;
		}

		private void comboBoxFilter_DropDownClosed(object sender, System.EventArgs e)
		{
			int nNewWidth = comboBoxFilter.Size.Width / 3;
			comboBoxFilter.Width -= nNewWidth;
			Point pt = comboBoxFilter.Location;
			pt.X += nNewWidth;
			comboBoxFilter.Location = pt;

			textBoxFilter.Visible = false;
		}

		//*** Public Methods ***
		public int comboFilterCnt()
		{
			return comboBoxFilter.Items.Count;
		}

		public string comboFilterItem(int nIndex)
		{
			string strString = "";
			// Index 0 is the header and out-of-range indexes give an empty string, so callers
			// never see the header text.
			if ((nIndex > 0) && (nIndex < comboBoxFilter.Items.Count))
			{
				strString = comboBoxFilter.Items[nIndex].ToString();
			}
			return strString;
		}

		public bool inFilterList(string strName)
		{
			bool b = false;

			int nCnt = comboBoxFilter.Items.Count;
			// Starts at 1 to skip the header, and drops the custom marker before comparing, so a
			// custom name matches without its star.
			for (int nNdx = 1; nNdx < nCnt; nNdx++)
			{
				string str = comboBoxFilter.Items[nNdx].ToString();
				if (str[0] == CUSTOMCHAR)
				{
					str = str.Substring(1);
				}

				if (str == strName)
				{
					b = true;
					break;
				}
			}

			return b;
		}

		/// <summary>
		/// Checks the standard abbreviations first and then the custom names, including custom
		/// names that are not in the combo because custom use is off.
		/// </summary>
		public bool inMaterialList(string strName)
		{
			bool b = false;

			int nCnt = filterList.Count;
			for (int nNdx = 0; nNdx < nCnt; nNdx++)
			{
				if (strName == filterList[nNdx].strAbbrev)
				{
					b = true;
					break;
				}
			}

			if (!b)
			{
				// Search Custom
				for (int nNdx = 0; nNdx < nCustomFilters; nNdx++)
				{
					if (strName == xp.strCustomFilter(nNdx))
					{
						b = true;
						break;
					}
				}
			}

			return b;
		}

		public int nStdFilterCnt()
		{
			return nStandardFilters;
		}

        /// <summary>
        /// As a background thread, the loader does not keep the process alive if the form closes
        /// while a file is loading.
        /// </summary>
        private void LaunchFileOpenThread()
        {
			trdOpen = new Thread(new ThreadStart(FileOpenThread));
			trdOpen.IsBackground = true;
			trdOpen.Start();
		}

		public static string GetImageFlags(Image MyImage)
		{
			// Flags is a plain int; parsing its number back into the flags enum gives a
			// comma-separated list of the set flag names, which IsCMYK then searches.
			ImageFlags myFlags = (ImageFlags)Enum.Parse(typeof(ImageFlags), MyImage.Flags.ToString());
			return myFlags.ToString();
		}

		/// <summary>
		/// Returns true if the image has a CMYK color space
		/// </summary>
		public static bool IsCMYK(Image MyImage)
		{
			// This pixel format value is counted as CMYK before the flag names are looked at.
			if (MyImage.PixelFormat == (PixelFormat)0x200F)
			{
				return true;
			}

			// Either the Ycck or the Cmyk flag name in the list marks the picture as CMYK.
			if ((GetImageFlags(MyImage).IndexOf("Ycck") > -1) ||
				 (GetImageFlags(MyImage).IndexOf("Cmyk") > -1))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Converts a CMYK image into an RGB image using the Bitmap object
		/// </summary>
		public static Bitmap ConvertCMYK(Bitmap MyBitmap)
		{
			//*** Create the bitmap object using the 24bppRgb Format. This will force the
			//*** CMYK to be converted into the RGB since the Rgb color space does not support
			//*** the CMYK format
			Bitmap myConvertedBitmap = new Bitmap(MyBitmap.Width,
				MyBitmap.Height,
				PixelFormat.Format24bppRgb);

			//*** Use the Graphics object to transfer the CMYK jpg into the new Bitmap object
			Graphics graphics = Graphics.FromImage(myConvertedBitmap);
			graphics.CompositingQuality = CompositingQuality.HighQuality;
			graphics.SmoothingMode = SmoothingMode.HighQuality;
			graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

			Rectangle r = new Rectangle(0, 0, MyBitmap.Width, MyBitmap.Height);
			graphics.DrawImage(MyBitmap, r);

			Bitmap myConvertedBitmapFinal = new Bitmap(myConvertedBitmap);

			graphics.Dispose();
			myConvertedBitmap.Dispose();
			// The bitmap passed in is disposed here, so the caller must use only the returned one
			// from then on.
			MyBitmap.Dispose();
			return myConvertedBitmapFinal;

		}

		public void FileOpenThread()
		{
			try
			{
				// Runs on the thread from LaunchFileOpenThread and reports through FileOpenStatus:
				// 0 on success, ERROR_OPERATION_ABORTED on a cancel, or an OS error code.
				sourceImage = (Bitmap)Bitmap.FromFile(inputFile);

				// A cancel from the progress dialog is checked between the steps, so a slow load
				// can stop before the next one.
				if (CheckReadAbort())
				{
					FileOpenStatus = ERROR_OPERATION_ABORTED;
					return;
				}

				PBCount.IncCount();

				if (IsCMYK(sourceImage))
				{
					sourceImage = ConvertCMYK(sourceImage);
				}

				// The two turns cancel out, so the picture keeps its orientation; a second cancel
				// check runs between them.
				sourceImage.RotateFlip(RotateFlipType.Rotate270FlipNone);

				if (CheckReadAbort())
				{
					FileOpenStatus = ERROR_OPERATION_ABORTED;
					return;
				}

				sourceImage.RotateFlip(RotateFlipType.Rotate90FlipNone);

				FileOpenStatus = 0;
			}
			catch (Exception exc)
			{
				// A failure with no OS error code is still reported as a nonzero status, so a
				// caller can never read it as a success.
				int os = (int)GetLastError();
				if (os == 0)
				{
					os = ERROR_OPERATION_ABORTED;
				}

				FileOpenStatus = os;
				WriteLog(exc.Message);
				MessageBoxError(exc.Message);
			}
		}

		private void LaunchProgressForm(String strTitle)
		{
			PBCount.ProgressTitle = strTitle;
			// The dialog runs modally on its own background thread, so the UI thread can keep
			// working while it is shown.
			trdProgress = new Thread(new ThreadStart(ProgressThread));
			trdProgress.IsBackground = true;
			trdProgress.Start();
		}

		public void ProgressThread()
		{
			FrmProgress frm = new FrmProgress(PBCount.ProgressTitle);
			DialogResult result = frm.ShowDialog();
			frm.Dispose();

			// Cancel sets StepAbort, which the processing loops check between steps, and also
			// stops a file load that is still running.
			if (result == DialogResult.Cancel)
			{
				PBCount.StepAbort = true;
				if (trdOpen.IsAlive)
				{
					trdOpen.Abort();
					FileOpenStatus = ERROR_OPERATION_ABORTED;
				}
			}
		}

		//*** Image Max Size helpers ***

		private void CheckCurrentImageSize(out bool bMaxSize, out bool bMaxPixels)
		{
			if (sourceImage == null)
			{
				bMaxSize = bMaxPixels = false;
				return;
			}

			// Size in square inches: pixels divided by dots per inch on each axis. Example: 3000 x
			// 2400 at 300 dpi is 10 x 8 = 80 square inches, compared with dMaxArea.
			double dArea = ((double)sourceImage.Width / (double)sourceImage.HorizontalResolution) * ((double)sourceImage.Height / (double)sourceImage.VerticalResolution);
			bMaxSize = (dArea > dMaxArea);

			// The pixel count decides whether the result is kept on disk (bArchiveToDisk) rather
			// than whether it can be saved.
			int nPixels = sourceImage.Width * sourceImage.Height;
			bMaxPixels = (nPixels > nMaxSavePixels);
		}

		private bool CheckFilteredImageSize()
		{
			double w = (double)ddCropWidth.Value;
			double h = (double)ddCropHeight.Value;

			// The crop fields are in millimetres when the mm ruler is on, so they are turned into
			// inches (25.4 mm each).
			if (rulerMM)
			{
				w /= 25.4f;
				h /= 25.4f;
			}

			// The DPI of the selected material is used when one is selected, otherwise the current
			// filter resolution.
			int nDPI = nFilterRes;
			int nSelIndex = comboBoxFilter.SelectedIndex;
			if (nSelIndex > 0)
			{
				if (filterComboList.Count >= nSelIndex)
				{
					int nFltrIndex = filterComboList[nSelIndex - 1];
					nDPI = filterList[nFltrIndex].fSettings.nDPI;
				}
			}

			// Pixels the filtered picture will have. Example: an 8 x 6 inch crop at 500 dpi is 48
			// x 250000 = 12,000,000 pixels, compared with nMaxTargetPixels.
			int nPixels = (int)Math.Round(w * h * nDPI * nDPI);
			return (nPixels > nMaxTargetPixels);
		}

		private bool CheckForSaveWarning()
		{
			bool bMaxSize;
			bool bMaxPixels;
			CheckCurrentImageSize(out bMaxSize, out bMaxPixels);

			//*** Check if the source image is too large
			if (bMaxSize)
			{
				// The warning can be turned off with its "don't show again" box; after that a
				// too-large picture goes on without asking.
				if (ts.bShowSaveWarning)
				{
					string strLine = TText.Get(5146); // SourceImageTooLargeForSave
					MsgBoxForm frm = new MsgBoxForm(null, strLine, true, true, false, true);
					DialogResult result = frm.ShowDialog();
					if (frm.DontShowAgain)
					{
						ts.bShowSaveWarning = false;
					}
					frm.Dispose();
					if (result == DialogResult.No)
					{
						// False only when the user answers No; every other path goes on.
						return false;
					}
				}

				// A too-large source is still processed but marked as not to be saved; this is
				// never cleared here, only set.
				bDontSaveImage = true;
			}

			bArchiveToDisk = bMaxPixels;

			return true;
		}

		private bool CheckForSizeWarning(bool bPreCheck)
		{
			bool bMaxSize = false;
			bool bMaxPixels = false;
			// Without bPreCheck only the output size is checked, so bMaxSize and bMaxPixels stay
			// false.
			if (bPreCheck)
			{
				CheckCurrentImageSize(out bMaxSize, out bMaxPixels);
			}

			bool bFilteredImageTooLarge = CheckFilteredImageSize();
			// Both sizes within the limits: saving is allowed again and no message is shown.
			if (!bMaxSize && !bFilteredImageTooLarge)
			{
				bDontSaveImage = false;
				bArchiveToDisk = bMaxPixels;
				return true;
			}

			//*** Check for image too large
			string strMax;
			double maxSize = dMaxArea;
			string strUnits;
			if (rulerMM)
			{
				// In millimetre mode the limit is shown in square centimetres, converted with
				// dAreaConv.
				maxSize *= dAreaConv;
				strUnits = " sq cm ";
			}
			else
			{
				strUnits = " sq in. ";
			}

			strMax = maxSize.ToString();
			strMax += strUnits;

			string strLine = "";
			if (bFilteredImageTooLarge)
			{
				strLine = TText.GetFmtStr(5040, strMax);		// "Image Size is greater than the ? maximum image size."
			}

			//*** Display an YesNo MessageBox
			if (bPreCheck)
			{
				if (strLine.Length > 0)
				{
					strLine += "\n";
				}

				if (bMaxSize)
				{
					strLine += TText.Get(5146);
				}
				else
				{
					strLine += TText.Get(5018);		// "The image will be archived to disk.\n\nPress Yes to continue...No to cancel and reduce the crop size."
				}

				MsgBoxForm frm = new MsgBoxForm(null, strLine, true, true, false, false);
				DialogResult result = frm.ShowDialog();
				frm.Dispose();

				if (result == DialogResult.No)
				{
					return false;
				}
			}
			else
			{
				//*** Display the MessageBox
				MessageBoxOk(strLine, null);
			}

			// After any warning the result is marked as not to be saved, whichever answer let the
			// job go on.
			bArchiveToDisk = bMaxPixels;
			bDontSaveImage = true;
			return true;
		}

		private void btnApplyFilter_Click(object sender, System.EventArgs e)
		{
			// A picture already filtered is 1-bit and cannot be filtered again; only an undo
			// brings back the photo.
			if (filterApplied)
			{
				MessageBoxOk(Program.refForm1.TText.Get(5038), null);
				return;
			}

			if (comboBoxFilter.SelectedIndex <= 0)
			{
				MessageBoxOk(Program.refForm1.TText.Get(5069), null);
				return;
			}

			FilterTheImage();
		}

		private void FilterTheImage()
		{
			bool bAddHistory = false;
			bool bArchive = false;

			try
			{
				//*** Load the settings from the selected filter
				int nFltrIndex = -1;
				// The same combo-to-filterList mapping as in InitFilterCombo; with no valid
				// selection the settings from the last run stay in the fields.
				int nSelIndex = comboBoxFilter.SelectedIndex;
				if (nSelIndex > 0)
				{
					if (filterComboList.Count >= nSelIndex)
					{
						nFltrIndex = filterComboList[nSelIndex - 1];
					}
				}

				if (nFltrIndex >= 0)
				{
					bInvert = filterList[nFltrIndex].fSettings.bInvert;
					bEnhance = filterList[nFltrIndex].fSettings.bEnhance;
					nBlurAmount = filterList[nFltrIndex].fSettings.nAmount;
					nBlurRadius = filterList[nFltrIndex].fSettings.nRadius;
					nBlurThreshold = filterList[nFltrIndex].fSettings.nThreshold;
					nCLFThreshold = filterList[nFltrIndex].fSettings.nThresholdCLF;
					nOutputLevel = filterList[nFltrIndex].fSettings.nOutputLevel;
					nFilterRes = filterList[nFltrIndex].fSettings.nDPI;

					strMaterial = filterList[nFltrIndex].strAbbrev;
					nSimType = filterList[nFltrIndex].nSimType;
				}

				if (!CheckForSizeWarning(true))
				{
					return;
				}

				this.Cursor = Cursors.WaitCursor;

				// Read once here, because bArchiveToDisk can change while the job runs, and the
				// finally block needs the value this run started with.
				bArchive = bArchiveToDisk;

				int nWidth = sourceImage.Width;
				int nHeight = sourceImage.Height;

				PBCount.AbortPrompt = TText.Get(5109);
				PBCount.StepAbort = false;
				// When archiving, the count starts at 2, one step ahead of the IncCount made just
				// after the history entry.
				PBCount.StepCount = (bArchive) ? 2 : 0;

				//*** Calculate the progress bar loop values ***
				int nImageSteps = 5;

				//*** Setup for the image processing ***
				int nImageBlocks = sourceImage.Height * sourceImage.Width / 20000000;

				nImageSteps += nImageBlocks;

				//*** Add the horizontal and vertical scan steps ***
				ulong nScanSteps = (ulong)(sourceImage.Width / (float)Math.Round(fResolution) * (nFilterRes / 1000f) + 0.5);
				nImageSteps += (int)nScanSteps;
				nScanSteps = (ulong)(sourceImage.Height / (float)Math.Round(fResolution) * (nFilterRes / 1000f) + 0.5);
				nImageSteps += (int)nScanSteps;

				if (cropCircle || cropEllipse)
				{
					nImageSteps++;
				}

				PBCount.StepTotal = nImageSteps;

				//*** Enable the stop button & disable the screen
				DisablePrimaryControls();

				//*** Launch the progress dialog as a seperate thread
				//*** so that the progress dialog is in control
				LaunchProgressForm(TText.Get(5074));

				// The undo entry is added after the progress dialog starts, so a failed entry
				// returns with the dialog already shown.
				if (!AddToHistory(true, ref bAddHistory))
				{
					this.Cursor = Cursors.Arrow;
					return;
				}

				if (bArchive)
				{
					PBCount.IncCount();
				}

				int nOutput = nOutputLevel;
				// With invert on, a level below 255 is passed as a negative number: 200 becomes
				// -55; a level of 255 is passed unchanged.
				if (bInvert)
				{
					if (nOutputLevel < 255)
					{
						nOutput = nOutputLevel - 255;
					}
				}

				if (!PBCount.StepAbort)
				{
					//*** Convert the Image to Grayscale in place
					if (ts.bGrayscaleStep)
					{
						if ((bInvert) && (ts.bAllowInvert))
						{
							BitmapFilter.GrayScaleInvert(sourceImage,
							   nOutput, nImageBlocks);
							bInverted = true;
						}
						else
						{
							BitmapFilter.GrayScale(sourceImage,
							   nOutput, nImageBlocks);
						}
					}

					PBCount.IncCount();
					Thread.Sleep(0);
				}

				//*** Guarantee both resolutions to be the same as nFilterRes
				if (!PBCount.StepAbort)
				{
					// Returns a new bitmap at nFilterRes (8-bit indexed when the grayscale step
					// ran) and gives back the resolution actually reached through fResolution.
					Bitmap bmpResized = BitmapFilter.AdjustResolution(sourceImage, nFilterRes, (ts.bGrayscaleStep) ? PixelFormat.Format8bppIndexed : sourceImage.PixelFormat, out fResolution);
					sourceImage.Dispose();
					sourceImage = bmpResized;

					sourceImage.SetResolution(fResolution, fResolution);

					// The rulers are set to the new resolution so that they still match the
					// picture's size in inches.
					rulerCalibrationValue = rulerCalibrationValueVr = (int)fResolution;

					PBCount.IncCount();
					Thread.Sleep(0);
				}

				ImageTrace(sourceImage, "FTI-SourceImage0");
				ImageTrace(dispImage, "FTI-DispImage0");

				int nFilterWidth = sourceImage.Width;
				int nFilterHeight = sourceImage.Height;

				//*** Force a garbage collection
				GC.Collect();

				if (!PBCount.StepAbort)
				{
					//*** Make a copy of the source for the Unsharp Mask processing
					if (ts.bGrayscaleStep)
					{
						// The unsharp mask compares the blurred picture with this unblurred copy,
						// so the copy must be made before any blur.
						backupImage = BitmapFilter.CopyAsGrayscale(sourceImage, fResolution);
					}
					else
					{
						Rectangle r = new Rectangle(0, 0, nFilterWidth, nFilterHeight);
						backupImage = sourceImage.Clone(r, sourceImage.PixelFormat);
					}

					if (backupImage == null)
					{
						// A missing copy is turned into an exception so that the catch runs the
						// undo path.
						throw new OutOfMemoryException();
					}

					PBCount.IncCount();
					Thread.Sleep(0);
				}

				UnsharpMask umFilter = new UnsharpMask();
				umFilter.Amount = nBlurAmount;
				umFilter.Radius = nBlurRadius;
				umFilter.Threshold = nBlurThreshold;
				umFilter.GrayScale = ts.bGrayscaleStep;

				//*** Setup for the Blur x & y operation
				Correlation2 blurAlgorithm = new Blur(umFilter.Radius, umFilter.UseY);

				int xmin = 0;
				int ymin = 0;

				int xscansize = nFilterWidth;
				int yscansize = 0;
				int yscan = 0;
				int nScanBuffer = 1000;

				if (ts.bBlurXStep)
				{
					// Horizontal blur in bands of up to 1000 full-width rows; the last band takes
					// what is left: 2500 rows give 1000, 1000 and 500.
					for (yscan = 0; yscan < nFilterHeight && !PBCount.StepAbort; yscan += nScanBuffer)
					{
						yscansize = (yscan + nScanBuffer < nFilterHeight)
						   ? nScanBuffer : nFilterHeight - yscan;

						Rectangle rectStrip = new Rectangle(xmin, yscan, xscansize, yscansize);

						if (!PBCount.StepAbort)
						{
							if (!blurAlgorithm.ApplyX(sourceImage, rectStrip))
							{
								PBCount.StepAbort = true;
								break;
							}

							Thread.Sleep(0);
						}

						PBCount.IncCount();
						GC.Collect();
					}
				}

				Bitmap outImage = null;
				if (!PBCount.StepAbort)
				{
					//*** Create a 1-bit pallet image
					outImage = new Bitmap(sourceImage.Width,
						sourceImage.Height,
						PixelFormat.Format1bppIndexed);

					outImage.SetResolution(nFilterRes, nFilterRes);

					PBCount.IncCount();
					Thread.Sleep(0);
				}

				BitmapFilter.ThresholdCLF = nCLFThreshold;
				// Vertical strips of up to 1000 columns at full height. Each strip is blurred down
				// its columns, then masked against backupImage, then written to outImage by the
				// line filter, so every step sees the results of the step before it on that strip.
				for (xmin = 0; xmin < nFilterWidth && !PBCount.StepAbort; xmin += nScanBuffer)
				{
					xscansize = (xmin + nScanBuffer < nFilterWidth)
					   ? nScanBuffer : nFilterWidth - xmin;

					ymin = 0;
					yscansize = nFilterHeight;

					Rectangle rectStrip = new Rectangle(xmin, ymin, xscansize, yscansize);

					if (ts.bBlurYStep)
					{ 
						if (!PBCount.StepAbort)
						{
							if (!blurAlgorithm.ApplyY(sourceImage, rectStrip))
							{
								PBCount.StepAbort = true;
								break;
							}

							Thread.Sleep(0);
						}
					}

					// The mask runs if either blur step ran, since with no blur there is no
					// difference to sharpen.
					if ((ts.bBlurYStep) || (ts.bBlurXStep))
					{
						if (!PBCount.StepAbort)
						{
							if (!umFilter.ApplyMask(sourceImage, backupImage, rectStrip))
							{
								PBCount.StepAbort = true;
								break;
							}

							Thread.Sleep(0);
						}
					}

					if (ts.bCLFStep)
					{

						//*** Do the Corrected Line Filter calcs with the gray update image
						if (!PBCount.StepAbort)
						{
							if (!BitmapFilter.CorrectedLineFilter(outImage, sourceImage, rectStrip,
							   bInvert, ts.bUseMatrix))
							{
								PBCount.StepAbort = true;
								break;
							}

							Thread.Sleep(0);
						}
					}

					PBCount.IncCount();
					GC.Collect();
				} //*** end the Y scan

				umFilter.Dispose();

				Bitmap bmpTemp = null;
				if (!PBCount.StepAbort)
				{
					// The 1-bit output becomes the result only when the line filter step ran;
					// otherwise the processed grayscale source is kept.
					if ((outImage != null) && (ts.bCLFStep))
					{
						bmpTemp = outImage;
					}
					else
					{
						bmpTemp = sourceImage;
					}

					if (cropImageMask != null)
					{
						// The crop mask is brought to the output resolution and applied, and its
						// border rectangle is moved from the size the picture had before resizing
						// (nWidth x nHeight) to the output size.
						BitmapFilter.GetCropBorder(ref cropImageMask, ref rectCropBorder);
						ImageTrace(cropImageMask, "FTI-CropImageMask0");

						Bitmap cropImageTemp = BitmapFilter.AdjustResolution(cropImageMask, nFilterRes, PixelFormat.Format8bppIndexed, out fResolution);
						ImageTrace(cropImageTemp, "FTI-CropImageMask1");

						BitmapFilter.CropFilteredImage(ref bmpTemp, cropImageTemp, false);
						cropImageMask.Dispose();
						cropImageMask = cropImageTemp;

						//*** Scale the Crop Border to the final output image
						ScaleCropBorder(nWidth, nHeight, bmpTemp.Width, bmpTemp.Height, ref rectCropBorder);

						BitmapFilter.ClearImageBorder(ref bmpTemp, rectCropBorder);

						PBCount.IncCount();
					}
				}

				if (bmpTemp != null)
				{
					// The old source is disposed only when it is not the result itself.
					if (sourceImage != null && sourceImage != bmpTemp)
					{
						sourceImage.Dispose();
					}
					sourceImage = bmpTemp;
					bmpTemp = null;
				}
				// The 1-bit output goes when it did not become the picture (no line filter step, or
				// a cancel).
				if (outImage != null && outImage != sourceImage)
				{
					outImage.Dispose();
				}

				if (PBCount.StepAbort)
				{
					filterApplied = false;
				}
				else
				{
					if (sourceImage != null)
					{
						// The filter counts as applied only when the result is 1-bit;
						// grayscale-only settings leave the picture open to filtering.
						filterApplied = (sourceImage.PixelFormat == PixelFormat.Format1bppIndexed);
					}

					DisplayImage(sourceImage, (filterApplied) ? null : cropImageMask);
					PBCount.IncCount();
					Thread.Sleep(0);
				}

				//*** Change the EXT
				string strFile = tbFileNameValue.Text;
				// A dot at position 0 is not taken as an extension. Example: "photo.jpg" becomes
				// "photo.png" when a crop mask is in use and "photo.bmp" otherwise.
				int nDot = strFile.LastIndexOf(".");
				if (nDot > 0)
				{
					strFile = strFile.Substring(0, nDot);
				}
				if (cropImageMask != null)
				{
					strFile += ".png";
				}
				else
				{
					strFile += ".bmp";
				}
				tbFileNameValue.Text = strFile;

				//*** Prepare the image to be displayed
				pbMain.Refresh();

				//*** Make sure the Width and Height are correct for the output image
				SetWidthHeight();

				//*** Reset (recalibrate) the rulerCalibrationValue A non zero value causes proper ruler calc
				if (rulerInch)
				{
					SetInchRuler();
				}
				else if (rulerMM)
				{
					SetMillimeterRuler();
				}
			}
			catch (Exception exc)
			{
				//*** If an exception happened, we may need to revert the image back to its source
				if (!Undo())
				{
					if (sourceImage != null)
					{
						sourceImage.Dispose();
						sourceImage = null;
					}

					if (pbMain.Image != null)
					{
						pbMain.Image.Dispose();
						pbMain.Image = null;
					}
				}

				WriteLog(exc.Message);
				// Marks the run as aborted so the finally block removes the history entry this run
				// added.
				PBCount.StepAbort = true;
				MessageBoxError(exc.Message);
			}
			finally
			{
				//*** Clean up memory ***
				if (PBCount.StepAbort)
				{
					//*** Clean up memory the Undo Image ***
					if (bAddHistory)
					{
						RemoveFromHistory();
					}
				}

				if (backupImage != null)
				{
					backupImage.Dispose();
					backupImage = null;
				}

				EnablePrimaryControls();
				btnSimulation.Enabled = btnApplyFilter.Enabled = false;
				this.Enabled = true;
				EnableUndoRedoControls();

				btnApplyFilter.Focus();

				if (!PBCount.StepAbort)
				{
					// After filtering, the crop mask is no longer needed, since the crop is part
					// of the result.
					if (filterApplied)
					{
						btnPrint.Enabled = (strUCPPath != null);
						if (cropImageMask != null)
						{
							cropImageMask.Dispose();
							cropImageMask = null;
						}
					}

					// The archived picture is brought back from disk into the undo stack.
					if (bArchive)
					{
						RestoreImageToStack(ref undoImage);
						PBCount.IncCount();
					}
				}

				// Setting the count to its total marks the job as done for the progress dialog
				// before its thread is joined.
				PBCount.StepCount = PBCount.StepTotal;
				// The progress dialog's thread closes its window before this one goes on, as the
				// open waits for it.
				if (trdProgress != null)
				{
					trdProgress.Join();
				}
				// Apply and Preview stay usable after a cancel, but not once the picture is 1-bit.
				btnSimulation.Enabled = btnApplyFilter.Enabled = !filterApplied;

				//*** Force a garbage collection
				GC.Collect();

				this.Cursor = Cursors.Arrow;
			}
		}

		private void ScaleCropBorder(int nOrigWidth, int nOrigHeight, int outImageWidth, int outImageHeight, ref Rectangle rectCropBorder)
		{
			// Both axes use the width ratio, so the picture must keep its proportions through the
			// resize. Example: 4000 wide scaled to 2000 gives 0.5; a left margin of 100 and a
			// width of 3000 (right margin 900) become 50 and 450, for a width of 1500.
			double dScale = (double)outImageWidth / (double)nOrigWidth;

			int nLeft = (int)Math.Round(rectCropBorder.Left * dScale, 0);
			int nTop = (int)Math.Round(rectCropBorder.Top * dScale, 0);
			int nRight = (int)Math.Round((nOrigWidth - (rectCropBorder.Width + rectCropBorder.Left)) * dScale, 0);
			int nBottom = (int)Math.Round((nOrigHeight - (rectCropBorder.Height + rectCropBorder.Top)) * dScale, 0);

			rectCropBorder.X = nLeft;
			rectCropBorder.Y = nTop;
			rectCropBorder.Width = outImageWidth - (nLeft + nRight);
			rectCropBorder.Height = outImageHeight - (nTop + nBottom);
		}

		private void btnConfigSim_Click(object sender, System.EventArgs e)
		{
			ConfigSimulation();
		}

		private void btnExitSim_Click(object sender, System.EventArgs e)
		{
			if (bSimulating)
			{
				bSimulating = false;
				DoSimulationMode(false);
				// The preview resolution is kept for a later reuse and the picture's own
				// resolution is restored; fResolution always holds the resolution of what is on
				// screen.
				fSimResolution = fResolution;
				fResolution = fNormResolution;
				if (DisplayImage(sourceImage, cropImageMask))
				{
					if (rulerInch)
					{
						SetInchRuler();
					}
					else if (rulerMM)
					{
						SetMillimeterRuler();
					}
				}
			}
		}

		private void btnSimulation_Click(object sender, System.EventArgs e)
		{
			if (!bSimulating)
			{
				// An earlier preview is reused only if it is for the same file and material and
				// still exists; otherwise a new one is built.
				if ((dispPath == inputFile) &&
					 (dispMaterial == strMaterial) &&
					 (dispImage != null))
				{
					bSimulating = true;
					DoSimulationMode(true);
					fNormResolution = fResolution;
					fResolution = fSimResolution;
					if (DisplayImage(sourceImage, cropImageMask))
					{
						if (rulerInch)
						{
							SetInchRuler();
						}
						else if (rulerMM)
						{
							SetMillimeterRuler();
						}
					}
				}
				else
				{
					SimulateTheResult();
				}
			}
		}

		private void SimulateTheResult()
		{
			bool bStop = false;

			try
			{
				this.Cursor = Cursors.WaitCursor;

				PBCount.AbortPrompt = TText.Get(5109);
				PBCount.StepAbort = false;
				PBCount.StepCount = 0;
				// Eight fixed steps, unlike FilterTheImage, which works its count out from the
				// picture size.
				PBCount.StepTotal = 8;

				//*** Launch the progress dialog as a seperate thread
				//*** so that the progress dialog is in control
				LaunchProgressForm(TText.Get(5074));

				int nFltrIndex = -1;
				int nSelIndex = comboBoxFilter.SelectedIndex;
				if (nSelIndex > 0)
				{
					if (nSelIndex <= filterComboList.Count)
					{
						nFltrIndex = filterComboList[nSelIndex - 1];
					}
				}

				if (nFltrIndex >= 0)
				{
					bInvert = filterList[nFltrIndex].fSettings.bInvert;
					nOutputLevel = filterList[nFltrIndex].fSettings.nOutputLevel;

					nFilterRes = filterList[nFltrIndex].fSettings.nDPI;
					dispMaterial = strMaterial = filterList[nFltrIndex].strAbbrev;
					nSimType = filterList[nFltrIndex].nSimType;
					// The background picture and engraving colour for the preview depend on the
					// material.
					strBackImage = getBackground(dispMaterial);
					nEngrColor = getEngrSimColor(dispMaterial);
					strMaterial = dispMaterial;
				}

				//*** Enable the stop button & disable the screen
				DisablePrimaryControls();

				int nOutput = nOutputLevel;
				if (bInvert)
				{
					if (nOutputLevel < 255)
					{
						nOutput = nOutputLevel - 255;
					}
				}

				//*** Resize the dispImage to the required resolution
				if (dispImage != null)
				{
					dispImage.Dispose();
				}

				// While simulating (another material), fResolution is the preview's and
				// fNormResolution already the picture's.
				if (!bSimulating)
				{
					fNormResolution = fResolution;
				}
				// The preview is at most twice the screen DPI. Example: 1200 dpi with a 96 dpi
				// screen (limit 192) halves to 600, 300 and then 150, and the preview is 150 /
				// 1200 = 1/8 of the picture's size.
				float fMaxSimRes = 2 * fScreenDPI;
				if (sourceImage.HorizontalResolution <= fMaxSimRes)
				{
					dispImage = (Bitmap)sourceImage.Clone();
				}
				else
				{
					while (fResolution > fMaxSimRes)
					{
						fResolution /= 2;
					}

					int nW = (int)Math.Round(fResolution / fNormResolution * sourceImage.Width);
					int nH = (int)Math.Round(fResolution / fNormResolution * sourceImage.Height);
					dispImage = (Bitmap)OneTouchPhoto.Cropping.ImageOptimizer.ResizeToMaxSize(sourceImage, nW, nH, fResolution, fResolution);
				}

				//*** Convert the dispImage to Grayscale in place
				if (!PBCount.StepAbort)
				{
					if (bInvert)
					{
						// Block count 5 is fixed, since the preview is small.
						BitmapFilter.GrayScaleInvert(dispImage, nOutput, 5);
					}
					else
					{
						BitmapFilter.GrayScale(dispImage, nOutput, 5);
					}

					bInverted = bInvert;

					// Skips the count to its end so the dialog shows the long grayscale step as
					// done.
					PBCount.StepCount = PBCount.StepTotal;
				}

				ImageTrace(dispImage, "STR-DispImage0");

				PBCount.IncCount();

				//*** Clip to the mask if cropped ***
				if (cropImageMask != null)
				{
					if (!PBCount.StepAbort)
					{
						if (dispMask != null)
						{
							dispMask.Dispose();
						}

						dispMask = (Bitmap)cropImageMask.Clone();

						// The mask is brought to the preview's resolution so that it lines up with
						// the smaller dispImage; the cropImageMask itself is left at full size.
						Bitmap cropImageTemp = BitmapFilter.AdjustResolution(dispMask, (int)dispImage.HorizontalResolution, PixelFormat.Format8bppIndexed, out fResolution);

						dispMask.Dispose();
						dispMask = cropImageTemp;

						//*** Reset the resolutions
						rulerCalibrationValue = rulerCalibrationValueVr = (int)fResolution;

						BitmapFilter.CropFilteredImage(ref dispImage, dispMask, false);

						ImageTrace(dispImage, "STR-DispImage1");
					}
				}

				PBCount.IncCount();

				if (!PBCount.StepAbort)
				{
					dispPath = inputFile;
					bSimulating = true;
					DoSimulationMode(true);
				}

				PBCount.IncCount();

				int nLoops = 10;
				// Waits up to about 10 seconds (ten 1-second sleeps) while the dialog is asking
				// the user about a cancel, so that an answer of Yes is seen in StepAbort below.
				while (PBCount.Prompting)
				{
					if (nLoops <= 0)
					{
						break;
					}
					nLoops--;

					System.Threading.Thread.Sleep(1000);
				}

				bStop = PBCount.StepAbort;
				if (!bStop)
				{
					// Passing null shows the current preview (dispImage) with its mask.
					if (!DisplayImage(null, dispMask))
					{
						bStop = true;
					}
					else
					{
						//*** Prepare the image to be displayed
						pbMain.Refresh();

						//*** Reset (recalibrate) the rulerCalibrationValue A non zero value causes proper ruler calc
						if (rulerInch)
						{
							SetInchRuler();
						}
						else if (rulerMM)
						{
							SetMillimeterRuler();
						}
					}
				}

				PBCount.StepCount = PBCount.StepTotal;
			}
			catch (Exception exc)
			{
				WriteLog(exc.Message);
				MessageBoxError(exc.Message);
				bStop = true;
				PBCount.StepCount = PBCount.StepTotal;
			}
			finally
			{
				EnablePrimaryControls();

				// A stopped or failed preview drops all preview bitmaps and leaves preview mode
				// with the picture's resolution restored.
				if (bStop)
				{
					if (dispMask != null)
					{
						dispMask.Dispose();
						dispMask = null;
					}

					if (dispImage != null)
					{
						dispImage.Dispose();
						dispImage = null;
					}

					if (backImage != null)
					{
						backImage.Dispose();
						backImage = null;
					}

					//*** Reset to normal resultion settings
					fResolution = fNormResolution;

					DoSimulationMode(false);
				}
				else
				{
					// The preview resolution is kept so that the preview can be shown again later
					// without rebuilding it.
					fSimResolution = fResolution;

					btnSimulation.Enabled = btnApplyFilter.Enabled = false;
					this.Enabled = true;
					EnableUndoRedoControls();
				}

				// The progress dialog's thread closes its window before this one goes on.
				trdProgress.Join();
				this.Cursor = Cursors.Arrow;
			}
		}

	}     // end class FrmMain
}         // end namespace OneTouchPhoto
