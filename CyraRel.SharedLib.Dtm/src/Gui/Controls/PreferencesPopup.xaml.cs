/*
 * Hosts the preferences dialog over a translucent mask and lets the user drag it anywhere on the
 * mask. A zero-sized Thumb added to the content canvas turns mouse presses into drag events. Each
 * drag step moves the canvas by changing its margin, which is kept within the mask. The XAML takes
 * every field and command from the view model assigned to PopupViewModel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using MmSoftware.DtmManager.Gui.ViewModel;
using MmSoftware.DtmManager.Parameter.Types;

namespace CyraRel.SharedLib.Dtm.Gui.Controls
{
    /// <summary>
    /// Interaction logic for PreferencesPopup.xaml
    /// </summary>
    public partial class PreferencesPopup : UserControl
    {

        public PreferencesPopup()
        {
            {
                InitializeComponent();
                Thumb thumb = new Thumb();
                thumb.Width = 0;
                thumb.Height = 0;
                this.ContentCanvas.Children.Add(thumb);
                this.MouseLeftButtonDown += (sender, e) =>
                {
                    // Re-raising the press on the thumb makes it start a drag, so pressing
                    // anywhere on this control, including the mask, begins moving the dialog.
                    thumb.RaiseEvent(e);
                };

                thumb.DragDelta += (sender, e) =>
                {
                    double wRestriction = LockMask.ActualWidth - ContentCanvas.ActualWidth - 20;
                    double hRestriction = LockMask.ActualHeight - ContentCanvas.ActualHeight - 20;
                    double deltaLeft = this.ContentCanvas.Margin.Left + e.HorizontalChange;
                    double deltaTop = this.ContentCanvas.Margin.Top + e.VerticalChange;
                    double calWidth = 0;
                    double calHeight = 0;

                    // The offset is clamped to plus or minus the restriction. With a mask 800 wide
                    // and the 360-wide canvas, wRestriction is 420, so a margin of 400 dragged 50
                    // right becomes 420, and a drag to -500 becomes -420.
                    if (deltaLeft > 0)
                        calWidth = (wRestriction > deltaLeft) ? deltaLeft : wRestriction;
                    else
                        calWidth = (-1 * wRestriction < deltaLeft) ? deltaLeft : (-1 * wRestriction);

                    if (deltaTop > 0)
                        calHeight = (hRestriction > deltaTop) ? deltaTop : hRestriction;
                    else
                        calHeight = (-1 * hRestriction < deltaTop) ? deltaTop : (-1 * hRestriction);

                    this.ContentCanvas.Margin = new Thickness(calWidth, calHeight, 0, 0);
                };
            }
        }

        public static readonly DependencyProperty PopupViewModelProperty =
            DependencyProperty.Register("PopupViewModel", typeof(Object), typeof(PreferencesPopup),
            new PropertyMetadata(null));

        public PreferencesViewModel PopupViewModel
        {
            get { return (PreferencesViewModel)GetValue(PopupViewModelProperty); }
            set { SetValue(PopupViewModelProperty, value); }
        }
    }
}
