/*
 * Exposes toolbar images as static properties; every getter calls Blank, so each read returns a
 * fresh 16×16 Bitmap rather than a shared one.
 */
using System.Drawing;

namespace LaserProtect.Properties
{
    /// <summary>
    /// 工具栏图片。原图不在程序中，这里是空白的占位图。
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap 删除 { get { return Blank(); } }
        internal static Bitmap 删除禁 { get { return Blank(); } }
        internal static Bitmap 撤销 { get { return Blank(); } }
        internal static Bitmap 撤销禁 { get { return Blank(); } }
        internal static Bitmap 恢复 { get { return Blank(); } }
        internal static Bitmap 恢复禁 { get { return Blank(); } }
        internal static Bitmap Exit { get { return Blank(); } }

        private static Bitmap Blank()
        {
            // A new Bitmap of this size uses 32bpp ARGB, so it is fully transparent.
            return new Bitmap(16, 16);
        }
    }
}
