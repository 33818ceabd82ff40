using System.Drawing;

namespace WelreVio.Properties
{
    /// <summary>
    /// The images of the program model (macrofilter icons); the plainest working form: blank images of each size.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap Blank(int size) => new Bitmap(size, size);

        internal static Bitmap _lock => Blank(16);

        internal static Bitmap blue_macro_background_task_48px => Blank(48);

        internal static Bitmap blue_macro_step_48px => Blank(48);

        internal static Bitmap blue_macro_task_48px => Blank(48);

        internal static Bitmap blue_macro_variant_48px => Blank(48);

        internal static Bitmap green_background_task_48px => Blank(48);

        internal static Bitmap green_macro_step_48px => Blank(48);

        internal static Bitmap green_macro_task_48px => Blank(48);

        internal static Bitmap green_macro_variant_48px => Blank(48);

        internal static Bitmap macro_background_task_24px => Blank(24);

        internal static Bitmap macro_background_task_32px => Blank(32);

        internal static Bitmap macro_event => Blank(16);

        internal static Bitmap macro_step_16px => Blank(16);

        internal static Bitmap macro_step_24px => Blank(24);

        internal static Bitmap macro_step_32px => Blank(32);

        internal static Bitmap macro_step_48px => Blank(48);

        internal static Bitmap macro_step_locked_16px => Blank(16);

        internal static Bitmap macro_step_locked_24px => Blank(24);

        internal static Bitmap macro_step_locked_32px => Blank(32);

        internal static Bitmap macro_step_locked_48px => Blank(48);

        internal static Bitmap macro_task_16px => Blank(16);

        internal static Bitmap macro_task_24px => Blank(24);

        internal static Bitmap macro_task_32px => Blank(32);

        internal static Bitmap macro_task_48px => Blank(48);

        internal static Bitmap macro_task_locked_16px => Blank(16);

        internal static Bitmap macro_task_locked_24px => Blank(24);

        internal static Bitmap macro_task_locked_32px => Blank(32);

        internal static Bitmap macro_task_locked_48px => Blank(48);

        internal static Bitmap macro_variant_16px => Blank(16);

        internal static Bitmap macro_variant_24px => Blank(24);

        internal static Bitmap macro_variant_32px => Blank(32);

        internal static Bitmap macro_variant_48px => Blank(48);

        internal static Bitmap macro_variant_locked_16px => Blank(16);

        internal static Bitmap macro_variant_locked_24px => Blank(24);

        internal static Bitmap macro_variant_locked_32px => Blank(32);

        internal static Bitmap macro_variant_locked_48px => Blank(48);

        internal static Bitmap project_explorer_macro_bg_task => Blank(16);

        internal static Bitmap project_explorer_macro_bg_task_48px => Blank(48);

        internal static Bitmap red_macro_background_task_48px => Blank(48);

        internal static Bitmap red_macro_step_48px => Blank(48);

        internal static Bitmap red_macro_task_48px => Blank(48);

        internal static Bitmap red_macro_variant_48px => Blank(48);
    }
}
