/*
 * Paints a fixed-layout splash screen or a shorter banner: a background bitmap, an edition name,
 * red edition warnings, registration text, progress and version lines, and an optional border. All
 * positions are base pixel coordinates on a 640x468 splash or a 640x200 banner, scaled by
 * HighDPIHelper.Rescale when drawn. SetVersionInfo fills the edition and warning texts and picks
 * the background from IsBanner, so IsBanner has to be set first. In banner mode only the
 * background, warnings and border are drawn. Setting ProgressText repaints at once; the other text
 * properties take effect at the next paint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZENLEVIO.Common;
using ZENLEVIO.Controls.Properties;
using TallaRo.Controls;

namespace ZENLEVIO.Controls
{
    public class SplashControl : UserControl
    {
        public enum EditionType
        {
            /// <summary>
            /// None and OpenCV both produce an empty edition name.
            /// </summary>
            None,
            Professional,
            Lite,
            OpenCV,
            Smart
        }

        /// <summary>
        /// Setting RegistrationText or VersionText does not repaint by itself.
        /// </summary>
        public string RegistrationText { get; set; } = "";
        public string VersionText { get; set; } = "";
        private string progressText = "";

        private int editionTextX;
        private int editionTextY;
        private int registrationTextY;
        private Point editionWarningsPosition;
        private Color editionTextColor;
        private Color textColor;
        /// <summary>
        /// Chooses between splash and banner layout; written only through IsBanner, which also
        /// recomputes the text positions.
        /// </summary>
        private bool isBanner;
        private Font warningsFont;
        private Font font;
        private Font editionFont;
        /// <summary>
        /// Chosen by SetVersionInfo; while null no background is drawn. It is disposed with the
        /// control.
        /// </summary>
        private Bitmap cachedSplash;
        private IContainer components;

        private Color registeredToBackColor = Color.White;
        private string editionText = "";
        private string editionWarningsText = "";


        public SplashControl()
        {
            SetStyle(
                ControlStyles.UserPaint
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer, true
            );

            InitializeComponent();
            // Runs the IsBanner setter once so every text position and color is initialized before
            // the first paint.
            IsBanner = false;

            warningsFont = new Font("Microsoft Sans Serif", 12, FontStyle.Bold);
            font = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);
            editionFont = new Font("Segoe UI", 16, FontStyle.Regular);
        }

        public void SetVersionInfo(EditionType edition, bool isTrunk, bool isStable)
        {
            switch (edition)
            {
                case EditionType.Professional:
                    editionText = "Professional";
                    break;
                case EditionType.Lite:
                    editionText = "Lite";
                    break;
                case EditionType.OpenCV:
                    editionText = "";
                    break;
                case EditionType.Smart:
                    editionText = "SMART";
                    break;
                default:
                    editionText = "";
                    break;
            }

            List<string> warnings = new List<string>();
            if (edition == EditionType.Lite)
                warnings.Add(Translator.Tr("Lite edition: non-commercial use only"));
            // isStable matters only when isTrunk is false; for example, Lite with isTrunk true
            // gives two warnings joined as "Lite edition: non-commercial use only / Unofficial
            // development version" before translation.
            if (isTrunk)
                warnings.Add(Translator.Tr("Unofficial development version"));
            else if (!isStable)
                warnings.Add(Translator.Tr("Preview version"));

            // With no warnings, Join yields an empty string and nothing red is drawn.
            editionWarningsText = String.Join(" / ", warnings);

            // The bitmap follows IsBanner as it is now; changing IsBanner later keeps the old
            // image until this method runs again.
            if(IsBanner)
                cachedSplash = Resources.banner;
            else
                cachedSplash = Resources.splash;
        }
        
        public string ProgressText
        {
            get { return progressText; }
            set
            {
                progressText = value;
                Invalidate();
            }
        }

        public bool DrawBorder { get; set; }

        public bool IsBanner
        {
            get { return isBanner; }
            set
            {
                isBanner = value;

                // Set text location and color
                editionTextX = 0;
                // Only the warnings position differs between modes, at y 258 on the splash and y
                // 170 on the banner; every other value here is the same for both.
                editionTextY = 225;
                registrationTextY = 300;
                editionWarningsPosition = new Point(10, IsBanner ? 170 : 258);
                editionTextColor = Color.FromArgb(64, 64, 64);
                textColor = Color.Black;
            }
        }

        private Size BaseSplashSize
        {
            get { return new Size(640, 468); }
        }

        private Size BaseBannerSize
        {
            get { return new Size(640, 200); }
        }

        public Size BaseSize {
            get { return IsBanner ? BaseBannerSize : BaseSplashSize;}
        }
        
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // Text is placed in base coordinates and each rectangle is scaled, so the control's
            // actual Size does not move the text.
            int width = BaseSize.Width;
            int height = BaseSize.Height;

            if (cachedSplash != null)
                g.DrawImage(cachedSplash, HighDPIHelper.Rescale(new Rectangle(0, 0, width, height)), new Rectangle(0, 0, cachedSplash.Width, cachedSplash.Height), GraphicsUnit.Pixel);

            if (!isBanner)
            {
                // The edition rectangle on the splash starts at x 0, y 225 and is 640 wide by 243
                // high, with the name centred horizontally at its top.
                TextRenderer.DrawText(g, editionText, editionFont,
                HighDPIHelper.Rescale(
                    new Rectangle(editionTextX, editionTextY, width - 2 * editionTextX, height - editionTextY)),
                editionTextColor, Color.Transparent,
                TextFormatFlags.HorizontalCenter);
            }

            // Warnings wrap inside a rectangle inset 10 on each side: 620 by 210 from y 258 on the
            // splash, or 620 by 30 from y 170 on the banner.
            TextRenderer.DrawText(g, editionWarningsText, warningsFont,
                HighDPIHelper.Rescale(new Rectangle(
                    editionWarningsPosition.X, editionWarningsPosition.Y,
                    width - 2 * editionWarningsPosition.X, height - editionWarningsPosition.Y)),
                Color.Red, Color.Transparent,
                TextFormatFlags.WordBreak | TextFormatFlags.HorizontalCenter);

            if (!isBanner)
            {
                // The registration rectangle spans x 110 to 530 (420 wide) from y 300 and is
                // filled with registeredToBackColor behind the text.
                TextRenderer.DrawText(g, RegistrationText, font, HighDPIHelper.Rescale(new Rectangle(110, registrationTextY, width - 20 - 200, height - registrationTextY)), textColor, registeredToBackColor, TextFormatFlags.WordBreak | TextFormatFlags.HorizontalCenter);
                // Progress and version text are both bottom-aligned, and the progress rectangle
                // ends 20 base pixels higher, so progress sits one line above the version.
                TextRenderer.DrawText(g, ProgressText, font, HighDPIHelper.Rescale(new Rectangle(10, 0, width - 20, height - 10 - 20)), textColor, Color.Transparent, TextFormatFlags.Bottom);
                TextRenderer.DrawText(g, VersionText, font, HighDPIHelper.Rescale(new Rectangle(10, 0, width - 20, height - 10)), textColor, Color.Transparent, TextFormatFlags.Bottom);
            }

            if (DrawBorder)
            {
                // One pixel is subtracted after scaling so the right and bottom border edges stay
                // inside the control.
                g.DrawRectangle(Pens.Black, new Rectangle(0, 0, HighDPIHelper.Rescale(width) - 1, HighDPIHelper.Rescale(height) - 1));
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Fonts and the bitmap are released only on an explicit dispose, and each field is set
            // to null so a second call does not dispose it again.
            if (disposing && components != null)
            {
                components.Dispose();

                if (warningsFont != null)
                {
                    warningsFont.Dispose();
                    warningsFont = null;
                }
                if (font != null)
                {
                    font.Dispose();
                    font = null;
                }
                if (editionFont != null)
                {
                    editionFont.Dispose();
                    editionFont = null;
                }
                if (cachedSplash != null)
                {
                    cachedSplash.Dispose();
                    cachedSplash = null;
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
