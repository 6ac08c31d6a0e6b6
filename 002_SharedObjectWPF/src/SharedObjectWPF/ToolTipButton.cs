using System.Windows;
using System.Windows.Controls;

namespace AVCGadgetWPF
{
    /// <summary>
    /// A button whose tooltip is enabled only while its Tag holds a non-empty string.
    /// </summary>
    class ToolTipButton : Button
    {
        static ToolTipButton()
        {
            // Overrides Tag metadata for this type only, so every Tag change runs
            // TagPropertyChanged.
            TagProperty.OverrideMetadata(typeof(ToolTipButton), new FrameworkPropertyMetadata(TagPropertyChanged));
        }

        private static void TagPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // A Tag that is not a string becomes null here and disables the tooltip, as does an
            // empty string.
            string value = args.NewValue as string;
            if (string.IsNullOrEmpty(value))
            {
                ToolTipService.SetIsEnabled(sender, false);
            }
            else
            {
                ToolTipService.SetIsEnabled(sender, true);
            }
        }
    }
}
