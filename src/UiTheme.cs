/*
 * Gives the forms a shared look: a DPI factor for scaling pixel sizes, the font family for new
 * fonts, and a fixed colour palette. DpiScale and FontFamilyName are mutable statics that are read
 * on every Scale or CreateFont call. They must therefore be set before controls are sized or fonts
 * made, because a later change affects only later calls.
 */
using System;
using System.Drawing;

namespace WindowsFormsApplication2
{
    internal static class UiTheme
    {
        public static float DpiScale = 1f;

        public static string FontFamilyName = "Segoe UI";

        public static readonly Color WindowBack = Color.FromArgb(243, 245, 248);
        public static readonly Color CardBack = Color.White;
        public static readonly Color CardBorder = Color.FromArgb(221, 226, 232);
        public static readonly Color LogBack = Color.FromArgb(248, 249, 251);
        public static readonly Color InputBack = Color.White;
        public static readonly Color ReadOnlyBack = Color.FromArgb(238, 241, 245);
        public static readonly Color TextPrimary = Color.FromArgb(32, 38, 46);
        public static readonly Color TextSecondary = Color.FromArgb(104, 114, 128);
        public static readonly Color Accent = Color.FromArgb(0, 120, 212);
        public static readonly Color AccentHover = Color.FromArgb(0, 98, 178);
        public static readonly Color ButtonHover = Color.FromArgb(232, 240, 250);
        public static readonly Color GridLine = Color.FromArgb(229, 233, 238);
        public static readonly Color GridHeaderBack = Color.FromArgb(246, 248, 250);
        public static readonly Color RowSelected = Color.FromArgb(222, 236, 252);
        public static readonly Color RowAlternate = Color.FromArgb(250, 251, 253);
        public static readonly Color ProgressTrack = Color.FromArgb(228, 232, 238);
        public static readonly Color ProgressTrackOnSelected = Color.FromArgb(200, 218, 240);

        /// <summary>
        /// Rounds to nearest, with halves going to the even value: at DpiScale 1.25, Scale(10) is
        /// 12.5 and gives 12, while Scale(12) gives 15.
        /// </summary>
        public static int Scale(int value)
        {
            return (int)Math.Round(value * DpiScale);
        }

        public static Font CreateFont()
        {
            return CreateFont(9f);
        }

        public static Font CreateFont(float size)
        {
            return CreateFont(size, FontStyle.Regular);
        }

        /// <summary>
        /// Each call returns a new Font that the caller must dispose; the size is in points, so it
        /// is not multiplied by DpiScale.
        /// </summary>
        public static Font CreateFont(float size, FontStyle style)
        {
            return new Font(FontFamilyName, size, style, GraphicsUnit.Point);
        }
    }
}
